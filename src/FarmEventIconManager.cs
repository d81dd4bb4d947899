/*
 * Manages the farm screen's info icons: a row of up to ICON_MAX width units (iconList) and a left
 * column of three single slots for present, first-purchase and newspaper icons. entryIcon either
 * revives a matching icon that is pending removal or fills the first empty slot from a prefab
 * under parentObj. Each new icon gets a start delay that grows by 3 frames per entry. update must
 * run every frame: it drops row icons in through the yOft offsets, grows column icons to full
 * scale, refreshes countdown labels and destroys icons flagged with clearFlag. updateIcon sets the
 * badge, sprite and button target, so buttonTargetObj should be set before icons are entered.
 */
using UnityEngine;
using System;
using System.Collections;

public class FarmEventIconManager 
{
	public enum ICON_TYPE 
	{
		NONE,					//アイコンなし
		QUEST,
		INFORMATION,			//お知らせ
		SALE_NEW,				//新種牛のセール
		SALE_BREEDING,			//繁殖牛のセール
		SECRETARY_MISSION,		//秘書ミッション
		EVENT_NOTICE,			//イベント告知
		PRESENT,				//プレゼント
		FIRST_PURCHASE,			//初購入案内
		NEWSPAPER,				//部数増減告知
	}

	/// <summary>
	/// State of one slot: id NONE means the slot is free, size is its width in row units, delay is
	/// the frames to wait before animating, and yIndex is the animation step.
	/// </summary>
	public class InfoIconItem {
		public ICON_TYPE id;
		public float x;
		public int yIndex;
		public int size;
		public int delay;
		public GameObject obj;
		public int infoCount;
		public Hashtable table;
		public bool clearFlag;
		public string imageName;
		public string dateStr;
		public InfoIconItem(){
			init();
		}
		/// <summary>
		/// Frees the slot but leaves table and dateStr with their old values; callers destroy obj
		/// themselves after calling this.
		/// </summary>
		public void init(){
			id = ICON_TYPE.NONE;
			x = 0;
			yIndex = 0;
			size = 1;
			delay = 0;
			obj = null;
			infoCount = 0;
			clearFlag = false;
			imageName = string.Empty;
		}
	}

	/// <summary>
	/// Indices that getIconItem maps to the three column slots; 0 to ICON_MAX-1 address the row.
	/// </summary>
	public const int ICON_FIRSTPURCHASE_INDEX = 97;
	public const int ICON_NEWSPAPER_INDEX = 98;
	public const int ICON_PRESENT_INDEX = 99;
	/// <summary>
	/// Both the number of row slots and the total width budget of active row icons checked in
	/// entryIcon.
	/// </summary>
	public const int ICON_MAX = 6;

	public const float yBase = 358.0f;
	public float[] yOft;
	public InfoIconItem[] iconList;
	public InfoIconItem iconPresent;
	public int delay;
	public GameObject buttonTargetObj;
	public InfoIconItem iconNewspaper;
	public InfoIconItem firstPurchase;
	
	public FarmEventIconManager()
	{
		iconList = new InfoIconItem[ICON_MAX];
		for (int i=0; i<iconList.Length; i++){
			iconList[i] = new InfoIconItem();
		}
		iconPresent = new InfoIconItem();
		firstPurchase = new InfoIconItem();
		iconNewspaper = new InfoIconItem();

		// Drop-in path: step 0 puts an icon 600 above yBase, off screen, and later steps settle
		// with a small bounce to rest at yBase-4 = 354 after 12 steps.
		yOft = new float[]{ 600.0f, 42.0f, 32.0f, 24.0f, 18.0f, 14.0f, 10.0f, 4.0f, 2.0f, 0.0f, -2.0f, -4.0f };
		delay = 1;
	}

