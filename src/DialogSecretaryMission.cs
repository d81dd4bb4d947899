/*
 * Shows a mission dialog with a talking comment window, in two modes. start (mode 0) shows one
 * level's title comment and closes when that comment ends. startReward (mode 1) shows reward
 * comments and sends a receive request when they end. For level 3 it then walks through a reward
 * list one DialogQuest at a time, and each item's callback removes it and schedules the next a few
 * frames later. close notifies the target given to setCallBack and destroys the dialog, while
 * Start and OnDestroy pair the touch guard count with the anchor registration.
 */
using UnityEngine;
using System.Collections;

public class DialogSecretaryMission : MonoBehaviour
{
	/// <summary>
	/// These four tables are indexed by mission level 0 to 3. rewardComment is indexed [level,
	/// line], and empty entries are skipped when lines are gathered.
	/// </summary>
	private string[] titleStr   = { Localiz.str[106] , Localiz.str[107] , Localiz.str[108] , Localiz.str[109] };
	private string[] rewardStr  = { Localiz.str[110] , Localiz.str[111] , Localiz.str[112] , Localiz.str[113] };
	private string[] titleComment  = { Localiz.str[114] , Localiz.str[115] , Localiz.str[116] , Localiz.str[117] };
	private string[,] rewardComment  = 
	{ 
		{ Localiz.str[118] ,     Localiz.str[119] ,     Localiz.str[120] ,     Localiz.str[121] },
		{ Localiz.str[122], 	 Localiz.str[123] ,     Localiz.str[124] ,     Localiz.str[125] },
		{ Localiz.str[126] ,     Localiz.str[127],      Localiz.str[128] ,     Localiz.str[129] },
		{ Localiz.str[130] ,     Localiz.str[131],      Localiz.str[132] ,                string.Empty }
		
	};

	private GameObject commentObj;
	private Comment		comment;

	private GameObject panelAnchorUp;
	private GameObject panelAnchorBottom;

	private GameObject parentObj;
	
	private int mode;
	private int lv;
	private int lvSkipView;
	
	/// <summary>
	/// Pending reward item tables, consumed from index 0. The list is created only when the reward
	/// level ends up as 3.
	/// </summary>
	private ArrayList rewardItemList;
	
	/// <summary>
	/// Frames left before the next reward item dialog opens; 0 means nothing is pending.
	/// </summary>
	private int	rewardItemDialogWaitTime;
	
	private GameObject 	target = null;
	private string 		funcName = null;
	

	public static GameObject start(GameObject parentObj,float z,int lv)
	{
		GameObject dlgObj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonDialogSecretaryMission"));
		dlgObj.transform.parent = parentObj.transform;
		dlgObj.transform.localScale = new Vector3(1,1,1);
		dlgObj.transform.localPosition = new Vector3(0,0,z);

		//==============

		changeImageSprite(dlgObj,lv);

		//==============


		DialogSecretaryMission  dlg = dlgObj.GetComponent<DialogSecretaryMission>();

		dlg.parentObj = parentObj;

		dlg.mode = 0;
		
		dlg.setLv( lv );
	
		//	コメント窓貼り付け
		
		string[] strList = new string[]{dlg.titleComment[lv],string.Empty};
		
		dlg.commentObj = Comment.start(dlg.panelAnchorUp,z,strList,"common_message_face_0_0",true);
	
		// The comment's second page is an empty string. -707+1414 evaluates to 707, the same
		// height startReward uses.
		dlg.commentObj.transform.localPosition = new Vector3(0,-707+1414,-150);
		
		
		dlg.comment = dlg.commentObj.GetComponent<Comment>();
		
		dlg.comment.setCallBack(dlgObj,"commentEndCallBack");

		dlg.comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
		
		dlg.comment.clearBackGround();
		dlg.comment.clearCursor();

		return dlgObj;
	}


