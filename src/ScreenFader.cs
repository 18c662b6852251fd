using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the whole screen to and from a colour.
/// </summary>
public class ScreenFader : MonoBehaviour
{
	/// <summary>
	/// The full-screen widget drawn in the fade colour; shown only while the screen is not clear.
	/// </summary>
	public UIWidget curtain;

	private Action clickAction;

	/// <summary>
	/// From the colour to a clear screen, after delay seconds.
	/// </summary>
	public void FadeIn(Color colour, float duration, float delay, Action callback, Action onClick)
	{
		StartFade(Fade(colour, 1f, 0f, duration, delay, callback), onClick);
	}

	/// <summary>
	/// From a clear screen to the colour.
	/// </summary>
	public void FadeOut(Color colour, float duration, Action callback, Action onClick)
	{
		StartFade(Fade(colour, 0f, 1f, duration, 0f, callback), onClick);
	}

	/// <summary>
	/// Fades out, calls onFadeOut while the screen is covered, then fades back in.
	/// </summary>
	public void FadeOutIn(Color colour, float duration, Action onFadeOut, Action onClick)
	{
		FadeOut(colour, duration, () => {
			if (onFadeOut != null) onFadeOut();
			FadeIn(colour, duration, 0f, null, onClick);
		}, onClick);
	}

	/// <summary>
	/// A tap on the curtain while it is shown.
	/// </summary>
	void OnClick()
	{
		if (clickAction != null) clickAction();
	}

	/// <summary>
	/// A new fade replaces the running one.
	/// </summary>
	private void StartFade(IEnumerator fade, Action onClick)
	{
		StopAllCoroutines();
		clickAction = onClick;
		StartCoroutine(fade);
	}

	private IEnumerator Fade(Color colour, float from, float to, float duration, float delay, Action callback)
	{
		curtain.gameObject.SetActive(true);
		colour.a = from;
		curtain.color = colour;

		if (delay > 0)
			yield return new WaitForSeconds(delay);

		for (float t = 0; t < duration; t += Time.deltaTime)
		{
			colour.a = Mathf.Lerp(from, to, t / duration);
			curtain.color = colour;
			yield return null;
		}

		colour.a = to;
		curtain.color = colour;
		curtain.gameObject.SetActive(to > 0);

		if (callback != null) callback();
	}
}
