using UnityEngine;

/// <summary>
/// Two-fill gauge (growth, fatigue): now is the present fill and then the fill after the change, both
/// 0 to 1.
/// </summary>
public class TrainingGadge : MonoBehaviour
{
	public float now;
	public float then;
	public UIFilledSprite nowFill;
	public UIFilledSprite thenFill;

	void Update()
	{
		nowFill.fillAmount = now;
		thenFill.fillAmount = then;
	}
}
