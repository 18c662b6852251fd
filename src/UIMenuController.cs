using UnityEngine;

/// <summary>
/// A menu opened by a UIMenuRoot; it receives the OnMenuOpen and OnMenuClose messages.
/// </summary>
public class UIMenuController : MonoBehaviour
{
	public UIMenuRoot root;
}
