using System;
using UnityEngine;

/// <summary>
/// Handling and boost stats of a plane, or deltas added by an upgrade.
/// </summary>
[Serializable]
public class VehicleStats
{
	/// <summary>
	/// One boost stage. A struct, so copies are independent.
	/// </summary>
	[Serializable]
	public struct BoostLevel
	{
		public float duration;
		public float speed;
		public float hoverForceFactor;
		public Color fxColor;

		/// <summary>
		/// This level with delta's numbers added; the effect colour stays this level's.
		/// </summary>
		public BoostLevel Upgrade(BoostLevel delta)
		{
			BoostLevel result = this;
			result.duration += delta.duration;
			result.speed += delta.speed;
			result.hoverForceFactor += delta.hoverForceFactor;
			return result;
		}
	}

	public float linearDrag;
	public float lateralDrag;
	public float gravityStrength;
	public float enginePower;
	public float accelerationPower;
	public float decelerationPower;
	public float hoverStrength;
	public float turnSpeed;

	public BoostLevel boostLevel1;
	public BoostLevel boostLevel2;
	public BoostLevel boostLevel3;
}
