using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the game's modal dialogs. Dismiss tolerates having nothing open, and a
/// dismissed dialog is closed before its callback runs.
/// </summary>
public static class DialogManager {
	static readonly List<Dialog> stack = new List<Dialog>();

	/// <summary>
	/// The dialog on top, the one the player sees and presses; null when none is open.
	/// </summary>
	public static Dialog current {
		get {
			// Dialogs destroyed with their scene drop out.
			stack.RemoveAll(d => d == null);
			return stack.Count > 0 ? stack[stack.Count - 1] : null;
		}
	}

	public static bool isOpen {
		get { return current != null; }
	}

	/// <summary>
	/// The buttons only run their actions; the caller dismisses the dialog.
	/// </summary>
	public static void Open(string title, string message, string button1, Action onButton1, string button2, Action onButton2, bool closeable) {
		Show(title, message, button1, onButton1, button2, onButton2, closeable, false);
	}

	/// <summary>
	/// Opens a game dialog, in place of the platform's own, with a No and a Yes button. Like a
	/// platform dialog, it closes itself when a button is pressed, before the button's action runs.
	/// </summary>
	public static void OpenNative(string title, string message, string btnNo, Action onNo, string btnYes, Action onYes) {
		Show(title, message, btnNo, onNo, btnYes, onYes, false, true);
	}

	/// <summary>
	/// Puts a new dialog on top of any open ones. With closeOnPress, a pressed button closes the
	/// dialog before its action runs.
	/// </summary>
	public static Dialog Show(string title, string message, string button1, Action onButton1, string button2, Action onButton2, bool closeable, bool closeOnPress) {
		Dialog dialog = new GameObject("Dialog").AddComponent<Dialog>();
		dialog.title = title;
		dialog.message = message;
		dialog.button1 = button1;
		dialog.onButton1 = onButton1;
		dialog.button2 = button2;
		dialog.onButton2 = onButton2;
		dialog.closeable = closeable;
		dialog.closeOnPress = closeOnPress;
		stack.Add(dialog);
		Debug.Log("Dialog: " + title);
		return dialog;
	}

	/// <summary>
	/// Closes the dialog on top; the one below, if any, shows again.
	/// </summary>
	public static void Dismiss() {
		Dialog dialog = current;
		if (dialog != null) Close(dialog);
	}

	/// <summary>
	/// Closes the open dialog after delay seconds, then calls callback. The dialog on top now is
	/// the one closed, even if another opens over it meanwhile. With none open, callback runs at once.
	/// </summary>
	public static void Dismiss(float delay, Action callback) {
		Dialog dialog = current;
		if (dialog == null) {
			callback();
			return;
		}
		dialog.StartCoroutine(dialog.CloseAfter(delay, callback));
	}

	public static void Close(Dialog dialog) {
		stack.Remove(dialog);
		UnityEngine.Object.Destroy(dialog.gameObject);
	}
}
