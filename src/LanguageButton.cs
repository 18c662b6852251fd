/*
 * One language choice in the language menu. It finds the nearest LanguageUIController above it on
 * Awake and reports selection from its required UIToggle.
 */
using UnityEngine;

[RequireComponent(typeof(UIToggle))]
public class LanguageButton : MonoBehaviour
{
	private LanguageUIController controller;
	public string languageId;

	private UIToggle toggle;

	void Awake(){
		controller = NGUITools.FindInParents<LanguageUIController>(gameObject);
		toggle = GetComponent<UIToggle>();
	}

	void OnChange(){
		Debug.Log("Changed");
	}

	void Start(){

	}

	public bool isSelected{
		get{
			return toggle.value;
		}
	}
}
