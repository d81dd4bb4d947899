using UnityEngine;

/// <summary>
/// Slide show of the farm's banner strip, added once the banners are loaded.
/// </summary>
public class UISlideShowComponent : MonoBehaviour {
}
