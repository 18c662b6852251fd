using System;
using UnityEngine;

/// <summary>
/// A mode button (control or camera mode) that shows whether its mode is selected.
/// </summary>
public class UIModeToggle : MonoBehaviour
{
	public void setSelected(bool selected)
	{
		throw new NotImplementedException();
	}
}
