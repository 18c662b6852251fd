using System;
using UnityEngine;

/// <summary>
/// Root of the plane select screen: switches between its panels and clears the plane previews.
/// blockInput is set while a PlayMaker state blocks input.
/// </summary>
public class PlaneSelectController : MonoBehaviour
{
	public bool blockInput;

	public void Skins()
	{
		throw new NotImplementedException();
	}

	public void Upgrade()
	{
		throw new NotImplementedException();
	}

	public void Back()
	{
		throw new NotImplementedException();
	}

	public void ClearPreviews()
	{
		throw new NotImplementedException();
	}
}
