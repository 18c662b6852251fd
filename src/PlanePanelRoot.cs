/*
 * Button handlers for the plane panel's root menu. Skins, upgrade and back are forwarded to the
 * PlaneSelectController found among its parents, and race starts through TitleUI. The ControlGroup
 * is fetched in Awake and exposed for other code.
 */
using UnityEngine;

[RequireComponent(typeof(ControlGroup))]
public class PlanePanelRoot : MonoBehaviour
{
	[HideInInspector]
	public ControlGroup controlGroup;

	PlaneSelectController planeSelectController;
		
	void Awake()
	{
		controlGroup = GetComponent<ControlGroup>();
		planeSelectController = NGUITools.FindInParents<PlaneSelectController>(this.gameObject);
	}

	// Use this for initialization
	void Start ()
	{	

	}

    /// <summary>
    /// An Action2 press is handled the same way as the back button.
    /// </summary>
    void OnPressAction2()
    {
        OnClick_Back();
    }

    public void OnClick_Skins()
    {
        planeSelectController.Skins();
    }

    public void OnClick_Upgrade()
    {
        planeSelectController.Upgrade();
    }

	public void OnClick_Race()
	{	
		TitleUI.LoadEvent();
	}

    public void OnClick_Back()
    {
        // Previews are cleared before navigating back.
        planeSelectController.ClearPreviews();
        planeSelectController.Back();
    }
}
