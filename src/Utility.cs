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
		throw new NotImplementedException();
	}

	public static string FormatDistanceString(float distance)
	{
		throw new NotImplementedException();
	}
}
