// Stand-in for NGUI's UISlider: keeps its value (clamped to 0..1, as NGUI does) and the foreground widget set on it.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] private float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	// The widget that shows the filled part; scene building sets it, as NGUI's inspector does.
	public UIWidget foregroundWidget
	{
		get { return mForeground; }
		set { mForeground = value; }
	}

	[SerializeField] private UIWidget mForeground;
}
