using UnityEngine;

/// <summary>
/// A menu opened by a UIMenuRoot; it receives the OnMenuOpen and OnMenuClose messages.
/// </summary>
public class UIMenuController : MonoBehaviour
{
	public UIMenuRoot root;
	public MenuType type;

	/// <summary>
	/// The root is the UIMenuRoot above the menu unless one is set.
	/// </summary>
	void Awake()
	{
		if (root == null)
			root = NGUITools.FindInParents<UIMenuRoot>(gameObject);
	}

	/// <summary>
	/// Shows the menu, then sends OnMenuOpen to it and everything below it.
	/// </summary>
	public void Open()
	{
		gameObject.SetActive(true);
		gameObject.BroadcastMessage("OnMenuOpen", null, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Sends OnMenuClose; the menu's tween binding releases it from the root once hidden. Immediate
	/// releases it at once.
	/// </summary>
	public void Close(bool immediate)
	{
		gameObject.BroadcastMessage("OnMenuClose", null, SendMessageOptions.DontRequireReceiver);

		if (immediate)
			root.Release(this);
	}
}
