/*
 * Ability that spawns the configured prefab and launches its ProjectileStun along the track with
 * this ability's speed, duration and stun power.
 */
using UnityEngine;
using System.Collections;

public class AbilityStun : AbilityConfig {    
	public float stunPower = 0.5f;
    public float radius = 10f;    
    public float duration = 4.0f;
    public float projectileSpeed = 30.0f;
    public AnimationCurve radiusCurve; 
    public AnimationCurve alphaCurve; 

    public override IEnumerator Execute(Racer racer, Ability ability) {
        RaceController rc = RaceController.Instance;
        Transform hardpoint = racer.modelController.GetHardpoint<Transform>(id);
        GameObject instance = rc.instanceGroup.Spawn(prefab);

        ProjectileStun projectile = instance.GetComponent<ProjectileStun>();
        // Without that component there is nothing to fire, so the coroutine logs an error and
        // ends.
        if(projectile == null) {
            Debug.LogError("No FXProjectile!");
            yield break;
        }
        projectile.Fire(racer, Track.Instance, projectileSpeed, duration, stunPower);
	}
}
