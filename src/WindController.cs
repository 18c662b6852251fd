/*
 * Publishes wind settings to shaders every frame, in edit mode too: direction is taken from this
 * object's forward axis and sent with strength as one global vector.
 */
using UnityEngine;
[ExecuteInEditMode]
public class WindController : MonoBehaviour {

    public Vector3 direction;
	[Range(0,25)]
    public float strength;
	[Range(0,1)]
	public float turbulence;
    public int runtimeFactor = 1;

    void Awake()
    {
    }

    void Update()
    {
        direction = transform.forward;
        // Strength rides in the w component, so shaders read direction from xyz and strength from
        // w.
        Shader.SetGlobalVector("_WindDirection", new Vector4(direction.x, direction.y, direction.z, strength));
		// Scales the 0..1 slider to 0..5.
		Shader.SetGlobalFloat("_WindTurbulence", turbulence * 5);
    }
	
	void OnDrawGizmos(){
		// Arrow along the transform's rotation shows the wind direction in the editor.
		DebugUtility.DrawArrow(transform.position, transform.rotation, 15f, 5f, 30f, Color.blue, true);
	}
}
