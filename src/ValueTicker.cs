using System.Collections;
using UnityEngine;

/// <summary>
/// A label that counts from one number to another, shown with a numeric format string. The text
/// goes to the ControlLabel on the same object; startValue follows the number shown, so the next
/// count starts where this one stopped.
/// </summary>
public class ValueTicker : MonoBehaviour
{
	public string format;
	public float startValue;
	public float duration = 1f;

	public void SetData(float start, float end, bool immediate)
	{
		StopAllCoroutines();
		if (immediate || !gameObject.activeInHierarchy)
		{
			Display(end);
		}
		else
		{
			StartCoroutine(Tick(start, end));
		}
	}

	private IEnumerator Tick(float start, float end)
	{
		float time = 0f;
		Display(start);
		while (time < duration)
		{
			yield return null;
			time += Time.deltaTime;
			Display(Mathf.Lerp(start, end, time / duration));
		}
		Display(end);
	}

	private void Display(float value)
	{
		startValue = value;
		GetComponent<ControlLabel>().text = value.ToString(format);
	}
}
