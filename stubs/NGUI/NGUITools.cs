// Stand-in for NGUI's NGUITools: the helpers the game calls (find in parents, add a child, fit a widget collider).
using UnityEngine;

public static class NGUITools
{
	// Checks the object itself, then each ancestor; null when none has a T.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	// A clone of the prefab (or a new empty object) under parent, with a reset local transform and the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// A new child object carrying a T, named after the type without NGUI's "UI" prefix (UIGrid gives "Grid").
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent, null);
		string name = typeof(T).Name;
		go.name = name.StartsWith("UI") ? name.Substring(2) : name;
		return go.AddComponent<T>();
	}

	// Sizes the object's BoxCollider, if it has one, to the bounds of the widgets below it (positions relative to the
	// object, pivots taken as centres, rotation and scale ignored; the host's box stays centred on the object).
	// Without widgets the box is left as it is.
	public static void UpdateWidgetCollider(GameObject go)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) return;

		bool any = false;
		float minX = 0f, minY = 0f, maxX = 0f, maxY = 0f;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
		{
			Vector3 p = Vector3.zero;
			for (Transform t = w.transform; t != null && t != go.transform; t = t.parent) p += t.localPosition;
			float x0 = p.x - w.width * 0.5f, x1 = p.x + w.width * 0.5f;
			float y0 = p.y - w.height * 0.5f, y1 = p.y + w.height * 0.5f;
			if (!any || x0 < minX) minX = x0;
			if (!any || y0 < minY) minY = y0;
			if (!any || x1 > maxX) maxX = x1;
			if (!any || y1 > maxY) maxY = y1;
			any = true;
		}
		if (!any) return;
		box.size = new Vector3(maxX - minX, maxY - minY, 0f);
	}
}
