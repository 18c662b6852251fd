// Stand-in for NGUI's TweenAlpha: PlayForward runs the fade from 0 to 1 over `duration` seconds, each frame setting the alpha of a widget on the same object.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float duration = 1f;

	private float factor;
	private bool playing;

	public void ResetToBeginning()
	{
		factor = 0f;
		Apply();
	}

	public void PlayForward()
	{
		playing = true;
		enabled = true;
	}

	void Update()
	{
		if (!playing) return;
		factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
		Apply();
		if (factor >= 1f) playing = false;
	}

	private void Apply()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = factor;
	}
}
