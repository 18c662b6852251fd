using System;
using UnityEngine;

// The language chooser stores the choice, and the game's texts follow it.
public class LanguageTests : IDisposable
{
	public LanguageTests()
	{
		Host.Reset();
		StringTableManager.loaded = false;
		Localization.language = null;
	}

	public void Dispose()
	{
		Localization.language = null;
	}

	// The scene's string tables hold the texts the game ships.
	static void LoadTexts()
	{
		SceneBuilder.AddStringTables(new GameObject("strings"));
	}

	static UIToggle AddButton(GameObject menu, string languageId)
	{
		var go = new GameObject(languageId);
		go.transform.parent = menu.transform;
		go.AddComponent<UIToggle>();
		go.AddComponent<ControlElement>();
		go.AddComponent<LanguageButton>().languageId = languageId;
		return go.GetComponent<UIToggle>();
	}

	[Fact]
	public void ChoosingALanguageStoresItAndLocaliseAnswersInIt()
	{
		LoadTexts();
		var menu = new GameObject("language menu");
		var english = AddButton(menu, LanguageId.English);
		var french = AddButton(menu, "French");
		menu.AddComponent<LanguageUIController>();
		menu.SendMessage("OnMenuOpen");
		Assert.True(english.value);
		Assert.False(french.value);

		// The player picks French: the group turns English off, then French on.
		english.value = false;
		french.value = true;

		Assert.Equal("French", PlayerPrefs.GetString("ACTIVE_LANGUAGE"));
		Assert.Equal("Oui", ServiceManager.Localise(LanguageKeys.Yes));
		Assert.Equal("Achat échoué", Localization.Get("PURCHASE_FAILED"));
		Assert.Equal("Tu as récupéré 40 pièces.", ServiceManager.Localise(LanguageKeys.RewardClaimedDescription, new object[] { 40 }));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void NoChoiceMeansEnglishAndUnknownLanguagesAnswerKeys()
	{
		LoadTexts();
		var menu = new GameObject("language menu");
		var english = AddButton(menu, LanguageId.English);
		menu.AddComponent<LanguageUIController>();
		menu.SendMessage("OnMenuOpen");
		// Unselecting every button changes nothing, and with no stored choice the texts are English.
		english.value = false;
		Assert.False(PlayerPrefs.HasKey("ACTIVE_LANGUAGE"));
		ServiceManager.RefreshLanguage();
		Assert.Equal("Hover Racing", ServiceManager.Localise(LanguageKeys.TailDrift));

		// A language with no table answers with the keys themselves.
		OptionsManager.SetLanguage("Klingon");
		ServiceManager.RefreshLanguage();
		Assert.Equal(LanguageKeys.No, ServiceManager.Localise(LanguageKeys.No));
		Assert.Empty(Host.Exceptions);
	}
}
