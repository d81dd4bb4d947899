using UnityEngine;

/// <summary>
/// Trend arrow of a stat. texture picks the sprite (0 hides it, 1 to 3 yellow, orange, red), and
/// arrowType (same codes) makes it rise and fall above originalPosition, faster for a higher code.
/// </summary>
public class TrainingArrowEffect : MonoBehaviour
{
	public int arrowType;
	public Vector3 originalPosition;
	private int _texture;
	private float time;

	void Awake()
	{
		originalPosition = transform.localPosition;
	}

	void Update()
	{
		time += Time.deltaTime * arrowType;
		transform.localPosition = originalPosition + new Vector3(0, Mathf.PingPong(time * 20f, 6f), 0);
	}

	public int texture
	{
		get { return _texture; }
		set
		{
			_texture = value;
			UISprite sprite = GetComponent<UISprite>();
			sprite.enabled = value != 0;
			sprite.spriteName = "TrainingSelectArrow" + value;
		}
	}
}
