using System;
using UnityEngine;

/// <summary>
/// A tutorial hint: the picture and the localisation key of its text.
/// </summary>
[Serializable]
public class TutorialTexture
{
	public Texture getTexture;
	public string localisationKey;
}
