using System;
using UnityEngine;

/// <summary>
/// Gizmo drawing helpers for OnDrawGizmos.
/// </summary>
public static class DebugUtility {
	public static void DrawArrow(Vector3 position, Quaternion rotation, float length, float headLength, float headAngle, Color color, bool gizmo) {
		throw new NotImplementedException();
	}
}
