/*
 * Requests the overseas race victory entry for sendRaceId and stores the race id that comes back
 * in recvRaceId.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmGetOverseaRaceVictoryComment : HttpConnectionScriptBase
{
	public Hashtable commentFin;
	public int sendRaceId = 9999;
	public int recvRaceId = 0;
	// 最新勝利コメント判定フラグ（true：最新の海外勝利時　false：過去の海外勝利時）
	public bool isLatest = false;
	
	public bool initSendData()
	{
		setUrl(UtilityFunction.makeURL("game","farm/getoversearacevictory"));
		Hashtable formHash = new Hashtable();
		// sendRaceId is read here rather than passed in, so it must be assigned before this call
		// or 9999 is sent.
		formHash.Add("race_id", "" + sendRaceId );
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		recvRaceId = int.Parse(((JSONObject)reciveData["race_id"]).str);

		return true;
	}
}
