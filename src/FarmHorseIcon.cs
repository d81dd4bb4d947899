/*
 * Drives one farm horse icon. setStatus maps a HorseBase.STATUS onto named child objects: a
 * background chosen by State, the name label, the class and capacity sprites, and a hair-color
 * icon. enableButton toggles the button and dims those sprites, and taps are forwarded to the
 * object four parents up.
 */
using UnityEngine;

public class FarmHorseIcon : MonoBehaviour {
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void pushButtonIcon(GameObject obj){
		// Assumes the handling layer sits exactly four levels above this icon; any other depth
		// sends the message to a different object or fails on a null parent.
		GameObject layer = base.transform.parent.parent.parent.parent.gameObject;
		layer.SendMessage("pushButtonIcon", obj);
	}
	
		public void enableButton(bool flag)
	{
		// A disabled icon gets a 0.5 gray tint on the horse, type and capacity sprites, and
		// enabling restores white.
		Color buttonColor = new Color(1f, 1f, 1f);
		if (flag == false){
			buttonColor = new Color(0.5f, 0.5f, 0.5f);
		}
		
		// Each FindChild path must match a child name exactly; a missing child gives null, and
		// .gameObject then throws.
		GameObject obj = base.transform.FindChild("Button").gameObject;
		NGUISupport.ButtonEnable(obj, flag);
		
		obj = base.transform.FindChild("Sprite (iconHorse)").gameObject;
		NGUISupport.changeSpriteColor(obj, buttonColor);
		
		obj = base.transform.FindChild("Sprite (HorseType)").gameObject;
		NGUISupport.changeSpriteColor(obj, buttonColor);
		
		obj = base.transform.FindChild("Sprite (Capacity)").gameObject;
		NGUISupport.changeSpriteColor(obj, buttonColor);
	}
	
	public void changeSpriteBg(string sprName)
	{
		GameObject spriteBgObj = base.transform.FindChild("Button/Background").gameObject;
		NGUISupport.changeSpriteImage(spriteBgObj, sprName);
	}

	public void changeHorseName(string name)
	{
		GameObject labelNameObj = base.transform.FindChild("Label(HorseName)").gameObject;
		UILabel labelName = labelNameObj.GetComponent<UILabel>();
		labelName.text = name;
	}

	public void changeHorseType(string sprName)
	{
		GameObject objSpriteHorseType = base.transform.FindChild("Sprite (HorseType)").gameObject;
		NGUISupport.changeSpriteImage(objSpriteHorseType, sprName);
		objSpriteHorseType.transform.localScale = new Vector3(62, 30, 1);
	}
	
	public void changeSpriteCapacity(int capacity)
	{
		string sprName = UtilityProject.getRankSpriteName(capacity);
		
		sprName += "Icon";
		GameObject objSpriteHorseType = base.transform.FindChild("Sprite (Capacity)").gameObject;
		NGUISupport.changeSpriteImage(objSpriteHorseType, sprName);
	}
	
	public void changeHorseIcon(int hairColor, string modelName)
	{
		GameObject iconObj = base.transform.FindChild("Sprite (iconHorse)").gameObject;

		// For example, hairColor 3 with model horseBaby gives FarmIconHorse3_b, and any other
		// model name gives FarmIconHorse3_a.
		string sprName = "FarmIconHorse" + hairColor;
		if (modelName == "horseBabyHi" || modelName == "horseBaby"){
			sprName += "_b";
		}else{
			sprName += "_a";
		}
		NGUISupport.changeSpriteImage(iconObj, sprName);
	}
	
	public void setStatus(HorseBase.STATUS status)
	{
		string sprNameBg = string.Empty;
		// States 0 and 2 share the farm background and 1 uses the stable one; any other State
		// passes an empty name to changeSpriteBg.
		switch(status.State){
		case 0:
			sprNameBg = "FarmIconFarm";
			break;
		case 1:
			sprNameBg = "FarmIconStable";
			break;
		case 2:
			sprNameBg = "FarmIconFarm";
			break;
		default:
			break;
		}
		changeSpriteBg(sprNameBg);
		
		changeHorseName(status.Name);
		
		string horseSpr = UtilityProject.getClassSpriteName(status);
		changeHorseType(horseSpr);

		changeSpriteCapacity(status.rankCapacity);

		// Only affects whether changeHorseIcon uses the _b or _a suffix.
		string modelName = UtilityProject.getHorseModelName(status.State, status.Age, 0);
		changeHorseIcon(status.hairColor, modelName);
	}
}
