/*
 * Projectile that runs along the track ahead of the racer that fired it, stuns racers it touches,
 * detonates shock mines, and explodes at most once before returning to the instance group. Fire
 * must run first: it sets the owner, resets the set of racers already hit and starts the movement
 * coroutine, which explodes the projectile when its time runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProjectileStun : MonoBehaviour {
    public Racer owner;
    public ParticleSystem explosion;
    public GameObject projectileObject;
    public Transform cachedTransform;
	public float stunPower = 0.5f;
    public bool exploded;

    HashSet<Racer> racers;

	void Awake () {
        cachedTransform = GetComponent<Transform>();
    }

    void OnDisable() {
        StopAllCoroutines();
    }

	void OnTriggerEnter(Collider c) {
		Racer racer = c.transform.FindComponentInParents<Racer>();
        bool exploding = false;
        // HashSet.Add returns false for a racer already hit, so each racer is stunned at most once
        // per firing, and the owner never.
        if(racer != null && racer != owner && racers.Add(racer)) {
            racer.ApplyStun(stunPower);
            exploding = true;
        }

        if(exploding) {
            Explode();
        } else {
            ShockMine shockMine = c.transform.FindComponentInParents<ShockMine>();
            if(shockMine != null) {
                shockMine.Detonate();
                Explode();
            }
        }

        // Any collider not belonging to the owner also ends the flight; Explode's own guard keeps
        // repeated calls harmless.
        if(racer == null || racer != owner) {
            Explode();
        }
	}

	public void Fire(Racer racer, Track track, float speed, float duration, float stunPower) {
        owner = racer;
        racers = new HashSet<Racer>();

        projectileObject.SetActive(true);
		this.stunPower = stunPower;
        exploded = false;
		StartCoroutine(MoveAlongTrack(racer, track, speed, duration));
	}

	public IEnumerator MoveAlongTrack(Racer racer, Track track, float projectileSpeed, float duration) {
		float currentTime = 0f;
		float projectileDistance = racer.trackPointInfo.distance;
        // Speed adds the firer's current speed: 30 plus a racer at 40 gives 70, covering 280 track
        // units over a 4 s duration; lateral rotation and height are fixed at fire time.
        float speed = projectileSpeed + racer.rigidbody.velocity.magnitude;

        float rotation = racer.engine.rotationNormal;
        float height = racer.engine.surfaceInfo.distance;
        
        
        while (currentTime < duration) {
            currentTime += Time.deltaTime;
            projectileDistance += speed * Time.deltaTime;

            VectorTransform transformAtDistance = Track.Instance.GetTransformAtDistance(projectileDistance, rotation, true);
            cachedTransform.position = transformAtDistance.position + transformAtDistance.up * height;
            yield return null;
        }
        Explode();
	}

    public void Explode() {
        if(exploded)
            return;

        StopAllCoroutines();
        exploded = true;
        projectileObject.SetActive(false);
        explosion.Play(true);
        // Recycling waits for the explosion's duration plus 0.1 s so the effect can finish.
        RaceController.Instance.instanceGroup.Recycle(gameObject, explosion.duration + 0.1f);
    }
}
