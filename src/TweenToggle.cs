using System;
using UnityEngine;

/// <summary>
/// Tweens an object between its shown and hidden states.
/// </summary>
public class TweenToggle : MonoBehaviour
{
	public delegate void OnToggleCompleteHandler(TweenToggle sender);

	public event OnToggleCompleteHandler OnShowComplete;
	public event OnToggleCompleteHandler OnHideComplete;

	public bool isShown { get; private set; }
	public bool isTweening { get; private set; }

	public void Show(bool immediate)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Hiding first restarts the tween, so repeated calls replay it.
	/// </summary>
	public void Hide(bool immediate)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Hides this one, then shows other.
	/// </summary>
	public void HideThenShow(TweenToggle other)
	{
		throw new NotImplementedException();
	}
}
