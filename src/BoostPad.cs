/*
 * Pad that grants a configured ability to a racer passing through it and flashes its gate.
 * Collectable's trigger handling calls Collect, which applies a fresh Ability built from
 * abilityConfig, notifies the racer and starts the gate animation. The gate renderer is taken in
 * Awake from the TrackPad's light deform setup, and its material is tinted between color and
 * hitColor over duration by colorCurve.
 */
using UnityEngine;
using System.Collections;

public class BoostPad : Collectable 
{
	private Transform cachedTransform;
	public Renderer gateRenderer;
	public float duration = 1f;
	public Color color;
	public Color hitColor;
	public AnimationCurve colorCurve;
	public AnimationCurve scaleCurve;
	public AnimationCurve alphaCurve;

	public AbilityConfig abilityConfig;
	Material gateMat;
	bool isAnimating = false;
	
	void Awake()
	{
		base.Awake();
		cachedTransform = transform;
		// Uses the instance of the first MeshDeformConfig among the TrackPad's light deform
		// sources as the gate, so the TrackPad must exist and hold one.
		gateRenderer = GetComponent<TrackPad>().lightDeform.deformSources.GetFirst<MeshDeformCurve.MeshDeformConfig>().instance.GetComponent<Renderer>();
		// Reading material gives this renderer its own material copy, so tinting one pad leaves
		// other pads sharing the asset unchanged.
		gateMat = gateRenderer.material;
	}
	
	protected override void Collect (Racer racer)
	{		
		base.Collect (racer);
		Ability ability = new Ability(abilityConfig);
        ability.ApplyEffect(racer);
        racer.NotifiyAbilityUsed(ability);
		// A hit during a running animation still grants the ability but doesn't restart the flash.
		if(!isAnimating)
			StartCoroutine(Animate());
	}
	
	IEnumerator Animate()
	{
		isAnimating = true;
		float startTime = Time.time;
		float endTime = startTime+duration;
		while (Time.time < endTime)
		{
			float t = MathUtility.Interpolate(0,1, (Time.time-startTime)/duration, InterpolationMode.Smooth);
			gateMat.SetColor("_TintColor", Color.Lerp(color, hitColor, colorCurve.Evaluate(t)));
			yield return null;
		}
		isAnimating = false;
		// Resets the tint to the curve's value at time 0 once the duration has passed.
		gateMat.SetColor("_TintColor", Color.Lerp(color, hitColor, colorCurve.Evaluate(0)));
	}
	
	void OnDrawGizmos()
	{
		// Shows the base color in the editor by writing to the shared material.
		if(gateRenderer != null)
			gateRenderer.sharedMaterial.SetColor("_TintColor", color);
	}
}
