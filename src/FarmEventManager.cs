/*
 * Queues farm-screen events and runs them one at a time. Each push method builds an EventItem with
 * an EVENT_ID and any arguments and enqueues it, and each executeEvent call dequeues and
 * dispatches one item. Dispatch messages the layer GameObject, opens a dialog or comment, switches
 * scenes through SceneManager, or starts an HTTP request whose recv callback later forwards the
 * reply to the layer, a dialog or the web view. Some events set EventRunFlag, which stops getEvent
 * from dequeuing until clearEventFlag is called from outside. layer and layerUp must be assigned
 * before executeEvent reaches a case that uses them.
 */
using System;
using System.Collections;
using UnityEngine;

public class FarmEventManager
{
//--------------------------------------------------------------
public class EventItem
{
	public EVENT_ID		Id;
	public int			Together;
	public int			Power;
	public int			horseId;
	public int 			arg2;
	public Hashtable 	ht;

	public EventItem()
	{
		init();
	}

	/// <summary>
	/// Resets Id to NONE and horseId and arg2 to -1, the same default pushGoHorseRefresh passes. ht
	/// is not touched here, so a fresh item leaves it null.
	/// </summary>
	public void init()
	{
		Id			= EVENT_ID.NONE;
		Together	= 0;
		Power		= 0;
		horseId = -1;
		arg2 = -1;
	}
}

/// <summary>
/// Members take consecutive values from 0 in declaration order, so inserting one shifts every later
/// value.
/// </summary>
public enum EVENT_ID
{
	NONE = 0,
  	GO_TITLE,
	GO_WEB_VIEW,
	GO_RACE_OFFLINE,
	GO_BORN,
	ERROR_CP_USE_ITEM,
	ERROR_CP_BUY_ITEM,
	IN_STABLE_MESSAGE,
	BREEDING_MESSAGE,
	HORSE_RECOVER,
	HORSE_REFRESH,
	HORSE_TRAINING_REFRESH,
	SELECT_HORSE,
	SECRETARY_REWARD,
	WEEK_EVENT_HORSE_CHILD_SALE,
	WEEK_EVENT_HORSE_MOTHER_SALE,
	WEEK_EVENT_HORSE_RACE_RETIRE,
	GO_HORSE_STATUS,
	TROPHY,
	ONLINE_RACE_OPEN,
	LOGIN_BONUS,
	HOME_EXTENTION,
	HORSE_COMMENT,
	RACE_VICTORY,
	OVERSEA_RACE,
	LOGIN_INFO,
	INFO_STABLING_MESSAGE,
	HOME_EXTENTION_BEFORE,
};

/// <summary>
/// Non-generic FIFO and public, so items can be enqueued directly as well as through pushEvent.
/// </summary>
public Queue		EventQueue;
/// <summary>
/// True while a blocking event is in progress; only clearEventFlag sets it back to false.
/// </summary>
private bool 		EventRunFlag;
/// <summary>
/// layer is the SendMessage target and callback owner for dialogs, and layerUp parents the Comment
/// popups; both stay null until assigned from outside.
/// </summary>
public GameObject	layer		= null;
public GameObject	layerUp		= null;
public GameObject	layerBottom	= null;

public FarmEventManager()
{
	EventQueue = new Queue();
	EventRunFlag = false;
}

/// <summary>
/// Returns null both when the queue is empty and when an event is still running, so a blocked queue
/// keeps its items. An entry that is not an EventItem is still dequeued but comes back as null
/// through the as cast.
/// </summary>
private EventItem getEvent()
{
	EventItem item = null;
	if(EventRunFlag == false && EventQueue.Count > 0){
		item = EventQueue.Dequeue() as EventItem;
	}
	return item;
}

/// <summary>
/// Runs at most one event per call. It returns true whenever an item was dequeued, even if its Id
/// has no case, so a caller looping until false runs non-blocking events in one pass and stops
/// after the first blocking one or at an empty queue.
/// </summary>
public bool executeEvent()
{
	EventItem item = getEvent();
	
	if( item != null ){
		switch( item.Id ){
		case EVENT_ID.GO_TITLE:
			Dialog.start(layer, -150f, Dialog.STYLE.OK, Localiz.str[285], "goTitleCallBack");
			// Blocks the queue until clearEventFlag; the dialog's callback is named
			// goTitleCallBack.
			EventRunFlag = true;
			break;
		
		// Does not block; the page to show comes from the server reply handled in recvGoWebView.
		case EVENT_ID.GO_WEB_VIEW:
			HttpConnectionGetWebViewUrl con1 = new HttpConnectionGetWebViewUrl();
			con1.initSendData();
			HttpConnection.CallBack cb1 = new HttpConnection.CallBack( this.recvGoWebView );
			LayerConnection.ConnectionStart(con1, cb1);
			break;
		
		case EVENT_ID.GO_RACE_OFFLINE:
		{
			string[] str ;
			// Each special text needs both isOverseaRace and a listed id. For example, race_id
			// 30103 accepted by isOverseaRace gives str[715], while an id that isOverseaRace
			// rejects, or one not listed, falls through to str[286].
			int race_id = (int)item.arg2;
			if (RaceAllManager.isOverseaRace(race_id) && (race_id == 30100)){
				str = new string[]{Localiz.str[704]};
			}else if (RaceAllManager.isOverseaRace(race_id) && ((race_id == 30103)||(race_id == 30102))) {
				str = new string[]{Localiz.str[715]};
			}else if (RaceAllManager.isOverseaRace(race_id) && ((race_id == 30101)||(race_id == 30109))) {
				str = new string[]{Localiz.str[716]};
			}else if (RaceAllManager.isOverseaRace(race_id) && ((race_id == 30104)||(race_id == 30105)||(race_id == 30106)||(race_id == 30107))) {
				str = new string[]{Localiz.str[775]};
			}else if (RaceAllManager.isOverseaRace(race_id) && (race_id == 30108)) {
				str = new string[]{Localiz.str[847]};
			}else {
				str = new string[]{Localiz.str[286]};
			}
			GameObject commentObj = Comment.start(layerUp, -150f, str, "common_message_face_1_0");
			// Moves the popup to a fixed position (x 0, y 700, z -150) after it is created.
			commentObj.transform.localPosition = new Vector3(0.0f, 700.0f, -150f);
			Comment comment = commentObj.GetComponent<Comment>();
			// The callback target is layer, while the popup itself was created under layerUp.
			comment.setCallBack(layer, "goRaceOffline");
			EventRunFlag = true;
			break;
		}
		case EVENT_ID.GO_BORN:
			SceneManager.Instance.changeSceneDisableWithPush("SceneBorn", true, true);
			EventRunFlag = true;
			break;

		case EVENT_ID.ERROR_CP_USE_ITEM:
			// Both action-point errors go to the same layer handler and differ only in the message
			// text.
			layer.SendMessage("goRecoverActionPoint", Localiz.str[287]);
			break;

		case EVENT_ID.ERROR_CP_BUY_ITEM:
			layer.SendMessage("goRecoverActionPoint", Localiz.str[288]);
			break;

		case EVENT_ID.IN_STABLE_MESSAGE:
			layer.SendMessage("goInStabelMessage", item.horseId);
			break;

		case EVENT_ID.BREEDING_MESSAGE:
			layer.SendMessage("goBreedingMessage", item.horseId);
			break;

		// The three horse cases send the same request type. They differ in the first initSendData
		// argument (2, 0, 1), in the horse id (only HORSE_REFRESH passes item.horseId) and in the
		// callback, and all three block the queue until clearEventFlag.
		case EVENT_ID.HORSE_TRAINING_REFRESH:
		{
			HttpConnectionFarmHorseRecover con = new HttpConnectionFarmHorseRecover();
			con.initSendData(2, -1);
			HttpConnection.CallBack cb = new HttpConnection.CallBack( this.recvHorseTrainingRefresh );
			LayerConnection.ConnectionStart(con, cb);
			EventRunFlag = true;
			break;
		}
		case EVENT_ID.HORSE_RECOVER:
		{
			HttpConnectionFarmHorseRecover con = new HttpConnectionFarmHorseRecover();
			con.initSendData(0, -1);
			HttpConnection.CallBack cb = new HttpConnection.CallBack( this.recvHorseRecover );
			LayerConnection.ConnectionStart(con, cb);
			EventRunFlag = true;
			break;
		}
		case EVENT_ID.HORSE_REFRESH:
		{
			HttpConnectionFarmHorseRecover con = new HttpConnectionFarmHorseRecover();
			con.initSendData(1, item.horseId);
			HttpConnection.CallBack cb = new HttpConnection.CallBack( this.recvHorseRefresh );
			LayerConnection.ConnectionStart(con, cb);
			EventRunFlag = true;
			break;
		}
		case EVENT_ID.SELECT_HORSE:
			layer.SendMessage("goSelectHorse", item.horseId);
			break;

		case EVENT_ID.SECRETARY_REWARD:
		{
			// horseId and arg2 carry the level and clear level stored by pushSecretaryReward; this
			// event does not block the queue.
			GameObject obj = DialogSecretaryMission.startReward(layer, -150f, item.horseId, item.arg2);
			DialogSecretaryMission script = obj.GetComponent<DialogSecretaryMission>();
			script.setCallBack(layer, "setSendNextWeekFlag");
			break;
		}
		// The weekly sale and retire pages write DataManager's webView settings before disabling
		// the current scene and pushing sceneWebView. They differ only in title and page, and the
		// retire page gets an empty title.
		case EVENT_ID.WEEK_EVENT_HORSE_CHILD_SALE:
			DataManager.Instance.webView.titlName = Localiz.str[289];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "horse/foal";
			DataManager.Instance.webView.buttonClose = false;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
			break;

		case EVENT_ID.WEEK_EVENT_HORSE_MOTHER_SALE:
			DataManager.Instance.webView.titlName = Localiz.str[290];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "horse/broodmare";
			DataManager.Instance.webView.buttonClose = false;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
			break;

		case EVENT_ID.WEEK_EVENT_HORSE_RACE_RETIRE:
			DataManager.Instance.webView.titlName = string.Empty;
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "horse/racehorse";
			DataManager.Instance.webView.buttonClose = false;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
			break;

		case EVENT_ID.TROPHY:
		{
			HttpConnectionFarmGetTrophyInfo con = new HttpConnectionFarmGetTrophyInfo();
			con.initSendData();
			HttpConnection.CallBack cb = new HttpConnection.CallBack( this.recvTrophy );
			LayerConnection.ConnectionStart(con, cb);
			break;
		}

		case EVENT_ID.ONLINE_RACE_OPEN:
		{
			string[] str = new string[]{Localiz.str[291]};
			GameObject commentObj = Comment.start(layerUp, -150f, str, "common_message_face_0_0");
			commentObj.transform.localPosition = new Vector3(0.0f, 700.0f, -150f);
			Comment comment = commentObj.GetComponent<Comment>();
			comment.setCallBack(layer, "sendOnlineRaceTutolialFinish");
			break;
		}

		case EVENT_ID.LOGIN_BONUS:
			// Unlike the weekly pages, both the close and back buttons are turned off here.
			DataManager.Instance.webView.titlName = Localiz.str[292];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "loginbonus/index";
			DataManager.Instance.webView.buttonClose = false;
			DataManager.Instance.webView.buttonBack = false;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
			break;

		case EVENT_ID.HOME_EXTENTION:
		{
			// Queued by pushErrorHomeExtension; recvExtention opens the dialog with the server's
			// values.
			HttpConnectionFarmGetHomeExtentionInfo con = new HttpConnectionFarmGetHomeExtentionInfo();
			con.initSendData();
			HttpConnection.CallBack cb = new HttpConnection.CallBack( this.recvExtention );
			LayerConnection.ConnectionStart(con, cb);
			break;
		}

		case EVENT_ID.HORSE_COMMENT:
			// Passes the Hashtable given to pushHorseComment straight through. It is null if the
			// item was built without setting ht.
			layer.SendMessage("goHorseComment", item.ht);
			break;

		case EVENT_ID.RACE_VICTORY:
		{
			HttpConnectionFarmGetOverseaRaceVictoryComment con = new HttpConnectionFarmGetOverseaRaceVictoryComment();
			con.initSendData();
			HttpConnection.CallBack cb = new HttpConnection.CallBack( this.recvGetOverseaRaceVictoryComment );
			LayerConnection.ConnectionStart(con, cb);
			break;
		}

		case EVENT_ID.OVERSEA_RACE:
			layer.SendMessage("goOverseaRaceMessage");
			break;

		case EVENT_ID.LOGIN_INFO:
		{
			HttpConnectionFarmGetLoginInfoUrl con = new HttpConnectionFarmGetLoginInfoUrl();
			con.initSendData();
			HttpConnection.CallBack cb = new HttpConnection.CallBack( this.recvLoginInfoUrl );
			LayerConnection.ConnectionStart(con, cb);
			break;
		}
		case EVENT_ID.INFO_STABLING_MESSAGE:
			layer.SendMessage("goInfoStablingMessage", item.horseId);
			break;

		// Ids without a case, such as NONE, GO_HORSE_STATUS and HOME_EXTENTION_BEFORE, are
		// discarded but still count as executed.
		default:
			break;
		}
		
		return true;
	}else{
		return false;
	}
}

private void recvGoWebView(HttpConnectionScriptBase script)
{
	// The cast throws InvalidCastException if a different connection type is passed in.
	HttpConnectionGetWebViewUrl url = (HttpConnectionGetWebViewUrl)script;
	DataManager.Instance.webView.titlName = url.titleName;
	DataManager.Instance.webView.apps = url.apps;
	DataManager.Instance.webView.page = url.page;
	DataManager.Instance.webView.buttonClose = url.btnClose;
	DataManager.Instance.webView.buttonBack = url.btnBack;
	SceneManager.Instance.disable();
	SceneManager.Instance.push("sceneWebView");
}

private void recvHorseTrainingRefresh(HttpConnectionScriptBase script)
{
	HttpConnectionFarmHorseRecover connection = (HttpConnectionFarmHorseRecover)script;

	// Passed to goHorseTrainingRefresh by position: horseId, weightLimit, itemList, firstFlag.
	// Reordering these Adds changes what each index holds for the handler.
	ArrayList arrayList = new ArrayList();
	arrayList.Add(connection.horseId);
	arrayList.Add(connection.weightLimit);
	arrayList.Add(connection.itemList);
	arrayList.Add(connection.firstFlag);

	layer.SendMessage("goHorseTrainingRefresh", arrayList);
}

private void recvHorseRecover(HttpConnectionScriptBase script)
{
	HttpConnectionFarmHorseRecover connection = (HttpConnectionFarmHorseRecover)script;
	
	// Same layout as the training refresh but without firstFlag, so only three entries.
	ArrayList arrayList = new ArrayList();
	arrayList.Add(connection.horseId);
	arrayList.Add(connection.weightLimit);
	arrayList.Add(connection.itemList);

	layer.SendMessage("goHorseRecover", arrayList);
}

private void recvHorseRefresh(HttpConnectionScriptBase script)
{
	HttpConnectionFarmHorseRecover connection = (HttpConnectionFarmHorseRecover)script;

	// Five entries: the training layout plus tired at index 4.
	ArrayList arrayList = new ArrayList();
	arrayList.Add(connection.horseId);
	arrayList.Add(connection.weightLimit);
	arrayList.Add(connection.itemList);
	arrayList.Add(connection.firstFlag);
	arrayList.Add(connection.tired);
	
	layer.SendMessage("goHorseRefresh", arrayList);
}

private void recvTrophy(HttpConnectionScriptBase script)
{
	HttpConnectionFarmGetTrophyInfo connection = (HttpConnectionFarmGetTrophyInfo)script;

	// The dialog receives values under these string keys. Hashtable.Add throws ArgumentException
	// on a repeated key, so each key must stay unique.
	Hashtable hashTable = new Hashtable();
	hashTable.Add("id", connection.id);
	hashTable.Add("name", connection.name);
	hashTable.Add("type", connection.type);
	hashTable.Add("lv", connection.lv);
	hashTable.Add("medal", connection.medal);
	hashTable.Add("system_comment", connection.system_comment);
	hashTable.Add("reward_comment", connection.reward_comment);
	DialogTrophy.start(layer, -150f, hashTable);
}

private void recvExtention(HttpConnectionScriptBase script)
{
	HttpConnectionFarmGetHomeExtentionInfo connection = (HttpConnectionFarmGetHomeExtentionInfo)script;
	
	// Same keyed form as recvTrophy; nowCount, nowMax and cancelMax come in two sets, the second
	// suffixed with 2.
	Hashtable hashTable = new Hashtable();
	hashTable.Add("type", connection.type);
	hashTable.Add("lv", connection.lv);
	hashTable.Add("shell", connection.shell);
	hashTable.Add("medal", connection.medal);
	hashTable.Add("year", connection.year);
	hashTable.Add("nowCount", connection.nowCount);
	hashTable.Add("nowMax", connection.nowMax);
	hashTable.Add("cancelMax", connection.cancelMax);
	hashTable.Add("nowCount2", connection.nowCount2);
	hashTable.Add("nowMax2", connection.nowMax2);
	hashTable.Add("cancelMax2", connection.cancelMax2);
	DialogHomeExtension.start(layer, -150f, hashTable);
}

private void recvGetOverseaRaceVictoryComment(HttpConnectionScriptBase script)
{
	HttpConnectionFarmGetOverseaRaceVictoryComment connection = (HttpConnectionFarmGetOverseaRaceVictoryComment)script;

	// A recvRaceId of -1 shows nothing: no object is created and the layer is not told.
	if (connection.recvRaceId == -1){
		return;
	}

	GameObject winCommentObject = new GameObject();
	winCommentObject.name = "raceVictoryCommentObject";
	if (winCommentObject){
		// The layer is notified before the DialogWinCommnent component is added. anchorUp is set
		// in the same statement that adds it, before raceId.
		layer.SendMessage("raceWinCommentStart");
		winCommentObject.AddComponent<DialogWinCommnent>().anchorUp = layer;
		winCommentObject.GetComponent<DialogWinCommnent>().raceId = connection.recvRaceId;
	}
}

private void recvLoginInfoUrl(HttpConnectionScriptBase script)
{
	HttpConnectionFarmGetLoginInfoUrl connection = (HttpConnectionFarmGetLoginInfoUrl)script;
	// Cleared on every reply, whatever the url holds.
	DataManager.Instance.appInfo.informationFlag = false;

	// Three outcomes. A null or empty url only sets homeUpdateFlag. A url not starting with http
	// is used as a page path for sceneWebView. Anything starting with http, https included, is
	// handed to Application.OpenURL.
	if (connection.url == null || connection.url == string.Empty) {
		DataManager.Instance.appInfo.homeUpdateFlag = true;
	} else {
		if (connection.url.StartsWith("http") == false) {
			//webview
			DataManager.Instance.webView.titlName = connection.title;
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = connection.url;
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			// socialNetworkFlag is reset only on this path; the other web view cases leave it as
			// it was.
			DataManager.Instance.webView.socialNetworkFlag = false;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		} else {
			Application.OpenURL(connection.url);
		}
	}
}

//--------------------------
public void clearEventFlag()
{
	// The recv callbacks do not call this. Until it is called after a blocking event, executeEvent
	// returns false even with items queued.
	EventRunFlag = false;
}

public bool getEventFlag()
{
	return EventRunFlag;
}

public bool isQueue()
{
	// Reports pending items even while the queue is blocked, so true here does not mean
	// executeEvent will run one.
	if(EventQueue.Count > 0){
		return true;
	}
	return false;
}

public void pushEvent(EventItem item)
{
	EventQueue.Enqueue(item);
}

/// <summary>
/// The only push that sets Together and Power. It accepts any Id, so it can enqueue an id that has
/// no dedicated push method.
/// </summary>
public void pushEventTraning(EVENT_ID id, int together, int power)
{
	EventItem eventItem = new EventItem();

	eventItem.Id		= id;
	eventItem.Together	= together;
	eventItem.Power		= power;

	pushEvent(eventItem);
}

public void pushGoTitle()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.GO_TITLE;

