/*
 * Shows a distance-range bar with a label, a dark fill for the current range and a light fill for
 * the grown range. setRange clamps the distances, moves both fills to the start position and sets
 * their fill fractions. beginTween then animates the dark fill up to the grown fraction through a
 * GachaTween component. Update copies both fractions into the fill sprites every frame. When the
 * tween ends, Update removes it, sets finishParamUp and can switch the bar to a max or max-decline
 * look. Awake must run before setRange or the max setters, because they use the child transforms
 * and bar width it caches.
 */
using UnityEngine;

public class TrainingSelectDistanceGadge : MonoBehaviour
{
	private const int START_RANGE = 1000;
	private const int END_RANGE = 2600;
	public float currentPercent = 0.5f;
	public float growthPercent = 1f;
	private bool _max = false;
	private bool _maxDecline = false;
	private bool _finishParamUp = false;
	public GameObject label;
	public GameObject arrow;
	public GameObject bar;
	public int eventID = 0;
	public bool maxOnEnd;
	public bool maxOnEndDecline;
	public bool maxOnEndDeclineMax;
	private Transform darkFill, lightFill;
	private int maxWidth;
	private GachaTween tweener;
	private bool tweening;
	private Transform maxLabel;

	/// <summary>
	/// Write-only; each set looks up the UILabel on the label object.
	/// </summary>
	public string labelText {
		set { label.GetComponent<UILabel> ().text = value; }
	}

	public bool max {
		get { return _max; }
		set {
			_max = value;
			if (value == true) {
				if (maxLabel != null) {
					maxLabel.gameObject.SetActive (true);
				}
			} else {
				// The max label stays visible while maxDecline is still true.
				if (!maxDecline && !max) {
					if (maxLabel != null) {
						maxLabel.gameObject.SetActive (false);
					}
				}
			}
		}
	}

	public bool maxDecline {
		get { return _maxDecline; }
		set {
			_maxDecline = value;
			if (maxDecline == true) {
				NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingDistanceBarMaxDecline");
			} else {
				NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingDistanceBarMax");
			}
		}
	}

	public bool finishParamUp {
		get { return _finishParamUp; }
	}

	void Awake ()
	{
		darkFill = gameObject.transform.FindChild ("bar/dark");
		lightFill = gameObject.transform.FindChild ("bar/light");
		// The bar width in local units comes from the background's x scale, floored to an int.
		maxWidth = (int)Mathf.Floor (gameObject.transform.FindChild ("bar/background").transform.localScale.x);
		// maxLabel is only found in Start, so here only _max is reset and no label is touched.
		max = false;
		_finishParamUp = false;
	}

	// Use this for initialization
	void Start ()
	{
		maxLabel = gameObject.transform.FindChild ("bar/maxLabel");
	}

	// Update is called once per frame
	void Update ()
	{
		if (darkFill != null) {
			darkFill.GetComponent<UIFilledSprite> ().fillAmount = currentPercent;
		}

		if (lightFill != null) {
			lightFill.GetComponent<UIFilledSprite> ().fillAmount = growthPercent;
		}

		if (tweener != null) {
			// A tween value of exactly 0 is not copied, so currentPercent keeps its earlier value
			// then.
			if (tweener.value != 0f) {
				currentPercent = tweener.value;
			}
			// Runs once per tween, because the tweener is destroyed here. If maxOnEnd is set:
			// decline plus declineMax gives max true with the decline sprite, decline alone gives
			// max false with the decline sprite, and otherwise it gives max true with the plain
			// max sprite.
			if (tweening == true && tweener.ended == true) {
				_finishParamUp = true;
				Destroy (tweener);
				if (maxOnEnd == true) {
					if (maxOnEndDecline == true) {
						if (maxOnEndDeclineMax == true) {
							max = true;
							turnMaxColorOn (true, true);
						} else {
							max = false;
							turnMaxColorOn (true, true);
						}
					} else {
						max = true;
						turnMaxColorOn (true, false);
					}
				}
			}
		}
	}

