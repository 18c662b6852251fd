using System;
using UnityEngine;

/// <summary>
/// Opens and closes the game's modal dialogs. Dismiss tolerates having nothing open, and a
/// dismissed dialog is closed before its callback runs.
/// </summary>
public static class DialogManager {
	public static bool isOpen {
		get { throw new NotImplementedException(); }
	}

	public static void Open(string title, string message, string button1, Action onButton1, string button2, Action onButton2, bool closeable) {
		throw new NotImplementedException();
	}

	/// <summary>
	/// Opens the platform's own dialog with a No and a Yes button.
	/// </summary>
	public static void OpenNative(string title, string message, string btnNo, Action onNo, string btnYes, Action onYes) {
		throw new NotImplementedException();
	}

	public static void Dismiss() {
		throw new NotImplementedException();
	}

	/// <summary>
	/// Closes the open dialog after delay seconds, then calls callback.
	/// </summary>
	public static void Dismiss(float delay, Action callback) {
		throw new NotImplementedException();
	}
}
