/// <summary>
/// Fetches one online race's data in Start, using the open id, race unique id and race type given
/// through the setters, which must be called before Start runs. The callback stores the returned
/// data on the main layer, then routes by getGotoScene: 0 opens the information phase, 1 goes
/// straight to the race, and any other value leaves the phase as it is.
/// </summary>
public class LayerOnlineRaceSceneGetData : LayerOnlineRaceSceneBase
{
	private int open_id;

	private int race_unique_id;

	private int online_race_type;

	public void setOpenId(int i)
	{
		this.open_id = i;
	}

	public void setRaceUniqueId(int i)
	{
		this.race_unique_id = i;
	}

	public int getOnlineRaceType()
	{
		return this.online_race_type;
	}

	public void setOnlineRaceType(int i)
	{
		this.online_race_type = i;
	}

	private void Start()
	{
		HttpConnectionScriptOnlineRaceGetData httpConnectionScriptOnlineRaceGetData = new HttpConnectionScriptOnlineRaceGetData();
		httpConnectionScriptOnlineRaceGetData.initSendData(this.open_id, this.race_unique_id, this.online_race_type);
		HttpConnection.CallBack callback = new HttpConnection.CallBack(this.raceGetDataCallBack);
		LayerConnection.ConnectionStart(httpConnectionScriptOnlineRaceGetData, callback);
	}

	private void Update()
	{
	}

	public void raceGetDataCallBack(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptOnlineRaceGetData httpConnectionScriptOnlineRaceGetData = (HttpConnectionScriptOnlineRaceGetData)script;
		this.layerOnlineRaceMain.setOneRaceData(httpConnectionScriptOnlineRaceGetData.getOneRaceData());
		int gotoScene = httpConnectionScriptOnlineRaceGetData.getGotoScene();
		if (gotoScene != 0)
		{
			if (gotoScene == 1)
			{
				this.layerOnlineRaceMain.changePhaseRace(true, false);
			}
		}
		else
		{
			this.layerOnlineRaceMain.changePhaseInformation(true);
		}
	}
}
