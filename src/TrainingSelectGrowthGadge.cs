/*
 * Shows an age gauge with a horse icon placed along a bar. setProposedGrowth turns the age into a
 * fraction of the span from minMonth to maxMonth. Within that span it restores the normal look
 * through reset and places the icon by that fraction. Past the span it switches to a declining
 * look: it shrinks a background fill by 0.03 per unit beyond maxMonth, flips the icon and changes
 * the date labels. Start must run first, because it finds the children that setProposedGrowth and
 * reset use; until then the null checks make setProposedGrowth return early.
 */
using UnityEngine;

public class TrainingSelectGrowthGadge : MonoBehaviour
{
	public Transform darkFill, lightFill, horseIcon;
	public int maxWidth;
	public bool switchedHorseIcon = false;
	private float supposedPercent;
	private float currentPercent = 0.2f; //今のレガシー画像のクリッピング数値が需要なので、固定値。
	private GameObject potentialIcon;
	private GameObject primeIcon, declineIcon;
	public float minMonth = 30;
	public float maxMonth = 28;

	void Start ()
	{
		darkFill = gameObject.transform.FindChild ("gadgeClipping/eraGadge/fill");
		lightFill = gameObject.transform.FindChild ("gadgeClipping/eraGadge/base");
		horseIcon = gameObject.transform.FindChild ("gadgeClipping/eraGadge/horse");
		potentialIcon = gameObject.transform.FindChild ("gadgeClipping/eraGadge/Sprite (trainingPotentialRearing)").gameObject;
		primeIcon = gameObject.transform.FindChild ("gadgeClipping/eraGadge/Sprite (trainingPotentialPrime)").gameObject;
		declineIcon = gameObject.transform.FindChild ("gadgeClipping/eraGadge/Sprite (trainingPotentialDeclining)").gameObject;
	}

	public void setProposedGrowth (float currentAge, int total_max_percent)
	{
		if (darkFill == null || lightFill == null || horseIcon == null) {
			return;
		}
		// Recomputed on every call from the light fill's x scale, floored.
		maxWidth = (int)Mathf.Floor (lightFill.transform.localScale.x);

		if (currentAge >= minMonth) {
			float pos = 0;
			// E.g. minMonth 24, maxMonth 48 and age 36 give 0.5; a result above 1 means the age is
			// past maxMonth.
			supposedPercent = (currentAge - minMonth) / (maxMonth - minMonth);

			if (supposedPercent > 1f) {
				NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingTimePeriodBar03");
				potentialIcon.SetActive (false);
				primeIcon.SetActive (false);
				declineIcon.SetActive (true);
				lightFill.gameObject.SetActive (false);

				//ゲージ拡張

				float extended = currentAge - maxMonth;

				// Each unit past maxMonth takes off 0.03; e.g. 10 units past gives 0.7.
				supposedPercent = 1f - (extended * 0.03f);

				// total_max_percent is read as thousandths and sets a floor: 500 means 0.5, so 0.7
				// is kept and 0.3 becomes 0.5. At 0 a negative value becomes -0.02, and a negative
				// total skips resizing.
				if (total_max_percent > 0) {
					if (supposedPercent >= total_max_percent * 0.001f) {
						resizeClipping (supposedPercent);
					} else {
						resizeClipping (total_max_percent * 0.001f);
					}
				} else if (total_max_percent == 0) {
					if (supposedPercent >= 0f) {
						resizeClipping (supposedPercent);
					} else {
						resizeClipping (-0.02f);
					}
				}

				if (supposedPercent <= 0) {
					currentPercent = supposedPercent = 0;
				}

				//足切り
				if (supposedPercent <= currentPercent) {
					currentPercent = supposedPercent;
				}

				// Flips only while the x scale is non-negative, so repeated calls flip the icon
				// and shift startDate by 30 just once; switchedHorseIcon lets reset undo this.
				if (horseIcon.transform.localScale.x == Mathf.Abs (horseIcon.transform.localScale.x)) {
					horseIcon.transform.localScale = new Vector3 (-Mathf.Abs (horseIcon.transform.localScale.x), horseIcon.transform.localScale.y, horseIcon.transform.localScale.z);
					Transform startLabel = transform.FindChild ("startDate");
					startLabel.transform.localPosition = new Vector3 (startLabel.transform.localPosition.x + 30, startLabel.transform.localPosition.y, startLabel.transform.localPosition.z);
					switchedHorseIcon = true;
				}
				transform.FindChild ("endDate").GetComponent<UILabel> ().text = "";
				transform.FindChild ("startDate").GetComponent<UILabel> ().text = Localiz.str [670];

				// Integer math: total_max_percent / 10 is a percent; e.g. 600 gives 60, which
				// beats 40 for a 0.4 fraction, so a width of 155 gives 155*60/100 = 93. At 1000 or
				// more the icon goes to the full width.
				if (total_max_percent / 10 > supposedPercent * 100) {
					pos = maxWidth * (total_max_percent / 10) / 100;
					if (total_max_percent >= 1000) {
						pos = maxWidth;
					}
				} else {
					pos = (maxWidth * (supposedPercent * 100) / 100);
				}
			} else {
				if (supposedPercent <= 0) {
					currentPercent = supposedPercent = 0;
				}
				// Restores the normal look before the icon is placed by the fraction.
				reset = true;
				//馬アイコン反転
				horseIcon.transform.localScale = new Vector3 (Mathf.Abs (horseIcon.transform.localScale.x), horseIcon.transform.localScale.y, horseIcon.transform.localScale.z);
				pos = (maxWidth * (supposedPercent * 100) / 100);
			}
			horseIcon.transform.localPosition = new Vector3 (pos, horseIcon.transform.localPosition.y, horseIcon.transform.localPosition.z);
		} else {
			// Below minMonth both fractions are zeroed and the decline icon is hidden, but the
			// icon is not moved.
			supposedPercent = currentPercent = 0;
			declineIcon.SetActive (false);

		}
	}

	private void resizeClipping (float perc)
	{
		GameObject backGround = transform.FindChild ("gadgeClipping/growthGadge/background").gameObject;

		// Computes perc + 0.02*(1 - perc); e.g. 0.7 gives 0.706, 1 gives 1, and -0.02 gives
		// 0.0004.
		backGround.GetComponent<UIFilledSprite> ().fillAmount = perc + (0.02f - (0.02f * (perc * 100) / 100));
	}

	/// <summary>
	/// Write-only; setting false does nothing. Setting true restores the normal sprite, the fill
	/// scale, the icons, the startDate x of -110 and the icon position, and unflips the icon if it
	/// was flipped.
	/// </summary>
	public bool reset {
		set {
			if (value == true) {
				//元通り
				NGUISupport.changeSpriteImage (darkFill.transform.gameObject, "trainingTimePeriodBar02");
				darkFill.transform.localScale = new Vector3 (152, 18, 1);
				lightFill.gameObject.SetActive (true);
				potentialIcon.SetActive (true);
				primeIcon.SetActive (true);
				declineIcon.SetActive (false);
				Transform startLabel = transform.FindChild ("startDate");
				startLabel.transform.localPosition = new Vector3 (-110, startLabel.transform.localPosition.y, startLabel.transform.localPosition.z);
				horseIcon.transform.localPosition = new Vector3 (0, 0, -20);
				if (switchedHorseIcon == true) {
					horseIcon.transform.localScale = new Vector3 (Mathf.Abs (horseIcon.transform.localScale.x), horseIcon.transform.localScale.y, horseIcon.transform.localScale.z);
					switchedHorseIcon = false;
				}
				resizeClipping (100);
			}
		}
	}
}
