/*
 * Creates a GameObject at the centre of the viewport that shows the assigned texture through a
 * GUITexture, with a pixel inset of half the texture size centring the image on that point.
 */
using UnityEngine;

public class GUIImage : MonoBehaviour
{
	private GUITexture gt;
	private GameObject go;
	public Texture2D texture;
	private void Start()
	{
		go = new GameObject();
		go.transform.position = new Vector3( 0.5f, 0.5f, 0.0f );
		gt = new GUITexture();
		go.AddComponent( gt.GetType() );
		go.guiTexture.texture = texture;
		go.guiTexture.pixelInset = new Rect( -texture.width * 0.5f, -texture.height * 0.5f, texture.width, texture.height );
		go.transform.localScale = new Vector3( 0.0f, 0.0f, 0.5f );
	}
}