	public static GameObject startReward(GameObject parentObj,float z,int lv,int clearLv)
	{
		GameObject dlgObj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonDialogSecretaryMission"));
		dlgObj.transform.parent = parentObj.transform;
		dlgObj.transform.localScale = new Vector3(1,1,1);
		dlgObj.transform.localPosition = new Vector3(0,0,z);

		//==============
		
		changeImageSprite(dlgObj,lv);
		
		//==============
		
		DialogSecretaryMission  dlg = dlgObj.GetComponent<DialogSecretaryMission>();

		dlg.parentObj = parentObj;
		
		dlg.mode = 1;
		
		
		dlg.lv = lv;
		
		dlg.setLv( lv );
	
		SoundManager.playSe(SoundManager.SE.TROPHY_OPEN);

		
		//	コメント窓貼り付け

		ArrayList rewardcomment = new ArrayList();

		// When exactly the next level was cleared, only that level's non-empty reward lines are
		// shown. Otherwise two fixed lines come first, followed by column 2 of each level from lv
		// up to clearLv-1. For lv 0 and clearLv 3 that adds rows 0, 1 and 2, five lines in all
		// before the trailing empty page.
		if(lv + 1 == clearLv)
		{
			// クリアしたミッションのコメントのみ表示
			for(int i=0;i<4;i++)
			{
				if(dlg.rewardComment[lv,i].CompareTo(string.Empty) != 0)
				{
					rewardcomment.Add(dlg.rewardComment[lv,i]);
				}
			}
		}
		else
		{
			// クリアしていない間の全部を表示
			
			rewardcomment.Add(Localiz.str[133]);
			rewardcomment.Add(Localiz.str[134]);
			
			for(int i=lv;i<clearLv;i++)
			{
				if(lv <= i && clearLv >= i)
				{
					rewardcomment.Add(dlg.rewardComment[i,2]);
				}
			}
			
			// 内容をBronzeに入れ替える
			dlg.lvSkipView = lv;
			
			// The labels begin at the original level, kept in lvSkipView and advanced per page by
			// commentNextCallBack. lv itself jumps to 3 so the reward-item branch below runs.
			lv = 3;
			dlg.lv = lv;
		}

		
		// An empty final page is always appended after the gathered lines.
		rewardcomment.Add("");
		string[] strList = (string[])rewardcomment.ToArray( typeof(string) );
		dlg.commentObj = Comment.start(dlg.panelAnchorUp,0,strList,"common_message_face_0_0",true);

		dlg.commentObj.transform.localPosition = new Vector3(0,707,-0);
		dlg.comment = dlg.commentObj.GetComponent<Comment>();
		dlg.comment.setCallBack(dlgObj,"commentEndCallBack");

		dlg.comment.setWaitMode(Comment.WAIT_MODE.WINDOW);

		// This test uses lv after any reset to 3. The page callback is therefore registered only
		// when the skip branch ran and clearLv is not 4.
		if(lv+1 != clearLv)
		{
			dlg.comment.setNextPageCallBack(dlgObj,"commentNextCallBack");
		}
		
		//========================================

		// Bronzeに入った場合はプレゼント貰う
		
		if(lv == 3)
		{
			// Four reward items, each routing its receive callback to itemReceiveFunc on this
			// dialog. Order matters because the items are shown from index 0.
			dlg.rewardItemList = new ArrayList();
		
			Hashtable item = new Hashtable();
			item["quest_state"] = "3";
			item["quest_reward_name"] = Localiz.str[135];
			item["img_name"] = "item/icon_item_100002.png";
			item["count"] = "11";
			item["quest_reward_comment"] = string.Empty;
			item["callBackFunc"] = "itemReceiveFunc";
			item["callBackTarget"] = dlgObj;
			dlg.rewardItemList.Add(item);

			item = new Hashtable();
			item["quest_state"] = "3";
			item["quest_reward_name"] = Localiz.str[136];
			item["img_name"] = "item/icon_item_100009.png";
			item["count"] = "11";
			item["quest_reward_comment"] = string.Empty;
			item["callBackFunc"] = "itemReceiveFunc";
			item["callBackTarget"] = dlgObj;
			dlg.rewardItemList.Add(item);
			
			item = new Hashtable();
			item["quest_state"] = "3";
			item["quest_reward_name"] = Localiz.str[137];
			item["img_name"] = "item/icon_item_100010.png";
			item["count"] = "3";
			item["quest_reward_comment"] = string.Empty;
			item["callBackFunc"] = "itemReceiveFunc";
			item["callBackTarget"] = dlgObj;
			dlg.rewardItemList.Add(item);
			
			item = new Hashtable();
			item["quest_state"] = "3";
			item["quest_reward_name"] = Localiz.str[138];
			item["img_name"] = "item/icon_item_100026.png";
			item["count"] = "1";
			item["quest_reward_comment"] = string.Empty;
			item["callBackFunc"] = "itemReceiveFunc";
			item["callBackTarget"] = dlgObj;
			dlg.rewardItemList.Add(item);
		}

		return dlgObj;
	}
	
