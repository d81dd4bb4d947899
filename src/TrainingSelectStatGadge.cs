/*
 * Animates a stat bar whose value can run past 1, where each whole unit is one rank step.
 * beginTween saves growthPercent as endValue and starts a GachaTween from currentPercent. Update
 * copies currentPercent and growthPercent into the dark and light fill sprites every frame. While
 * the tween runs, Update tracks the whole part of the tween value in eventID, moves the rank up on
 * each new whole number and shows only the fractional part on the dark fill. When the tween ends
 * it is destroyed and, if maxOnEnd is set, the bar switches to a max or max-decline look.
 */
using UnityEngine;

public class TrainingSelectStatGadge : MonoBehaviour
{
	private bool _max = false;
	private bool _maxDecline = false;
	private float _currentPercent = 0f, _growthPercent = 0f;
	public GameObject rankObj;
	public GameObject arrow;
	public GameObject bar;
	public int eventID = 0;
	public float endValue = 0;
	public bool maxOnEnd;
	public bool maxOnEndDecline;
	public bool maxOnEndDeclineMax;
	private Transform darkFill, lightFill;
	private GachaTween tweener;
	private bool tweening;
	
	public int rank {
		// Reads and writes the rank held by the TrainingGadgeRank component on rankObj.
		get { return rankObj.GetComponent<TrainingGadgeRank> ().rank; }
		set { rankObj.GetComponent<TrainingGadgeRank> ().rank = value; }
	}

	public bool max {
		get { return _max; }
		set {
			_max = value;
			if (value == true) {
				// The label is looked up on every set because it is not cached; this needs a
				// "bar/maxLabel" child.
				gameObject.transform.FindChild ("bar/maxLabel").gameObject.SetActive (true);
			} else {
				gameObject.transform.FindChild ("bar/maxLabel").gameObject.SetActive (false);
			}
		}
	}

	public bool maxDecline {
		get { return _maxDecline; }
		set {
			_maxDecline = value;
			if (maxDecline == true) {
				NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingBarMaxDecline");
			} else {
				NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingBarMax");
			}
		}
	}

	public float currentPercent {
		get { return _currentPercent; }
		set { _currentPercent = value; }
	}

	public float growthPercent {
		get { return _growthPercent; }
		set { _growthPercent = value; }
	}

	void Awake ()
	{
		darkFill = gameObject.transform.FindChild ("bar/dark");
		lightFill = gameObject.transform.FindChild ("bar/light");
		// Hides the max label at startup.
		max = false;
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
			if (tweening == true && tweener.ended == false && tweener.value > 0f) {
				if (tweener.value > 1) {
					// E.g. a tween from 0.6 to 2.3: at 1.4, eventID becomes 1, the light fill
					// becomes 2.3 - 1 = 1.3, the rank goes up and the dark fill shows 0.4. At 2.1,
					// eventID becomes 2, the light fill 0.3 and the dark fill 0.1.
					int bV = (int)Mathf.Floor (tweener.value);
					if (eventID != bV) {
						eventID = bV;
						if (((float)eventID) - endValue < 1) {
							growthPercent = (float)endValue - eventID;
						}
						TrainingGadgeRank tGR = transform.FindChild ("rank").GetComponent<TrainingGadgeRank> ();
						tGR.getNextRank ();
						if (tweener.value > 1) {
							levelUpEffect ();
						}
					}
					// Shows only the fraction past the last whole step.
					currentPercent = tweener.value - (1 * eventID);
				} else {
					currentPercent = tweener.value;
				}
			}
			if (tweening == true && tweener.ended == true) {
				Destroy (tweener);
				if (maxOnEnd == true) {
					// With decline the bar shows the decline sprite with the max label hidden;
					// otherwise it shows the max sprite with the label.
					if (maxOnEndDecline == true) {
						max = false;
						turnMaxColorOn (true, true);
					} else {
						max = true;
						turnMaxColorOn (true, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// eventID is reset here, so laps are counted from the start of this tween.
	/// </summary>
	public void beginTween ()
	{
		eventID = 0;
		if (maxOnEnd == true) {
			max = false;
		}
		if (growthPercent < currentPercent) {
			growthPercent = currentPercent;
		}
		// Saved so Update can work out the light fill left over after each whole rank step.
		endValue = growthPercent;
		tweener = gameObject.AddComponent<GachaTween> ();
		tweener.tween (30, currentPercent, growthPercent);
		tweening = true;
	}

	private void levelUpEffect ()
	{
		// Runs only on the first rank step of a tween, so a tween that crosses several steps
		// spawns one effect and plays the sounds once.
		if (eventID == 1) {
			GameObject effectObj = (GameObject)Instantiate (Resources.Load ("prefabs/training/trainingPowerUpEffect"));
			effectObj.transform.parent = GameObject.Find ("Anchor(Up)").transform;
			effectObj.transform.localPosition = new Vector3 (0, -150, 0);
			effectObj.transform.localScale = new Vector3 (0.001f, 0.001f, 0.001f);
			string tex = string.Empty;
			
			// The sprite is chosen by this object's name; any other name leaves the sprite name
			// empty.
			switch (gameObject.name) {
			case "speed": //スピード
				tex = "rankUpSpeed";
				break;	
			case "stamina": //スタミナ
				tex = "rankUpStamina";
				break;	
			case "spontaneity": //賢さ
				tex = "rankUpSpontaneity";
				break;	
			case "temperament": //根性
				tex = "rankUpTemperament";
				break;	
			case "nature": //性格
				tex = "rankUpNature";
				break;
			case "gate": //ゲート
				tex = "rankUpGate";
				break;
			default:
				break;
			}

			Transform rankEffect = effectObj.transform.FindChild ("Sprite (PowerUpEffect)");
			if (rankEffect != null) {
				UISprite spr = rankEffect.GetComponent<UISprite> ();
				if (spr != null) {
					spr.spriteName = tex; //rankUp
					spr.MakePixelPerfect ();
					// Enlarged by 1.5 after MakePixelPerfect resets the size.
					rankEffect.localScale = new Vector3 (rankEffect.localScale.x * 1.5f, rankEffect.localScale.y * 1.5f, 1);
				}
			}

			//SE再生
			SoundManager.playSe (SoundManager.SE.SKILL_FOUND, 1f);
			SoundManager.playSe (SoundManager.SE.HORSE_NEIGH, 1f);
		}
	}

	public void turnMaxColorOn (bool onOff, bool onOffDecline)
	{
		if (onOff == true) {
			if (onOffDecline == true) {
				NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingBarMaxDecline");
			} else {
				NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingBarMax");
			}
		} else {
			// onOff false restores the normal bar sprite, whatever onOffDecline says.
			NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingBar01");
		}
	}
}
