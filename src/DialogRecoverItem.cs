/*
 * Fills one recovery-item row from a Hashtable of string fields and forwards its button press to
 * the owning dialog. setItemInfo writes the name, icon, effect text and price into child objects
 * found by fixed names, so the prefab's child names must match those strings. pushButton reads an
 * item index from the end of this object's name and sends it to parentObj as pushItemButton.
 * enableButton greys the row and turns its button on or off.
 */
using UnityEngine;
using System.Collections;

public class DialogRecoverItem : MonoBehaviour
{
	public GameObject parentObj;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void pushButton()
	{
		// The index is everything after the first 30 characters of the name, so a name of 30
		// characters or fewer sends nothing. For example, a 32-character name ending in "12" sends
		// pushItemButton with 12.
		if(parentObj != null && (gameObject.name.Length > 30))
		{
			SoundManager.playSe(SoundManager.SE.OK,1.0f);
			string no = gameObject.name.Substring(30);
			parentObj.SendMessage("pushItemButton",int.Parse(no));
		}
	}

	public void setItemInfo(Hashtable itemInfo,GameObject atlasObj)
	{
		// 要素の取り出し
		GameObject labelObj = gameObject.transform.FindChild("Label (Name)").gameObject;
		UILabel uiLabel = labelObj.GetComponent<UILabel>();
		uiLabel.text = (string)itemInfo["name"];
		
		labelObj = gameObject.transform.FindChild("Label (NameShadow)").gameObject;
		uiLabel = labelObj.GetComponent<UILabel>();
		uiLabel.text = (string)itemInfo["name"];
	
		UILabel uiLabel2;

		string img_name = itemInfo["icon"] as string;
		// Keeps 16 characters starting at index 5. For an icon path such as
		// "item/icon_item_100002.png" that yields "icon_item_100002", the sprite name looked up in
		// atlasObj.
		img_name = img_name.Substring(5,16);
		
		GameObject itemObj = gameObject.transform.FindChild("Sprite (Item)").gameObject;
		NGUISupport.changeSpriteImage(itemObj,img_name,atlasObj);
		itemObj.transform.localScale = new Vector3(114,114,1);

		// 効果
		labelObj = gameObject.transform.FindChild("Label (Info)").gameObject;
		uiLabel = labelObj.GetComponent<UILabel>();
		// Type 0 gets the first effect text and every other type gets the second.
		int type = int.Parse((string)itemInfo["type"]);

		string str = string.Empty;
		if(type == 0)
		{
			str = Localiz.str[102];
		}
		else
		{
			str = Localiz.str[103];
		}
		uiLabel.text = str;

		labelObj = gameObject.transform.FindChild("Label (InfoCount)").gameObject;
		uiLabel = labelObj.GetComponent<UILabel>();

		int value = int.Parse((string)itemInfo["value"]);
		uiLabel.text = string.Empty + value;

		labelObj = gameObject.transform.FindChild("Label (Shell)").gameObject;
		uiLabel = labelObj.GetComponent<UILabel>();
		
     	labelObj = gameObject.transform.FindChild("Label (ShellUnit)").gameObject;
		uiLabel2 = labelObj.GetComponent<UILabel>();
		
		string quantity = (string)itemInfo["quantity"];
		// A nonzero quantity takes precedence over any price: the icon sprite is destroyed and the
		// count is shown with its unit text.
		if(quantity.CompareTo("0") != 0)
		{
			GameObject iconObj = gameObject.transform.FindChild("Sprite (Icon)").gameObject;
			Object.Destroy(iconObj);
			
			uiLabel.text = (string)itemInfo["quantity"];
			uiLabel2.text = Localiz.str[104];

		}
		else
		{
			string money = (string)itemInfo["money"];
			string medal = (string)itemInfo["medal"];
			
			// With no quantity, medal takes precedence over money. Money is shown only when medal
			// is "0", so a row with both values nonzero shows the medal price with a medal icon.
			if(money.CompareTo("0") == 0 && medal.CompareTo("0") == 0)
			{
				uiLabel.text = "0";
				uiLabel2.text = "G";
			}
			else if(medal.CompareTo("0") == 0)
			{
				uiLabel.text =  UtilityProject.getShellString(int.Parse(money),false);

				uiLabel2.text = "G";

			}
			else
			{
				GameObject iconObj = gameObject.transform.FindChild("Sprite (Icon)").gameObject;
				NGUISupport.changeSpriteImage(iconObj,"CommonIconMedal");
				iconObj.transform.localScale = new Vector3(21,22,1);

				uiLabel.text = string.Empty + medal;

				uiLabel2.text = Localiz.str[105];


			}
		}

	}

	public void enableButton(bool flag)
	{
		// 文字や画像を暗くする
		
		Color c = new Color(1.0f,1.0f,1.0f);
		// A disabled row is tinted to half brightness. The shadow name label and the price labels
		// keep their colour.
		if(flag == false)
		{
			c = new Color(0.5f,0.5f,0.5f);
		}

		//============
		
		GameObject buttonObj =  transform.FindChild("Button").gameObject;
		NGUISupport.ButtonEnable(buttonObj,flag);
		
		//============
		
		GameObject iconObj =  transform.FindChild("Sprite (Item)").gameObject;
		NGUISupport.changeSpriteColor(iconObj,c);
		
		GameObject iconObj2 =  transform.FindChild("Sprite (FarmRecoverButton)").gameObject;
		NGUISupport.changeSpriteColor(iconObj2,c);
		
		GameObject labelObj =  transform.FindChild("Label (Info)").gameObject;
		NGUISupport.changeLabelColor(labelObj,c);

		GameObject labelObj2 =  transform.FindChild("Label (InfoCount)").gameObject;
		NGUISupport.changeLabelColor(labelObj2,c);
				
		GameObject labelObj3 =  transform.FindChild("Label (Name)").gameObject;
		NGUISupport.changeLabelColor(labelObj3,c);
		

	}
}