	private static void changeImageSprite(GameObject dlgObj,int lv)
	{
		GameObject iconObj = dlgObj.transform.FindChild("Panel/Sprite (TrainingImage)").gameObject;

		string img_name = string.Empty;

		// Only levels 0 to 3 have an image name.
		switch(lv)
		{
			case 0:
			img_name = "CommonSecretaryTraining0";
			break;
	
			case 1:
			img_name = "CommonSecretaryTraining1";
			break;
	
			case 2:
			img_name = "CommonSecretaryTraining2";
			break;
	
			case 3:
			img_name = "CommonSecretaryTraining3";
			break;
		}
		
		NGUISupport.changeSpriteImage(iconObj,img_name);
		iconObj.transform.localScale = new Vector3(540,170,1);
	}
	
	// Use this for initialization
	
	void Awake()
	{
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
		panelAnchorBottom = transform.FindChild("Anchor(Bottom)").gameObject;
 	}
	
	void Start()
	{
		// Incremented here and decremented in OnDestroy, so the dialog holds the touch guard for
		// its whole lifetime.
		DataManager.Instance.touchGuardCount++;
		ResolutionSupport.entryAnchorUp(panelAnchorUp);
		ResolutionSupport.entryAnchorBottom(panelAnchorBottom);
	}
	void OnDestroy() 
	{
		DataManager.Instance.touchGuardCount--;
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
		ResolutionSupport.clearAnchorBottom(panelAnchorBottom);
	}

	// Update is called once per frame
	void Update ()
	{
		// After itemReceiveFunc sets the counter to 5, the next item dialog opens on the fifth
		// Update call.
		if(  rewardItemDialogWaitTime > 0 )
		{
			rewardItemDialogWaitTime--;
			if(  rewardItemDialogWaitTime == 0 )
			{
				DialogQuest.startReceive(parentObj,-300,(Hashtable)rewardItemList[0]);
			}
		}
	}
	

	public void setCallBack(GameObject inTarget,string inFuncName)
	{
		target = inTarget;
		funcName = inFuncName;
	}

	public void setLv(int lv)
	{
		Transform tr = transform.FindChild("Panel");

		//======
		
		GameObject labelObj = tr.transform.FindChild("Label(Mission)").gameObject;
		UILabel uiLabel = labelObj.GetComponent<UILabel>();
		
		uiLabel.text = titleStr[lv];

		//======

		labelObj = tr.transform.FindChild("Label(Reward)").gameObject;
		uiLabel = labelObj.GetComponent<UILabel>();
		
		uiLabel.text = rewardStr[lv];
	}

	void commentEndCallBack()
	{
		// Mode 0 (start) just closes. Mode 1 (startReward) sends the receive request and continues
		// in recvItemReceive.
		if(mode == 0)
		{
			close();
		}
		else
		{
			// http送信する為の記録
			HttpConnectionFarmSecretaryReceive conn = new  HttpConnectionFarmSecretaryReceive();
			conn.initSendData();
			HttpConnection.CallBack cb = new HttpConnection.CallBack(recvItemReceive);
			LayerConnection.ConnectionStart(conn,cb);
		}
	}

