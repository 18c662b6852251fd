using UnityEngine;

/// <summary>
/// The upgrade panel of plane select: each stat's button buys that upgrade for the active plane,
/// and the stat panel shows the result.
/// </summary>
public class PlanePanelUpgrade : MonoBehaviour
{
	public PlaneStatPanel statPanel;

	public void OnClick_Speed()
	{
		Buy(StatType.Speed);
	}

	public void OnClick_Acceleration()
	{
		Buy(StatType.Acceleration);
	}

	public void OnClick_Handling()
	{
		Buy(StatType.Handling);
	}

	public void OnClick_Special()
	{
		Buy(StatType.Special);
	}

	private void Buy(StatType stat)
	{
		ShopService.Purchase(PlayState.current.activeVehicle, stat, delegate(bool purchased) {
			statPanel.Refresh();
		});
	}
}
