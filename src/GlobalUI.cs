/*
 * Static shortcuts to the global menu root: each menu method opens one MenuType, Back closes the
 * active menu, and the fade methods drive the root's fader with black unless a colour is given.
 */
using System;
using UnityEngine;

public static class GlobalUI
{
	public static void Options(){
		UIMenuRoot.Global.Open(MenuType.Options);
	}

	public static void LanguageSelect(){
		UIMenuRoot.Global.Open(MenuType.LanguageSelect);
	}

	public static void InputTrap(){
		UIMenuRoot.Global.Open(MenuType.InputTrap);
	}

	public static void Credits(){
		UIMenuRoot.Global.Open(MenuType.Credits);
	}

	public static void Pause(){
		UIMenuRoot.Global.Open(MenuType.Pause);
	}

	/// <summary>
	/// The result is stored before the menu opens so the EventOver menu can read it from PlayState.
	/// </summary>
	public static void EventOver(EventResult eventResult){
		PlayState.current.SetEventResult(eventResult);

		UIMenuRoot.Global.Open(MenuType.EventOver);
	}

	public static void Back(bool immediate = false){
		UIMenuRoot.Global.CloseActive(immediate);
	}

	public static void FadeIn(float duration, float delay, Action callback = null){
		UIMenuRoot.Global.fader.FadeIn(Color.black, duration, delay, callback, null);
	}

	/// <summary>
	/// Defaults to a 0.4 second fade after a 0.3 second delay. FadeOut and the short FadeOutIn use
	/// the same 0.4 second duration.
	/// </summary>
	public static void FadeIn(Action callback = null){
		UIMenuRoot.Global.fader.FadeIn(Color.black, 0.4f, 0.3f, callback, null);
	}

	public static void FadeOut(float duration, Action callback = null){
		UIMenuRoot.Global.fader.FadeOut(Color.black, duration, callback, null);
	}

	public static void FadeOut(Action callback = null){
		UIMenuRoot.Global.fader.FadeOut(Color.black, 0.4f, callback, null);
	}
	
	public static void FadeOutIn(Action onFadeOut = null, Action onClick = null){
		UIMenuRoot.Global.fader.FadeOutIn(Color.black, 0.4f, onFadeOut, onClick);
	}

	public static void FadeOutIn(Color colour, float duration, Action onFadeOut = null, Action onClick = null){
		UIMenuRoot.Global.fader.FadeOutIn(colour, duration, onFadeOut, onClick);
	}

	public static bool isOpen{
		get{
			return UIMenuRoot.Global.isOpen;
		}
	}
}
