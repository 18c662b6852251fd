/*
 * Ability that waits spawnDelay seconds, then drops mineCount mines at the racer's current
 * position and rotation, one every spawnDelay seconds, spawning each through the race's instance
 * group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AbilityShock : AbilityConfig {
    public AnimationCurve radiusCurve;
    public GameObject shockMinePrefab;
    public LayerMask layerMask;
    private ParticleSystem particles;

    public float shockPower = 20.0f;
    public int mineCount = 3;
    public float radius = 2f;
    public float mineDuration = 10f;
    public float spawnDelay = 0.5f;

    public override IEnumerator Execute(Racer racer, Ability ability) {
        RaceController rc = RaceController.Instance;

        Transform hardpoint = racer.modelController.GetHardpoint<Transform>(id);        
        int minesRemaining = mineCount;

        yield return new WaitForSeconds(spawnDelay);

        // With mineCount 3 and spawnDelay 0.5, mines appear at 0.5, 1.0 and 1.5 seconds and the
        // coroutine ends at 2.0; a count of zero or less spawns nothing but still waits once.
        while(minesRemaining > 0) {
            GameObject instance = rc.instanceGroup.Spawn(shockMinePrefab);
            Transform instanceTransform = instance.transform;
            instanceTransform.position = racer.cachedTransform.position;
            instanceTransform.rotation = racer.cachedTransform.rotation;
            minesRemaining--;
            yield return new WaitForSeconds(spawnDelay);
        }
    }
}
