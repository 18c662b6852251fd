/*
 * Ability that raises the racer's engine boost by one stage; Engine.SetBoost sets the boost length
 * from that stage's configured duration.
 */
using UnityEngine;
using System.Collections;

public class AbilityTurbo : AbilityConfig {
    public float turboPower = 20.0f;
    public float duration = 4.0f;
    public AnimationCurve particleSystemAlphaCurve;
    public AnimationCurve lineRendererWidthCurve;
    public AnimationCurve lineRendererTimeCurve;
    public AnimationCurve scaleCurve;

    private System.Action callback;
    private ParticleSystem particles;

    public override IEnumerator Execute(Racer racer, Ability ability) {
        racer.engine.SetBoost(duration);

		yield break;
    }
}
