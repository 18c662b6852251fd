using UnityEngine;

// Dialogs: a modal stack whose buttons run the callers' callbacks.
public class DialogTests
{
	public DialogTests() { Host.Reset(); }

	[Fact]
	public void StackedDialogsCloseTopFirstBeforeCallbacksAndAfterDelays()
	{
		DialogManager.Dismiss();
		Dialogs.PleaseWait();
		var wait = DialogManager.current;

		// A confirm dialog over the wait: No closes it without the callback; Yes closes it first.
		Dialog shownInCallback = null;
		Dialogs.ReplayRace(() => shownInCallback = DialogManager.current);
		DialogManager.current.OnClick_Button1();
		Assert.Same(wait, DialogManager.current);
		Dialogs.ReplayRace(() => shownInCallback = DialogManager.current);
		DialogManager.current.OnClick_Button2();
		Assert.Same(wait, shownInCallback);

		// The delayed dismiss closes the wait dialog, then calls back.
		bool dismissed = false;
		DialogManager.Dismiss(1f, () => dismissed = !DialogManager.isOpen);
		Host.Run(0.5f);
		Assert.True(DialogManager.isOpen);
		Host.Run(0.6f);
		Assert.True(dismissed);
		Assert.False(DialogManager.isOpen);

		// The delayed please-wait calls back and stays open.
		bool waited = false;
		Dialogs.PleaseWait(0.5f, () => waited = true);
		Host.Run(0.6f);
		Assert.True(waited);
		Assert.True(DialogManager.isOpen);

		Assert.True(Dialogs.CheckInternet());
		Host.SetInternetReachability(NetworkReachability.NotReachable);
		Assert.False(Dialogs.CheckInternet());
		Assert.Empty(Host.Exceptions);
	}
}
