// Stand-in for NGUI's UIToggle: keeps its state; a change of `value` runs the onChange delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] private bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (mIsActive == value) return;
			mIsActive = value;
			EventDelegate.Execute(onChange);
		}
	}

	// NGUI's older name for value.
	public bool isChecked
	{
		get { return value; }
		set { this.value = value; }
	}
}
