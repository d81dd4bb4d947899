/*
 * Status panel for a foal on the farm, built on FarmStatusBase. setStatus caches the command
 * buttons and must run before the first Update, which dereferences them. It then labels the stable
 * button and decides whether the immediate button is shown. pushButtonStable shows a comment or
 * notice, or opens a confirmation whose OK sends the request through stableCallBackFunc and
 * recvFinishCallBack. When the response is not a success, a comment is shown; closing it either
 * clears it or, in the extension case, offers a web page through callBackExtensionDialog.
 */
using UnityEngine;
using System.Collections;

public class FarmStatusFarm : FarmStatusBase {
	
	/// <summary>
	/// stableCallBackFunc sends a request only while this is set.
	/// </summary>
	private bool enterStableFlag = false;
	/// <summary>
	/// Copied from the last enter-stable response and read when its comment closes.
	/// </summary>
	private bool extensionFlag = false;

	private Transform btnStable;
	private Transform btnImmediate;
	private Transform btnInfo;
	private Transform cmdParent;
	private HorseBase horseBase;
	/// <summary>
	/// Holds 12 or 24, the restAge at which the immediate button was last shown; it keeps that
	/// value while the button is hidden.
	/// </summary>
	private int restSeekImmediate;

	
	void Start () {
		initBase();
	}

	void Update() {

		// 親クラスの更新
		baseUpdate();
		
		// ボタン位置調整
		if(btnStable.localScale.x == 0) {
			btnStable.localPosition = new Vector3( 0, 0, 0);
			btnStable.localScale = new Vector3( 1, 1, 1);
		}

		// インフォメーションボタン
		if(btnInfo.localScale.x == 0) {
			btnInfo.localPosition = new Vector3( 273, 95, 0);
			btnInfo.localScale = new Vector3( 1, 1, 1);
		}
	}
	
	// 競走馬の状態
	public override void setStatus(HorseBase horseInfo){
		
		cmdParent = transform.FindChild("Panel(Command)");
		btnImmediate = cmdParent.FindChild("Button(StableImmediate)");
		btnStable = cmdParent.FindChild("Button(Stable)");
		btnInfo = cmdParent.FindChild("Button(Info)");
		
		// Hidden first; setButtonStablingImmediate shows it again only for a gap of 12 or 24.
		btnImmediate.gameObject.SetActive( false );
		
		// 親クラスのステータス設定を呼出し
		base.setStatus(horseInfo);
		
		// ボタン表示状態変更
		setButtonStable(horseInfo);
		setButtonStablingImmediate(horseInfo);
	}
	
	public void setButtonStable(HorseBase horseInfo)
	{
		Transform panelCmd = transform.FindChild("Panel(Command)");
		
		string labelStr = Localiz.str[324];
		Vector3 scale = new Vector3( 45, 45, 1);
		Color color = new Color( 1.0f, 1.0f, 1.0f);
		// The horse still has to wait while Age is below the age at stableDate; the gap is shown
		// divided by 4, so 50 shows 12.
		if ( horseInfo.Status.Age < UtilityFunction.getDateToAge(horseInfo.Status.stableDate) )
		{
			// 放牧になるまで何週あるか
			int remain = ( UtilityFunction.getDateToAge(horseInfo.Status.stableDate) - horseInfo.Status.Age );
			labelStr = Localiz.str[325] + (int)(remain / 4) + Localiz.str[326];
			scale = new Vector3( 38, 38, 1);
			color = new Color( 0.5f, 0.5f, 0.5f);
		}
		
		GameObject label = panelCmd.FindChild("Button(Stable)/Label").gameObject;
		label.transform.localScale = scale;
		UILabel textComponent = label.GetComponent<UILabel>();
		textComponent.text = labelStr;
		
		GameObject btn = panelCmd.FindChild("Button(Stable)").gameObject;
		NGUISupport.changeButtonColor(btn, color);
	}

