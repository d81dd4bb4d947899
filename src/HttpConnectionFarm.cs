/*
 * Requests the farm screen state and turns the reply into public fields. initSendData posts week,
 * tutorial step, a comma-joined stroke list and the next date. reciveResultData decrypts the
 * reply's data field with UtilityFunction.tdesDecrypt, URL-unescapes it, parses it as JSON and
 * flattens its top level into decriptData, from which every field is read. Some values are also
 * copied into DataManager: server date with local receive time, tutorial step, stabling list and
 * the invite flag.
 */
using System;
using System.Collections;
using UnityEngine;

public class HttpConnectionFarm : HttpConnectionScriptBase
{
	public string resultString;
	public string name;
	public string money;
	public string medal;
	public string date;
	public string farmLv;
	public string stableLv;
	public int farmLvLimit;
	public int stableLvLimit;
	public int stableCountMax;
	public ArrayList eventArray;
	public string info;
	public ArrayList horse;
	public ArrayList banner;
	public ArrayList onlineRaceInfo;
	public int tutorialStep;
	public int inStableMessageIndex;
	public int breedingMessageIndex;
	public int goHorseStatusIndex;
	public Hashtable horseComment;
	public ArrayList infoStablingArray;
	public int facebookInviteOpenFlag = 0;
	public string eventNoticeUrl = string.Empty;
	public string eventNoticeImage = string.Empty;
	public ArrayList infoIconArray;
	public ArrayList secretaryMissionArray;
	public int secretaryMissionRewardLv;
	public int eventNoticeCount;
	public int friendRaceCount;
	public int action_point;
	public int max_action_point;
	public int action_point_rest_recovery_second;
	public int action_point_one_recovery_second;
	public ArrayList nextRaceArray = null;
	public bool onlineOpenFlag;
	public int isOpenedEvent;
	public int selectedRaceId;
	public bool tutorialAllLoad;
	
	/// <summary>
	/// Each entry's text is parsed as an int and compared; before any reply has been read
	/// eventArray is null and every id gives false.
	/// </summary>
	public bool isEvent(int eventId)
	{
		if(eventArray == null){
			return false;
		}
		for (int i = 0; i < eventArray.Count; i++) {
				if(int.Parse(eventArray[i].ToString()) == eventId){
					return true;
				}
			}
		return false;
	}
	
	public bool initSendData(int skipWeek, int tutorialStep, ArrayList strokeIndexList, int nextDate)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/get"));
		
		string strokeIndex = string.Empty;
		
		// Entries must be boxed ints. Example: [1, 4, 7] builds "1,4,7," which is trimmed to
		// "1,4,7"; an empty list sends "".
		for (int i = 0; i < strokeIndexList.Count; i++) {
			strokeIndex += ""+(int)strokeIndexList[i] + ",";
		}
		strokeIndex = strokeIndex.TrimEnd(',');
		
