/*
 * Shows a recovery dialog for one horse. start builds it under a parent, or returns one already
 * there, and fills the info window, title and comment from mode and status. It then requests the
 * item atlas; loadTextureCallBack receives it and lays out one button per itemList entry. An item
 * press goes through pushItemButton's weight check to DialogItemUse, whose OK ends the dialog.
 * With firstFlag set, Update drives recoverTutorial each frame after loading and ends the dialog
 * when it finishes.
 */
using UnityEngine;
using System.Collections;

public class DialogRecover : MonoBehaviour
{
	public enum MODE{
		RECOVER,
		REFRESH,
        // ------ここから下は訓練から飛ばされてきた場合---------------//
        TRAINING_REFRESH,
	}
	/// <summary>
	/// Last value given to enableButton, kept so loadTextureCallBack can apply it to items created
	/// after the call.
	/// </summary>
	bool enableFlag = true;
	MODE mode;

	private GameObject recoverDlgObj;
	private int scaleFlag;

	private GameObject parentObj;
	int horseId;
	int weightLimit;
	/// <summary>
	/// Defaults to 1000 in start. Only that value makes callBackItemUse send the clear-flag
	/// request.
	/// </summary>
	int tired;

	ArrayList itemList;
	/// <summary>
	/// Item button objects in itemList order. The tutorial reaches the first three by index.
	/// </summary>
	ArrayList itemObjList;

	HorseBase.STATUS status;

	/// <summary>
	/// Set at the end of loadTextureCallBack. Until then itemObjList is empty, so Update and
	/// enableButton wait for it.
	/// </summary>
	bool loadEndFlag;
	
	private GameObject panelAnchorUp;
	private GameObject panelAnchorBottom;

	GameObject itemAtlasObj;
	
	TrainingGadge growthGadge;
	TrainingGadge fatiqueGadge;
	
	UILabel labelWeight;
	UILabel labelWeightPM;
	UILabel labelGrowth;
	UILabel labelGrowthPer;
	UILabel labelFatique;
	UILabel labelFatiquePer;
	
	TrainingPaneInfo paneInfo;
	
	GameObject statusStableObj;
	
	/// <summary>
	/// Weight gain from the last accepted type 0 item. pushItemButton resets it to 0 on every
	/// press.
	/// </summary>
	int weightAdd;

	bool firstFlag; 

	/// <summary>
	/// Position in recoverTutorial. Comment windows and callBackItemUseEnd also move it forward,
	/// and a value other than 0 changes what an OK from item use does.
	/// </summary>
	int tutorialStep = 0;
	
	GameObject tutorialCommentObj;
	GameObject cursorObj;
	
