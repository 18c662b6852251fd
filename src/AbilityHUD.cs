using UnityEngine;

/// <summary>
/// Shows the racer's ability. activateParticles plays when the player presses the action button.
/// </summary>
public class AbilityHUD : BaseHUD {
	public ParticleSystem activateParticles;
}