	pushEvent(item);
}

public void pushGoWebView()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.GO_WEB_VIEW;

	pushEvent(item);
}

public void pushGoRaceOffline(int raceId)
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.GO_RACE_OFFLINE;
	// executeEvent reads arg2 to choose the race message.
	item.arg2 = raceId;
	pushEvent(item);
}

public void pushGoBorn()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.GO_BORN;

	pushEvent(item);
}

public void pushErrorAPUseItem()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.ERROR_CP_USE_ITEM;

	pushEvent(item);
}

public void pushErrorAPBuyItem()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.ERROR_CP_BUY_ITEM;

	pushEvent(item);
}

public void pushInStableMessage(int id)
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.IN_STABLE_MESSAGE;
	item.horseId = id;

	pushEvent(item);
}

public void pushInfoStablingMessage(int id)
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.INFO_STABLING_MESSAGE;
	item.horseId = id;

	pushEvent(item);
}

public void pushBreedingMessage(int id)
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.BREEDING_MESSAGE;
	item.horseId = id;

	pushEvent(item);
}

public void pushGoHorseTrainingRefresh()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.HORSE_TRAINING_REFRESH;

	pushEvent(item);
}

public void pushGoHorseRecover()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.HORSE_RECOVER;

	pushEvent(item);
}