	EffectManager.Item effectItem = null;
    // -------------------------------------------------------
    static public GameObject start(MODE mode, GameObject obj, float z, 
		int horseId, int weightLimit, 
		ArrayList itemList, HorseBase.STATUS status, bool firstFlag = false,int tired = 1000)
	{
		// A horseId of -1 is logged and no dialog is made, so callers must handle null.
		if( horseId == -1 )
		{
			UtilityFunction.debugLog("DialogRecover::start horseId = " + horseId );
			return null;
		}
		
		UILabel label;
		// Instantiate names copies with "(Clone)", so an existing dialog under the same parent is
		// returned instead of a second one being opened.
		Transform childTf = obj.transform.FindChild ("CommonDialogRecover(Clone)");
		if (childTf != null) {
			return childTf.gameObject;
		}
		
		GameObject dlgObj = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/Common/CommonDialogRecover"));
		dlgObj.transform.parent = obj.transform;
		dlgObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		dlgObj.transform.localPosition = new Vector3(0.0f, 0.0f, z);
		
		DialogRecover dlg = dlgObj.GetComponent<DialogRecover>();
		dlg.parentObj = obj;
		dlg.mode = mode;
		dlg.recoverDlgObj = dlgObj;
		dlg.horseId = horseId;
		dlg.weightLimit = weightLimit;
		dlg.itemList = itemList;
		dlg.itemObjList = new ArrayList();
		dlg.firstFlag = firstFlag;
		dlg.tired = tired;

		// Awake ran during Instantiate, so the anchors used below are already found.
		dlg.setStatus(status);
		
		GameObject infoWindowObj = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/training/ui/infoWindow"));
		infoWindowObj.name = "InfoWindow";
		infoWindowObj.transform.parent = dlg.panelAnchorUp.transform;
		infoWindowObj.transform.localPosition = new Vector3(0.0f, -462.0f, -40.0f);
		infoWindowObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// The component is added by name. The TrainingPaneInfo and HorseInfo read next come from
		// the prefab itself.
		infoWindowObj.AddComponent("TrainingSelectData");
		dlg.paneInfo = infoWindowObj.GetComponent<TrainingPaneInfo>();
		dlg.paneInfo.setData(status);

		HorseInfo horseInfo = infoWindowObj.GetComponent<HorseInfo>();
		horseInfo.setHorseName(status);
		
		GameObject tmpObj;
		
		tmpObj = dlg.panelAnchorUp.transform.FindChild("Panel/Label").gameObject;
		label = tmpObj.GetComponent<UILabel>();
		// RECOVER gets its own title, and both refresh modes share the other one.
		if(mode == MODE.RECOVER){
			label.text = Localiz.str[69];
		}else{
			label.text = Localiz.str[70];
		}

		string comment = string.Empty;
		// RECOVER picks a comment from the weight band in getRecoverComment. REFRESH and
		// TRAINING_REFRESH each get a fixed string.
		if(mode == MODE.RECOVER){
			comment = dlg.getRecoverComment( status );
		}else if(mode == MODE.REFRESH){
			comment = Localiz.str[71];
		}else {
			comment = Localiz.str[72];
		}
		dlg.setComment( comment );

		// The names list is empty. loadTextureCallBack reads the bundle at index 0 and loads the
		// atlas itself.
		ArrayList names = new ArrayList();
		AssetBundleManager.Instance.loadAssetBundle("commonItemAtlas", names, dlgObj, "loadTextureCallBack" );
		// Paired with nowLoadingEnd at the end of loadTextureCallBack.
		SceneManager.Instance.nowLoadingStart ();

		return dlgObj;
	}
    // -------------------------------------------------------
    private void Awake()
    {
        this.panelAnchorUp = this.transform.FindChild("Anchor(Up)").gameObject;
		this.panelAnchorBottom = this.transform.FindChild("Anchor(Bottom)").gameObject;
	}
    // -------------------------------------------------------
    private void Start()
    {
		// Raised here and lowered in OnDestroy for as long as the dialog lives.
		DataManager.Instance.touchGuardCount++;
        ResolutionSupport.entryAnchorUp( panelAnchorUp );
		ResolutionSupport.entryAnchorBottom( panelAnchorBottom );
    }

	// -------------------------------------------------------
	private void end()
	{
		// The parent given to start must carry LayerFarmStableStatus. end is reached from the
		// close button, from tutorial completion and from an OK after item use.
		LayerFarmStableStatus layer = parentObj.GetComponent<LayerFarmStableStatus>();
		layer.sendNextWeek(0);
		layer.clearEventFlag();
		Destroy(gameObject);
	}

	// -------------------------------------------------------
	private void OnDestroy()
    {
        DataManager.Instance.touchGuardCount--;
        ResolutionSupport.clearAnchorUp( panelAnchorUp );
		ResolutionSupport.clearAnchorBottom(panelAnchorBottom);

		if( statusStableObj != null )
		{
			// ズレた値を正しく戻しておく
			statusStableObj.transform.localPosition = new Vector3( 0f, 0f, 0f );
		}
	}

    // -------------------------------------------------------
    void Update()
    {
		// The tutorial starts only after loading because its steps index itemObjList. When
		// recoverTutorial returns false, the dialog ends and firstFlag is cleared, so end runs
		// once.
		if( firstFlag && loadEndFlag && !recoverTutorial() )
		{
			end();
			firstFlag = false;
		}

		// Looks the object up by name each frame until it is found, then moves it to x 1000.
		// OnDestroy moves it back.
		if( statusStableObj == null )
		{
			statusStableObj = GameObject.Find( "FarmStatusStable" );
			if( statusStableObj != null )
			{
				statusStableObj.transform.localPosition = new Vector3( 1000f, 0f, 0f );
			}
		}
		
    }