	public void update()
	{
		// Reset every frame, so staggering only builds up among entries made between two updates:
		// they start at 1, 4, 7 and so on.
		delay = 1;
		// NowLoadingの表示中は処理を早く抜けて処理の連続性を保持する
		if(!SceneManager.Instance.hasLayerNowLoading())
		{
			foreach (InfoIconItem icon in iconList) {
				if (icon.id != ICON_TYPE.NONE){
					// An uncleared FIRST_PURCHASE entry in the row is taken over as the column
					// firstPurchase item and handled further down.
					if (icon.id == ICON_TYPE.FIRST_PURCHASE && icon.clearFlag == false){
						firstPurchase = icon;
					}
					else if (icon.clearFlag == true){
						GameObject obj = icon.obj;
						icon.init ();
						UnityEngine.Object.Destroy (obj);
					}
					else{
						// Once the delay has run out, each frame advances one yOft step until the
						// table ends.
						if (icon.delay == 0){
							if( icon.yIndex < yOft.Length ){
								float y = yBase + yOft[icon.yIndex];
								icon.obj.transform.localPosition = new Vector3 (icon.x, y, 20.0f);
								icon.yIndex++;
							}
						}
						else{
							icon.delay--;
						}
	
						// Countdown label shows the largest whole unit left, e.g. 1 day 5 hours
						// shows 1 with the day text. Under one second flags the icon, and the next
						// update removes it.
						if (icon.id == ICON_TYPE.EVENT_NOTICE && (string)icon.table["date"] != string.Empty){
							Transform tran = icon.obj.transform.FindChild("LabelDate");
							if (tran != null){
								GameObject obj = tran.gameObject;
								UILabel label = obj.GetComponent<UILabel>();
								
								label.text = string.Empty;
								
								// dateStr was already shifted to device time by updateIcon, so
								// comparing it with DateTime.Now is consistent.
								DateTime dt = System.DateTime.Parse(icon.dateStr);
								TimeSpan ts = dt - System.DateTime.Now;
	
								if (ts.Days >= 1){
									label.text = Localiz.str[785] + ts.Days + Localiz.str[786];
								}
								else if (ts.Hours >= 1){
									label.text = Localiz.str[785] + ts.Hours + Localiz.str[787];
								}
								else if (ts.Minutes >= 1){
									label.text = Localiz.str[785] + ts.Minutes + Localiz.str[788];
								}
								else if (ts.Seconds >= 1){
									label.text = Localiz.str[785] + ts.Seconds + Localiz.str[789];
								}
								else{
									icon.clearFlag = true;
								}
							}
						}
					}
				}
			}
	
			if (iconPresent.id != ICON_TYPE.NONE){
				if (iconPresent.clearFlag == true){
					GameObject obj = iconPresent.obj;
					iconPresent.init ();
					UnityEngine.Object.Destroy (obj);
				}
				else if (iconPresent.delay == 0){
					// Grows the icon over five steps at scales 0, 0.25, 0.5, 0.75 and 1.0.
					if (iconPresent.yIndex <= 4){
						float x = 0.25f * iconPresent.yIndex;
						iconPresent.obj.transform.localScale = new Vector3(x, x, 1.0f);
						iconPresent.yIndex++;
					}
				}
				else{
					iconPresent.delay--;
				}
			}
	
			if (firstPurchase != null && firstPurchase.id != ICON_TYPE.NONE){
				// Set every frame so the icon moves into the top spot (270) as soon as no present
				// icon exists, and otherwise sits below it at 180.
				float y = 180.0f;
				if (iconPresent == null || iconPresent.id == ICON_TYPE.NONE){
					y = 180.0f + 90.0f;
				}
	
				firstPurchase.obj.transform.localPosition = new Vector3 (-275.0f, y, 20.0f);
	
				if (firstPurchase.clearFlag == true){
					GameObject obj = firstPurchase.obj;
					firstPurchase.init ();
					UnityEngine.Object.Destroy (obj);
				}
				else if (firstPurchase.delay == 0){
					if (firstPurchase.yIndex <= 4){
						float x = 0.25f * firstPurchase.yIndex;
						firstPurchase.obj.transform.localScale = new Vector3(x, x, 1.0f);
						firstPurchase.yIndex++;
					}
				}
				else{
					firstPurchase.delay--;
				}
			}
	
			if (iconNewspaper != null && iconNewspaper.id != ICON_TYPE.NONE){
				// Starts at 90 and rises 90 for each empty column slot above it: 90, 180 or 270.
				float y = 90;
				
				if (firstPurchase == null || firstPurchase.id == ICON_TYPE.NONE){
					y += 90.0f;
				}
				
				if (iconPresent == null || iconPresent.id == ICON_TYPE.NONE){
					y += 90.0f;
				}
				
				iconNewspaper.obj.transform.localPosition = new Vector3 (-275.0f, y, 20.0f);
									
				if (iconNewspaper.clearFlag == true){
					GameObject obj = iconNewspaper.obj;
					iconNewspaper.init ();
					UnityEngine.Object.Destroy (obj);
				}
				else if (iconNewspaper.delay == 0){
					if (iconNewspaper.yIndex <= 4){
						float x = 0.25f * iconNewspaper.yIndex;
						iconNewspaper.obj.transform.localScale = new Vector3(x, x, 1.0f);
						iconNewspaper.yIndex++;
					}
				}
				else{
					iconNewspaper.delay--;
				}
			}


		}
	}

