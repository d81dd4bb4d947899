/*
 * Runs an online race entry as a phase machine stepped each frame. It fetches the race data,
 * builds the race locally from the server's random seed, waits for loading to end, sends the
 * locally computed results and passes the server's answer to the main layer as a message id. The
 * get-data callback stores data in the shared OneRaceData on layerOnlineRaceMain, and the send
 * step reads it back. The setters must be called before the first Update, since GET_DATA reads
 * their values.
 */
using System;
using System.Collections;
using UnityEngine;

public class LayerOnlineRaceSceneEntry : LayerOnlineRaceSceneBase
{
	/// <summary>
	/// Phases run GET_DATA, LOADING, SEND_DATA, SEND_DATA_STAND, then RESULT; SEND_DATA_STAND waits
	/// for the send callback, and END is never assigned in this class.
	/// </summary>
	public enum PHASE
	{
		GET_DATA,
		LOADING,
		SEND_DATA,
		SEND_DATA_STAND,
		RESULT,
		END
	}

	private int open_id;

	private int race_unique_id;

	private int online_race_type;

	private LayerOnlineRaceSceneEntry.PHASE entryPhase;

	private RaceAllManager raceAllManager;

	private int messageId;

	/// <summary>
	/// LOADING only advances once this is false again; this class sets it true but never clears it.
	/// </summary>
	public bool mapLodingFlag;

	public void setOpenId(int i)
	{
		this.open_id = i;
	}

	public void setRaceUniqueId(int i)
	{
		this.race_unique_id = i;
	}

	public void setOnlineRaceType(int i)
	{
		this.online_race_type = i;
	}

	private void Start()
	{
		this.entryPhase = LayerOnlineRaceSceneEntry.PHASE.GET_DATA;
	}

	private void Update()
	{
		// No phase work runs while any scene layer is loading, so each step waits out transitions.
		if (!SceneManager.Instance.hasLayerNowLoading())
		{
			switch (this.entryPhase)
			{
			// Covers the screen with a black layer, which OnDestroy removes, and starts the fetch;
			// the phase moves on without waiting for the reply.
			case LayerOnlineRaceSceneEntry.PHASE.GET_DATA:
				this.layerOnlineRaceMain.createLayerBlack();
				this.mapLodingFlag = true;
				this.getDataStart();
				this.entryPhase = LayerOnlineRaceSceneEntry.PHASE.LOADING;
				break;
			case LayerOnlineRaceSceneEntry.PHASE.LOADING:
				if (!this.mapLodingFlag && !SceneManager.Instance.hasLayerNowLoading())
				{
					this.entryPhase = LayerOnlineRaceSceneEntry.PHASE.SEND_DATA;
				}
				break;
			case LayerOnlineRaceSceneEntry.PHASE.SEND_DATA:
				this.onlineRaceSendData();
				this.entryPhase = LayerOnlineRaceSceneEntry.PHASE.SEND_DATA_STAND;
				break;
			// Passes the message id picked by onlineRaceSendDataCallBack to the main layer; this
			// case leaves entryPhase unchanged.
			case LayerOnlineRaceSceneEntry.PHASE.RESULT:
				this.layerOnlineRaceMain.changePhaseTopScene(true, this.messageId);
				break;
			}
		}
	}

	private void OnDestroy()
	{
		// The race manager is shut down in this order before its component is destroyed; the black
		// layer is removed in either case.
		if (this.raceAllManager)
		{
			this.raceAllManager.deleteButton();
			this.raceAllManager.cleanupMenuAnchor();
			this.raceAllManager.cleanup();
			UnityEngine.Object.Destroy(this.raceAllManager);
			this.raceAllManager = null;
		}
		this.layerOnlineRaceMain.deleteLayerBlack();
	}

	private void getDataStart()
	{
		HttpConnectionScriptOnlineRaceGetData httpConnectionScriptOnlineRaceGetData = new HttpConnectionScriptOnlineRaceGetData();
		httpConnectionScriptOnlineRaceGetData.initSendData(this.open_id, this.race_unique_id, this.online_race_type);
		HttpConnection.CallBack callback = new HttpConnection.CallBack(this.raceGetDataCallBack);
		LayerConnection.ConnectionStart(httpConnectionScriptOnlineRaceGetData, callback);
	}

	/// <summary>
	/// Seeding MyRand with the race's randSeed before createRaceObj makes the local random sequence
	/// start from the server's seed. The prior-calculation results are merged into the horse data,
	/// and onlineRaceSendData reads them back through getResultData.
	/// </summary>
	public void raceGetDataCallBack(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptOnlineRaceGetData httpConnectionScriptOnlineRaceGetData = (HttpConnectionScriptOnlineRaceGetData)script;
		this.layerOnlineRaceMain.setOneRaceData(httpConnectionScriptOnlineRaceGetData.getOneRaceData());
		GameObject gameObject = GameObject.Find("Camera(3D)").gameObject;
		gameObject.transform.position = new Vector3(-1000f, -1000f, 0f);
		gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		MyRand.getInstance().setSeed(this.layerOnlineRaceMain.getOneRaceData().raceData.randSeed);
		this.raceAllManager = base.GetComponent<RaceAllManager>();
		this.raceAllManager.createRaceObj(this.layerOnlineRaceMain.getOneRaceData(), null, null, null, true);
		// The camera is reset again after createRaceObj, so it ends at this position whatever race
		// creation did to it.
		gameObject = GameObject.Find("Camera(3D)").gameObject;
		gameObject.transform.position = new Vector3(-1000f, -1000f, 0f);
		gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		Hashtable priorCalculationArray = this.raceAllManager.getPriorCalculationArray();
		this.layerOnlineRaceMain.getOneRaceData().addResultDataToOneRaceHorseData(priorCalculationArray);
	}

	/// <summary>
	/// The race type sent here comes from the fetched race data, not from the value given to
	/// setOnlineRaceType.
	/// </summary>
	private void onlineRaceSendData()
	{
		HttpConnectionScriptOnlineRaceResultSend httpConnectionScriptOnlineRaceResultSend = new HttpConnectionScriptOnlineRaceResultSend();
		httpConnectionScriptOnlineRaceResultSend.initSendData(this.open_id, this.race_unique_id, this.layerOnlineRaceMain.getOneRaceData().getResultData(), this.layerOnlineRaceMain.getOneRaceData().raceData.online_race_type);
		HttpConnection.CallBack callback = new HttpConnection.CallBack(this.onlineRaceSendDataCallBack);
		LayerConnection.ConnectionStart(httpConnectionScriptOnlineRaceResultSend, callback);
	}

	/// <summary>
	/// Maps the server's success id to a message id, e.g. 0 gives 2 and 1 gives 1; an id outside 0
	/// to 4 leaves messageId as it was. The move to RESULT happens for every id.
	/// </summary>
	public void onlineRaceSendDataCallBack(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptOnlineRaceResultSend httpConnectionScriptOnlineRaceResultSend = (HttpConnectionScriptOnlineRaceResultSend)script;
		switch (httpConnectionScriptOnlineRaceResultSend.getSuccessId())
		{
		case 0:
			this.messageId = 2;
			break;
		case 1:
			this.messageId = 1;
			break;
		case 2:
			this.messageId = 3;
			break;
		case 3:
			this.messageId = 4;
			break;
		case 4:
			this.messageId = 5;
			break;
		}
		this.entryPhase = LayerOnlineRaceSceneEntry.PHASE.RESULT;
	}
}
