using UnityEngine;

/// <summary>
/// Gizmo drawing helpers for OnDrawGizmos.
/// </summary>
public static class DebugUtility {
	/// <summary>
	/// A shaft of length along the rotation's forward, and two head lines of headLength swept back by
	/// headAngle degrees either side. There is no gizmo drawing here, so both kinds draw debug lines.
	/// </summary>
	public static void DrawArrow(Vector3 position, Quaternion rotation, float length, float headLength, float headAngle, Color color, bool gizmo) {
		Vector3 tip = position + rotation * Vector3.forward * length;
		Debug.DrawLine(position, tip, color, 0f);
		Debug.DrawRay(tip, rotation * Quaternion.Euler(0f, 180f + headAngle, 0f) * Vector3.forward * headLength, color, 0f);
		Debug.DrawRay(tip, rotation * Quaternion.Euler(0f, 180f - headAngle, 0f) * Vector3.forward * headLength, color, 0f);
	}
}
