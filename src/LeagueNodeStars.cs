using UnityEngine;

/// <summary>
/// The stars shown under a league map node for the event's stored result.
/// </summary>
public class LeagueNodeStars : MonoBehaviour {
	/// <summary>
	/// One object per star; the first ones earned are lit.
	/// </summary>
	public GameObject[] stars;

	/// <summary>
	/// The result's value is the star count; no result lights none.
	/// </summary>
	public void SetStarValue(EventResultType? result) {
		int count = result == null ? 0 : (int)result.Value;

		for (int i = 0; i < stars.Length; i++) {
			stars[i].SetActive(i < count);
		}
	}

	/// <summary>
	/// Needs a TweenToggle on the same object. The immediate flag is passed through.
	/// </summary>
	public void Show(bool show, bool immediate) {
		if (show) {
			GetComponent<TweenToggle>().Show(immediate);
		} else {
			GetComponent<TweenToggle>().Hide(immediate);
		}
	}
}
