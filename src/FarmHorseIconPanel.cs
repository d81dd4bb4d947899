/*
 * Lays out a row of horse icons under this object and keeps two count boxes placed around it: one
 * left of the row and one after its end. addIcon and delIcon create or destroy icon children named
 * by a two-digit index, adjust iconCount and then re-place the boxes. The boxes therefore follow
 * the number of icons rather than their indices. setStatus forwards a status to one icon found by
 * that name, and setCount fills the boxes' labels with counts, level names and remaining time.
 * Awake looks up the two box objects, so every other method depends on it having run.
 */
using UnityEngine;

public class FarmHorseIconPanel : MonoBehaviour
{
	public static string HORSE_ICON = "FarmHorseIcon";

	private GameObject horseCountFarmObj;
	private GameObject horseCountStableObj;

	/// <summary>
	/// Number of icons added minus those deleted; setHorseCountWindowPosition uses it as the slot
	/// after the last icon.
	/// </summary>
	private int iconCount = 0;

	// Use this for initialization
	void Awake ()
	{
		// Both children must exist under this object, otherwise .gameObject throws here and the
		// layout calls have nothing to move.
		horseCountFarmObj = transform.FindChild("FarmHorseCountFarm").gameObject;
		horseCountStableObj = transform.FindChild("FarmHorseCountStable").gameObject;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void Start()
	{
	}

	private void pushButtonHorseCountFarm()
	{
	}

	private void pushButtonHorseCountStable()
	{
	}

	public void delIcon(int index)
	{
		// Index 3 gives "FarmHorseIcon03", the same name addIcon assigns; an index with no icon
		// leaves iconCount and the layout untouched.
		string iconName = HORSE_ICON + index.ToString("D2");
		Transform target = transform.FindChild(iconName);
		if(target != null)
		{
			// Unity removes the object at the end of the frame, but the count and layout change
			// right away.
			GameObject.Destroy(target.gameObject);
			iconCount--;
			setHorseCountWindowPosition();
		}
	}

	public GameObject addIcon(int index)
	{
		GameObject newObj = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/layers/layerFarm/parts/FarmHorseIcon"));
		newObj.transform.parent = transform;
		newObj.transform.localScale = new Vector3( 1, 1, 1);
		// Icons sit 160 units apart starting at x = 0, so index 2 lands at x = 320.
		newObj.transform.localPosition = new Vector3( 160 * index, -70, -1);
		newObj.name = HORSE_ICON + index.ToString("D2");
		iconCount++;

		setHorseCountWindowPosition();

		return newObj;
	}
	
	/// <summary>
	/// The stable box lands one slot past the last icon only when icons fill indices 0 to
	/// iconCount-1; with 3 icons it sits at 160 * 3 + 40 = 520.
	/// </summary>
	public void setHorseCountWindowPosition()
	{
		int iconNextPos = iconCount;
		if ( iconNextPos > 0 )
		{
			horseCountFarmObj.transform.localPosition = new Vector3(-200, -70, -1);
			horseCountStableObj.transform.localPosition = new Vector3(160 * iconNextPos + 40, -70, -1);
		}
		else
		{
			// With no icons the two boxes move inward to sit side by side.
			horseCountFarmObj.transform.localPosition = new Vector3(-120, -70, -1);
			horseCountStableObj.transform.localPosition = new Vector3(80, -70, -1);
		}
	}
	
	public void setStatus(int index, HorseBase.STATUS status)
	{
		string iconName = HORSE_ICON + index.ToString("D2");
		// The icon for this index must exist; a missing child makes .gameObject throw.
		GameObject target = transform.FindChild(iconName).gameObject;
		FarmHorseIcon icon = target.GetComponent<FarmHorseIcon>();
		icon.setStatus(status);
	}

	public void setCount(int farmLv, int stableLv, int breedinfCount, int breedingLimt, int farmCount, int farmLimit, int stableCount, int stableLimit, int farmDateLimit, int stableDateLimit)
	{
		UILabel textComponent;
		textComponent = horseCountFarmObj.transform.FindChild("Label(Breeding)").GetComponent<UILabel>();
		textComponent.text = Localiz.str[293] + breedinfCount + "/" + breedingLimt;
		textComponent = horseCountFarmObj.transform.FindChild("Label(Farm)").GetComponent<UILabel>();
		textComponent.text = Localiz.str[294] + farmCount + "/" + farmLimit;
		textComponent = horseCountStableObj.transform.FindChild("Label(Stable)").GetComponent<UILabel>();
		textComponent.text = Localiz.str[295] + stableCount + "/" + stableLimit;

		textComponent = horseCountFarmObj.transform.FindChild("Label(Title)").GetComponent<UILabel>();
		textComponent.text = getFarmName(farmLv);
		// Levels 2 and above also get a localized remaining-time suffix closed by a parenthesis.
		if (farmLv >= 2)
		{
			// Remaining time is in calendar date units; getDateString turns it into years and
			// months.
			int diffDate = farmDateLimit - DataManager.Instance.calender.date;
			textComponent.text += Localiz.str[296] + getDateString(diffDate) + ")";
		}

		textComponent = horseCountStableObj.transform.FindChild("Label(Title)").GetComponent<UILabel>();
		textComponent.text = getStableName(stableLv);
		if (stableLv >= 2)
		{
			int diffDate = stableDateLimit - DataManager.Instance.calender.date;
			textComponent.text += Localiz.str[297] + getDateString(diffDate) + ")";
		}
	}

	private string getDateString(int date)
	{
		string retString = string.Empty;
		// Four date units make a month and twelve months a year. For example, 100 gives 25 months,
		// so year 2 and month 1; 96 gives year 2 and month 0, so only the year part appears.
		int year = ( date / 4 ) / 12;
		int month = ( date / 4 ) % 12;
		if ( year > 0 )
		{
			retString += string.Empty + year + Localiz.str[298];
		}
		// The month part is kept when there is no year, so values under 4 print as 0 months;
		// negative values truncate toward zero and print as negative months.
		if ( month > 0 || year == 0 )
		{
			retString += string.Empty + month + Localiz.str[299];
		}

		return retString;
	}

	private string getFarmName(int level)
	{
		string retName = string.Empty;
		// Only levels 1 to 4 have names; any other level yields an empty title.
		switch(level)
		{
		case 1:
			retName = Localiz.str[300];
			break;
		case 2:
			retName = Localiz.str[301];
			break;
		case 3:
			retName = Localiz.str[302];
			break;
		case 4:
			retName = Localiz.str[303];
			break;
		}

		return retName;
	}
	private string getStableName(int level)
	{
		string retName = string.Empty;
		// Same level mapping as getFarmName, over a separate block of localized strings.
		switch(level)
		{
		case 1:
			retName = Localiz.str[304];
			break;
		case 2:
			retName = Localiz.str[305];
			break;
		case 3:
			retName = Localiz.str[306];
			break;
		case 4:
			retName = Localiz.str[307];
			break;
		}
		
		return retName;
	}
}