	public void setButtonStablingImmediate(HorseBase horseInfo)
	{
		horseBase = horseInfo;
		
		// 放牧まで12週 or 放牧まで24週なら、即日放牧ボタンを表示する
		int restAge = ( UtilityFunction.getDateToAge(horseInfo.Status.stableDate) - horseInfo.Status.Age ) / 4;
		Transform panelCmd = transform.FindChild("Panel(Command)");

		switch( restAge )
		{
		case 12:
		case 24:
			{
				restSeekImmediate = restAge;
				
				// ボタン内のアイテム数を表示
				int itemNum = ( restAge == 12 ) ? ( 4 ) : ( 5 );
				string itemStr = Localiz.str[811] + Localiz.str[203] + "x" + itemNum;

				Vector3 scale = new Vector3( 45, 45, 1);
				Color color = new Color( 1.0f, 1.0f, 1.0f);
				scale = new Vector3( 35, 35, 1);
				
				GameObject label = panelCmd.FindChild("Button(StableImmediate)/Label").gameObject;
				label.transform.localScale = scale;
				UILabel textComponent = label.GetComponent<UILabel>();
				textComponent.text = itemStr;

				// 即日放牧ボタンを表示
				btnImmediate.gameObject.SetActive(true);

				// 放牧ボタンを左にずらす
				btnStable.localPosition = new Vector3( -140, 0, 0);
				break;
			}
		default:
			// 即日放牧ボタンを非表示、放牧ボタンをセンターに移動
			btnStable.localPosition = Vector3.zero;
			btnImmediate.gameObject.SetActive(false);
			break;
		}
	}
	
