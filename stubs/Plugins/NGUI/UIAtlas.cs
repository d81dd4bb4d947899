// Stands in for NGUI 2.x UIAtlas and UIFont: the sprite atlas (its material) and the bitmap font. The art is not written.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial = new Material((Shader)null);
}

public class UIFont : MonoBehaviour { }
