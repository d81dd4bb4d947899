/*
 * Coordinates the online-race screens. Each changePhase helper pushes the prefab for its phase and
 * passes it a back-reference to this object plus any ids it needs, optionally popping the current
 * layer first. The object also holds state the phases share: the race type, the current race data,
 * the last race result viewed, and an optional black overlay.
 */
using UnityEngine;

public class LayerOnlineRaceMain : LayerBase
{
	public enum PHASE
	{
		TOP,
		GETSCENE,
		GETDATA,
		STAND,
		INFORMATION,
		RACE,
		RESULT,
		ENTRY,
		ENTRYSELECT,
	}
	
	private int						online_race_type;				// オンラインレース種別

	private GameObject				layerBlack;

		
	public void createLayerBlack()
	{
		// Creates the overlay only once; repeated calls reuse the existing one until
		// deleteLayerBlack clears it.
		if (layerBlack == null)
		{
			string path = "prefabs/layers/layerBlack";
			layerBlack = Instantiate(Resources.Load(path)) as GameObject;
			// オンラインレース待ち画面が隠れないようにZを -849 にしています
			layerBlack.transform.localPosition = new Vector3(0, 0, -849);	
		}
	}

	public void deleteLayerBlack()
	{
		if (layerBlack != null)
		{
			DestroyObject(layerBlack);
			layerBlack = null;
		}
	}

	public int getOnlineRaceType()
	{
		return online_race_type;
	}
	public void setOnlineRaceType(int i)
	{
		online_race_type = i;
	}

	// Use this for initialization
	void Start ()
	{
		// The top phase is pushed first; the race type is copied from DataManager after that push.
		changePhaseTopScene();
		
		online_race_type = DataManager.Instance.online_race_type;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	// オンレース情報格納パラメータ
	private OneRaceData _oneRaceData;
	// 最後に閲覧したオンレースの結果情報
	private int _lastWatchFinishRaceOpenId = 0;
	
	public void setOneRaceData(OneRaceData data)
	{
		_oneRaceData = data;
		
		// Storing race data also replaces the race type with the value that data carries.
		setOnlineRaceType(_oneRaceData.raceData.online_race_type);
		
	}
	
	public OneRaceData getOneRaceData()
	{
		return _oneRaceData;
	}
	
	public void setLastWatchFinishRaceOpenId(int open_id)
	{
		_lastWatchFinishRaceOpenId = open_id;
	}
	
	public int getLastWatchFinishRaceOpenId()
	{
		return _lastWatchFinishRaceOpenId;
	}
	//----change---------------------------------------

	public void changePhaseTopScene(bool popLayer=false,int messageId=0)
	{
		GameObject 					obj;
		
		obj = changePhase(PHASE.TOP, popLayer);
		if (obj)
		{
			LayerOnlineRaceSceneTop	scpt;
			scpt = obj.GetComponent<LayerOnlineRaceSceneTop>();
			// The pushed top layer receives the message id, which is 0 by default.
			scpt.setMessageId(messageId);
		}
	}
	
	public void changePhaseGetData(bool popLayer=false, int open_id=0, int race_unique_id=0, int online_race_type=0)
	{
		GameObject 						obj;
		
		obj = changePhase(PHASE.GETDATA, popLayer);
		if (obj)
		{
			LayerOnlineRaceSceneGetData	scpt;
			scpt = obj.GetComponent<LayerOnlineRaceSceneGetData>();
			scpt.setOpenId(open_id);
			scpt.setRaceUniqueId(race_unique_id);
			scpt.setOnlineRaceType(online_race_type);
		}	

	}
	
	public void changePhaseInformation(bool popLayer = false)
	{
		changePhase(PHASE.INFORMATION, popLayer);
	}
	
	public void changePhaseRace(bool popLayer = false, bool initioLookFlg = false)
	{
		GameObject 						obj;
		
		obj = changePhase(PHASE.RACE, popLayer);
		if (obj)
		{
			LayerOnlineRaceSceneRace		scpt;
			scpt = obj.GetComponent<LayerOnlineRaceSceneRace>();
			scpt.setInitioLookFlg(initioLookFlg);
		}
		
		
	}
	
	public void changePhaseResult(bool popLayer = false)
	{
		changePhase(PHASE.RESULT, popLayer);
	}
	
	public void changePhaseEntry(bool popLayer, int open_id, int race_unique_id, int online_race_type)
	{
		GameObject 						obj;
		
		obj = changePhase(PHASE.ENTRY, popLayer);
		if (obj)
		{
			LayerOnlineRaceSceneEntry		scpt;
			scpt = obj.GetComponent<LayerOnlineRaceSceneEntry>();
			scpt.setOpenId(open_id);
			scpt.setRaceUniqueId(race_unique_id);
			scpt.setOnlineRaceType(online_race_type);
			
		}
	}
	
	public void changePhaseEntrySelect(bool popLayer = false)
	{
		changePhase(PHASE.ENTRYSELECT, popLayer);		
	}
	
	
	private GameObject changePhase(PHASE phase, bool popLayer = false)
	{
		// The current layer is popped before the new one is pushed, so the new phase replaces it
		// instead of stacking on it.
		if (popLayer)
		{
			this.popLayer();
		}
		
		Debug.Log("changePhase=========================" + phase);
	
		GameObject			obj = null;
		
		// ENTRYSELECT and GETSCENE have no case here, so for them no layer is pushed and null is
		// returned.
		switch (phase)
		{
			case PHASE.TOP:
				obj = pushLayer("layerOnlineRace/layerOnlineRaceSceneTop", true);
				break;
				
			case PHASE.GETDATA:
				obj = pushLayer("layerOnlineRace/layerOnlineRaceSceneGetData", true);
				break;
				
			case PHASE.INFORMATION:
				obj = pushLayer("layerOnlineRace/layerOnlineRaceSceneInformation", true);
				break;
				
			case PHASE.RACE:
				obj = pushLayer("layerOnlineRace/layerOnlineRaceSceneRace", true);
				break;
				
			case PHASE.RESULT:
				obj = pushLayer("layerOnlineRace/layerOnlineRaceSceneResult", true);
				break;
				
			case PHASE.STAND:
				obj = pushLayer("layerOnlineRace/layerOnlineRaceSceneStand", true);
				break;
				
			case PHASE.ENTRY:
				obj = pushLayer("layerOnlineRace/layerOnlineRaceSceneEntry", true);
				break;
		}

		if (obj)
		{
			// Every pushed phase layer is expected to carry LayerOnlineRaceSceneBase, and it gets
			// this object as its back-reference.
			LayerOnlineRaceSceneBase	scpt = obj.GetComponent<LayerOnlineRaceSceneBase>();
			scpt.layerOnlineRaceMain = this;
		}
		
		return obj;
	}

	public static void gotoFarm()
	{
		UnityEngine.Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  gotoFarm  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
	
		// Pops the current scene off SceneManager and re-enables what lies beneath it.
		SceneManager.Instance.pop();
		SceneManager.Instance.enable();	
	}
}
