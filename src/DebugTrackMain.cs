/*
 * Builds a debug race from Inspector settings and horse status data, then passes it to
 * RaceAllManager. Start first fills the asset-bundle table from a text resource and loads the
 * horse status XML. It then copies the track settings from the public fields into a OneRaceData.
 * Next it creates RaceUtility.HORSE_AMOUNT horse entries, parsing their stats from the XML and
 * zeroing every other field. The racetrack id comes from dynamicRetrieval, which picks it by which
 * course object is present in the scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// デバッグ用コース作成クラス
/// </summary>
public class DebugTrackMain : MonoBehaviour
{
	/// <summary>
	/// 芝ダート
	/// </summary>
	public int					grassdirt;
	/// <summary>
	/// 内回り外回り
	/// </summary>
	public int					inout;
	/// <summary>
	/// コースの長さ
	/// </summary>
	public int					courseLength = 2000;
	/// <summary>
	/// レースタイプ
	/// </summary>
	public int					raceType;

	/// <summary>
	/// レース制御オブジェクト
	/// </summary>
	private RaceAllManager		raceAllManager;

		// Use this for initialization
	void Start ()
	{
		// Runs first so the asset-bundle table is filled before createRaceObj is called at the end
		// of Start.
		this.assetHelper();
		
		LoadHorseStatus	tempStatus = new LoadHorseStatus();
		tempStatus.setHorseData();		// load the horses

		string xmlStatus = tempStatus.getStatusXml();					// retrieve the string version
		// Every later read passes a horse index and a field name. int.Parse throws on any value
		// that is not a plain integer, which stops Start before the race is created.
		XMLStringParser xsp = new XMLStringParser(xmlStatus, "/root/horseStatus");	// parse it

		OneRaceData oneRaceData = new OneRaceData();
		oneRaceData.raceData = new OneRaceRaceData();
		oneRaceData.raceData.racetrack_id = this.dynamicRetrieval();
		oneRaceData.raceData.ground = this.grassdirt;
		oneRaceData.raceData.inout = this.inout;
		oneRaceData.raceData.distance = this.courseLength;
		oneRaceData.raceData.race_type = this.raceType;
		oneRaceData.raceData.weather = 0;
		
		oneRaceData.raceData.open_id = 0;
		oneRaceData.raceData.race_id = 0;
		oneRaceData.raceData.date = 0;
		oneRaceData.raceData.number = 0;
		oneRaceData.raceData.name = "DEBUG RACE";
		oneRaceData.raceData.rank = 0;
		oneRaceData.raceData.age_lower = 0;
		oneRaceData.raceData.age_apper = 0;
		// All three condition fields take entry 0's trackCondition. The condition is therefore the
		// same whether the race is on grass or dirt.
		oneRaceData.raceData.special_condition = int.Parse(xsp.getNodeString(0, "trackCondition"));
		oneRaceData.raceData.dirt_condition = int.Parse(xsp.getNodeString(0, "trackCondition"));
		oneRaceData.raceData.grass_condition = int.Parse(xsp.getNodeString(0, "trackCondition"));
		oneRaceData.raceData.money = 0;
		oneRaceData.horseDataList = new ArrayList();
			
		// One entry per starting slot. number is the loop index, so slots run from 0 to
		// HORSE_AMOUNT-1.
		for(int index = 0; index < RaceUtility.HORSE_AMOUNT; index++)
		{
			OneRaceHorseData horseData = new OneRaceHorseData();

			// Only slot 0 is flagged as the player's own horse.
			if(index == 0)
			{
				horseData.mine_flg = true;
			}
			else
			{
				horseData.mine_flg = false;
			}
			horseData.number = index;
			horseData.horse_id = 0;
			horseData.name = xsp.getNodeString(index, "horseName");
			horseData.phylesis_id = 0;
			horseData.sex = 0;
			horseData.hair_color = 0;
			horseData.head_whitespot = 0;
			horseData.leg_whitespot_fl = 0;
			horseData.leg_whitespot_fr = 0;
			horseData.leg_whitespot_bl = 0;
			horseData.leg_whitespot_br = 0;
			horseData.generation = 0;
			horseData.all_money = 0;
			horseData.reception_money = 0;
			horseData.running_style = int.Parse(xsp.getNodeString(index, "runningStyle"));
			horseData.age = 0;
			horseData.g1_win_count = 0;
			horseData.mentality = int.Parse(xsp.getNodeString(index, "condition"));
			horseData.tired = int.Parse(xsp.getNodeString(index, "tired"));
			horseData.old_weight = 0;
			horseData.weight = int.Parse(xsp.getNodeString(index, "nowWeight"));
			horseData.stamina = int.Parse(xsp.getNodeString(index, "stamina"));
			horseData.distance = int.Parse(xsp.getNodeString(index, "distance"));
			horseData.speed = int.Parse(xsp.getNodeString(index, "speed"));
			horseData.accelerate = int.Parse(xsp.getNodeString(index, "accelerate"));
			horseData.spirit = int.Parse(xsp.getNodeString(index, "spirit"));
			horseData.temperament = int.Parse(xsp.getNodeString(index, "temperament"));
			horseData.gate = int.Parse(xsp.getNodeString(index, "gate"));
			horseData.fr = int.Parse(xsp.getNodeString(index, "fr"));
			horseData.stalker = int.Parse(xsp.getNodeString(index, "stalker"));
			horseData.sotp = int.Parse(xsp.getNodeString(index, "sotp"));
			horseData.offer = int.Parse(xsp.getNodeString(index, "offer"));
			horseData.dirt = int.Parse(xsp.getNodeString(index, "dirt"));
			horseData.bad_track = int.Parse(xsp.getNodeString(index, "badTrack"));
			horseData.small_turning_circle = int.Parse(xsp.getNodeString(index, "smallTurningCircle"));
			horseData.anti_clockwise = int.Parse(xsp.getNodeString(index, "antiClockwise"));
			horseData.clockwise = int.Parse(xsp.getNodeString(index, "clockwise"));
			horseData.slope = int.Parse(xsp.getNodeString(index, "slope"));
			horseData.best_weight = int.Parse(xsp.getNodeString(index, "bestWeight"));
			horseData.good_distance = int.Parse(xsp.getNodeString(index, "goodDistance"));
			horseData.growth_peak = 0;
			horseData.growth_duration = 0;
			horseData.health = 0;
			
			oneRaceData.horseDataList.Add(horseData);
		}
		raceAllManager = this.GetComponent<RaceAllManager>();
		// RaceAllManager must be on this same GameObject. If it is not, GetComponent returns null
		// and this call throws.
		raceAllManager.createRaceObj(oneRaceData, null, null, null, false);
	}
	
	// this is so messy, yet it works
	public int dynamicRetrieval()
	{
		// Checks course object names in a fixed order, logs the first one present and returns the
		// id paired with it. If several course objects are loaded, the earlier check wins. If none
		// is found it logs an error and returns -1, which then becomes racetrack_id.
		if(GameObject.Find("courseChukyo"))
		{
			Debug.Log("course Chukyo");
			return 6;
		}
		if(GameObject.Find("courseFukushima"))
		{
			Debug.Log("course Fukushima");
			return 2;
		}
		if(GameObject.Find("courseHakodate"))
		{
			Debug.Log("course Hakodate");
			return 1;
		}
		if(GameObject.Find("courseHanshin"))
		{
			Debug.Log("course Hanshin");
			return 8;
		}
		if(GameObject.Find("courseKokura"))
		{
			Debug.Log("course Kokura");
			return 9;
		}
		if(GameObject.Find("courseKyoto"))
		{
			Debug.Log("course Kyoto");
			return 7;
		}
		if(GameObject.Find("courseLongChamp"))
		{
			Debug.Log("course LongChamp");
			return 12;
		}
		if(GameObject.Find("courseMeydan"))
		{
			Debug.Log("course Meydan");
			return 11;
		}
		if(GameObject.Find("courseNakayama"))
		{
			Debug.Log("course Nakayama");
			return 5;
		}
		if(GameObject.Find("courseNiigata"))
		{
			Debug.Log("course Niigata");
			return 3;
		}
		if(GameObject.Find("courseSapporo"))
		{
			Debug.Log("course Sapporo");
			return 0;
		}
		if(GameObject.Find("courseTokyo"))
		{
			Debug.Log("course Tokyo");
			return 4;
		}
		if(GameObject.Find("courseFunabashi"))
		{
			Debug.Log("course Funabashi");
			return 13;
		}
		if(GameObject.Find("courseOi"))
		{
			Debug.Log("course Oi");
			return 14;
		}
		if(GameObject.Find("courseKawasaki"))
		{
			Debug.Log("course Kawasaki");
			return 16;
		}
		if(GameObject.Find("courseMorioka"))
		{
			Debug.Log("course Morioka");
			return 18;
		}
		if(GameObject.Find("courseUrawa"))
		{
			Debug.Log("course Urawa");
			return 19;
		}
		if(GameObject.Find("courseSeoul"))
		{
			Debug.Log("course Seoul");
			return 20;
		}
		if(GameObject.Find("coursePusan"))
		{
			Debug.Log("course Pusan");
			return 21;
		}
		if(GameObject.Find("courseJeju"))
		{
			Debug.Log("course Jeju");
			return 22;
		}
		if(GameObject.Find("courseSantaanita"))
		{
			Debug.Log("course Santaanita");
			return 26;
		}
		if(GameObject.Find("courseShatin"))
		{
			Debug.Log("course Shatin");
			return 27;
		}
		if(GameObject.Find("courseAscot"))
		{
			Debug.Log("course Ascot");
			return 28;
		}
		if(GameObject.Find("courseHappyvalley"))
		{
			Debug.Log("course Happyvalley");
			return 29;
		}
		Debug.LogError("You have not set a course prefab");
		return -1;
	}

	/// <summary>
	/// Clears the asset-bundle table, then reads text/bat line by line. Each line with at least
	/// three comma-separated fields registers field 1 against field 2, and field 0 is ignored.
	/// Example: "x,a,b" calls setTable("a","b"), while "x,a" is skipped. CRLF is turned into LF
	/// first, so no carriage return is left on the end of field 2.
	/// </summary>
	private void assetHelper()
	{
		// Resources.Load returns null when the asset is missing, and reading data.text then
		// throws.
		TextAsset		data = Resources.Load("text/bat") as TextAsset;
		string			text = System.Text.RegularExpressions.Regex.Replace(data.text, "\\r\\n", "\n");
		string[]		tstr = text.Split('\n');
		AssetBundleManager.Instance.clearTable();
		foreach(string temp in tstr){
			string[]	bat_dataSub = temp.Split(',');
			if(3 <= bat_dataSub.Length){
				AssetBundleManager.Instance.setTable(bat_dataSub[1], bat_dataSub[2]);
			}
		}
	}

}