	public GameObject entryIcon(ICON_TYPE type, int infoCount = 0, GameObject parentObj = null, Hashtable table = null)
	{
		GameObject ret = null;
		InfoIconItem icon = null;

		// Column types return null; their objects are reached through the fields or getIconItem.
		if (type == ICON_TYPE.FIRST_PURCHASE){
			entryIconFirstPurchase(type, infoCount, parentObj, table);
			return null;
		}

		if (type == ICON_TYPE.PRESENT){
			entryIconPresent(type, infoCount, parentObj, table);
			return null;
		}

		if (type == ICON_TYPE.NEWSPAPER){
			entryIconNewspaper(type, infoCount, parentObj, table);
			return null;
		}
		
		// Total width of live row icons, which decides where the new icon goes and whether it
		// fits.
		int size = 0;
		foreach (InfoIconItem item in iconList) {
			if (item.id != ICON_TYPE.NONE && item.clearFlag == false){
				size += item.size;
			}
		}
		
		// A flagged icon of the same type and image (any secretary mission matches) is revived in
		// place before update destroys it, and keeps its object and height. For row types table
		// must be non-null, as image and date are read from it.
		foreach (InfoIconItem item in iconList) {
			if (item.id != ICON_TYPE.NONE && item.clearFlag == true && item.id == type){
				
				if (item.imageName == (string)table["image"] 
				|| item.id == ICON_TYPE.SECRETARY_MISSION
				){
					if (item.id == ICON_TYPE.FIRST_PURCHASE || item.id == ICON_TYPE.NEWSPAPER){
						if (iconPresent == null || iconPresent.clearFlag == false){
							item.clearFlag = false;
						}
					}
					else{
						icon = item;
						icon.clearFlag = false;
						// Placed after the current occupants, e.g. 2 units used gives x = -275 +
						// 176 = -99.
						icon.x = -275 + (size * 88);
						icon.infoCount = infoCount;
						icon.dateStr = (string)table["date"];
						float y = icon.obj.transform.localPosition.y;
						icon.obj.transform.localPosition = new Vector3(icon.x, y, 20.0f);
						ret = icon.obj;
						break;
					}
				}
			}
		}

		// No revival, so take the first free slot; the switch picks width and prefab.
		if (icon == null){
			for (int i=0; i<iconList.Length; i++){
				if (iconList[i].id == ICON_TYPE.NONE){
					string path = string.Empty;
		
					icon = iconList[i];
		
					switch(type)
					{
					case ICON_TYPE.INFORMATION:
						{
							icon.size = 1;
							path = "prefabs/layers/layerFarm/parts/FarmInfo";
						}
						break;
					case ICON_TYPE.SECRETARY_MISSION:
						{
							icon.size = 3;
							path = "prefabs/layers/layerFarm/parts/FarmSecretaryMission";
						}
						break;
					case ICON_TYPE.EVENT_NOTICE:
						{
							// table["size"] must be a boxed int; width 1 selects the prefab
							// variant ending in S.
							icon.size = (int)table["size"];
							path = "prefabs/layers/layerFarm/parts/FarmEventNotice";
							if (icon.size == 1){
								path += "S";
							}
						}
						break;
					case ICON_TYPE.FIRST_PURCHASE:
						{
							icon.size = 1;
							path = "prefabs/layers/layerFarm/parts/FarmFirstPurchase";
						}
						break;
					case ICON_TYPE.NEWSPAPER:
						{
							icon.size = 1;
							path = "prefabs/layers/layerFarm/parts/FarmNewspaper";
						}
						break;
					}
		
					// Too wide: e.g. 4 units used plus a secretary mission (3) is 7 > 6, so
					// nothing is made. The slot keeps id NONE and is not counted.
					if (size + icon.size > ICON_MAX){
						return null;
					}
		
					ret = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
					// Named by two-digit slot index, e.g. slot 3 gives FarmInfo03.
					ret.name = "FarmInfo" + i.ToString("D2");
		
					icon.id = type;
					icon.x = -275 + (size * 88);
					icon.obj = ret;
					icon.infoCount = infoCount;
					icon.delay = delay;
					icon.table = table;
					icon.imageName = (string)table["image"];
					icon.dateStr = (string)table["date"];
					delay += 3;
		
		
		
					// Starts at the yOft[0] height so update can drop it in.
					float y = yBase + yOft[0];
					Vector3 scale = Vector3.one;
		
					float oft = 0;
					if (type == ICON_TYPE.FIRST_PURCHASE){
						icon.x = -275.0f;
						// Column-style placement for these types in the row: it sits below an
						// active present icon (-90) or at the top, and starts nearly invisible so
						// it can grow.
						oft = (iconPresent.id != ICON_TYPE.NONE && iconPresent.clearFlag == false)? -90:0;
						y = 270.0f + oft;
						scale = new Vector3(0.001f,0.001f,1.0f);
					}
					if (type == ICON_TYPE.NEWSPAPER){
						icon.x = -275.0f;
						oft = -90;
						if (iconPresent.id == ICON_TYPE.NONE || iconPresent.clearFlag == true){
							oft = 0;
						}
						else{
							icon.delay = delay+6;
						}
						y = 270.0f + oft;
						scale = new Vector3(0.001f,0.001f,1.0f);
					}
		
					// parentObj must be supplied; the default null would fail here.
					ret.transform.parent = parentObj.transform;
					ret.transform.localPosition = new Vector3 (icon.x, y, 20.0f);
					ret.transform.localScale = scale;
					
					break;
				}
			}
		}
		// Runs for both revived and new icons so badge and button target are current.
		if (icon != null){
			updateIcon(icon);
		}

		return ret;
	}

