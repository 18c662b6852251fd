using System;
using UnityEngine;

/// <summary>
/// Fades the whole screen to and from a colour.
/// </summary>
public class ScreenFader : MonoBehaviour
{
	public void FadeIn(Color colour, float duration, float delay, Action callback, Action onClick)
	{
		throw new NotImplementedException();
	}

	public void FadeOut(Color colour, float duration, Action callback, Action onClick)
	{
		throw new NotImplementedException();
	}

	public void FadeOutIn(Color colour, float duration, Action onFadeOut, Action onClick)
	{
		throw new NotImplementedException();
	}
}
