/*
 * Hands its source league map to the title UI if that menu root is loaded, or else to a
 * LeagueUIController found in the scene, and then removes itself; if neither exists it stays.
 */
using UnityEngine;

public class LeagueMapLoader : MonoBehaviour
{
	public LeagueMapController source;

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the object is also deactivated to stop it
	/// acting now.
	/// </summary>
	private void DestroySelf(){
		Destroy(gameObject);

		var components = GetComponents<MonoBehaviour>();
		foreach(var component in components){
			component.gameObject.SetActive(false);
		}
	}

	void Start(){
		if(UIMenuRoot.isLoaded(UIMenuRoot.UIMenuRootType.Title)){
			TitleUI.AssignLeagueMap(source);

			DestroySelf();
		}
		else{
			var controller = FindObjectOfType<LeagueUIController>();

			if(controller != null){
				controller.SetActiveMap(source);

				DestroySelf();
			}
		}
	}
}