	/// <summary>
	/// A standalone button at (275, 150) that no slot tracks, so clearIcon and update never remove
	/// it. It shares the name FarmInfo98 with the newspaper icon.
	/// </summary>
	public GameObject CreateGashPaymentButton(GameObject parentObj = null)
	{
		GameObject ret = null;
		string path = "prefabs/layers/layerFarm/parts/FarmGash";
		
		ret = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
		ret.name = "FarmInfo98";
		
		ret.transform.parent = parentObj.transform;
		ret.transform.localPosition = new Vector3 (275.0f, 150.0f, 20.0f);
		ret.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

		GameObject obj = ret.transform.FindChild("Button").gameObject;
		UIButtonMessage msg = obj.GetComponent<UIButtonMessage>();
		if (msg != null){
			msg.target = buttonTargetObj;
		}
		
		return ret;
	}
	
	private void entryIconPresent(ICON_TYPE type, int infoCount = 0, GameObject parentObj = null, Hashtable table = null)
	{
		// An existing present icon is only revived if flagged; an active one keeps its earlier
		// infoCount.
		if (iconPresent.id == ICON_TYPE.PRESENT){
			if (iconPresent.clearFlag == true){
				iconPresent.clearFlag = false;
				iconPresent.infoCount = infoCount;
			}
		}
		else{
			string path = "prefabs/layers/layerFarm/parts/FarmPresent";
			
			GameObject ret = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
			ret.name = "FarmInfo99";
			
			iconPresent.id = type;
			iconPresent.obj = ret;
			iconPresent.infoCount = infoCount;
			iconPresent.delay = delay;
			iconPresent.table = table;
			iconPresent.imageName = (string)table["image"];
			delay += 3;
			
			ret.transform.parent = parentObj.transform;
			// Top of the column, nearly zero scale, so update grows it once its delay runs out.
			ret.transform.localPosition = new Vector3 (-275.0f, 270.0f, 20.0f);
			ret.transform.localScale = new Vector3(0.001f,0.001f,1.0f);
		}

		
		if (iconPresent != null){
			updateIcon(iconPresent);
		}
	}

