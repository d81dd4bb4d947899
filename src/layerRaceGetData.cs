/*
 * Requests race data on start. The callback gives the race to layerRaceMain, which must already be
 * set, and moves to the information phase.
 */
using UnityEngine;



public class LayerRaceGetData : LayerRaceBase {
	// Use this for initialization
	void Start () {
		HttpConnectionScriptRaceGetData connect = new HttpConnectionScriptRaceGetData();
		connect.initSendData();
		HttpConnection.CallBack cb = new HttpConnection.CallBack(raceGetDataCallBack);
		LayerConnection.ConnectionStart(connect, cb);
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void raceGetDataCallBack(HttpConnectionScriptBase script) {
		HttpConnectionScriptRaceGetData connect = (HttpConnectionScriptRaceGetData)script;
		if(connect.existsRase()) {
			layerRaceMain.setOneRaceData(connect.getOneRaceData());
			layerRaceMain.changePhaseInformationPhase(true);
		}
		else {
			// With no race, the scene is popped and the previous one enabled.
			SceneManager.Instance.pop();
			SceneManager.Instance.enable();
		}
	}
}
