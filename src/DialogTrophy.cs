/*
 * Shows a trophy-earned dialog with the trophy name, one star per level, the medal reward and a
 * comment, and loads an item atlas for its icon. touchGuard keeps the OK button inert until a
 * scale tween finishes. OK sends a finish request, and the reply starts a shrink tween whose end
 * sets the home update flag and destroys the dialog. scaleFlag counts these tween phases so
 * tweenScaleFinish can tell whether to settle the panel at full size or destroy it.
 */
using UnityEngine;
using System.Collections;

public class DialogTrophy : MonoBehaviour
{
	private GameObject panelAnchorUp;

	private int scaleFlag;

	private Hashtable table;

	private GameObject itemAtlasObj;

	private bool touchGuard = true;	


	public static GameObject start(GameObject parentObj,float z,Hashtable table)
	{
		// Unity names instantiated copies with "(Clone)", so an existing trophy dialog under
		// parentObj is returned instead of a second one being opened.
		Transform trophyObj = parentObj.transform.FindChild("CommonDialogTrophy(Clone)");
		if(trophyObj != null)
		{
			return trophyObj.gameObject;
		}

		string res = "prefabs/Common/CommonDialogTrophy";

		GameObject dlgObj = (GameObject)Instantiate(Resources.Load(res));
		dlgObj.transform.parent = parentObj.transform;
		dlgObj.transform.localScale = new Vector3(1,1,1);
		dlgObj.transform.localPosition = new Vector3(0,0,z);

		//==============

		DialogTrophy  dlg = dlgObj.GetComponent<DialogTrophy>();

		dlg.table = table;
		
		//==============

		GameObject panel =  dlgObj.transform.FindChild("Panel").gameObject;

		GameObject labelObj =  panel.transform.FindChild("Label(name)").gameObject;
		UILabel uiLabel = labelObj.GetComponent<UILabel>();
		
		string str = Localiz.str[146] + (string)table["name"] + Localiz.str[147];

		uiLabel.text = str;
		
		
		
		//=============
		int lv = (int)table["lv"];
		for( int i = 0 ;i < lv ;i++)
		{
			GameObject star = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonStar"));
			star.transform.parent = panel.transform;
			// Stars are spaced 44 units apart starting at x = -29, so level 3 places them at -29,
			// 15 and 59.
			star.transform.localPosition = new Vector3(-29+44*i,74,-5);
			star.transform.localScale = new Vector3(1,1,1);
		}
		
		labelObj =  panel.transform.FindChild("Label(reward)").gameObject;
		uiLabel = labelObj.GetComponent<UILabel>();
		
		// The medal count is appended to the reward label's existing prefab text.
		str = uiLabel.text + (int)table["medal"] + Localiz.str[148];
		uiLabel.text = str;
		
		GameObject descriptionObj =  dlg.panelAnchorUp.transform.FindChild("Comment/Label(Comment)").gameObject;
		UILabel descriptionUIlabel = descriptionObj.GetComponent<UILabel>();
		descriptionUIlabel.text = (string)table["reward_comment"];
		

		System.Collections.ArrayList objList = new System.Collections.ArrayList();
		
		AssetBundleManager.Instance.loadAssetBundle("commonItemAtlas",objList,dlgObj,"loadTextureCallBack");
		// This loading state ends in loadTextureCallBack once the bundle has arrived.
		SceneManager.Instance.nowLoadingStart();
		
		SoundManager.playSe(SoundManager.SE.QUEST_SUCCESS);

		return dlgObj;
	}

	// Use this for initialization
	void Awake ()
	{
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;

		touchGuard = true;

		scaleFlag = 0;
	}
	void Start()
	{
		DataManager.Instance.touchGuardCount++;
		
		ResolutionSupport.entryAnchorUp(panelAnchorUp);

	}
	void OnDestroy() 
	{
		DataManager.Instance.touchGuardCount--;

		ResolutionSupport.clearAnchorUp(panelAnchorUp);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	
	public void pushButtonOK()
	{
		// Presses are ignored until a tween has finished. close sets the guard again, so the
		// request cannot repeat during the shrink.
		if(touchGuard == false)
		{
			SoundManager.playSe(SoundManager.SE.OK);

			HttpConnectionFarmTrophyFinish conn = new  HttpConnectionFarmTrophyFinish();
			conn.initSendData((string)table["id"]);
			HttpConnection.CallBack cb = new HttpConnection.CallBack(recvTrophyFinish);
			LayerConnection.ConnectionStart(conn,cb);
		}

	}

	public void close()
	{
		
		// 段々拡小

		GameObject panelObj = gameObject.transform.FindChild("Panel").gameObject;
		TweenScale ts = TweenScale.Begin(panelObj,0.25f,new Vector3(0,0,0));
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "tweenScaleFinish";
		touchGuard = true;
		// From 1 this becomes 2, which tweenScaleFinish treats as the end of the shrink.
		scaleFlag++;
	}

	public void tweenScaleFinish(TweenScale scale)
	{
		touchGuard = false;

		// A tween that finishes while scaleFlag is 0 eases the panel to full size over 0.1 seconds
		// and marks that phase as done.
		if(scaleFlag == 0)
		{
			TweenScale.Begin(scale.gameObject,0.1f,new Vector3(1,1,1));
		    scaleFlag = 1;

		}
		if(scaleFlag == 2)
		{
			DataManager.Instance.appInfo.homeUpdateFlag = true;
			Destroy(gameObject);
		}
	}

	void recvTrophyFinish(HttpConnectionScriptBase script)
	{
		close();
	}
	
	void loadTextureCallBack(System.Collections.ArrayList paraList)
	{
		AssetBundle assetBundle = (AssetBundle)paraList[0];
		itemAtlasObj = (GameObject)assetBundle.Load("commonItemAtlas",typeof(GameObject));
		
		// アイコン画像
		GameObject iconObj = transform.FindChild("Panel/Sprite (Item)").gameObject;
		string atlasName = "icon_item_100050";
		NGUISupport.changeSpriteImage(iconObj,atlasName,itemAtlasObj);
		
		iconObj.transform.localScale = new Vector3(100,100,1);
		
		
		
		SceneManager.Instance.nowLoadingEnd();
	}
}
