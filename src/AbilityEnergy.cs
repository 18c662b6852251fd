/*
 * Shows the effect at the racer's hardpoint and holds abilityRechargeFactor at rechargeFactor
 * every frame for duration seconds, or without end if duration is negative. Afterwards it resets
 * the factor to 1 and hides the effect.
 */
using System.Collections;
using UnityEngine;

public class AbilityEnergy : AbilityConfig
{
    public float rechargeFactor = 0.5f;
    public float duration = 10f;

    private System.Action callback;
    private ParticleSystem particles;

    public override IEnumerator Execute(Racer racer, Ability ability)
    {
        Transform hardpoint = racer.modelController.GetHardpoint<Transform>(id);
        ability.Show(hardpoint);

        float endTime = duration < 0 ? float.MaxValue : Time.time + duration;
        while (Time.time < endTime)
        {
            racer.abilityRechargeFactor = rechargeFactor;
            yield return null;
        }
        racer.abilityRechargeFactor = 1;

        ability.Hide(hardpoint);
    }
}
