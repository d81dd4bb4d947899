using UnityEngine;

/// <summary>
/// Scroller of the farm's banner strip; LayerFarmStableStatus pauses it (enabled) while old banners
/// go.
/// </summary>
public class UIScrollComponent : MonoBehaviour {
}
