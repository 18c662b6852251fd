/*
 * Marker attributes for inspector fields: one for enum flags, and float or integer ranges holding
 * min and max bounds, the float one also a snap step.
 */
using UnityEngine;

public class EnumFlagsAttribute : PropertyAttribute
{
    public EnumFlagsAttribute() { }
}
public class FloatRangeAttribute : PropertyAttribute
{
	public readonly float min, max, snap;
	
	public FloatRangeAttribute( float min, float max, float snap = 0.1f )
	{
		this.min = min; this.max = max; this.snap = snap;
	}
}

public class IntRangeAttribute : PropertyAttribute
{
	public readonly int min, max;
	
	public IntRangeAttribute( int min, int max )
	{
		this.min = min; this.max = max;
	}
}
