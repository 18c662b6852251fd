using UnityEngine;

/// <summary>
/// Shows the racer's ability. activateParticles plays when the player presses the action button.
/// The icon shows the sprite of the power-up the player holds and is hidden while none is held.
/// </summary>
public class AbilityHUD : BaseHUD {
	public ParticleSystem activateParticles;
	public UISprite icon;

	void Update() {
		Racer player = RaceController.Instance != null ? RaceController.Instance.Player : null;
		bool held = player != null && player.config.HasPowerup;
		icon.enabled = held;
		if (held)
			icon.spriteName = player.config.GetPowerupAbility().config.spriteName;
	}
}