		Hashtable formData = new Hashtable();
		formData.Add("week", ""+skipWeek);
		formData.Add("tutorial", ""+tutorialStep);
		formData.Add("stroke", strokeIndex);
		formData.Add("next_date", ""+nextDate);
		setFormData(formData);
		return true;
	}
		
	/// <summary>
	/// Returns false only when data is absent; most later fields are read without checks, so a
	/// missing one throws instead.
	/// </summary>
	public override bool reciveResultData(Hashtable reciveData)
	{	
		if (reciveData["data"] == null) {
			return false;
		}

		string cipherText = ((JSONObject)reciveData["data"]).str;
		cipherText = UtilityFunction.tdesDecrypt(cipherText);

		cipherText = WWW.UnEscapeURL(cipherText);
		
		JSONObject json = new JSONObject(cipherText);
		Hashtable decriptData = new Hashtable();
		// Keys come from the top level of the decrypted JSON; a repeated key makes Hashtable.Add
		// throw.
		for (int i =0; i < json.list.Count; i++) {
			decriptData.Add(json.keys[i], (JSONObject)json.list[i]);
		}
		
		resultString = "noName";
		// recvDate records the local time this reply was processed, alongside the server's date
		// string.
		DataManager.Instance.appInfo.serverDate = ((JSONObject)decriptData[ "server_date" ]).str;
		DataManager.Instance.appInfo.recvDate = DateTime.Now;
		
		name = ((JSONObject)decriptData[ "name" ]).str;
		money = ((JSONObject)decriptData[ "money" ]).str;
		medal = ((JSONObject)decriptData[ "medal" ]).str;
		date = ((JSONObject)decriptData[ "date" ]).str;
		farmLv = ((JSONObject)decriptData[ "farm_lv" ]).str;
		stableLv = ((JSONObject)decriptData[ "stable_lv" ]).str;
		farmLvLimit = int.Parse(((JSONObject)decriptData[ "farm_lv_limit" ]).str);
		stableLvLimit = int.Parse(((JSONObject)decriptData[ "stable_lv_limit" ]).str);
		stableCountMax = int.Parse(((JSONObject)decriptData[ "stable_count" ]).str);
		action_point = int.Parse(((JSONObject)decriptData[ "action_point" ]).str);
		max_action_point = int.Parse(((JSONObject)decriptData[ "max_action_point" ]).str);
		action_point_rest_recovery_second = int.Parse(((JSONObject)decriptData[ "action_point_rest_recovery_second" ]).str);
		action_point_one_recovery_second = int.Parse(((JSONObject)decriptData[ "action_point_one_recovery_second" ]).str);
		info = WWW.UnEscapeURL(((JSONObject)decriptData[ "info" ]).str);
		isOpenedEvent = int.Parse(((JSONObject)decriptData[ "is_opened_event" ]).str);
		selectedRaceId = int.Parse(((JSONObject)decriptData[ "selected_race_id" ]).str);
		
		// Stores each entry's n value; isEvent reads these back through ToString.
		eventArray = new ArrayList();
		ArrayList eventListArray = ((JSONObject)decriptData[ "event_array" ]).list;
		if(eventListArray != null){
			for (int i = 0; i < eventListArray.Count; i++) {
				eventArray.Add(((JSONObject)eventListArray[i]).n);
			}
		}
		
		secretaryMissionArray = new ArrayList();
		// Each comma-separated piece is parsed on its own: "2,x,5" gives [2, 0, 5], and an empty
		// string gives [0]. A null string gives three zeros.
		string missions = ((JSONObject)decriptData[ "secretary_mission" ]).str ;
		if(missions != null){
			string[] ms = missions.Split(',');
			foreach (string p in ms) {
				try{
					secretaryMissionArray.Add(int.Parse(p));
				}catch(Exception e){
					UtilityFunction.debugLog("[ERROR] HttpConnectionFarm.cs reciveResultData secretaryMissionArray parse "+ e.ToString());
					secretaryMissionArray.Add(0);
				}	
			}
		} else {
			secretaryMissionArray.Add(0);
			secretaryMissionArray.Add(0);
			secretaryMissionArray.Add(0);
		}
		
		eventNoticeCount = 0;
		eventNoticeUrl = string.Empty;
		eventNoticeImage = string.Empty;
		// When event_notice_count is absent, the count stays 0 and the URL and image stay empty.
		// When it is present, the URL and image are read even if the count string is null.
		if((JSONObject)decriptData[ "event_notice_count" ] != null){		
			string eventNoticeStr = ((JSONObject)decriptData[ "event_notice_count" ]).str;
			if(eventNoticeStr != null){
				eventNoticeCount = int.Parse(eventNoticeStr);
			}
			
			eventNoticeUrl = ((JSONObject)decriptData[ "event_notice_url" ]).str;
			eventNoticeImage = ((JSONObject)decriptData[ "event_notice_image" ]).str;
		}
		
		friendRaceCount = 0;
		if((JSONObject)decriptData[ "info_friend_race_count" ] != null){		
			string friendRaceCountStr = ((JSONObject)decriptData[ "info_friend_race_count" ]).str;
			if(friendRaceCountStr != null){
				friendRaceCount = int.Parse(friendRaceCountStr);
			}
		}
		
		secretaryMissionRewardLv = int.Parse(((JSONObject)decriptData[ "secretary_mission_reward" ]).str);

		infoIconArray = new ArrayList();
		// The first null entry ends this loop and drops all later icons, whereas the horse, banner
		// and next_race lists skip null entries. news_count is a reply string except in the
		// default case, where it is the int 0.
		foreach(object lists in ((JSONObject)decriptData[ "info_icon_array" ]).list){
			if(lists == null || lists.ToString().CompareTo("null")==0){
				break;
			}
			
			JSONObject icons = new JSONObject(lists.ToString());
			Hashtable icon = new Hashtable();
			string id = icons.GetField ("id").str;
			icon.Add("id", id);
			// Stored keys depend on the type parsed from id: EVENT_NOTICE adds size as an int plus
			// date, url and image; INFORMATION adds an empty image; PRESENT and FIRST_PURCHASE add
			// only news_count.
			switch((FarmEventIconManager.ICON_TYPE)int.Parse(id)){
			case FarmEventIconManager.ICON_TYPE.INFORMATION:
				icon.Add("news_count", icons.GetField ("news_count").str);
				icon.Add("image", string.Empty);
				break;
			case FarmEventIconManager.ICON_TYPE.EVENT_NOTICE:
				icon.Add("news_count", icons.GetField ("news_count").str);
				icon.Add("size", int.Parse(icons.GetField ("size").str));
			 	icon.Add("date", icons.GetField ("date").str);
				icon.Add("url", icons.GetField ("url").str);
			 	icon.Add("image", icons.GetField ("image").str);
				break;
			case FarmEventIconManager.ICON_TYPE.PRESENT:
				icon.Add("news_count", icons.GetField ("news_count").str);
				break;
			case FarmEventIconManager.ICON_TYPE.FIRST_PURCHASE:
				icon.Add("news_count", icons.GetField ("news_count").str);
				break;
			default:
				icon.Add("news_count", 0);
				icon.Add("image", string.Empty);
				break;
			}
			infoIconArray.Add(icon);
		}
		
		horse = new ArrayList();
		// Each non-null horse entry becomes a Hashtable mapping its field names to their str
		// values.
		foreach(object lists in ((JSONObject)decriptData[ "horse" ]).list){
			if(lists.ToString().CompareTo("null")==0){
				continue;
			}
			
			JSONObject horses = new JSONObject(lists.ToString());
			Hashtable modHorse = new Hashtable();
			for (int j =0; j < horses.list.Count; j++) {
				string i = (string)horses.keys[j];
				string s = ((JSONObject)horses.list[j]).str;
				modHorse.Add(i ,s);
			}
			horse.Add(modHorse);
		}
		
		banner = new ArrayList();
		foreach(object bans in ((JSONObject)decriptData[ "banner" ]).list){
			if(bans.ToString().CompareTo("null")==0){
				continue;
			}
			JSONObject wk = new JSONObject(bans.ToString());
			
			Hashtable ban = new Hashtable();
			ban.Add("banner_id",wk.GetField ("banner_id").str);
			ban.Add("title_name",wk.GetField ("title_name").str);
			ban.Add("url",wk.GetField ("url").str);
			ban.Add("asset_name",wk.GetField ("asset_name").str);
			ban.Add("end_date",wk.GetField ("end_date").str);
			banner.Add(ban);
		}
		
		tutorialStep = int.Parse(((JSONObject)decriptData[ "tutorial_step" ]).str);
		DataManager.Instance.tutorialStep = tutorialStep;
		inStableMessageIndex = int.Parse(((JSONObject)decriptData[ "in_stable_mes_idx" ]).str);
		infoStablingArray = new ArrayList();
		eventListArray = ((JSONObject)decriptData[ "info_stabling_list" ]).list;
		// DataManager.Instance.infoStableList is replaced only when the list has entries; an empty
		// or absent list leaves the previous DataManager value. Entries without a string value are
		// skipped.
		if(eventListArray != null && eventListArray.Count > 0){
			for (int i = 0; i < eventListArray.Count; i++) {
				JSONObject ret = (JSONObject)eventListArray[i];
				if(ret)if(ret.str != null){
					int zemiId = int.Parse(ret.str);
					infoStablingArray.Add(zemiId);
				}
				
			}
			DataManager.Instance.infoStableList = infoStablingArray;
		}
		breedingMessageIndex = int.Parse(((JSONObject)decriptData[ "breeding_mes_idx" ]).str);
		goHorseStatusIndex = int.Parse(((JSONObject)decriptData[ "go_horse_status_idx" ]).str);
		
		horseComment = null;
		// horse_comment holds JSON of its own. When that JSON has entries, positions 0 to 3 become
		// key, face, id and comment, so a non-empty list needs at least four entries. When it has
		// none, horseComment stays null.
		JSONObject json2 = new JSONObject(((JSONObject)decriptData[ "horse_comment" ]).str);
		if (json2.list.Count > 0) {
			horseComment = new Hashtable();
			horseComment.Add("key",((JSONObject)json2.list[0]).str);
			horseComment.Add("face",((JSONObject)json2.list[1]).str);
			horseComment.Add("id",((JSONObject)json2.list[2]).str);
			horseComment.Add("comment",WWW.UnEscapeURL(((JSONObject)json2.list[3]).str));
		}
		
		onlineRaceInfo = new ArrayList();
		// Flattened the same way as horse entries; nextRaceArray is not set here.
		foreach(object lists in ((JSONObject)decriptData[ "next_race" ]).list){
			if(lists.ToString().CompareTo("null")==0){
				continue;
			}
			
			JSONObject onlines = new JSONObject(lists.ToString());
			Hashtable modOnline = new Hashtable();
			for (int j =0; j < onlines.list.Count; j++) {
				string K = (string)onlines.keys[j];
				string V = ((JSONObject)onlines.list[j]).str;
				modOnline.Add(K, V);
				
			}
			onlineRaceInfo.Add(modOnline);
		}
		
		onlineOpenFlag = false;
		// True only for exactly "1".
		string onlineStr = ((JSONObject)decriptData[ "online_open_flg" ]).str;
		if(onlineStr == "1"){
			onlineOpenFlag = true;
		}
		
		tutorialAllLoad = false;
		
		facebookInviteOpenFlag = int.Parse(((JSONObject)decriptData[ "facebook_invite" ]).str);
		DataManager.Instance.facebookInviteOpenFlag = facebookInviteOpenFlag;
		
		return true;
	}
}