    // -------------------------------------------------------
	public void pushButtonClose()
	{
		end();
	}
	
	// -------------------------------------------------------
	#region private
	private bool recoverTutorial(){
		bool ret = true;
		
		DialogRecoverItem dialogItem;
		
		switch( tutorialStep )
		{
		
		case 0:
			{
				// Needs at least three items in itemObjList, or the indexing throws.
				GameObject obj = (GameObject)itemObjList[0];
				dialogItem = obj.GetComponent<DialogRecoverItem>();
				dialogItem.enableButton( false );
				
				obj = (GameObject)itemObjList[1];
				dialogItem = obj.GetComponent<DialogRecoverItem>();
				dialogItem.enableButton( false );
				
				obj = (GameObject)itemObjList[2];
				dialogItem = obj.GetComponent<DialogRecoverItem>();
				dialogItem.enableButton( false );
				
				string phase1 = Localiz.str[73];
				string phase2 = Localiz.str[74];
				string phase3 = Localiz.str[75];
				string[] comments = {phase1, phase2, phase3};
				tutorialCommentObj = Comment.start( panelAnchorUp, -300.0f, comments,"common_message_face_1_0", true );
				
				tutorialCommentObj.transform.localPosition = new Vector3(0.0f, 707.0f, -300.0f);
				Comment comment = tutorialCommentObj.GetComponent<Comment> ();
				// The Comment window calls callBackTutorialNext, which moves the waiting step 1 on
				// to step 2.
				comment.setCallBack( gameObject, "callBackTutorialNext" );
				comment.setWaitMode( Comment.WAIT_MODE.WINDOW );
				comment.clearBackGround();
				
				tutorialStep++;
			}
			break;
		
		case 1:
			// 待つだけ
			break;
			
		case 2:
			{
				GameObject obj = (GameObject)itemObjList[2];
				dialogItem = obj.GetComponent<DialogRecoverItem>();
				// Only the third item is enabled again, with a cursor beside it. Step 3 then waits
				// until callBackItemUseEnd gets OK and advances to step 4.
				dialogItem.enableButton( true );
				
				cursorObj = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/Common/LWFAnimeObject"));
				cursorObj.transform.parent = panelAnchorUp.transform;
				
				string lwfName = "LWFAnimations/cursor1.lwfdata/cursor1";
				string texPath = "LWFAnimations/cursor1.lwfdata/";
				float x = 55.0f;
				float y = 15.0f;
				LWFAnime anime = cursorObj.GetComponent<LWFAnime>();
				anime.startAnimation (lwfName, texPath);
				anime.setOffset( x, y );
				cursorObj.transform.localPosition = new Vector3(200.0f,  47.0f, -200.0f);
				cursorObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 45.0f);
				cursorObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				tutorialStep++;
			}
			break;
			
		case 3:
			// 待つだけ
			break;

		case 4:
			{
				Destroy( tutorialCommentObj );
				tutorialCommentObj = null;
				Destroy( cursorObj );
				cursorObj = null;

				// Tired is set to 0 on the held status and the pane is redrawn with it.
				status.Tired = 0;
				paneInfo.setData( status );
				
				string phase1 = Localiz.str[76];
				string phase2 = Localiz.str[77];
				string[] comments = {phase1, phase2, string.Empty};
				
				tutorialCommentObj = Comment.start( panelAnchorUp, -300.0f, comments,"common_message_face_1_0", true );
				
				tutorialCommentObj.transform.localPosition = new Vector3(0.0f, 707.0f, -300.0f);
				Comment comment = tutorialCommentObj.GetComponent<Comment> ();
				comment.setCallBack( gameObject, "callBackTutorialNext" );
				comment.setWaitMode( Comment.WAIT_MODE.WINDOW );
				comment.clearBackGround();

				tutorialStep++;
			}
			break;
			
		case 5:
			// 待つだけ
			break;
			
		case 6:
			{
				Destroy( tutorialCommentObj );
				tutorialCommentObj = null;
				
				Vector3 pos = new Vector3(41.0f, -250.0f, -350.0f);
				Vector3 scaleBefore = new Vector3(19.75f, 2.0f, 1.0f);
				Vector3 scale = new Vector3(59.25f, 6.0f, 1.0f);
				// A looping wave effect is kept in effectItem so step 9 can stop it and step 12
				// can end it.
				effectItem = EffectManager.Instance.startEffect(EffectManager.TYPE.WAVE, pos, scaleBefore, scale,0.5f,panelAnchorUp.transform,EffectManager.MODE.LOOP);
				
				tutorialStep++;
			}
			break;
			
		case 7:
			{
				string phase1 = Localiz.str[78];
				string[] comments = {phase1, string.Empty};
				tutorialCommentObj = Comment.start( panelAnchorUp, -300.0f, comments,"common_message_face_1_0", true );
				
				tutorialCommentObj.transform.localPosition = new Vector3(0.0f, 707.0f, -300.0f);
				Comment comment = tutorialCommentObj.GetComponent<Comment> ();
				comment.setCallBack( gameObject, "callBackTutorialNext" );
				comment.setWaitMode( Comment.WAIT_MODE.WINDOW );
				comment.clearBackGround();
				
				tutorialStep++;
			}
			break;
			
		case 8:
			// 待つだけ
			break;
		
		case 9:
			{
				Destroy( tutorialCommentObj );
				tutorialCommentObj = null;
				effectItem.stopEffect();
				effectItem = null;

				// The same effect is restarted 30 units lower than in step 6.
				Vector3 pos = new Vector3(41.0f, -280.0f, -350.0f);
				Vector3 scaleBefore = new Vector3(19.75f, 2.0f, 1.0f);
				Vector3 scale = new Vector3(59.25f, 6.0f, 1.0f);
				effectItem = EffectManager.Instance.startEffect(EffectManager.TYPE.WAVE, pos, scaleBefore, scale,0.5f,panelAnchorUp.transform,EffectManager.MODE.LOOP);
				
				tutorialStep++;
			}
			break;
			
		case 10:
			{
				string phase1 = Localiz.str[79];
				string phase2 = Localiz.str[80];
				string phase3 = Localiz.str[81];
				string[] comments = {phase1, phase2, phase3, string.Empty};
				tutorialCommentObj = Comment.start( panelAnchorUp, -300.0f, comments,"common_message_face_1_0", true );
				
				tutorialCommentObj.transform.localPosition = new Vector3(0.0f, 707.0f, -300.0f);
				Comment comment = tutorialCommentObj.GetComponent<Comment> ();
				comment.setCallBack( gameObject, "callBackTutorialNext" );
				comment.setWaitMode( Comment.WAIT_MODE.WINDOW );
				comment.clearBackGround();
				
				tutorialStep++;
			}
			break;
			
		case 11:
			// 待つだけ
			break;
			
		case 12:
			{
				Destroy( tutorialCommentObj );
				tutorialCommentObj = null;
				effectItem.stopEffect();
				effectItem = null;
				// Resetting to 0 and returning false makes Update call end and clear firstFlag.
				tutorialStep = 0;
				ret = false;
			}
			break;
		
		}
		