public void pushGoHorseRefresh(int horseId = -1)
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.HORSE_REFRESH;
	// The default -1 equals the unset value from init, and HORSE_REFRESH sends it as is.
	item.horseId = horseId;

	pushEvent(item);
}

public void pushGoHorse(int id)
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.SELECT_HORSE;
	item.horseId = id;

	pushEvent(item);
}

public void pushSecretaryReward(int lv, int clearLv)
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.SECRETARY_REWARD;
	// SECRETARY_REWARD reads these back as level and clear level in the same order.
	item.horseId = lv;
	item.arg2 = clearLv;
	pushEvent(item);
}

public void pushHorseChildSale()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.WEEK_EVENT_HORSE_CHILD_SALE;

	pushEvent(item);
}

public void pushHorseMotherSale()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.WEEK_EVENT_HORSE_MOTHER_SALE;

	pushEvent(item);
}

public void pushHorseRaceRetire()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.WEEK_EVENT_HORSE_RACE_RETIRE;

	pushEvent(item);
}

public void pushTrophy()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.TROPHY;

	pushEvent(item);
}

public void pushGoOnlineRaceOpen()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.ONLINE_RACE_OPEN;

	pushEvent(item);
}

public void pushGoginBonus()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.LOGIN_BONUS;

	pushEvent(item);
}

public void pushErrorHomeExtension()
{
	EventItem	item = new EventItem();
	// Enqueues HOME_EXTENTION, which fetches extension info from the server.
	item.Id	= EVENT_ID.HOME_EXTENTION;
	
	pushEvent(item);
}

public void pushHorseComment(Hashtable horseComment)
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.HORSE_COMMENT;
	item.ht = horseComment;

	pushEvent(item);
}

public void pushRaceVictory()
{
	EventItem	item = new EventItem();
	item.Id	= EVENT_ID.RACE_VICTORY;
	
	pushEvent(item);
}

public void pushOverseaRace()
{
	EventItem item = new EventItem();
	item.Id = EVENT_ID.OVERSEA_RACE;

	pushEvent(item);
}

public void pushGoLoginInfo()
{
	EventItem item = new EventItem();
	item.Id = EVENT_ID.LOGIN_INFO;

	pushEvent(item);
}

public void pushHomeExtensionBefore()
{
	EventItem item = new EventItem();
	item.Id = EVENT_ID.HOME_EXTENTION_BEFORE;

	pushEvent(item);
}
}

//--------------------------------------------------------------
