// Stand-in for the Unity engine's LayerMask value type: a bit mask of physics layers (bit n = layer n).
namespace UnityEngine
{
	public struct LayerMask
	{
		int mask;

		public int value
		{
			get { return mask; }
			set { mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.mask;
		}
	}
}
