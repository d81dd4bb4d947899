/*
 * Plays a short power-up pop: after 0.1 seconds a GachaTween scales the object in x and y while it
 * drifts upward each frame, and after one second the child sprite loses 0.05 alpha per frame until
 * it reaches zero and the object destroys itself.
 */
using UnityEngine;

public class TrainingPowerUpEffect : MonoBehaviour
{
	private float time;
	private bool tweenStarted;
	private GachaTween tweener;
	private UISprite uiSprite;

	void Awake()
	{
		tweener = this.gameObject.AddComponent<GachaTween>();
		GameObject spr = this.gameObject.transform.FindChild("Sprite (PowerUpEffect)").gameObject;
		if (spr != null)
		{
			uiSprite = spr.GetComponent<UISprite>();
		}
	}

	// Update is called once per frame
	void Update()
	{
		time += Time.deltaTime;

		if (time > 0.1f && tweenStarted == false)
		{
			tweenStarted = true;

			if (tweener != null)
			{
				tweener.tween(50, 0.01f, 1, 2);
			}
		}
		if (tweener.ended == false)
		{
			transform.localScale = new Vector3(tweener.value, tweener.value, 1);
		}

		transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z + 0.0001f);

		if (time > 1 && uiSprite != null)
		{
			uiSprite.alpha -= 0.05f;
			if (uiSprite.alpha <= 0)
			{
				Destroy(this.gameObject);
			}
		}
	}
}
