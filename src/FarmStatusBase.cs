/*
 * Shared base for the farm status panels. Subclasses call initBase from Start and baseUpdate every
 * frame. initBase and sceneActivated set touchIgnoreTime to 10, and the button handlers act only
 * once baseUpdate has counted it back to 0, which blocks presses for ten frames. Arrow presses and
 * the end of a sale are forwarded by SendMessage to the layer object that initBase finds by name.
 * Selling runs as a chain: sellDialog requests a price, recvPrice shows a confirmation dialog,
 * sellConfirmationCallBackFunc sends the sale on OK, and recvSell sends pushButtonBack to the
 * layer.
 */
using UnityEngine;
using System;

public class FarmStatusBase : MonoBehaviour
{
	protected enum MARK_TYPE
	{
		TRAINING,
		RACE,
		REST_NOW,
		REST_AFTER_1,
		REST_AFTER_2,
	}
	
	private const float CALENDER_GUARD_TIME = 0.5f;
	
	protected GameObject farmObj;

	// フラグ
	public HorseBase horseInfo;			// 競走馬の状態一式

	public int stableCountNow;
	public int stableCountMax;

	// panelAnchor
	public GameObject panelAnchorUp;	// 競走馬の顔
	public GameObject panelAnchorBottom;// 競走馬の名前
	public GameObject panelAnchorCenter;// メインパート中央
	private HorseNameBar nameBarScript;	// 競走馬名前スクリプト

	// お座り状態のUI
	protected GameObject horseInfoWindowObj;
	protected GameObject commentObj;

	// ボタン連続押し制御用
	protected int touchIgnoreTime = 0;				// ボタンを押した時の操作可能になるまでの時間
	
	// カレンダーのボタン押下ガード
	private float calenderGuardTime;

	// マスタカレンダーの進行数
	private int sendNextWeekCount;
	
	void Awake ()
	{
	}
	
	void Start ()
	{
	}
	
	void Update()
	{
	}
	
	protected void baseUpdate()
	{
		if ( touchIgnoreTime > 0 )
		{
			touchIgnoreTime--;
		}
		
		// カレンダーガードタイム中の処理
		if(calenderGuardTime>0)
		{
			// Counts down in seconds, unlike touchIgnoreTime, which counts frames.
			calenderGuardTime-=UnityEngine.Time.deltaTime;
		}
	}
	
	/// <summary>
	/// 初期化の基本＋α
	/// </summary>
	protected void initBase()
	{
		// 競走馬親オブジェクトの検索
		farmObj = GameObject.Find("layerFarmStableStatus(Clone)");
		
		// 押下ガード開始
		touchIgnoreTime = 10;
	}

	// 再描画ステータス
	public virtual void sceneActivated(){
		touchIgnoreTime = 10;
	}
	
	// 競走馬の状態セット
	public virtual void setStatus(HorseBase horseInfo){
		HorseBase.STATUS _status = horseInfo.Status;
		this.horseInfo = horseInfo;
		// The name bar is created once, on the first call; its height comes from the state at that
		// moment, and later calls do not move it.
		if(nameBarScript == null){
			createhorseNameBar();
		}
		nameBarScript.setStatus(_status);
		
		// お座り状態だった時、調教ボタンを表示しているオブジェクトの状態も更新する
		if( horseInfoWindowObj != null )
		{
			// Only state 1 refreshes the training pane; other states leave it as it was.
			if(horseInfo.Status.State == 1)
			{
				TrainingPaneInfo info = horseInfoWindowObj.GetComponent<TrainingPaneInfo>();
				info.setData(horseInfo.Status);
			}
		}
	}
	
	// 名前バーの作成
	private void createhorseNameBar()
	{
		// 競走馬の名前
		GameObject sObj = (GameObject) GameObject.Instantiate(Resources.Load("prefabs/Common/CommonHorseNameBar"));
		sObj.transform.parent = base.gameObject.transform;
		if(horseInfo.Status.State == 1){
			sObj.transform.localPosition = new Vector3(-32,-164,0);
		}else{
			sObj.transform.localPosition = new Vector3(-32,-280,0);
		}
		sObj.transform.localEulerAngles = new Vector3(0,0,0);
		sObj.transform.localScale = new Vector3( 1, 1, 1);
		nameBarScript = sObj.GetComponent<HorseNameBar>();
	}

	/// <summary>
	/// ステータス評価の表示設定
	/// </summary>
	/// <param name="para">画像指定ステータス</param>
	/// <param name="panelPara">テキストの親</param>
	/// <param name="spriteBase">スプライトの子オブジェクト名</param>
	protected void setQualitySprite(int para, Transform panelPara, string spriteBase){
		if( panelPara == null ) {
			return;
		}
		// 評価別TEXTURE名称決定
		string textureName = string.Empty;

		// Ranks 0 to 3 each pick a sprite; any other value shows the unknown-rank sprite.
		switch( para ) {
		case 0:
			textureName = "FarmStatusRankGood";
			break;
		case 1:
			textureName = "FarmStatusRankOK";
			break;
		case 2:
			textureName = "FarmStatusRankTriangle";
			break;
		case 3:
			textureName = "FarmStatusRankX";
			break;
		default:
			// 不明
			textureName = "FarmStatusRankUnknown";
			break;
		}
		
		// テキスチャ設定
		if(textureName.CompareTo(string.Empty) != 0){
			// The child named spriteBase must exist under panelPara, or .gameObject throws; a null
			// panelPara has already returned above.
			GameObject panelObj = panelPara.FindChild(spriteBase).gameObject;
			NGUISupport.changeSpriteImage(panelObj, textureName);
		}
	}