	private void entryIconNewspaper(ICON_TYPE type, int infoCount = 0, GameObject parentObj = null, Hashtable table = null)
	{
		if (iconNewspaper.id == ICON_TYPE.NEWSPAPER){
			if (iconNewspaper.clearFlag == true){
				iconNewspaper.clearFlag = false;
				iconNewspaper.infoCount = infoCount;
			}
		}
		else{
			string path = "prefabs/layers/layerFarm/parts/FarmNewspaper";
			
			GameObject ret = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
			ret.name = "FarmInfo98";
			
			iconNewspaper.id = type;
			iconNewspaper.obj = ret;
			iconNewspaper.infoCount = infoCount;
			iconNewspaper.delay = delay;
			iconNewspaper.table = table;
			iconNewspaper.imageName = (string)table["image"];
			delay += 3;
			
			ret.transform.parent = parentObj.transform;
			// Same 90/180/270 rule that update applies every frame.
			float y = 90;
			
			if (firstPurchase == null || firstPurchase.id == ICON_TYPE.NONE){
				y += 90.0f;
			}
			
			if (iconPresent == null || iconPresent.id == ICON_TYPE.NONE){
				y += 90.0f;
			}
			
			ret.transform.localPosition = new Vector3 (-275.0f, y, 20.0f);
			ret.transform.localScale = new Vector3(0.001f,0.001f,1.0f);
		}
		
		
		if (iconNewspaper != null){
			updateIcon(iconNewspaper);
		}
	}

	private void entryIconFirstPurchase(ICON_TYPE type, int infoCount = 0, GameObject parentObj = null, Hashtable table = null)
	{
		if (firstPurchase.id == ICON_TYPE.FIRST_PURCHASE){
			if (firstPurchase.clearFlag == true){
				firstPurchase.clearFlag = false;
				firstPurchase.infoCount = infoCount;
			}
		}
		else{
			string path = "prefabs/layers/layerFarm/parts/FarmFirstPurchase";
			
			GameObject ret = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
			ret.name = "FarmInfo97";
			
			firstPurchase.id = type;
			firstPurchase.obj = ret;
			firstPurchase.infoCount = infoCount;
			firstPurchase.delay = delay;
			firstPurchase.table = table;
			firstPurchase.imageName = (string)table["image"];
			delay += 3;
			
			ret.transform.parent = parentObj.transform;
			// 180 below a present icon, otherwise the top spot at 270.
			float y = 180.0f;
			if (iconPresent == null || iconPresent.id == ICON_TYPE.NONE){
				y += 90.0f;
			}
			
			ret.transform.localPosition = new Vector3 (-275.0f, y, 20.0f);
			ret.transform.localScale = new Vector3(0.001f,0.001f,1.0f);
		}

		if (firstPurchase != null){
			updateIcon(firstPurchase);
		}
	}


	/// <summary>
	/// Removes every icon at once. Unlike setClearFlagIcon it does not wait for update, so flagged
	/// icons can no longer be revived.
	/// </summary>
	public void clearIcon()
	{
		GameObject prev = null;
		foreach (InfoIconItem icon in iconList) {
			if (icon.id != ICON_TYPE.NONE){
				prev = icon.obj;
				icon.init ();
				UnityEngine.Object.Destroy(prev);
			}
		}
		
		if (iconPresent.id != ICON_TYPE.NONE){
			prev = iconPresent.obj;
			iconPresent.init ();
			UnityEngine.Object.Destroy(prev);
		}

		if (iconNewspaper.id != ICON_TYPE.NONE){
			prev = iconNewspaper.obj;
			iconNewspaper.init ();
			UnityEngine.Object.Destroy(prev);
		}

		if (firstPurchase.id != ICON_TYPE.NONE){
			prev = firstPurchase.obj;
			firstPurchase.init ();
			UnityEngine.Object.Destroy(prev);
		}
	}	

