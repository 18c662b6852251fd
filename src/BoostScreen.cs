using System;
using UnityEngine;

/// <summary>
/// Offers a start boost before the race. The close action gets the player's choice when the screen
/// closes.
/// </summary>
public class BoostScreen : BaseHUD {
	private Action<bool> closeAction;

	public void SetupCloseAction(Action<bool> action) {
		closeAction = action;
	}
}
