// Stand-in for NGUI's UILabel: keeps the text set on it (nothing is drawn).
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] private string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
