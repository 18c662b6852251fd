using System;
using UnityEngine;

/// <summary>
/// Shows the stats of the active plane on the plane select panel.
/// </summary>
public class PlaneStatPanel : MonoBehaviour
{
	public void Refresh()
	{
		throw new NotImplementedException();
	}

	public void Reset()
	{
		throw new NotImplementedException();
	}
}
