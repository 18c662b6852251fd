using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The pre-race countdown. HUDController shows it from Awake and runs StartCountdown as a
/// coroutine.
/// </summary>
public class CountdownHUD : BaseHUD {
	public IEnumerator StartCountdown() {
		throw new NotImplementedException();
	}
}
