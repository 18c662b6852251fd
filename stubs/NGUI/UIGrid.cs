// Stand-in for NGUI's UIGrid: Reposition lays the active children out in cells, in sibling order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	// The list grows along the arrangement (Vertical: downwards, in rows of up to maxPerLine cells; Horizontal:
	// rightwards, in columns of up to maxPerLine cells; 0: no limit), as UILeaderboardController's "one column"
	// with Vertical and maxPerLine 1 expects. The pivot then shifts the block: Top centres it under the grid.
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeInHierarchy) children.Add(child);
		}

		int across = 0, line = 0, maxColumn = 0, maxRow = 0;
		foreach (Transform child in children)
		{
			int column = arrangement == Arrangement.Vertical ? across : line;
			int row = arrangement == Arrangement.Vertical ? line : across;
			child.localPosition = new Vector3(cellWidth * column, -cellHeight * row, child.localPosition.z);
			if (column > maxColumn) maxColumn = column;
			if (row > maxRow) maxRow = row;
			if (++across >= maxPerLine && maxPerLine > 0)
			{
				across = 0;
				++line;
			}
		}

		Vector2 po = UIWidget.PivotOffset(pivot);
		float fx = maxColumn * cellWidth * po.x;
		float fy = -maxRow * cellHeight * (1f - po.y);
		foreach (Transform child in children)
		{
			Vector3 p = child.localPosition;
			child.localPosition = new Vector3(p.x - fx, p.y - fy, p.z);
		}
	}
}
