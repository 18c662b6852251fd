using System;

/// <summary>
/// Small shared helpers.
/// </summary>
public static class Utility
{
	public static void SwapValues<T>(ref T a, ref T b)
	{
		T temp = a;
		a = b;
		b = temp;
	}

	/// <summary>
	/// format takes minutes, seconds and hundredths, e.g. "{0}:{1:00}.{2:00}s".
	/// </summary>
	public static string FormatTimeString(float seconds, string format)
	{
		int hundredths = (int)Math.Round(seconds * 100);
		return string.Format(format, hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}

	/// <summary>
	/// Whole metres, e.g. 1234.7 gives "1234m".
	/// </summary>
	public static string FormatDistanceString(float distance)
	{
		return string.Format("{0}m", (int)distance);
	}
}