	/// <summary>
	/// Only flags icons; update destroys them later, outside the loading layer, and entryIcon can
	/// revive them first.
	/// </summary>
	public void setClearFlagIcon(GameObject parentObj)
	{
		foreach (InfoIconItem icon in iconList) {
			if (icon.id != ICON_TYPE.NONE){
				icon.clearFlag = true;
			}
		}

		if (iconPresent.id != ICON_TYPE.NONE){
			iconPresent.clearFlag = true;
		}

		if (iconNewspaper.id != ICON_TYPE.NONE){
			iconNewspaper.clearFlag = true;
		}

		if (firstPurchase.id != ICON_TYPE.NONE){
			firstPurchase.clearFlag = true;
		}
	}	
	
	/// <summary>
	/// First pass keeps icons while the running width stays within 6 and flags the rest, e.g.
	/// widths 3, 1, 3 give 3, 4, 7, so the third is flagged and moved back to its start height.
	/// </summary>
	public void overClearIcon(GameObject parentObj)
	{
		int size = 0;
		foreach (InfoIconItem icon in iconList) {
			if (icon.id != ICON_TYPE.NONE && icon.clearFlag == false){
				size += icon.size;
				if (size > 6){
					icon.clearFlag = true;
					float y = yBase + yOft[0];
					icon.obj.transform.localPosition = new Vector3 (icon.x, y, 20.0f);
				}
			}
		}
		
		size = 0;
		// Second pass packs the survivors left to right: widths 3 then 1 give x = -275 and -11.
		foreach (InfoIconItem icon in iconList) {
			if (icon.id != ICON_TYPE.NONE && icon.clearFlag == false){
				if (icon.id == ICON_TYPE.FIRST_PURCHASE 
					|| icon.id == ICON_TYPE.NEWSPAPER
				){
					continue;
				}

				icon.x = -275 + (size * 88);
				size += icon.size;
				float y = icon.obj.transform.localPosition.y;
				icon.obj.transform.localPosition = new Vector3(icon.x, y, 20.0f);
			}
		}
	}

	public InfoIconItem getIconItem(int index)
	{
		// Indices below ICON_MAX address the row; 97 to 99 address the column; anything else
		// returns null.
		if (index < ICON_MAX){
			return iconList[index];
		}

		if (index == ICON_NEWSPAPER_INDEX){
			return iconNewspaper;
		}

		if (index == ICON_FIRSTPURCHASE_INDEX){
			return firstPurchase;
		}

		if (index == ICON_PRESENT_INDEX){
			return iconPresent;
		}

		return null;
	}

