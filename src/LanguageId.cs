/// <summary>
/// Language ids stored by OptionsManager and set on the language buttons.
/// </summary>
public static class LanguageId {
	public const string English = "English";
}
