/*
 * Shows the effect at the racer's hardpoint and holds the coin collider's radius at radius every
 * frame for duration seconds, or without end if duration is negative, then hides the effect.
 */
using System.Collections;
using UnityEngine;

public class AbilityMagnet : AbilityConfig
{
    public float radius = 10f;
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
            racer.coinCollider.radius = radius;
            yield return null;
        }
        ability.Hide(hardpoint);
    }
}
