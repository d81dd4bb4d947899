using UnityEngine;

/// <summary>
/// Bloom image effect of the 3D camera. Nothing is drawn here, so it has no members.
/// </summary>
public class BloomEffect : MonoBehaviour
{
}
