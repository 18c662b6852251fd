/// <summary>
/// The menus UIMenuRoot.Open can show.
/// </summary>
public enum MenuType {
	Options,
	LanguageSelect,
	InputTrap,
	Credits,
	Pause,
	EventOver,
}
