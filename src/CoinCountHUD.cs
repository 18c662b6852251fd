using UnityEngine;

/// <summary>
/// Shows the coins collected, in every event type: the player's coins since the HUD was shown.
/// </summary>
public class CoinCountHUD : BaseHUD {
	public ControlLabel count;

	private int coins;

	void OnEnable() {
		Racer.OnCollect += OnCollect;
	}

	void OnDisable() {
		Racer.OnCollect -= OnCollect;
	}

	public override void Show() {
		base.Show();
		coins = 0;
		count.text = "0";
	}

	private void OnCollect(Racer racer, Collectable collectable) {
		if (racer.isPlayer && collectable is Coin) {
			coins++;
			count.text = coins.ToString();
		}
	}
}