	public void updateIcon(InfoIconItem icon)
	{
		string texName = string.Empty;
		int info = 0;
		switch(icon.id)
		{
		case ICON_TYPE.INFORMATION:
			info = icon.infoCount;
			break;
		case ICON_TYPE.PRESENT:
			info = icon.infoCount;
			break;
		case ICON_TYPE.FIRST_PURCHASE:
			info = icon.infoCount;
			break;
		case ICON_TYPE.NEWSPAPER:
			info = icon.infoCount;
			break;
		case ICON_TYPE.SECRETARY_MISSION:
			{
				// Picks one of four secretary sprites by infoCount 0 to 3; other values leave
				// texName empty, so imageName is cleared and the sprite is left as it was.
				switch(icon.infoCount)
				{
				case 0:
					texName = "CommonSecretaryIcon0";
					break;
				case 1:
					texName = "CommonSecretaryIcon1";
					break;
				case 2:
					texName = "CommonSecretaryIcon2";
					break;
				case 3:
					texName = "CommonSecretaryIcon3";
					break;
				}
				icon.imageName = texName;
			}
			break;
		case ICON_TYPE.EVENT_NOTICE:
			if (icon.infoCount > 0){
				info = icon.infoCount;
			}
			
			if (icon.dateStr != string.Empty){
				DateTime serverDateTime = System.DateTime.Parse(DataManager.Instance.appInfo.serverDate);
				DateTime recvDateTime = DataManager.Instance.appInfo.recvDate;
				
				// Offset between device receive time and server time. If it is a minute or more
				// either way, the deadline is shifted into device time: with the device 5 minutes
				// ahead, 10:00 becomes 10:05.
				TimeSpan ts = recvDateTime - serverDateTime;
				
				if (ts >= new TimeSpan(0,1,0) || ts <= new TimeSpan(0,-1,0)){
					DateTime dt = System.DateTime.Parse(icon.dateStr);
					DateTime serverDt = dt + ts;
					
					icon.dateStr = serverDt.ToString();
				}
			}
			break;
		}

		if (texName.CompareTo(string.Empty) != 0){
			GameObject JobIconObj = icon.obj.transform.FindChild ("Button/Background").gameObject;
			NGUISupport.changeSpriteImage (JobIconObj, texName);
		}
		
		// A nonzero count shows the badge at full size and expects both children to exist; zero
		// hides them by scaling to 0.
		if (info != 0){
			Transform tran = icon.obj.transform.FindChild("Sprite (FarmIconCountBase)");
			tran.localScale = new Vector3 (56.0f, 57.0f, 1.0f);		
			Transform tranLabel = icon.obj.transform.FindChild("Label");
			tranLabel.localScale = new Vector3 (32.0f, 32.0f, 1.0f);		
			UILabel label = tranLabel.GetComponent<UILabel>();
			label.text = "" + icon.infoCount;
		}else{
			Transform tran = icon.obj.transform.FindChild("Sprite (FarmIconCountBase)");
			if (tran != null){
				tran.localScale = new Vector3 (0f, 0f, 0f);
			}
			Transform tranLabel = icon.obj.transform.FindChild("Label");
			if (tranLabel != null){
				tranLabel.localScale = new Vector3 (0.0f, 0.0f, 0.0f);		
			}
		}

		// Sends the icon's button messages to buttonTargetObj.
		GameObject obj = icon.obj.transform.FindChild("Button").gameObject;
		UIButtonMessage msg = obj.GetComponent<UIButtonMessage>();
		if (msg != null){
			msg.target = buttonTargetObj;
		}
	}

	/// <summary>
	/// Covers the row and the present icon only; the newspaper and first-purchase icons keep their
	/// state.
	/// </summary>
	public void enableButton(bool flag)
	{
		foreach (InfoIconItem icon in iconList) {
			if (icon.id != ICON_TYPE.NONE){
				enableButtonExecute(icon, flag);
			}
		}
		if (iconPresent.id != ICON_TYPE.NONE){
			enableButtonExecute(iconPresent, flag);
		}
	}

	private void enableButtonExecute(InfoIconItem icon, bool flag)
	{
		Transform tran = null;
		Transform tranLabel = null;
		// Disabled icons are greyed to half brightness along with their badge and mission sprite.
		Color col = new Color(1f, 1f, 1f);
		if (flag == false){
			col = new Color(0.5f, 0.5f, 0.5f);
		}

		NGUISupport.ButtonEnable (icon.obj, flag);
		
		tran = icon.obj.transform.FindChild ("Sprite (FarmIconCountBase)");
		if (tran != null){
			NGUISupport.changeSpriteColor (tran.gameObject, col);
		}
		tranLabel = icon.obj.transform.FindChild ("Label");
		if (tranLabel != null){
			NGUISupport.changeLabelColor (tranLabel.gameObject, col);
		}

		tran = icon.obj.transform.FindChild ("Sprite (farmSecretaryMissionIcon)");
		if (tran != null){
			NGUISupport.changeSpriteColor (tran.gameObject, col);
		}
	}
}
