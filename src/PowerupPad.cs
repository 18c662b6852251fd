/*
 * Pad that gives a racer a random powerup when collected, then goes inert for respawnTime while
 * its gate tint animates. Collect picks from a settings list based on the racer's race position
 * and the active event, using the play state's shared random source. Respawn switches off the
 * collider, cube and particle emission, and switches them back on when the time is up, which is
 * what keeps the pad from being collected twice in a row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerupPad : Collectable
{
    private Transform cachedTransform;
    public Renderer gateRenderer;
    public float respawnTime = 3f;
    public ParticleSystem particles;
    public GameObject cube;

    public Color color;
    public Color hitColor;
    public AnimationCurve colorCurve;
    Material gateMat;

    void Awake()
    {
        base.Awake();
        cachedTransform = transform;
        // Same gate lookup as BoostPad: the first MeshDeformConfig instance in the TrackPad's
        // light deform sources.
        gateRenderer = GetComponent<TrackPad>().lightDeform.deformSources.GetFirst<MeshDeformCurve.MeshDeformConfig>().instance.GetComponent<Renderer>();
        gateMat = gateRenderer.material;
        // Puts the pad on the default physics layer regardless of how the object was set up.
        gameObject.layer = (int)RacerIOPhysics.Layer.Default;
    }

    protected override void Collect(Racer racer)
    {
        // Ignores calls while respawning, including a magnetic pull that finishes after the
        // collider was disabled.
        if (collider.enabled)
        {
            base.Collect(racer);

            // A racer already holding a powerup triggers the base pickup but gets nothing new, and
            // the pad stays available.
            if (!racer.config.HasPowerup)
            {
                List<AbilityConfig> powerupConfigs = ServiceManager.Settings.GetPositionAbilityList(racer.PositionInRace, PlayState.current.activeEvent);
                // Next with an exclusive upper bound yields a valid index into the list; an empty
                // list would throw.
                AbilityConfig powerupConfig = powerupConfigs[PlayState.current.random.Next(0, powerupConfigs.Count)];
                racer.config.SetPowerupAbility(powerupConfig);

                StartCoroutine(Respawn());
            }
        }
    }

    IEnumerator Respawn()
    {
        collider.enabled = false;
        cube.SetActive(false);
        particles.enableEmission = false;

        float startTime = Time.time;
        float endTime = startTime + respawnTime;
        while (Time.time < endTime)
        {
            float t = MathUtility.Interpolate(0, 1, (Time.time - startTime) / respawnTime, InterpolationMode.Smooth);
            gateMat.SetColor("_TintColor", Color.Lerp(color, hitColor, colorCurve.Evaluate(t)));
            yield return null;
        }

        particles.enableEmission = true;
        // Restores the tint to the curve value at 0 before re-enabling collection.
        gateMat.SetColor("_TintColor", Color.Lerp(color, hitColor, colorCurve.Evaluate(0)));
        collider.enabled = true;
        cube.SetActive(true);
    }

    void OnDrawGizmos()
    {
        // Shows the base color in the editor through the shared material.
        if (gateRenderer != null)
            gateRenderer.sharedMaterial.SetColor("_TintColor", color);
    }
}
