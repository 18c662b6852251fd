/*
 * Keeps a group of language toggles in step with the stored language setting and applies the
 * user's choice. Buttons are gathered once on Awake, so buttons added later are not handled. Each
 * time the menu opens, every toggle is set to match the saved language. A change applies the first
 * selected button's language and refreshes services.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageUIController : MonoBehaviour
{
	private List<LanguageButton> buttons;

	private bool eventsRegistered;

	void Awake(){
		buttons = new List<LanguageButton>();
		buttons.AddRange(gameObject.GetComponentsInChildren<LanguageButton>());
	}

	void Start(){

	}

	void OnMenuOpen(){
		Refresh();
	}

	public void EmailLanguage(){
		Application.OpenURL (ServiceManager.Settings.languageContactUrl);
	}

	private void Refresh(){
		var language = OptionsManager.GetLanguage();

		foreach(var button in buttons){
			var toggle = button.GetComponent<UIToggle>();
			var isSelected = button.languageId == language;	

			toggle.value = isSelected;
			toggle.isChecked = isSelected;
			toggle.startsActive = isSelected;

			button.GetComponent<ControlElement>().defaultSelection = isSelected;

			// Handlers are added only on the first refresh, so reopening the menu does not stack
			// duplicate callbacks. The delegate binds by method name, so renaming
			// OnChange_Language breaks it.
			if(!eventsRegistered){
				toggle.onChange.Add(new EventDelegate(this, "OnChange_Language"));
			}
		}

		eventsRegistered = true;
	}

	private void OnChange_Language(){
		foreach(var button in buttons){
			if(button.isSelected){
				ChangeLanguage(button.languageId);
				return;
			}
		}
	}

	public void ChangeLanguage(string language){
		OptionsManager.SetLanguage(language);
		ServiceManager.RefreshLanguage();
	}

	public void OnClick_Back(){
		GlobalUI.Back();
	}
}
