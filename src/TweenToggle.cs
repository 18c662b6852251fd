using System.Collections;
using UnityEngine;

/// <summary>
/// Tweens an object between its shown and hidden states. The tween fades the UIWidget on the same
/// object, when there is one, over duration seconds of real time, so menus still move while the
/// game is paused by Time.timeScale. isShown is the state last asked for, and the
/// completion events are raised when a tween reaches it (at once for an immediate change).
/// </summary>
public class TweenToggle : MonoBehaviour
{
	public delegate void OnToggleCompleteHandler(TweenToggle sender);

	public event OnToggleCompleteHandler OnShowComplete;
	public event OnToggleCompleteHandler OnHideComplete;

	public bool isShown { get; private set; }
	public bool isTweening { get; private set; }

	public float duration = 0.3f;

	/// <summary>
	/// 0 hidden, 1 shown.
	/// </summary>
	private float factor;

	public void Show(bool immediate)
	{
		isShown = true;
		Play(immediate, null);
	}

	/// <summary>
	/// A hide during a show runs back from the current alpha; hiding a hidden object completes at once.
	/// </summary>
	public void Hide(bool immediate)
	{
		isShown = false;
		Play(immediate, null);
	}

	/// <summary>
	/// Hides this one, then shows other.
	/// </summary>
	public void HideThenShow(TweenToggle other)
	{
		isShown = false;
		Play(false, other);
	}

	/// <summary>
	/// A new call stops the running tween. An inactive object cannot run one, so it changes at once.
	/// </summary>
	private void Play(bool immediate, TweenToggle next)
	{
		StopAllCoroutines();
		if (immediate || !gameObject.activeInHierarchy)
		{
			factor = isShown ? 1f : 0f;
			Apply();
			Complete(next);
		}
		else
		{
			StartCoroutine(Animate(next));
		}
	}

	private IEnumerator Animate(TweenToggle next)
	{
		isTweening = true;
		float target = isShown ? 1f : 0f;
		while (factor != target)
		{
			yield return null;
			float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
			factor = isShown ? Mathf.Min(factor + step, 1f) : Mathf.Max(factor - step, 0f);
			Apply();
		}
		Complete(next);
	}

	private void Complete(TweenToggle next)
	{
		isTweening = false;
		if (isShown)
		{
			if (OnShowComplete != null)
				OnShowComplete(this);
		}
		else if (OnHideComplete != null)
		{
			OnHideComplete(this);
		}

		if (next != null)
			next.Show(false);
	}

	private void Apply()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = factor;
	}
}
