/*
 * On each enable, sets the widget's bottom anchor offset to maxBottomOffset scaled by
 * UIScaler.ratio.
 */
using UnityEngine;

public class MenuScaleFixer : MonoBehaviour {

	public float maxBottomOffset = 50f;

	void Start ()
	{
	
	}

	void OnEnable()
	{
		GetComponent<UIWidget>().bottomAnchor.Set(0f, maxBottomOffset * UIScaler.ratio);
	}
}
