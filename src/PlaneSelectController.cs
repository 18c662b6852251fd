using UnityEngine;

/// <summary>
/// Root of the plane select screen: switches between its panels and clears the plane previews.
/// blockInput is set while a PlayMaker state blocks input.
/// </summary>
public class PlaneSelectController : MonoBehaviour
{
	public bool blockInput;

	/// <summary>
	/// The root panel shows first; skins and upgrade open from it and Back returns to it.
	/// </summary>
	public GameObject rootPanel;
	public GameObject skinsPanel;
	public GameObject upgradePanel;

	/// <summary>
	/// The select panel (the skins panel) follows the carousel as it turns.
	/// </summary>
	void Start()
	{
		PlanePanelSelect select = skinsPanel.GetComponent<PlanePanelSelect>();
		select.carrossel.onChange += select.Refresh;
	}

	/// <summary>
	/// Each open loads the active league's planes into the carousel before the root panel shows. On
	/// the first open the carousel's Start loads them again, the same planes on the same plane.
	/// </summary>
	void OnMenuOpen()
	{
		skinsPanel.GetComponent<PlanePanelSelect>().carrossel.LoadData();
		ShowPanel(rootPanel);
	}

	public void Skins()
	{
		ShowPanel(skinsPanel);
	}

	public void Upgrade()
	{
		ShowPanel(upgradePanel);
	}

	/// <summary>
	/// From a sub-panel back to the root panel; from the root panel out of plane select.
	/// </summary>
	public void Back()
	{
		if (rootPanel.activeSelf)
		{
			TitleUI.Back();
		}
		else
		{
			ShowPanel(rootPanel);
		}
	}

	/// <summary>
	/// The stat panels drop any previewed values.
	/// </summary>
	public void ClearPreviews()
	{
		foreach (PlaneStatPanel panel in GetComponentsInChildren<PlaneStatPanel>())
		{
			panel.Reset();
		}
	}

	private void ShowPanel(GameObject panel)
	{
		rootPanel.SetActive(panel == rootPanel);
		skinsPanel.SetActive(panel == skinsPanel);
		upgradePanel.SetActive(panel == upgradePanel);
	}
}
