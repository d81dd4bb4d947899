// Stands in for NGUI 2.x NGUITools: helpers.
using UnityEngine;

public static class NGUITools
{
	// a box collider around the object's widgets and its children's (each taken as its local scale around its local position)
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		float x0 = 0f, y0 = 0f, x1 = 0f, y1 = 0f;
		bool any = false;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) {
			Transform t = w.transform;
			Vector3 p = t == go.transform ? Vector3.zero : t.localPosition, h = t.localScale * 0.5f;
			if (!any || p.x - h.x < x0) x0 = p.x - h.x;
			if (!any || p.y - h.y < y0) y0 = p.y - h.y;
			if (!any || p.x + h.x > x1) x1 = p.x + h.x;
			if (!any || p.y + h.y > y1) y1 = p.y + h.y;
			any = true;
		}
		box.center = new Vector3((x0 + x1) * 0.5f, (y0 + y1) * 0.5f, 0f);
		box.size = new Vector3(x1 - x0, y1 - y0, 0f);
		return box;
	}
}
