// Stand-in for NGUI's UISprite: keeps the atlas sprite name set on it (nothing is drawn).
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] private string mSpriteName;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}
