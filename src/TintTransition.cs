using UnityEngine;

/// <summary>
/// Fades and scales an effect over its time and tints its renderer: the transition an ability
/// effect carries for FXController's SetTime and SetColor.
/// </summary>
public class TintTransition : BaseTransition {
	public Renderer target;
	public AnimationCurve alphaCurve = AnimationCurve.Linear(0, 1, 1, 0);
	public AnimationCurve scaleCurve = AnimationCurve.Linear(0, 1, 1, 1);

	private Color color = Color.white;
	private float alpha = 1f;

	/// <summary>
	/// t runs 0 to 1 over the effect; the curves give the alpha and the scale at t.
	/// </summary>
	public override void SetTime(float t) {
		alpha = alphaCurve.Evaluate(t);
		transform.localScale = Vector3.one * scaleCurve.Evaluate(t);
		Apply();
	}

	public override void SetColor(Color c) {
		color = c;
		Apply();
	}

	private void Apply() {
		target.material.SetColor("_TintColor", new Color(color.r, color.g, color.b, color.a * alpha));
	}
}