		return ret;
	}
	
	/// <summary>
	/// Called by the tutorial Comment windows to move a waiting step on.
	/// </summary>
	private void callBackTutorialNext(){
		tutorialStep++;
	}
	
    // -------------------------------------------------------
	public void loadTextureCallBack(ArrayList paraList){
		// With the empty names list from start, the bundle comes first in paraList.
		AssetBundle bundle = (AssetBundle)paraList[0];
		itemAtlasObj = (GameObject)bundle.Load("commonItemAtlas", typeof(GameObject));
		
		GameObject panel = panelAnchorUp.transform.FindChild("Panel").gameObject;

		for(int i = 0; i < itemList.Count; i++){
			GameObject itemObj = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/Common/CommonDialogRecoverItem"));
			itemObj.transform.parent = panel.transform;
			itemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// Four items per row, 147 units apart and 170 units between rows, shifted left by 73
			// per item. For 3 items, x is -146, 1 and 148 at y 70.
			itemObj.transform.localPosition = new Vector3(-73.0f*(itemList.Count - 1) + (i % 4)*147, 70-(i / 4)*170, -1.0f);
			// Appending the index gives each item a unique name.
			itemObj.name = itemObj.name + i;
			itemObjList.Add( itemObj );
			DialogRecoverItem dialog = itemObj.GetComponent<DialogRecoverItem>();
			dialog.parentObj = recoverDlgObj;
			dialog.setItemInfo( (Hashtable)itemList[i], itemAtlasObj);

		}
		
		// Applies a disable that was requested before loading. Enabled is the default, so it needs
		// no message.
		if( !enableFlag )
		{
			for(int i = 0; i < itemObjList.Count; i++)
			{
				GameObject itemObj = (GameObject)itemObjList[i];
				itemObj.SendMessage( "enableButton", enableFlag );
			}
		}

		loadEndFlag = true;
		
		SceneManager.Instance.nowLoadingEnd ();
	}
	#endregion
	
	// -------------------------------------------------------
	void pushItemButton(int index){
		// index selects an entry of itemList. Its value and type fields must be integer strings.
		Hashtable item = (Hashtable)itemList[index];
		
		weightAdd = 0;
		int val = int.Parse( (string)item["value"]);
		int type = int.Parse( (string)item["type"]);
		
		bool eatError = false;
		// Only type 0 items are checked against the weight cap. For example, Weight 480,
		// WeightBest 470, limit 20 and value 40 give 520 > 490, so the error comment is shown and
		// DialogItemUse is not opened.
		if( type == 0 )
		{
			if( status.Weight + val > status.WeightBest + weightLimit)
			{
				eatError = true;
			}
			else
			{
				weightAdd = val;
			}
		}

		if( !eatError ) 
		{
			// The two callback names are passed to DialogItemUse as strings.
			DialogItemUse.start( gameObject,  -300.0f, item,horseId, weightLimit, status, "callBackItemUseEnd", null, "callBackItemUse");
		}
		else
		{
			setComment( Localiz.str[82] );
		}
	}
	
	// -------------------------------------------------------
	void callBackItemUse(){
		// Only a dialog opened with the default tired of 1000 sends the request, with the mode as
		// its integer value. recvClearFlag ignores the reply.
		if( tired == 1000 ) {
			HttpConnectionFarmHorseRecoverClearFlag script = new HttpConnectionFarmHorseRecoverClearFlag();
			script.initSendData( (int)mode, horseId );
			HttpConnection.CallBack callback = new HttpConnection.CallBack(recvClearFlag);
			LayerConnection.ConnectionStart(script, callback);
		}
	}

	// -------------------------------------------------------
	void recvClearFlag(HttpConnectionScriptBase script)
	{
	}

	// -------------------------------------------------------
	void callBackItemUseEnd(DialogItemUse.BUTTON type)
	{
		// Only OK has an effect. Outside the tutorial (step 0) it ends the dialog; during the
		// tutorial it moves the waiting step on.
		if( type == DialogItemUse.BUTTON.OK)
		{
			// 牧場から来てチュートリアルがある場合はここでチュートリアルメッセージ
			if( tutorialStep == 0 )
			{
				end(); 
			}
			else
			{
				tutorialStep++;
			}
		}
	}

	// -------------------------------------------------------
	public void setStatus(HorseBase.STATUS status)
	{
		this.status = status;
	}
	
	// -------------------------------------------------------
	private void updateStatus(HorseBase.STATUS status)
	{
		int weight = status.WeightBest;
		if( weight == 0 )
			weight = status.Weight;

		labelWeight.text = "" + (status.Weight + weightAdd);
		labelWeightPM.text = UtilityProject.getWeightPulsMinusString( status.Weight + weightAdd, weight, "FFFFFF" );
		
		growthGadge.now = status.total_max_percent * 0.001f;
		growthGadge.then = status.total_max_percent * 0.001f;
		
		float work = Mathf.Floor(growthGadge.then * 1000f) * 0.1f;

		if( work >= status.total_max_percent/10)
		{
			labelGrowth.text = "" + status.total_max_percent/10;
		}
		else
		{
			labelGrowth.text = "" + Mathf.Floor(work);
		}


		if( work >= status.total_max_percent/10)
		{
			labelGrowthPer.text = "." + Mathf.Floor((status.total_max_percent/10 - Mathf.Floor((float)(status.total_max_percent/10)))*10) + "%";
		}
		else
		{
			labelGrowthPer.text = "." + Mathf.Floor((work - Mathf.Floor(work))*10) + "%";
		}
		
		fatiqueGadge.now = status.Tired * 0.01f;
		fatiqueGadge.then = status.Tired * 0.01f;
		
		work = Mathf.Floor(fatiqueGadge.then * 1000f) * 0.1f;
		if( work >= 100 )
		{
			labelFatique.text = "100";
		}
		else
		{
			labelFatique.text = "" + Mathf.Floor(work);
		}
		 
		if( work >= 100 )
		{
			labelFatiquePer.text = ".0%" ;
		}
		else
		{
			labelFatiquePer.text = "." + Mathf.Floor((work - Mathf.Floor(work))*10) + "%" ;
		}
	}
	
	// -------------------------------------------------------
	public void setComment( string str )
	{
		UILabel label = panelAnchorUp.transform.FindChild("CommentWindow/Label(Comment)").gameObject.GetComponent<UILabel>();
		label.text = str;
	}
	
	// -------------------------------------------------------
	private string getRecoverComment(HorseBase.STATUS status)
	{
		string str = string.Empty;
		
		// Bands by how far Weight is from WeightBest, checked from the lowest band up. For
		// example, a difference of -12 fails < -20 and < -14 and matches < -10. A difference from
		// -2 up to 1 gets the near-best string, and 2 or more gets the last one.
		if( status.Weight - status.WeightBest < -20 )
			str = Localiz.str[83];
		else if( status.Weight - status.WeightBest < -14 )
			str = Localiz.str[84];
		else if( status.Weight - status.WeightBest < -10 )
			str = Localiz.str[85];
		else if( status.Weight - status.WeightBest < -8 )
			str = Localiz.str[86];
		else if( status.Weight - status.WeightBest < -6 )
			str = Localiz.str[87];
		else if( status.Weight - status.WeightBest < -4 )
			str = Localiz.str[88];
		else if( status.Weight - status.WeightBest < -2 )
			str = Localiz.str[89];
		else if( status.Weight - status.WeightBest < 2 )
			str = Localiz.str[90];
		else
			str = Localiz.str[91];
			
		return str;
	}
	
	// -------------------------------------------------------
	private string getEffectString(int val)
	{
		string str = string.Empty;
		
		if(mode == MODE.RECOVER){
		
			int weight = status.Weight + val;
			if( status.Weight + val > status.WeightBest + 50)
				weight = status.WeightBest + 50;
			// 使う前
			str += Localiz.str[96];
			str += UtilityProject.getWeightString( status.Weight ,status.WeightBest, "FFFFFF");
			str += Localiz.str[97];
			str += UtilityProject.getWeightString( weight ,status.WeightBest, "FFFFFF");
			
		}else{
			float fatique = status.Tired - val;
			if( fatique < 0 )
				fatique = 0;
				
			// 使う前
			str += Localiz.str[98];
			//疲労度 値
			str = str + (status.Tired).ToString("f1") + Localiz.str[99];
			
			str += Localiz.str[100];
			if( val != 0 )
				str += "[FF0000]";
			
			str = str + fatique.ToString("f1") + Localiz.str[101];
		}
		
		return str;
		
	}
	
	// -------------------------------------------------------
	public void enableButton(bool flag)
	{
		// Stored so that items created later in loadTextureCallBack can also be disabled.
		enableFlag = flag;
		
		// Items are only reached after they have loaded. Both disabling and re-enabling are pushed
		// to them.
		if( loadEndFlag )
		{
			for(int i = 0; i < itemObjList.Count; i++)
			{
				GameObject itemObj = (GameObject)itemObjList[i];
				itemObj.SendMessage( "enableButton", flag );
			}
		}
	
	}
	
	// -------------------------------------------------------
	public void forceEndRecoverDialog()
	{
		// Acts like an OK from the item-use dialog: it ends the dialog at tutorial step 0 and
		// otherwise advances the tutorial.
		callBackItemUseEnd( DialogItemUse.BUTTON.OK);
	}
}
