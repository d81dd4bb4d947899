/*
 * Runs the stable status panel for one horse. setStatus turns the Training, Run and Rest buttons
 * on or off and places finish and rest marks from the horse's status. The push handlers open
 * scenes or web pages, mostly behind the base class's touchIgnoreTime gate. Retirement is a chain
 * of dialogs, comments and server requests linked by callback names, ending back on the farm. The
 * Run button can first fetch a bundle list and start a preload, which Update tracks through two
 * steps before opening the race page.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class FarmStatusStable : FarmStatusBase {

	/// <summary>
	/// Component of the comment created by setComment; it is kept and cleared together with
	/// commentObj.
	/// </summary>
	private Comment	comment;

	/// <summary>
	/// True while a preload started by recvAssetBundleList is running; Update advances the preload
	/// steps only while it is set.
	/// </summary>
	private	bool				preLoadFlag	= false;
	/// <summary>
	/// Progress window created in recvAssetBundleList and destroyed by Update once resident
	/// resources are ready.
	/// </summary>
	private	Transform			preLoadWindow;
	private	UISlider			preLoadSlider;
	private	UILabel				preLoadLabelPer;
	private	UILabel				preLoadLabel;
	/// <summary>
	/// Bundle names queued from the list response. Its Count is the denominator for every progress
	/// figure and is above zero whenever preLoadFlag is set.
	/// </summary>
	private	ArrayList			preLoadList	= new ArrayList();
	/// <summary>
	/// 0 while bundles load, 1 while waiting for resident resources.
	/// </summary>
	private	int					preLoadStep		= 0;
	/// <summary>
	/// Set by the progress window's cancel button and read only in preload step 0.
	/// </summary>
	private	bool				preLoadCancelFlag	= false;

	// Use this for initialization
	void Awake () {
		// The info window prefab is parented under this panel, 485 units below its origin, with no
		// rotation and unit scale.
		horseInfoWindowObj = (GameObject)GameObject.Instantiate( Resources.Load( "prefabs/training/ui/infoWindow" ) );
		horseInfoWindowObj.transform.parent = this.transform;
		horseInfoWindowObj.transform.localPosition = new Vector3( 0.0f, -485.0f, 0.0f );
		horseInfoWindowObj.transform.localEulerAngles = new Vector3( 0.0f, 0.0f, 0.0f );
		horseInfoWindowObj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

		TrainingPaneInfo infoWindow = horseInfoWindowObj.GetComponent<TrainingPaneInfo>();
		infoWindow.deleteTitleItems();
	}
	
	// Use this for initialization
	void Start () {
		initBase();
	}
	
	// Update is called once per frame
	void Update () {

		// Base per-frame work runs before the button layout check and the preload steps.
		baseUpdate();

		// ボタンの状態を判定
		Transform panelCommand = this.transform.FindChild("Panel(Command)");
		// Any command button with a zero x scale is restored to unit scale at a fixed spot each
		// frame: Run at x 120, Training at x -120, Info at (273, 95).
		Transform buttonRun = panelCommand.FindChild("Button(Run)");
		if( buttonRun.localScale.x == 0.0f ) {
			buttonRun.localPosition = new Vector3( 120.0f, 0.0f, 0.0f );
			buttonRun.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}
		Transform buttonTraining = panelCommand.FindChild("Button(Training)");
		if( buttonTraining.localScale.x == 0.0f ) {
			buttonTraining.localPosition = new Vector3( -120.0f, 0.0f, 0.0f );
			buttonTraining.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}
		Transform buttonInfo = panelCommand.FindChild("Button(Info)");
		if( buttonInfo.localScale.x == 0.0f ) {
			buttonInfo.localPosition = new Vector3( 273.0f, 95.0f, 0.0f );
			buttonInfo.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}

		if( preLoadFlag == true ){
			switch( preLoadStep ){
			case 0:
				// Bundles done so far is the list size minus the manager's preLoadCount. For 10
				// bundles with preLoadCount 4, count is 6, shown as 60%, 6/10 and a slider value
				// of 0.6.
				int count = preLoadList.Count - AssetBundleManager.Instance.preLoadCount;
				// Multiplying by 100 before the integer division keeps whole percents; count/Count
				// alone would stay 0 until every bundle is in.
				preLoadLabelPer.text = string.Empty + (100 * count/preLoadList.Count) + "%" ;
				preLoadLabel.text = string.Empty + count + "/" + preLoadList.Count;
				preLoadSlider.sliderValue = (float)count/(float)preLoadList.Count;

				// Cancelling zeroes the manager's counter and treats the list as complete, so the
				// check below finishes step 0 in this same frame. The labels above still show the
				// real count.
				if( preLoadCancelFlag == true ){
					AssetBundleManager.Instance.preLoadCount = 0;
					count			= preLoadList.Count;
				}


				// Once all bundles are counted, resident resources are requested and the next
				// frame runs step 1.
				if( count == preLoadList.Count ){
					AssetBundleManager.Instance.loadResidentResource();
					preLoadStep++;
				}
				break;
			case 1:
				// A residentState of 2 or more ends the preload. The window is destroyed, the
				// loading overlay ends, the sleep timeout returns to Unity's system setting (-2),
				// the long-loading flag is cleared, and the race page opens.
				if( AssetBundleManager.Instance.residentState >= 2 ){
					Destroy( preLoadWindow.gameObject );
					preLoadWindow	= null;
	
					SceneManager.Instance.nowLoadingEnd();
					preLoadFlag		= false;
					
					Screen.sleepTimeout		= -2;
					DataManager.Instance.longLoadingFlag	= false;
					
					// 2.0.2 レース開催場一覧を開く
					scenePushRace();
				}
				break;
			}
		}

	}
	
	/// <summary>
	/// A TrainingFlag or RaceJoinFlag of 1 means that action is done, so its button is disabled and
	/// carries a finish mark. A nonzero restCount then disables Training, Run and Rest and puts a
	/// rest mark with a month on Run. A Tired value of 0 or less disables Rest at the end.
	/// </summary>
	public	override	void	setStatus( HorseBase horseInfo ){

		HorseBase.STATUS status = horseInfo.Status;

		Transform panelCommand = this.transform.FindChild("Panel(Command)");

		//ボタンの状態を判定
		base.setStatus( horseInfo );	// 基底メソッドを呼ぶ

		Transform markObj;

		// 調教ボタンのチェック
		bool trainingFlag = false;
		// Only the value 1 counts as trained; any other value leaves the button enabled.
		if( status.TrainingFlag == 1 ){
			trainingFlag = true;
		}

		GameObject buttonTraining = panelCommand.FindChild("Button(Training)").gameObject;
		NGUISupport.ButtonEnable( buttonTraining, !trainingFlag );

		// 調教終了マーク
		markObj = buttonTraining.transform.FindChild( "FarmStatusMark(Clone)" );
		// The mark is found by its instantiated name, so repeated setStatus calls add at most one
		// mark per button and remove it once the flag clears.
		if (trainingFlag) {
			if( markObj == null ){
				setFinishIcon( buttonTraining, MARK_TYPE.TRAINING, 18.0f );
			}
		}else{
			if( markObj != null ){
				GameObject.Destroy( markObj.gameObject );
			}
		}


		// レースボタンのチェック
		bool raceFlag = false;
		if( status.RaceJoinFlag == 1 ){
			raceFlag = true;
		}

		GameObject buttonRun = panelCommand.FindChild("Button(Run)").gameObject;
		NGUISupport.ButtonEnable( buttonRun, !raceFlag );

		// レース終了マーク
		markObj = buttonRun.transform.FindChild( "FarmStatusMark(Clone)" );
		if (raceFlag) {
			if (markObj == null) {
				setFinishIcon( buttonRun, MARK_TYPE.RACE, 18.0f );
			}
		}else{
			if( markObj != null ){
				GameObject.Destroy( markObj.gameObject );
			}
		}



		// 休養チェック
		bool restFlag = true;

		// restCount 0 means not resting; 1 and 2 pick the after-rest marks and 3 picks the
		// resting-now mark. Any other value stays resting with the resting-now mark.
		MARK_TYPE markType = MARK_TYPE.REST_NOW;
		switch( status.restCount ){
		case 0:		restFlag = false;		break;
		case 1:		markType = MARK_TYPE.REST_AFTER_1;		break;
		case 2:		markType = MARK_TYPE.REST_AFTER_2;		break;
		case 3:		markType = MARK_TYPE.REST_NOW;			break;
		}

		// 休養であってもレースもしくはトレーニングしていたら「休養中」に戻す
		if( restFlag == true ){
			// A horse that trained or raced while resting always shows the resting-now mark.
			if( trainingFlag == true || raceFlag == true ){
				markType = MARK_TYPE.REST_NOW;
			}
		}

		// ボタン制御		
		GameObject buttonTraining1 = panelCommand.FindChild("Button(Training)").gameObject;
		// Buttons already disabled by a done flag are left alone; the others are disabled while
		// resting and enabled otherwise.
		if( trainingFlag == false ){
			NGUISupport.ButtonEnable( buttonTraining1, !restFlag );
		}
		GameObject buttonRun1 = panelCommand.FindChild("Button(Run)").gameObject;
		if( raceFlag == false ){
			NGUISupport.ButtonEnable( buttonRun1, !restFlag );
		}

		// Rest is disabled while resting and enabled otherwise, before the Tired check below.
		GameObject buttonRest = panelCommand.FindChild("Button(Rest)").gameObject;
		if( buttonRest != false ){
			NGUISupport.ButtonEnable( buttonRest, !restFlag );
		}

		// While resting, both finish marks are removed and any earlier rest mark is replaced by a
		// new one on Run.
		if( restFlag ){
			// マーク削除
			markObj = buttonTraining1.transform.FindChild( "FarmStatusMark(Clone)" );
			if( markObj != null ){
				Destroy( markObj.gameObject );
			}
			markObj = buttonRun1.transform.FindChild( "FarmStatusMark(Clone)" );
			if( markObj != null ){
				Destroy( markObj.gameObject );
			}		
			markObj = buttonRun1.transform.FindChild( "FarmStatusMarkRest" );
			if( markObj != null ){
				Destroy( markObj.gameObject );
			}		
			//　新しいマーク出力
			GameObject pMark = setFinishIcon( buttonRun1, markType, 0.0f );
			// Renamed so the next setStatus call can find and remove this rest mark.
			pMark.name = "FarmStatusMarkRest";
			pMark.transform.localPosition = new Vector3( -120.0f, 0.0f, -10.0f );

			// 月を書き込む
			GameObject labelObj = pMark.transform.FindChild("FarmStatusMarkLabel").gameObject;
			UILabel label = labelObj.GetComponent<UILabel>();
			// The month is the zero-based current month plus restCount-1, wrapped to 1-12. With
			// the calendar at 11 and restCount 3, 10+2 is 12, and 12%12+1 gives 1.
			int month =  DataManager.Instance.calender.month-1 + (status.restCount-1);
			month = (month%12) + 1;
			label.text = string.Empty + month + Localiz.str[336];

		}else{
			//　マーク削除 
			markObj = buttonRun1.transform.FindChild( "FarmStatusMarkRest" );
			// When not resting, only the rest mark is removed; the finish marks were handled
			// above.
			if( markObj != null ){
				Destroy( markObj.gameObject );
			}		
		}


		// 疲労度チェックチェック
		if( status.Tired <= 0 ){
			// This runs after the rest logic, so a Tired value of 0 or less disables Rest even
			// when the horse is not resting.
			GameObject buttonRest1 = panelCommand.FindChild("Button(Rest)").gameObject;
			if( buttonRest1 != false ){
				NGUISupport.ButtonEnable( buttonRest1, false );
			}
		}
	}

	public	void	pushButtonTraining(){
		// ボタン無効の時間
		if( touchIgnoreTime == 0 ){
			SoundManager.playSe( SoundManager.SE.OK, 1.0f );

			// シーン移動
			SceneManager.Instance.disable();
			// SceneManager is disabled before the push, and the new training scene receives the
			// horse's status after it has been pushed.
			GameObject pObj	= SceneManager.Instance.push( "SceneTraining" );
			SceneTraining pScene	= pObj.GetComponent<SceneTraining>();
			
			// データセット
			pScene.setMyHorseId( horseInfo.Status );
		}
	}

	public	void	pushButtonRun(){


		// Without tutorialAllLoad the race page opens at once; otherwise an OK/NG dialog offers to
		// load resources first.
		if( touchIgnoreTime == 0 ){
			SoundManager.playSe( SoundManager.SE.OK, 1.0f );

			// 2.0.2 レース開催場一覧を開く
			if (!DataManager.Instance.farmInfo.tutorialAllLoad)
			{
			scenePushRace();
			}
			else
			{
				GameObject	dialog;
				string	mes;
				mes = Localiz.str[205];
				mes += Localiz.str[206];
				string	subMes	= Localiz.str[207];
				subMes	+= Localiz.str[208];
				// The extra line from str[209] is added only when appleCheckFlag is false.
				if( DataManager.Instance.appInfo.appleCheckFlag == false ){
				subMes += Localiz.str[209];
				}

				// The dialog calls back by method name on this GameObject, so callBackAssetLoad
				// must keep that name; the sub-message is added as a second label.
				dialog = Dialog.start( farmObj, -150.0f, Dialog.STYLE.OK_NG, mes, "callBackAssetLoad", this.gameObject );
				Dialog	dialog1	= dialog.GetComponent<Dialog>();
				dialog1.addLabel( subMes, new Vector3( 0, 0, -10), new Vector3( 20, 20, 1 ) );
			}
		}
	}

	public	void	pushButtonInfo(){
		// ボタン無効の時間
		if( touchIgnoreTime == 0 ){
			SoundManager.playSe( SoundManager.SE.OK, 1.0f );

			DataManager.Instance.webView.titlName		= Localiz.str[338];
			DataManager.Instance.webView.apps			= "web";
			// The page learns which horse to show from the horse_id query value.
			DataManager.Instance.webView.page			= "status/horseinformationstable?horse_id=" + horseInfo.Status.Id;
			DataManager.Instance.webView.buttonClose	= true;
			DataManager.Instance.webView.buttonBack		= true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push( "sceneWebView" );
		}
	}

	public	void	pushButtonRest(){
		// ボタン無効の時間
		if( touchIgnoreTime == 0 ){
			SoundManager.playSe( SoundManager.SE.OK, 1.0f );

			LayerFarmStableStatus	layer	= farmObj.GetComponent<LayerFarmStableStatus>();
			// Rest is handed to the farm layer's event manager with the horse id; this panel
			// changes no state itself.
			layer.eventManager.pushGoHorseRefresh( horseInfo.Status.Id );
		}
	}
	
	// コメントを表示、ボタン押して閉じる 過去作の「調教」から借用
	void	setComment( string[] strList, Vector3 pos, string character, Transform parent = null, string callback = "callBackNext" ){
		// Defaults to this panel as the parent. commentObj and comment track one comment at a
		// time, and clearComment destroys it and nulls both. The callback is invoked on this
		// GameObject by name.
		if( parent == null ){
			parent = this.transform;
		}

		commentObj	= Comment.start( parent.gameObject, pos.z, strList, character, true );
		commentObj.transform.localPosition = pos;
		comment		= commentObj.GetComponent<Comment>();
		comment.setCallBack( this.gameObject, callback );
		comment.setWaitMode( Comment.WAIT_MODE.WINDOW );
		comment.clearBackGround();
	}

	void	clearComment(){
		GameObject.Destroy( commentObj );
		commentObj	= null;
		comment		= null;

	}

	public	void	pushButtonRetire(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );

		Debug.Log("pushButtonRetire");
		// Starts the retirement chain with an OK/NG dialog; OK leads to retirecheckCallBackFunc.
		Dialog.start( panelAnchorCenter, -100.0f, Dialog.STYLE.OK_NG, horseInfo.Status.Name + Localiz.str[339], "retirecheckCallBackFunc", this.gameObject );

	}

	void	retirecheckCallBackFunc( Dialog.BUTTON ret ){

		if( ret == Dialog.BUTTON.OK ){
			// 通信部
			// 引退可能かチェックする
			HttpConnectionRetireCheck	connection	= new HttpConnectionRetireCheck();
			// The check request carries only the horse id, and its result arrives in
			// callBackFuncRetireCheck.
			connection.initSendData( horseInfo.Status.Id );

			LayerConnection.ConnectionStart( connection, callBackFuncRetireCheck );
		}
	}

	void	retireErrorResponce( int error ){
		string	mes	= string.Empty;

		// Error 1 and error 2 each offer to retire anyway through their own callback, and both
		// call callRetireConnection on OK. For error 1, Sex 0 selects the other text. Any other
		// error value shows nothing and ends the chain.
		if( error == 1 ){
			mes = Localiz.str[340];
			if( horseInfo.Status.Sex == 0 ){
				mes = Localiz.str[341];
			}
			Dialog.start( panelAnchorCenter, -100.0f, Dialog.STYLE.OK_NG, mes, "retireErrorToStorageCallBackFunc", this.gameObject );
		}
		if( error == 2 ){
			mes = horseInfo.Status.Name + Localiz.str[342];
			Dialog.start( panelAnchorCenter, -100.0f, Dialog.STYLE.OK_NG, mes, "retireErrorToConditionCallBackFunc", this.gameObject );
		}
		return;
	}

	void	callBackFuncRetireCheck( HttpConnectionScriptBase _script ){
		string	mes = string.Empty;

		HttpConnectionRetireCheck	script		= (HttpConnectionRetireCheck) _script;
		// エラーであればダイアログを出して終了
		if( script.error != 0 ){
			// Any nonzero error goes to retireErrorResponce, and the comment is skipped.
			retireErrorResponce( script.error );
			return;
		}

		// ここまで来たらOKなので、まずはコメントを表示
		mes	= Localiz.str[343];
		// A growth_peak of 1 or 2 picks its own text; any other value keeps str[343].
		if( script.growth_peak == 1 ){
			mes	= Localiz.str[344];
		}
		if( script.growth_peak == 2 ){
			mes	= Localiz.str[345];
		}


		string[] sList = { mes, string.Empty };
		// The comment's callback leads to the final confirmation dialog.
		setComment( sList, new Vector3( 0f, 135f, -150f), "common_message_face_1_0", null, "retireCommentCallBackFunc" );

	}

	void	retireCommentCallBackFunc(){

		clearComment();

		// 引退するのか確認
		string	mes	= horseInfo.Status.Name + Localiz.str[346]; 
		// Sex 0 selects the other wording.
		if( horseInfo.Status.Sex == 0 ){
			mes	= horseInfo.Status.Name + Localiz.str[347]; 
		}
		Dialog.start( panelAnchorCenter, -100.0f , Dialog.STYLE.OK_NG, mes, "retireCallBackFunc", this.gameObject );

	}

	// 引退の最終確認クリック
	void	retireCallBackFunc( Dialog.BUTTON ret ){
		// Only OK issues the retire request; any other answer ends the chain.
		if( ret == Dialog.BUTTON.OK ){
			// 引退を発行!
			callRetireConnection();
		}
	}

	void	callRetireConnection(){
		HttpConnectionRetire	connection	= new HttpConnectionRetire();
		connection.initSendData( horseInfo.Status.Id );
		
		// The result arrives in callBackFuncRetire.
		LayerConnection.ConnectionStart( connection, callBackFuncRetire );

	}

	void	callBackFuncRetire( HttpConnectionScriptBase _script ){
		HttpConnectionRetire	script		= (HttpConnectionRetire) _script;

		string	mes	= string.Empty;

		// Errors above 2 show a failure message and return to the farm. Error 0 shows the name
		// message and then the completion comment. Any other value, including 1, 2 and negatives,
		// shows the same message but returns straight to the farm.
		if( script.error > 2 ){
			mes = Localiz.str[348]; 
			Dialog.start( panelAnchorCenter, -100.0f, Dialog.STYLE.OK, mes, "retireCompReturnFarmCallBackFunc", this.gameObject );
			return;
		}

		// 馬房に受け入れたか?失敗したら馬房に帰る
		string func = "retireCompCallBackFunc";
		if( script.error != 0 ){
			func = "retireCompReturnFarmCallBackFunc";
		}

		mes	= horseInfo.Status.Name + Localiz.str[349]; 
		Dialog.start( panelAnchorCenter, -100.0f, Dialog.STYLE.OK, mes, func, this.gameObject );
	}

	// 次回開催リソース読み込みこの後レース開催場一覧へ
	void	callBackAssetLoad( Dialog.BUTTON btn ){
	// OK requests the bundle list with the argument "0" and continues in recvAssetBundleList; NG
	// skips loading and opens the race page.
	if( btn == Dialog.BUTTON.OK ){
		UtilityFunction.debugLog("Cache-LOAD");

					HttpConnectAssetBundleList	connection	= new HttpConnectAssetBundleList();
					connection.initSendData( "0" );
					LayerConnection.ConnectionStart( connection, recvAssetBundleList );
	}else{
		scenePushRace();
	}
	}
	
	// 予約リソース読み込み
	void	recvAssetBundleList( HttpConnectionScriptBase script ){
		// 受け取ったデータから分割
		HttpConnectAssetBundleList	temp	= (HttpConnectAssetBundleList) script;

		// The list text uses a backslash followed by n as its line break. The regex turns each
		// such pair into a real newline before the split, so a,b,c\nd,e,f becomes two lines.
		string	str = System.Text.RegularExpressions.Regex.Replace ( temp.listString, "\\\\n", "\n" );
		string[]	outString	= str.Split( '\n' );
		// The table and the list are rebuilt from scratch, so entries from an earlier list do not
		// carry over.
		AssetBundleManager.Instance.clearTable();
		preLoadList.Clear();
		foreach( string s in outString ){
			string[]	outString3	= s.Split( ',' );
			// Lines with fewer than three comma fields, such as an empty last line, are skipped.
			// Field 1 is registered with field 2 and queued, and field 0 is not used.
			if( outString3.Length >= 3 ){
				AssetBundleManager.Instance.setTable( outString3[1], outString3[2] );
				preLoadList.Add( (object) outString3[1] );
			}
		}
		// With nothing queued, no preload, window or race page follows from this response.
		if( preLoadList.Count > 0 ){
			AssetBundleManager.Instance.preLoad( preLoadList );
			preLoadFlag = true;
			preLoadStep = 0;
			preLoadCancelFlag = false;

			SceneManager.Instance.nowLoadingStart();
			// プレイロードウインドウを出現
			preLoadWindow		= ((GameObject) GameObject.Instantiate(Resources.Load("prefabs/layers/layerTitle/parts/layerTitlePreLoadWindow"))).transform;
			// The window lives under farmObj at z -900, and its cancel button is wired below to
			// pushButtonPreLoadCancel.
			preLoadWindow.parent	= farmObj.transform;
			preLoadWindow.localScale			= new Vector3( 1, 1, 1 );
			preLoadWindow.localPosition			= new Vector3( 0.0f, 0.0f, -900.0f );
			GameObject		work;
			work				= preLoadWindow.FindChild("Progress Bar").gameObject;
			preLoadSlider		= work.GetComponent<UISlider>();
			preLoadSlider.sliderValue	= 0.0f;
			work				= preLoadWindow.FindChild("Label(CountPer)").gameObject;
			preLoadLabelPer		= work.GetComponent<UILabel>();
			preLoadLabelPer.text	= "0%";
			work				= preLoadWindow.FindChild("Label(Count)").gameObject;
			preLoadLabel		= work.GetComponent<UILabel>();
			preLoadLabel.text	= string.Empty;
			
			UILabel label;
			label		= preLoadWindow.FindChild("Label(Main)").gameObject.GetComponent<UILabel>();
			label.text	= Localiz.str[210];
			
			label		= preLoadWindow.FindChild("Label(Sub)").gameObject.GetComponent<UILabel>();
			label.text	= Localiz.str[211];
			
			preLoadWindow.FindChild("Label(Sub)").localPosition	= new Vector3( 0, 52, 0 );
			UIButtonMessage message;
			message				= preLoadWindow.FindChild("Button").gameObject.GetComponent<UIButtonMessage>();
			message.target		= this.gameObject;
			message.functionName	= "pushButtonPreLoadCancel";

			// -1 keeps the screen awake for the whole preload; Update sets it back to -2 when
			// done.
			Screen.sleepTimeout		= -1;
			DataManager.Instance.longLoadingFlag	= true;
			
		}
	}
	
	// キャンセルが押されました
	void	pushButtonPreLoadCancel(){
		// Only raises the flag; Update acts on it in step 0, and it has no effect once step 1 has
		// begun.
		preLoadCancelFlag		= true;
	}
	
	// エラーは在庫不足でした。
	void	retireErrorToStorageCallBackFunc( Dialog.BUTTON ret ){

		// OK retires anyway after error 1.
		if( ret == Dialog.BUTTON.OK ){
			// 引退を発行!
			callRetireConnection();
		}
	}

	// エラーは調教不足でした
	void	retireErrorToConditionCallBackFunc( Dialog.BUTTON ret ){
	
		// OK retires anyway after error 2.
		if( ret == Dialog.BUTTON.OK ){
		// 引退を発行!
		callRetireConnection();
	}
	}
	// 引退できますた！
	void	retireCompCallBackFunc(){

		// 引退しました
		string	mes	= Localiz.str[350];
		// Sex 0 selects the other completion text; the comment's callback returns to the farm.
		if( horseInfo.Status.Sex == 0 ){
			mes = Localiz.str[351];
		}
		
		string[] sList = { mes, string.Empty };
		setComment( sList, new Vector3( 0f, 135f, -150f), "common_message_face_1_0", null, "retireCompReturnFarmCallBackFunc" );
	}

	// 引退できませんでした。or 牧場へ戻れ
	void	retireCompReturnFarmCallBackFunc(){

		// 牧場に戻る
		LayerFarmStableStatus	layer	= farmObj.GetComponent<LayerFarmStableStatus>();
	// The farm layer is looked up on farmObj; without one, nothing happens.
	if( layer != null ){
			layer.pushButtonBack();
		}

}

	void	pushButtonMark(){
		// アイテムAPI
		HttpConnectionFarmGetItemInfo	connection	= new HttpConnectionFarmGetItemInfo();
		// Fetches item info for this fixed item id; recvGetItemInfo then opens the item-use dialog
		// for this horse.
		connection.initSendData( 100009 );
		
		LayerConnection.ConnectionStart( connection, recvGetItemInfo );

	}
	
	void recvGetItemInfo( HttpConnectionScriptBase script ){
		
		HttpConnectionFarmGetItemInfo	temp	= (HttpConnectionFarmGetItemInfo) script;
		
		// The dialog receives the horse id and status and reports back by name through
		// callBackItemUse.
		DialogItemUse.start( farmObj, -300.0f, temp.itemInfo, horseInfo.Status.Id, 0, horseInfo.Status, "callBackItemUse", this.gameObject , string.Empty );
	}
	
	// ダイアログを消した時のコールバックを追加
	void	callBackItemUse( DialogItemUse.BUTTON type ){
		// Only OK advances; the farm layer is asked to sendNextWeek with 0.
		if( type == DialogItemUse.BUTTON.OK ){
			LayerFarmStableStatus		layer		= farmObj.GetComponent<LayerFarmStableStatus>();
			layer.sendNextWeek( 0 );
		}
	}





	/// <summary>
	/// Shared by the Run button, the NG answer to the resource dialog and the end of a preload. It
	/// opens the race recommendation page for this horse in the web view.
	/// </summary>
	void	scenePushRace(){
		DataManager.Instance.webView.titlName	= Localiz.str[337];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= "race/recommendation?horse_id=" + horseInfo.Status.Id;
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
	}
	

}
