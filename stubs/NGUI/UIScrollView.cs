// Stand-in for NGUI's UIScrollView: nothing is drawn or clipped here, so scrolling only adds up the wheel amount.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	private float scrolled;

	public void Scroll(float delta)
	{
		scrolled += delta;
	}
}
