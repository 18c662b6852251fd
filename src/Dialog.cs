using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One open modal dialog, made and closed by DialogManager. Its buttons run the actions the opener
/// passed; a button with no label is not shown and does nothing. With closeOnPress, a pressed
/// button first closes the dialog.
/// </summary>
public class Dialog : MonoBehaviour {
	public string title;
	public string message;
	public string button1;
	public string button2;
	public Action onButton1;
	public Action onButton2;
	public bool closeable;
	public bool closeOnPress;

	public void OnClick_Button1() {
		if (button1 != null) Press(onButton1);
	}

	public void OnClick_Button2() {
		if (button2 != null) Press(onButton2);
	}

	void Press(Action action) {
		if (closeOnPress) DialogManager.Close(this);
		if (action != null) action();
	}

	/// <summary>
	/// The close button of a closeable dialog closes it without running any action.
	/// </summary>
	public void OnClick_Close() {
		if (closeable) DialogManager.Close(this);
	}

	public IEnumerator CallAfter(float delay, Action callback) {
		yield return new WaitForSeconds(delay);
		callback();
	}

	public IEnumerator CloseAfter(float delay, Action callback) {
		yield return new WaitForSeconds(delay);
		DialogManager.Close(this);
		callback();
	}
}
