// Stand-in for NGUI's UITexture: keeps the texture set on it (nothing is drawn).
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] private Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}
