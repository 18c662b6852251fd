using UnityEngine;


/// <summary>
/// Single follower that moves its object onto the map's focused node. It runs in LateUpdate so it
/// sees the focus chosen during the frame.
/// </summary>
public class LeagueCameraFollower : MonoBehaviour
{
	/// <summary>
	/// Instance of the camera follower
	/// </summary>
	/// <value>The instance.</value>
	public static LeagueCameraFollower Instance { get; private set; }

	/// <summary>
	/// The focus point for this camera
	/// </summary>
	public LeagueMapController map;
	//The target location for this camera

	private Vector3 target;

	//The speed at which the camera should move in lerping mode.
	public float speed;

	//Moves towards the target gradually instead of snapping to it
	public bool lerp;

	//The horizontal offset that the camera will never veer from
	public float horOffset;

	// Use this for initialization
	void Start ()
	{

	}

	/// <summary>
	/// Creates the singleton instance of the Camera Controller
	/// </summary>
	void Awake() {
		// A second follower destroys itself at once, so Instance keeps pointing at the first.
		if (Instance != null) {
			Debug.LogError("Cannot have more than one LeagueCameraFollower. Source: " + gameObject.name);
			DestroyImmediate(gameObject);
			return;
		}

		Instance = this;
	}

	/// <summary>
	/// Clears out the static instance holder
	/// </summary>
	void OnDestroy() {
		// The check keeps a destroyed duplicate from clearing the live instance.
		if (Instance == this)
			Instance = null;
	}
	
	// LateUpdate is called once per frame
	void LateUpdate ()
	{				
		if (map == null)
			return;

		// The offset runs along the focus transform's right axis, so it turns with that transform.
		target = map.focusTarget.transform.position + map.focusTarget.transform.right * horOffset;

		//If we are lerping, do that
		if (lerp)  {
			// With speed 5 at 60 fps this covers about 8% of the remaining gap per frame. It eases
			// in without landing exactly on the target.
			transform.position = Vector3.Lerp (transform.position, target, Time.deltaTime * speed);
		} else
			transform.position = target;
	}
}