	// 終了状態アイコンのセット
	protected GameObject setFinishIcon( GameObject parentObj, MARK_TYPE type, float posY )
	{
		GameObject newObj = (GameObject) GameObject.Instantiate(Resources.Load("prefabs/layers/layerFarm/parts/FarmStatusMark"));
		newObj.transform.parent = parentObj.transform;
		newObj.transform.localPosition = new Vector3(0, posY, -10);
		newObj.transform.localEulerAngles = new Vector3(0,0,0);
		newObj.transform.localScale = new Vector3( 1, 1, 1);

		string textureName = string.Empty;
		switch( type )
		{
		case MARK_TYPE.TRAINING:
			textureName = "FarmStatusMarkTraining";
			break;
		case MARK_TYPE.RACE:
			textureName = "FarmStatusMarkRace";
			break;
		// The three rest types share one sprite, and only they keep the sale sprite and a
		// clickable button.
		case MARK_TYPE.REST_NOW:
			textureName = "FarmStatusMarkRestLong";
			break;
		case MARK_TYPE.REST_AFTER_1:
			textureName = "FarmStatusMarkRestLong";
			break;
		case MARK_TYPE.REST_AFTER_2:
			textureName = "FarmStatusMarkRestLong";
			break;
		default:
			break;
		}
		
		NGUISupport.changeSpriteImage(newObj.transform.FindChild("FarmStatusMark").gameObject, textureName);
		
		if ( textureName == "FarmStatusMarkRestLong" )
		{
			// ボタン押下時の通知先を設定
			GameObject btnObj = newObj.transform.FindChild("Button").gameObject;
			UIButtonMessage msc = btnObj.GetComponent<UIButtonMessage>();
			// The button calls pushButtonMark by name on this panel's GameObject, so that method
			// name must match a method there.
			msc.target = base.gameObject;
			msc.functionName = "pushButtonMark";
		}
		else
		{
			// 「売却」の文字を削除
			GameObject spriteObj = newObj.transform.FindChild("Sprite (FarmStatusMarkRestSale)").gameObject;
			Destroy(spriteObj);
		}
		
		return newObj;
	}
	
	// 売却
	public void sellDialog()
	{
		HttpConnectionSellPrice conn = new HttpConnectionSellPrice();
		conn.initSendData( horseInfo.Status.Id );

		HttpConnection.CallBack callback = new HttpConnection.CallBack(recvPrice);
		LayerConnection.ConnectionStart(conn, callback);
	}
	
	private void recvPrice( HttpConnectionScriptBase script )
	{
		HttpConnectionSellPrice conn = (HttpConnectionSellPrice)script;
		if( conn != null )
		{
			// The price is formatted by getShellString and placed between two localized strings,
			// with the horse name in front.
			string priceStr = UtilityProject.getShellString( conn.price, true );
			// Dialog calls sellConfirmationCallBackFunc by name on this object, so renaming that
			// method breaks the sale chain.
			GameObject dialog = Dialog.start(base.gameObject, -100, Dialog.STYLE.OK,
			                                 horseInfo.Status.Name + Localiz.str[312] + priceStr + Localiz.str[313],
			                                 "sellConfirmationCallBackFunc", null);
			dialog.transform.localPosition = new Vector3(0, 64, -100);
		}
	}
	
	private void sellConfirmationCallBackFunc( Dialog.BUTTON ret )
	{
		if( ret == Dialog.BUTTON.OK ) 
		{
			HttpConnectionSellHorse conn = new HttpConnectionSellHorse();
			conn.initSendData( horseInfo.Status.Id );
			HttpConnection.CallBack callback = new HttpConnection.CallBack(recvSell);
			LayerConnection.ConnectionStart(conn, callback);
		}
	}
	
	private void recvSell( HttpConnectionScriptBase script )
	{
		// The sale result is not inspected; the layer receives pushButtonBack whenever this runs.
		farmObj.SendMessage("pushButtonBack");
	}
	
	//----------------------------------
	// ボタン
	//----------------------------------
	public void pushButtonL()
	{
		// Presses during the ten-frame guard are dropped.
		if( (touchIgnoreTime == 0)){
			farmObj.SendMessage("pushStatusArrowL");
		}
	}
	public void pushButtonR()
	{
		if( (touchIgnoreTime == 0)){
			farmObj.SendMessage("pushStatusArrowR");
		}
	}
	
	// カレンダー確認ダイアログ
	private void callBackCheckNextWeek(Dialog.BUTTON type)
	{
		if (type == Dialog.BUTTON.OK)
		{
			// sendNextWeekCount reaches the layer's sendNextWeek only on OK.
			farmObj.SendMessage("sendNextWeek", sendNextWeekCount);
		}
	}
	

}
