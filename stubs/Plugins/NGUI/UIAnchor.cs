// Stands in for NGUI 2.x UIAnchor: the screen side an object keeps to. Keeps its setting; lays nothing out.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
}
