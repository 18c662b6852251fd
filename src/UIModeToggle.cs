using UnityEngine;

/// <summary>
/// A mode button (control or camera mode) that shows whether its mode is selected.
/// </summary>
public class UIModeToggle : MonoBehaviour
{
	/// <summary>
	/// Shown only while the mode is selected.
	/// </summary>
	public GameObject selectedMarker;

	public void setSelected(bool selected)
	{
		selectedMarker.SetActive(selected);
	}
}
