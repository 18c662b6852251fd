// Stand-in for NGUI's UIWidget: the base of drawn widgets; keeps the colour, alpha, size and anchor set on it.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	// Stand-in for NGUI's anchor point: the edge sits at `relative` of the target's size plus `absolute` pixels.
	[Serializable]
	public class AnchorPoint
	{
		public float relative;
		public int absolute;

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = (int)Math.Floor(absolute + 0.5f);
		}
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();

	[SerializeField] private Color mColor = Color.white;
	[SerializeField] private int mWidth = 100;
	[SerializeField] private int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	// The alpha is the colour's alpha, as in NGUI.
	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	// Where the pivot sits within a rectangle: x 0 left .. 1 right, y 0 bottom .. 1 top.
	internal static Vector2 PivotOffset(Pivot pivot)
	{
		int column = (int)pivot % 3;
		int row = (int)pivot / 3;
		return new Vector2(column * 0.5f, 1f - row * 0.5f);
	}
}
