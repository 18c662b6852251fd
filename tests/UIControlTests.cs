using System.Collections.Generic;
using UnityEngine;

// The game's UI controls: toggles tween between shown and hidden, groups take focus and pass presses
// on, labels localise their keys, tickers count.
public class UIControlTests
{
	public UIControlTests() { Host.Reset(); }

	// A press receiver on a group's object, as HUDController and the plane panels are.
	class PressLog : MonoBehaviour
	{
		public List<string> presses = new List<string>();
		void OnPressBack() { presses.Add("back"); }
		void OnPressLeft() { presses.Add("left"); }
	}

	static TweenToggle Toggle(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<UIWidget>().alpha = 0f;
		return go.AddComponent<TweenToggle>();
	}

	[Fact]
	public void ToggleTweensShowAndHideAndSwapsButtons()
	{
		TweenToggle toggle = Toggle("Panel");
		UIWidget widget = toggle.GetComponent<UIWidget>();
		List<string> done = new List<string>();
		toggle.OnShowComplete += t => done.Add("shown");
		toggle.OnHideComplete += t => done.Add("hidden");

		// A tween takes its duration; it is shown from the call, complete at the end.
		toggle.Show(false);
		Assert.True(toggle.isShown && toggle.isTweening);
		Host.Run(0.15f);
		Assert.InRange(widget.alpha, 0.3f, 0.7f);
		Assert.Empty(done);
		Host.Run(0.2f);
		Assert.Equal(1f, widget.alpha);
		Assert.False(toggle.isTweening);
		Assert.Equal(new[] { "shown" }, done);

		// An immediate hide completes at once; hiding first then showing replays the tween.
		toggle.Hide(true);
		Assert.Equal(0f, widget.alpha);
		Assert.Equal(new[] { "shown", "hidden" }, done);
		toggle.Show(false);
		Assert.True(toggle.isTweening);

		// The plane select action button swaps by HideThenShow and ignores presses mid-swap.
		TweenToggle buy = Toggle("Buy");
		TweenToggle race = Toggle("Race");
		PlaneSelectActionButton button = new GameObject("Action").AddComponent<PlaneSelectActionButton>();
		button.buyButton = buy;
		button.raceButton = race;
		buy.Show(true);
		button.SetToRace();
		Assert.False(buy.isShown);
		Assert.False(race.isShown);
		Assert.True(buy.isTweening);
		Host.Run(0.35f);
		Assert.True(race.isShown && race.isTweening);
		Host.Run(0.35f);
		Assert.True(race.isShown && !race.isTweening && !buy.isShown);
		Assert.Equal(1f, race.GetComponent<UIWidget>().alpha);
		Assert.Equal(0f, buy.GetComponent<UIWidget>().alpha);

		// An inactive object cannot tween, so it changes at once.
		TweenToggle off = Toggle("Off");
		off.gameObject.SetActive(false);
		off.Show(false);
		Assert.True(off.isShown && !off.isTweening);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GroupsStackFocusPassPressesAndSelectDefaults()
	{
		ControlGroup hud = new GameObject("HUD").AddComponent<ControlGroup>();
		PressLog hudLog = hud.gameObject.AddComponent<PressLog>();
		ControlGroup menu = new GameObject("Menu").AddComponent<ControlGroup>();
		PressLog menuLog = menu.gameObject.AddComponent<PressLog>();
		ControlButton first = new GameObject("First").AddComponent<ControlButton>();
		first.transform.parent = menu.transform;
		ControlButton second = new GameObject("Second").AddComponent<ControlButton>();
		second.transform.parent = menu.transform;
		second.defaultSelection = true;

		// Presses go to the focused group's object only; none without a focused group.
		ControlGroup.Press("OnPressBack");
		hud.Focus();
		ControlGroup.Press("OnPressBack");
		Assert.Equal(new[] { "back" }, hudLog.presses);

		// Focusing over a group keeps it below; discarding the top gives it the focus back.
		ControlGroupFocusAction focus = new ControlGroupFocusAction { group = menu, setDefaultControl = true };
		focus.OnEnter();
		Assert.True(focus.Finished);
		Assert.Same(menu, ControlGroup.focused);
		Assert.Same(second, menu.selected);
		ControlGroup.Press("OnPressLeft");
		Assert.Equal(new[] { "left" }, menuLog.presses);
		menu.Discard();
		Assert.Same(hud, ControlGroup.focused);

		// With discardPreviousFocus the old group is dropped, but never the target itself.
		focus = new ControlGroupFocusAction { group = menu, discardPreviousFocus = true };
		focus.OnEnter();
		focus.OnEnter();
		Assert.Same(menu, ControlGroup.focused);
		menu.Discard();
		Assert.Null(ControlGroup.focused);

		// A button takes the selection; resetting to the default does not focus the group.
		first.Select();
		Assert.Same(first, menu.selected);
		new ControlGroupResetDefaultAction { group = menu }.OnEnter();
		Assert.Same(second, menu.selected);
		Assert.Null(ControlGroup.focused);

		// A destroyed group leaves the focus.
		hud.Focus();
		Object.Destroy(hud.gameObject);
		Host.Step(0.1f);
		Assert.Null(ControlGroup.focused);
	}

	[Fact]
	public void LabelsLocaliseKeysAndTickersCount()
	{
		string language = Localization.language;
		Localization.Set("Test", new Dictionary<string, string> { { "YES", "Oui" } });
		ControlLabel label = new GameObject("Label").AddComponent<ControlLabel>();
		label.text = "YES";
		Assert.Equal("Oui", label.text);
		Localization.Set("Other", new Dictionary<string, string> { { "YES", "Ja" } });
		Assert.Equal("Ja", label.text);
		label.text = "12 km";
		Assert.Equal("12 km", label.text);
		Localization.language = language;

		ControlNumberLabel number = new GameObject("Rank").AddComponent<ControlNumberLabel>();
		number.value = 3;
		Assert.Equal("3", number.text);

		// A ticker counts over its duration and the next count starts where it stopped.
		ValueTicker ticker = label.gameObject.AddComponent<ValueTicker>();
		ticker.format = "0/45";
		ticker.SetData(ticker.startValue, 20, false);
		Host.Run(0.5f);
		Assert.Equal("10/45", label.text);
		Host.Run(0.6f);
		Assert.Equal("20/45", label.text);
		ticker.SetData(ticker.startValue, 30, true);
		Assert.Equal("30/45", label.text);
		Assert.Equal(30f, ticker.startValue);
		Assert.Empty(Host.Exceptions);
	}
}
