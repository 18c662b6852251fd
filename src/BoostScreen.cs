using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Offers a start boost before the race. The close action gets the player's choice when the screen
/// closes: true from the boost button, false from the skip button or when the offer times out.
/// </summary>
public class BoostScreen : BaseHUD {
	public float timeout = 5f;

	private Action<bool> closeAction;

	public void SetupCloseAction(Action<bool> action) {
		closeAction = action;
	}

	public override void Show() {
		base.Show();
		StopAllCoroutines();
		StartCoroutine(CloseAfterTimeout());
	}

	/// <summary>
	/// Hiding from outside withdraws the offer without calling the close action.
	/// </summary>
	public override void Hide() {
		StopAllCoroutines();
		closeAction = null;
		base.Hide();
	}

	public void OnClick_Boost() {
		Close(true);
	}

	public void OnClick_Skip() {
		Close(false);
	}

	private IEnumerator CloseAfterTimeout() {
		yield return new WaitForSeconds(timeout);
		Close(false);
	}

	/// <summary>
	/// The action runs once, after the screen starts hiding.
	/// </summary>
	private void Close(bool boost) {
		Action<bool> action = closeAction;
		Hide();
		if (action != null)
			action(boost);
	}
}
