using UnityEngine;

/// <summary>
/// Horse information pane (prefabs/training/ui/infoWindow, with HorseInfo): weight, growth and
/// fatigue of a status.
/// </summary>
public class TrainingPaneInfo : MonoBehaviour
{
	/// <summary>
	/// Weight with its difference from WeightBest (the weight itself when that is 0), growth from
	/// total_max_percent (tenths of a percent) and fatigue from Tired (percent, shown up to 100).
	/// </summary>
	public void setData(HorseBase.STATUS status)
	{
		HorseInfo info = GetComponent<HorseInfo>();
		int weight = status.WeightBest;
		if (weight == 0)
		{
			weight = status.Weight;
		}
		info.getLabelWeight().text = "" + status.Weight;
		info.getLabelWeightPM().text = UtilityProject.getWeightPulsMinusString(status.Weight, weight, "FFFFFF");

		TrainingGadge growth = info.getSliderGrowth();
		growth.now = growth.then = status.total_max_percent * 0.001f;
		setPercent(info.getLabelGrowth(), info.getLabelGrowthPer(), status.total_max_percent);

		TrainingGadge fatigue = info.getSliderFatique();
		fatigue.now = fatigue.then = status.Tired * 0.01f;
		setPercent(info.getLabelFatique(), info.getLabelFatiquePer(), Mathf.Min((int)Mathf.Floor(status.Tired * 10f), 1000));
	}

	/// <summary>
	/// Removes the class, capacity and name items that HorseInfo.setHorseName fills, for screens with
	/// their own header.
	/// </summary>
	public void deleteTitleItems()
	{
		Transform root = transform.FindChild("titleinfo");
		if (root == null)
		{
			root = transform.FindChild("UIImages2");
		}
		Destroy(root.FindChild("Sprite (HorseClass)").gameObject);
		Destroy(root.FindChild("Sprite (Capacity)").gameObject);
		Destroy(root.FindChild("Label(HorseName)").gameObject);
	}

	// tenths 753 shows "75" and ".3%".
	private void setPercent(UILabel count, UILabel per, int tenths)
	{
		count.text = "" + tenths / 10;
		per.text = "." + tenths % 10 + "%";
	}
}