	public void setRange (float start, float end, float originEndVal, float growth)
	{
		// The start distance is raised to at least 1000, and the other three values are capped at
		// 3600, so the bar spans 2600 m.
		if (start < 1000) {
			start = 1000;
		}
		if (end > 1000 + 2600) {
			end = 1000 + 2600;
		}
		if (originEndVal > 1000 + 2600) {
			originEndVal = 1000 + 2600;
		}
		if (growth > 1000 + 2600) {
			growth = 1000 + 2600;
		}

		labelText = start + " - " + end + "m";
		// The *100/100 cancels, so pos = maxWidth * (start - 1000) / 2600; e.g. width 300 and
		// start 2300 give 150, and the fills go to x 157.
		float pos = (maxWidth * (((start - 1000) / 2600 * 100) / 100));
		float xStart = 7;

		lightFill.transform.localPosition = new Vector3 (xStart + pos, lightFill.transform.localPosition.y, lightFill.transform.localPosition.z);
		darkFill.transform.localPosition = new Vector3 (xStart + pos, darkFill.transform.localPosition.y, darkFill.transform.localPosition.z);

		// Both fractions are measured from the start over the 2600 m span; e.g. start 1000 and
		// originEndVal 2300 give 0.5.
		currentPercent = ((originEndVal ) - (start ) ) / 2600 * 100 / 100;
		growthPercent = ((growth ) - (start )) / 2600 * 100 / 100;
	}

	/// <summary>
	/// start and end are used only for the label, and only when effectFlag is true.
	/// </summary>
	public void beginTween (bool effectFlag, int start, int end)
	{
		if (maxOnEnd == true) {
			max = false;
		}
		// Raises the growth fraction to at least the current fraction, so the tween never shrinks
		// the bar.
		if (growthPercent < currentPercent) {
			growthPercent = currentPercent;
		}
		if (effectFlag == true) {
			levelUpEffect ();
			labelText = start + " - " + end + "m";
		}

		tweener = gameObject.AddComponent<GachaTween> ();
		// The tween starts from the dark sprite's fillAmount, which is the value Update last
		// copied from currentPercent.
		tweener.tween (30, darkFill.GetComponent<UIFilledSprite> ().fillAmount, growthPercent);
		tweening = true;
		// Stays false until Update sees this tween end.
		_finishParamUp = false;
	}

	private void levelUpEffect ()
	{
		// Spawns the level-up prefab under "Anchor(Up)" at y -150 and a 0.001 scale, shows the
		// distance rank-up sprite, and plays two sounds.
		GameObject effectObj = (GameObject)Instantiate (Resources.Load ("prefabs/training/trainingPowerUpEffect"));
		effectObj.transform.parent = GameObject.Find ("Anchor(Up)").transform;
		effectObj.transform.localPosition = new Vector3 (0, -150, 0);
		effectObj.transform.localScale = new Vector3 (0.001f, 0.001f, 0.001f);
		Transform rankEffect = effectObj.transform.FindChild ("Sprite (PowerUpEffect)");
		if (rankEffect != null) {
			UISprite spr = rankEffect.GetComponent<UISprite> ();
			if (spr != null) {
				spr.spriteName = "rankUpDistance"; //rankUpDistance
				spr.MakePixelPerfect ();
			}
		}

		//SE再生
		SoundManager.playSe (SoundManager.SE.SKILL_FOUND, 1f);
		SoundManager.playSe (SoundManager.SE.HORSE_NEIGH, 1f);
	}

	/// <summary>
	/// onOff false restores the normal bar sprite, whatever onOffDecline says.
	/// </summary>
	public void turnMaxColorOn (bool onOff, bool onOffDecline)
	{
		if (onOff == true) {
			if (onOffDecline == true) {
				NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingDistanceBarMaxDecline");
			} else {
				NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingDistanceBarMax");
			}
		} else {
			NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingGrowthBar02");
		}
	}
}