	void commentNextCallBack(int pageNo)
	{
		// Each call with pageNo 2 or more advances the shown level by one, capped at 3. From
		// lvSkipView 0, three such calls reach the last level.
		if( pageNo >= 2 )
		{
			if( lvSkipView < 3 )
			{
				lvSkipView++;
				setLv( lvSkipView );
				changeImageSprite(gameObject,lvSkipView);
			}
		}
	}

	void itemReceiveFunc()
	{
		// The finished item is always at index 0. With items left, the next dialog is deferred
		// through Update; otherwise the dialog closes.
		rewardItemList.RemoveAt(0);
		

		if(rewardItemList.Count > 0)
		{
			rewardItemDialogWaitTime = 5;
		}
		else
		{
			close();
		}
	}

	void recvItemReceive(HttpConnectionScriptBase script)
	{
		// Only the level-3 path builds a reward list. The old comment and panel are replaced by a
		// five-line confirmation, and its end opens the first item.
		if(rewardItemList != null && rewardItemList.Count > 0)
		{
			if(lv == 3)
			{
				//	コメント窓と背景を消す

				Destroy(commentObj);
				commentObj = null;
				
				GameObject panelObj = gameObject.transform.FindChild("Panel").gameObject;
				Destroy(panelObj);
				
				//	「報酬を受け取りました」のコメントを差し込む
				
				string str1 = Localiz.str[141];
				
				string str2 = Localiz.str[142];
				string str3 = Localiz.str[143];
				string str4 = Localiz.str[144];
				string str5 = Localiz.str[145];
				
				string[] strList = new string[]{str1,str2,str3,str4,str5};

				commentObj = Comment.start(panelAnchorUp,0,strList,"common_message_face_0_0",true);
				commentObj.transform.localPosition = new Vector3(0,-707+1414,0);
				comment = commentObj.GetComponent<Comment>();
				comment.setCallBack(gameObject,"rewardCommentEndCallBack");

				comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
			}
		}
		else
		{
			close();
		}
	}

	void rewardCommentEndCallBack()
	{
		if(commentObj != null)
		{
			Destroy(commentObj);
			commentObj = null;
		}

		
		if(rewardItemList != null && rewardItemList.Count > 0)
		{
			// Opens only the first item; the rest follow one at a time through itemReceiveFunc.
			DialogQuest.startReceive(parentObj,-300,(Hashtable)rewardItemList[0]);
		}
		else
		{
			close();
		}
	}

	void callBackReview(Dialog.BUTTON type)
	{
		if(commentObj != null)
		{
			Destroy(commentObj);
			commentObj = null;
		}

		
		// Only OK sends the review request; any other button closes the dialog at once.
		if(type == Dialog.BUTTON.OK)
		{
			HttpConnectionFarmSecretaryReview conn = new  HttpConnectionFarmSecretaryReview();
			conn.initSendData();
			HttpConnection.CallBack cb = new HttpConnection.CallBack(recvReviewReceive);
			LayerConnection.ConnectionStart(conn,cb);
		}
		else
		{
			close();
		}
	}

	void recvReviewReceive( HttpConnectionScriptBase script )
	{
		HttpConnectionFarmSecretaryReview conn = (HttpConnectionFarmSecretaryReview)script;
		// The dialog closes, firing its callback, before the URL from the reply is opened.
		close();
		Application.OpenURL(conn.url); 
		
	}


	public void close()
	{
		// The callback fires only when a non-empty function name was set, so setCallBack must
		// supply a target along with any such name.
		if(funcName != null && funcName.CompareTo(string.Empty) != 0)
		{
			target.SendMessage(funcName);
		}

		Destroy(gameObject);
	}

}
