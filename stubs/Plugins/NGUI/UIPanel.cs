// Stands in for NGUI 2.x UIPanel, UIDraggablePanel and UIDragPanelContents: the clipped panel, its scrolling, and the items that drag it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// centre x, y and size z, w of the clipped area
	public Vector4 clipRange;
}

public class UIDraggablePanel : MonoBehaviour
{
	Vector3 mStart;

	void Awake() { mStart = transform.localPosition; }

	// scrolls back to where the panel started: the panel moves and its clip area moves the other way
	public void ResetPosition()
	{
		Vector3 d = mStart - transform.localPosition;
		transform.localPosition = mStart;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) {
			panel.clipRange.x -= d.x;
			panel.clipRange.y -= d.y;
		}
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}