	// インフォ
	public void pushButtonInfo()
	{
		if( touchIgnoreTime == 0 )
		{
			SoundManager.playSe( SoundManager.SE.OK, 1.0f );
			DataManager.Instance.webView.titlName = Localiz.str[327];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "status/horseinformationchild" + "?horse_id=" + horseInfo.Status.Id;
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			
			// シーン遷移
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
	}
	
	// 仔馬専用の制御
	public void pushButtonStable()
	{
		if( touchIgnoreTime == 0 )
		{
			SoundManager.playSe( SoundManager.SE.OK, 1.0f );

			// Cleared on each press, so only the confirmation path below arms stableCallBackFunc.
			enterStableFlag = false;
			bool flg = true;

			// Age 3 from month 10 on, or age 4 and over, skips everything else and shows a plain
			// notice.
			if(UtilityProject.getHorseAge(horseInfo.Status.Age, DataManager.Instance.calender.date) >= 3 && DataManager.Instance.calender.month >= 10){
				flg = false;
			}
			
			if(UtilityProject.getHorseAge(horseInfo.Status.Age, DataManager.Instance.calender.date) >= 4){
				flg = false;
			}
			
			if(flg){
				if ( horseInfo.Status.Age < UtilityFunction.getDateToAge(horseInfo.Status.stableDate) )
				{				
					string front = string.Empty;
					string comment = string.Empty;
					// Age here is computed against date 0. Age 0 gives a capacity comment with an
					// image from front, ages 1 and 2 give fixed strings, and any other age gives
					// an empty comment.
					switch(UtilityProject.getHorseAge(horseInfo.Status.Age, 0))
					{
					case 0:
						comment = UtilityProject.getComment(horseInfo.Status.rankCapacity, out front);
						break;
					case 1:
						comment = Localiz.str[328];
						break;
					case 2:
						comment = Localiz.str[329];
						break;
					}
					string[] str = { comment };
					GameObject sObj = Comment.start(panelAnchorUp, -300.0f, str, "common_message_face_2_0", true);
					sObj.transform.localPosition = new Vector3(0, 707, -300);
					if(front.CompareTo(string.Empty) != 0){
						Comment script = sObj.GetComponent<Comment>();
						script.setWindow(front, "textures/born/BornAtlasPrefab");
					}
				}
				else
				{
					enterStableFlag = true;
					// The dialog calls stableCallBackFunc by name on this object when it closes.
					Dialog.start(panelAnchorCenter, -300.0f, Dialog.STYLE.OK_NG, Localiz.str[330], "stableCallBackFunc", base.gameObject);
					return;
				}
			}else{
				Dialog.start(panelAnchorCenter, -100.0f, Dialog.STYLE.OK, Localiz.str[331], null, null);
			}
		}
	}
	
	// 即日放牧ボタン
	public void pushButtonImmediate()
	{
		if( touchIgnoreTime == 0 )
		{
			SoundManager.playSe( SoundManager.SE.OK, 1.0f );
			enterStableFlag = true;
							
			// 付与するメダルの種類（0:10ST、1:20ST）
			int stablingType = (restSeekImmediate == 24) ? 0 : 1;
			
			// 即日放牧に必要なメダル数
			int medal = (restSeekImmediate == 24) ? 5 : 4;
			
			// 即日放牧ダイアログの入力パラメータ
			// ■Input
			//   horseId     : 馬体ID
			//   stablingType: 付与するメダルの出し分け(0:10ST、1:20ST 前週に放牧に行った場合には、20STも付与)
			//   medal       : 即日放牧に必要なメダル数
			//   horseName   : 馬の名前
			System.Collections.Hashtable param = new System.Collections.Hashtable();
			// Uses horseBase from setButtonStablingImmediate, which setStatus sets to the same
			// horse as horseInfo.
			param.Add("horseId", horseBase.Status.Id);
			param.Add("stablingType", stablingType);
			param.Add("medal", medal);
			param.Add("horseName", horseBase.Status.Name);
			
			DialogExecStablingImmediate.start(panelAnchorCenter, -300.0f, param);
		}
	}
	
	// 放牧用ダイアログへの応答
	private void stableCallBackFunc(Dialog.BUTTON ret)
	{
		if( ret == Dialog.BUTTON.OK && enterStableFlag )
		{
			int id = horseInfo.Status.Id;
			
			HttpConnectionFarmEnterStable conn = new HttpConnectionFarmEnterStable();
			conn.initSendData(id);
			
			HttpConnection.CallBack callback = new HttpConnection.CallBack(recvFinishCallBack);
			LayerConnection.ConnectionStart(conn, callback);
		}
	}
	
	// 放牧終了
	private void recvFinishCallBack(HttpConnectionScriptBase script)
	{
		HttpConnectionFarmEnterStable conn = (HttpConnectionFarmEnterStable)script;

		// 最大放牧制限エラー
		extensionFlag = false;
		// Only the string "1" marks the extension case; any other value leaves it cleared.
		if( conn.extensionFlag == "1" )
		{
			extensionFlag = true;
		}

		if( conn.retCode == 1)
		{
			// 馬管総合へ
			GameObject sObj = GameObject.Find("layerFarmStableStatus(Clone)");
			// The layer is looked up by name and must exist; its sendNextWeek runs before
			// pushGoHorse.
			LayerFarmStableStatus layerScript = sObj.GetComponent<LayerFarmStableStatus>();
			
			// カレンダー進行
			layerScript.sendNextWeek(0);
			layerScript.eventManager.pushGoHorse(horseInfo.Status.Id);
		}
		else
		{
			ArrayList arrayList = new ArrayList();
			if( extensionFlag )
			{
				arrayList.Add( Localiz.str[332] );
			}
			else
			{
				arrayList.Add( Localiz.str[333] );
				// The non-extension message gets an empty second entry.
				arrayList.Add(string.Empty);
			}
			string[] str = (string[])arrayList.ToArray(typeof( string ) );
			commentObj = Comment.start(panelAnchorUp, -10.0f, str, "common_message_face_2_0", true);

			if(commentObj != null){
				commentObj.transform.localPosition = new Vector3(0, 707, -300);
				Comment commentScript = commentObj.GetComponent<Comment>();
				commentScript.setWaitMode(Comment.WAIT_MODE.WINDOW);
				commentScript.clearBackGround();
				// The comment calls callBackHorseCountMax by name when its window closes.
				commentScript.setCallBack(base.gameObject, "callBackHorseCountMax");
			}
		}
	}
	
	private void callBackHorseCountMax()
	{
		// In the extension case the comment stays open until callBackExtensionDialog destroys it.
		if( extensionFlag ) {
			Dialog.start(panelAnchorCenter, -150.0f, Dialog.STYLE.OK_NG, Localiz.str[334], "callBackExtensionDialog", base.gameObject);
		} else {
			Destroy(commentObj);
			commentObj = null;
		}
	}
	
	private void callBackExtensionDialog(Dialog.BUTTON ret)
	{
		// The comment is removed on either button; only OK opens the extension page.
		Destroy(commentObj);
		commentObj = null;
		if ( ret == Dialog.BUTTON.OK )
		{
			DataManager.Instance.webView.titlName = Localiz.str[335];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "extension/stable";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;

			// シーン遷移
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
	}
}
