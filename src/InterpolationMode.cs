/// <summary>
/// Curve applied by MathUtility.Interpolate.
/// </summary>
public enum InterpolationMode {
	Smooth,
}
