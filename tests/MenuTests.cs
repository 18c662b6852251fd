using UnityEngine;
using HutongGames.PlayMaker;

// The global menus, their fades, and the state-machine actions of the menus.
public class MenuTests
{
	public MenuTests() { Host.Reset(); PlayState.current = new PlayState(); }

	[Fact]
	public void MenusOpenStackAndCloseThroughGlobalUI()
	{
		GameSettings settings = SceneBuilder.Launch();
		UIMenuRoot root = UIMenuRoot.Global;
		GameObject options = root.menus[0].gameObject, language = root.menus[1].gameObject, credits = root.menus[2].gameObject;

		// Credits open over the options; Back closes only the credits, once hidden.
		GlobalUI.Options();
		GlobalUI.Credits();
		Assert.True(GlobalUI.isOpen);
		Host.Run(0.5f);
		GlobalUI.Back();
		Assert.True(credits.activeSelf);
		Host.Run(0.5f);
		Assert.False(credits.activeSelf);
		Assert.True(options.activeSelf);
		GlobalUI.Back(true);
		Assert.False(options.activeSelf);
		Assert.False(GlobalUI.isOpen);
		GlobalUI.Back();

		// The language menu shows the stored choice when it opens, and its back button closes it.
		GlobalUI.LanguageSelect();
		Assert.True(language.GetComponentsInChildren<UIToggle>()[0].value);
		language.GetComponent<LanguageUIController>().OnClick_Back();
		Host.Run(0.5f);
		Assert.False(language.activeSelf);

		// The race result is stored before the event-over menu opens; pause opens over it.
		var result = new EventResult { league = settings.leagues[0], leagueEvent = settings.leagues[0].events[0], normal = 0.66f };
		GlobalUI.EventOver(result);
		GlobalUI.Pause();
		Assert.Same(result, PlayState.current.eventResult);
		Assert.Equal((EventResultType)2, ProfileManager.GetEventResult(result.league, result.leagueEvent));
		Assert.True(root.menus[3].gameObject.activeSelf && root.menus[4].gameObject.activeSelf);
		GlobalUI.Back(true);
		Assert.False(root.menus[3].gameObject.activeSelf);
		Assert.True(root.menus[4].gameObject.activeSelf);

		// The input trap opens over the rest and closes on Back.
		GlobalUI.InputTrap();
		Assert.True(root.menus[5].gameObject.activeSelf);
		GlobalUI.Back(true);
		Assert.False(root.menus[5].gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AMenuReopenedWhileHidingStaysAndIsLoadedFollowsTheRoot()
	{
		UIMenuRoot root = SceneBuilder.BuildGlobalUI();
		Assert.True(UIMenuRoot.isLoaded(UIMenuRoot.UIMenuRootType.Title));
		GlobalUI.Options();
		Host.Run(0.5f);
		GlobalUI.Back();
		Host.Step(0.1f);
		GlobalUI.Options();
		Host.Run(0.5f);
		Assert.True(root.menus[0].gameObject.activeSelf);
		Assert.True(GlobalUI.isOpen);

		Object.Destroy(root.gameObject);
		Host.Step(0.02f);
		Assert.False(UIMenuRoot.isLoaded(UIMenuRoot.UIMenuRootType.Title));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FadesCoverAndClearTheScreenThenCallBack()
	{
		UIMenuRoot root = SceneBuilder.BuildGlobalUI();
		UIWidget curtain = root.fader.curtain;
		int calls = 0, clicks = 0;

		GlobalUI.FadeOut(() => calls++);
		Host.Run(0.3f);
		Assert.Equal(0, calls);
		Host.Run(0.2f);
		Assert.Equal(1, calls);
		Assert.Equal(1f, curtain.alpha);

		// The default fade in waits 0.3 s, then takes 0.4 s.
		GlobalUI.FadeIn(() => calls++);
		Host.Run(0.5f);
		Assert.Equal(1, calls);
		Assert.True(curtain.gameObject.activeSelf);
		Host.Run(0.3f);
		Assert.Equal(2, calls);
		Assert.False(curtain.gameObject.activeSelf);

		// Out and in: the callback runs while covered, a tap reaches the caller, then it clears.
		GlobalUI.FadeOutIn(() => calls++, () => clicks++);
		Host.Run(0.5f);
		Assert.Equal(3, calls);
		root.fader.gameObject.SendMessage("OnClick");
		Assert.Equal(1, clicks);
		Host.Run(0.5f);
		Assert.False(curtain.gameObject.activeSelf);

		// A new fade replaces a running one, whose callback never runs.
		GlobalUI.FadeOut(() => calls += 10);
		GlobalUI.FadeOut(0.1f, () => calls++);
		Host.Run(0.6f);
		Assert.Equal(4, calls);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StateMachineActionsFocusResetToggleAndBlockInput()
	{
		var go = new GameObject("Menus");
		ControlGroup first = SceneBuilder.Child<ControlGroup>(go, "First");
		ControlGroup second = SceneBuilder.Child<ControlGroup>(go, "Second");
		ControlButton preferred = SceneBuilder.Child<ControlButton>(second.gameObject, "Preferred");
		ControlButton other = SceneBuilder.Child<ControlButton>(second.gameObject, "Other");
		preferred.defaultSelection = true;

		// Focusing with discard drops the old group and selects the default control.
		Enter(new ControlGroupFocusAction { group = first });
		Enter(new ControlGroupFocusAction { group = second, discardPreviousFocus = true, setDefaultControl = true });
		Assert.Same(second, ControlGroup.focused);
		Assert.Same(preferred, second.selected);
		second.Discard();
		Assert.Null(ControlGroup.focused);

		// Resetting selects the default again without focusing.
		other.Select();
		Enter(new ControlGroupResetDefaultAction { group = second });
		Assert.Same(preferred, second.selected);
		Assert.Null(ControlGroup.focused);

		UIModeToggle toggle = SceneBuilder.Child<UIModeToggle>(go, "Tilt");
		SceneBuilder.Fill(toggle, toggle.gameObject);
		Enter(new ModeToggleSelectedAction { toggle = toggle, selected = false });
		Assert.False(toggle.selectedMarker.activeSelf);
		Enter(new ModeToggleSelectedAction { toggle = toggle, selected = true });
		Assert.True(toggle.selectedMarker.activeSelf);

		// Input is blocked from entering the state until leaving it.
		PlaneSelectController planeSelect = SceneBuilder.Child<PlaneSelectController>(go, "Plane Select");
		var block = new PlaneSelectBlockInput();
		Enter(block);
		Assert.False(ControlManager.AllowInput);
		Assert.True(planeSelect.blockInput);
		block.OnExit();
		Assert.True(ControlManager.AllowInput);
		Assert.False(planeSelect.blockInput);
		Assert.Empty(Host.Exceptions);
	}

	static void Enter(FsmStateAction action)
	{
		action.OnEnter();
		Assert.True(action.Finished);
	}
}
