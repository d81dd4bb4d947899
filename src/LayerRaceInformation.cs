/*
 * Runs the information screens shown before a race. On start it plays a fanfare, computes each
 * horse's odds and four 0-based ranking lists from RaceSpeeds, and writes the rounded odds back
 * into the shared horse data. A small phase machine then drives the screens: TITLE and NEWSPAPER
 * hand a JSON payload about the race to the web view scene, and PADDOCK instantiates a paddock
 * model and UI layer. The web view answers through pushButton, which records the player's
 * indication and either picks the next phase or asks LayerRaceMain to move on to the race.
 * changePhase only sets the phase, and Update runs that phase's init on the next frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LayerRaceInformation : LayerRaceBase
{
	/// <summary>
	/// Per-horse arrays indexed by position in horseDataList. Start fills oddsList and oddsRankList
	/// through RaceHorses.calcOddsRank and replaces the four stat lists with sortParamRank results.
	/// </summary>
	private float[] oddsList = new float[RaceUtility.HORSE_AMOUNT];
	private int[] oddsRankList = new int[RaceUtility.HORSE_AMOUNT];
	private int[] oddsSpeedList = new int[RaceUtility.HORSE_AMOUNT];
	private int[] oddsStaminaList = new int[RaceUtility.HORSE_AMOUNT];
	private int[] oddsAccelateList = new int[RaceUtility.HORSE_AMOUNT];
	private int[] oddsSpiritList = new int[RaceUtility.HORSE_AMOUNT];
	/// <summary>
	/// One RaceSpeeds per horse, created in Start. sortParamRank reads their stats, so Start must
	/// run before any ranking is computed.
	/// </summary>
	private RaceSpeeds[] speedsList = new RaceSpeeds[RaceUtility.HORSE_AMOUNT];

	private int horseId;
	private LayerRaceInformation.PHASE nowPhase;

	private GameObject paddockModelObj;
	private GameObject paddockUIObj;
	private GameObject anchorUpObj;
	public OneRaceData oneRaceData;

	public enum PHASE
	{
		TITLE,
		PADDOCK,
		NEWSPAPER,
		RACE
	}

	/// <summary>
	/// Clearing the flag makes the next Update run the new phase's init method once. Calling this
	/// with the current phase re-runs that init, which is how returning to TITLE reopens the title
	/// page.
	/// </summary>
	private void changePhase(LayerRaceInformation.PHASE phase)
	{
		phaseInitFlg = false;
		nowPhase = phase;
	}

	private void Start()
	{
		oneRaceData = layerRaceMain.getOneRaceData();
		SoundManager.playEnv(SoundManager.ENV.BUZZ, 0f);
		SoundManager.JINGLE jINGLE;
		// Rank 5 gives the open fanfare, 6 and 7 the special one, 8 the G1 one, and any other rank
		// the general one. An oversea race id overrides this choice below.
		switch (oneRaceData.raceData.rank)
		{
		case 5:
			jINGLE = SoundManager.JINGLE.FANFARE_OPEN;
			break;
		case 6:
		case 7:
			jINGLE = SoundManager.JINGLE.FANFARE_SPECIAL;
			break;
		case 8:
			jINGLE = SoundManager.JINGLE.FANFARE_G1;
			break;
		default:
			jINGLE = SoundManager.JINGLE.FANFARE_GENERAL;
			break;
		}
		if (RaceAllManager.isOverseaRace(oneRaceData.raceData.race_id))
		{
			jINGLE = getOverseaRaceJingle(oneRaceData.raceData.race_id);
		}
		SoundManager.playJingle(jINGLE, 1f);
		LoadCalcRaceBase loadCalcRaceBase = new LoadCalcRaceBase();
		loadCalcRaceBase.getCalcRaceBaseXml(oneRaceData.raceData.calcRaceBaseTextVersion);
		// Expects horseDataList to hold at least HORSE_AMOUNT entries of OneRaceHorseData, since
		// each index up to HORSE_AMOUNT is cast and passed in.
		for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
		{
			speedsList[i] = new RaceSpeeds();
			speedsList[i].initializeOdds(i, oneRaceData.raceData, (OneRaceHorseData)oneRaceData.horseDataList[i]);
		}
		RaceHorses.calcOddsRank(ref speedsList, ref oddsList, ref oddsRankList, RaceUtility.HORSE_AMOUNT);
		// Each list ranks horses by a weighted stat sum: speed alone; 3×speed+stamina;
		// 3×speed+2×accelerate; 3×speed+gate+temperament, where spirit has weight 0.
		oddsSpeedList = sortParamRank(1, 0, 0, 0, 0, 0);
		oddsStaminaList = sortParamRank(3, 1, 0, 0, 0, 0);
		oddsAccelateList = sortParamRank(3, 0, 2, 0, 0, 0);
		oddsSpiritList = sortParamRank(3, 0, 0, 0, 1, 1);
		for (int j = 0; j < RaceUtility.HORSE_AMOUNT; j++)
		{
			OneRaceHorseData oneRaceHorseData = (OneRaceHorseData)oneRaceData.horseDataList[j];
			// Odds are floored to one decimal, e.g. 3.47 becomes 34.7, then 34, then 3.4.
			oneRaceHorseData.odds = Mathf.Floor(oddsList[j] * 10f) / 10f;
			oneRaceHorseData.oddsRanking = oddsRankList[j];
		}
		changePhase(LayerRaceInformation.PHASE.TITLE);
	}

	private void Update()
	{
		if (!phaseInitFlg)
		{
			// RACE has no case in either switch, so in that phase Update does nothing beyond
			// setting the flag.
			LayerRaceInformation.PHASE phase = nowPhase;
			switch (phase)
			{
			case LayerRaceInformation.PHASE.TITLE:
				initTitlePhase();
				break;
			case LayerRaceInformation.PHASE.PADDOCK:
				initPaddockPhase();
				break;
			case LayerRaceInformation.PHASE.NEWSPAPER:
				initNewspaperPhase();
				break;
			}
			phaseInitFlg = true;
		}
		else
		{
			LayerRaceInformation.PHASE phase = nowPhase;
			switch (phase)
			{
			case LayerRaceInformation.PHASE.TITLE:
				updateTitlePhase();
				break;
			case LayerRaceInformation.PHASE.PADDOCK:
				updatePaddockPhase();
				break;
			case LayerRaceInformation.PHASE.NEWSPAPER:
				updateNewspaperPhase();
				break;
			}
		}
	}

	private void initTitlePhase()
	{
		DataManager.Instance.webView.titlName = Localiz.str[416];
		DataManager.Instance.webView.apps = "web";
		int item = 0;
		int num = 0;
		float item2 = 0f;
		int num2 = 0;
		int item3 = 0;
		// num ends up as the condition of the race's ground: 0 uses grass, 1 uses dirt and any
		// other value uses the aw condition. It is sent in postData as track_condition.
		if (oneRaceData.raceData.ground == 0)
		{
			num = oneRaceData.raceData.grass_condition;
		}
		else if (oneRaceData.raceData.ground == 1)
		{
			num = oneRaceData.raceData.dirt_condition;
		}
		else
		{
			num = oneRaceData.raceData.aw_condition;
		}
		JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);
		OneRaceRaceData raceData = layerRaceMain.getOneRaceData().raceData;
		ArrayList horseDataList = layerRaceMain.getOneRaceData().horseDataList;
		jSONObject.AddField("open_id", raceData.open_id);
		jSONObject.AddField("race_id", raceData.race_id);
		jSONObject.AddField("track_name", raceData.racetrack_id);
		jSONObject.AddField("round", raceData.number);
		jSONObject.AddField("weather", raceData.weather);
		jSONObject.AddField("distance", raceData.distance);
		jSONObject.AddField("ground", raceData.ground);
		if (raceData.ground == 0)
		{
			jSONObject.AddField("condition", raceData.grass_condition);
		}
		else if (raceData.ground == 1)
		{
			jSONObject.AddField("condition", raceData.dirt_condition);
		}
		else
		{
			jSONObject.AddField("condition", raceData.aw_condition);
		}
		int count = horseDataList.Count;
		jSONObject.AddField("horse_amount", count);
		// Sentinel for the lowest odds×10 seen. topRank becomes the index of the first horse with
		// the lowest value, e.g. odds 2.4, 1.8, 1.8 give 24, 18, 18 and topRank 1.
		int num3 = 99999;
		int item4 = 0;
		for (int i = 0; i < count; i++)
		{
			OneRaceHorseData oneRaceHorseData = null;
			oneRaceHorseData = (OneRaceHorseData)horseDataList[i];
			// A null entry is skipped, but the index still advances, so the JSON keys stay
			// numbered by list position.
			if (oneRaceHorseData == null)
			{
				continue;
			}
			// The player's horse supplies the top-level postData fields. If no horse is flagged
			// they stay 0, and if several are flagged the last one wins.
			if (oneRaceHorseData.mine_flg)
			{
				item = oneRaceHorseData.running_style;
				item2 = oneRaceHorseData.odds;
				num2 = oneRaceHorseData.oddsRanking;
				item3 = oneRaceHorseData.number;
			}
			jSONObject.AddField("mine_flag_" + i, oneRaceHorseData.mine_flg);
			jSONObject.AddField("horse_id_" + i, oneRaceHorseData.horse_id);
			jSONObject.AddField("horse_name_" + i, oneRaceHorseData.name);
			jSONObject.AddField("running_style_" + i, oneRaceHorseData.running_style);
			jSONObject.AddField("sex_" + i, oneRaceHorseData.sex);
			jSONObject.AddField("age_" + i, oneRaceHorseData.age);
			jSONObject.AddField("weight_" + i, oneRaceHorseData.weight);
			// Difference between current and best weight, negative when the horse is below its
			// best weight.
			jSONObject.AddField("bear_weight_" + i, oneRaceHorseData.weight - oneRaceHorseData.best_weight);
			jSONObject.AddField("owner_" + i, oneRaceHorseData.owner_name);
			jSONObject.AddField("jockey_" + i, oneRaceHorseData.jockey_short_name);
			jSONObject.AddField("expect_speed_" + i, oddsSpeedList[i]);
			jSONObject.AddField("expect_stamina_" + i, oddsStaminaList[i]);
			jSONObject.AddField("expect_accelate_" + i, oddsAccelateList[i]);
			jSONObject.AddField("expect_spirit_" + i, oddsSpiritList[i]);
			jSONObject.AddField("expect_odds_" + i, oneRaceHorseData.oddsRanking - 1);
			int num4 = Mathf.FloorToInt(oneRaceHorseData.odds * 10f);
			jSONObject.AddField("odds_" + i, num4);
			if (num3 > num4)
			{
				num3 = num4;
				item4 = i;
			}
		}
		jSONObject.AddField("topRank", item4);
		jSONObject.AddField("raceName", raceData.name);
		string str = jSONObject.print();
		// The JSON travels as one field of a form-style POST body, so it is percent-escaped to
		// keep its & and = characters from splitting fields.
		string text = Uri.EscapeDataString(str);
		DataManager.Instance.webView.page = "race/racetitle";
		DataManager.Instance.webView.postData = string.Concat(new object[]
		{
			"running_style=",
			item,
			"&weather_id=",
			oneRaceData.raceData.weather,
			"&racetrack_id=",
			oneRaceData.raceData.racetrack_id,
			"&track_condition=",
			num,
			"&odds=",
			item2,
			"&oddsRank=",
			num2,
			"&horseNum=",
			item3,
			"&horseCount=",
			oneRaceData.horseDataList.Count,
			"&json_string=",
			text
		});
		// The tutorial page is switched to the title page only when one is already set. A null or
		// empty value is left as it is.
		if (DataManager.Instance.webView.pageTutorial != null && DataManager.Instance.webView.pageTutorial.CompareTo(string.Empty) != 0)
		{
			DataManager.Instance.webView.pageTutorial = "race/racetitle";
		}
		DataManager.Instance.webView.buttonClose = false;
		DataManager.Instance.webView.buttonBack = false;
		// The page's reply arrives in pushButton, which decides the next phase.
		DataManager.Instance.webView.callBack = new DataManager.WebView.CallBack(pushButton);
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
	}

	private void initPaddockPhase()
	{
		paddockModelObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/paddock/paddock"));
		if (paddockModelObj != null)
		{
			paddockModelObj.name = "paddock";
		}
		// The UI layer is parented to this layer with an identity local transform, so it takes
		// this layer's position, rotation and scale.
		paddockUIObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/layers/layerPaddock"));
		paddockUIObj.transform.parent = base.transform;
		paddockUIObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		paddockUIObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		paddockUIObj.transform.localScale = new Vector3(1f, 1f, 1f);
		layerPaddock component = paddockUIObj.GetComponent<layerPaddock>();
		component.oneRaceData = layerRaceMain.getOneRaceData();
		// layerPaddock calls callBackPaddockEnd on this object by name when it finishes.
		component.setChangePhaseFunc(base.gameObject, "callBackPaddockEnd");
	}

	private void initNewspaperPhase()
	{
		// Builds the same payload as the title phase but without the player-horse fields, and
		// sends it in the page's query string instead of a POST body.
		JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);
		OneRaceRaceData raceData = layerRaceMain.getOneRaceData().raceData;
		ArrayList horseDataList = layerRaceMain.getOneRaceData().horseDataList;
		jSONObject.AddField("open_id", raceData.open_id);
		jSONObject.AddField("race_id", raceData.race_id);
		jSONObject.AddField("track_name", raceData.racetrack_id);
		jSONObject.AddField("round", raceData.number);
		jSONObject.AddField("weather", raceData.weather);
		jSONObject.AddField("distance", raceData.distance);
		jSONObject.AddField("ground", raceData.ground);
		if (raceData.ground == 0)
		{
			jSONObject.AddField("condition", raceData.grass_condition);
		}
		else if (raceData.ground == 1)
		{
			jSONObject.AddField("condition", raceData.dirt_condition);
		}
		else
		{
			jSONObject.AddField("condition", raceData.aw_condition);
		}
		int count = horseDataList.Count;
		jSONObject.AddField("horse_amount", count);
		int num = 99999;
		int item = 0;
		for (int i = 0; i < count; i++)
		{
			OneRaceHorseData oneRaceHorseData = null;
			oneRaceHorseData = (OneRaceHorseData)horseDataList[i];
			if (oneRaceHorseData == null)
			{
				continue;
			}
			jSONObject.AddField("mine_flag_" + i, oneRaceHorseData.mine_flg);
			jSONObject.AddField("horse_id_" + i, oneRaceHorseData.horse_id);
			jSONObject.AddField("horse_name_" + i, oneRaceHorseData.name);
			jSONObject.AddField("running_style_" + i, oneRaceHorseData.running_style);
			jSONObject.AddField("sex_" + i, oneRaceHorseData.sex);
			jSONObject.AddField("age_" + i, oneRaceHorseData.age);
			jSONObject.AddField("weight_" + i, oneRaceHorseData.weight);
			jSONObject.AddField("bear_weight_" + i, oneRaceHorseData.weight - oneRaceHorseData.best_weight);
			jSONObject.AddField("owner_" + i, oneRaceHorseData.owner_name);
			jSONObject.AddField("jockey_" + i, oneRaceHorseData.jockey_short_name);
			jSONObject.AddField("expect_speed_" + i, oddsSpeedList[i]);
			jSONObject.AddField("expect_stamina_" + i, oddsStaminaList[i]);
			jSONObject.AddField("expect_accelate_" + i, oddsAccelateList[i]);
			jSONObject.AddField("expect_spirit_" + i, oddsSpiritList[i]);
			jSONObject.AddField("expect_odds_" + i, oneRaceHorseData.oddsRanking - 1);
			// Odds are truncated to tenths as an int, e.g. 2.5 becomes 25. The lowest such value
			// picks topRank, as in the title phase.
			jSONObject.AddField("odds_" + i, (int)(oneRaceHorseData.odds * 10f));
			if (num > (int)(oneRaceHorseData.odds * 10f))
			{
				num = (int)(oneRaceHorseData.odds * 10f);
				item = i;
			}
		}
		jSONObject.AddField("topRank", item);
		jSONObject.AddField("raceName", raceData.name);
		string s = jSONObject.print();
		string text = WWW.EscapeURL(s);
		DataManager.Instance.webView.titlName = Localiz.str[417];
		DataManager.Instance.webView.apps = "web";
		DataManager.Instance.webView.page = "race/racenewspaper?json_string=" + text;
		DataManager.Instance.webView.buttonClose = false;
		DataManager.Instance.webView.buttonBack = true;
		DataManager.Instance.webView.callBack = new DataManager.WebView.CallBack(pushButton);
		// The back button calls changePhaseTitle, which rebuilds and reopens the title page.
		DataManager.Instance.webView.buttonBackCallBack = new DataManager.WebView.ButtonBackCallBack(changePhaseTitle);
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
	}

	private void updateTitlePhase()
	{
	}

	private void updateIndicationPhase()
	{
	}

	private void updatePaddockPhase()
	{
	}

	private void updateNewspaperPhase()
	{
	}

	private void OnGUI()
	{
	}

	/// <summary>
	/// Destroys the paddock model and UI, then returns to TITLE, which reopens the title page on
	/// the next frame.
	/// </summary>
	public void callBackPaddockEnd()
	{
		UnityEngine.Object.Destroy(paddockModelObj);
		UnityEngine.Object.Destroy(paddockUIObj);
		paddockModelObj = null;
		paddockUIObj = null;
		changePhase(LayerRaceInformation.PHASE.TITLE);
	}

	/// <summary>
	/// Handles the web page's JSON reply. A phase of 0 returns to TITLE without recording anything.
	/// Any other value first records the indication for horse_id, then 3 starts the race, 1 opens
	/// the paddock and 2 the newspaper, while any other value leaves the phase unchanged.
	/// </summary>
	public void pushButton(string result)
	{
		JSONObject jSONObject = new JSONObject(result);
		int num = (int)jSONObject.GetField("phase").n;
		if (num == 0)
		{
			changePhase(LayerRaceInformation.PHASE.TITLE);
		}
		else
		{
			int horseId = (int)jSONObject.GetField("horse_id").n;
			int type = (int)jSONObject.GetField("indication").n;
			int time = 0;
			// param is optional. When present it is decrypted, URL-unescaped and parsed as the
			// time, and int.Parse throws if the result is not a whole number.
			if (jSONObject.GetField("param") != null && jSONObject.GetField("param").str != string.Empty)
			{
				time = int.Parse(WWW.UnEscapeURL(UtilityFunction.tdesDecrypt(jSONObject.GetField("param").str)));
			}
			layerRaceMain.oneRaceData.addIndication(horseId, type, time);
			if (num == 3)
			{
				// Passing true pops this layer before LayerRaceMain pushes the race layer.
				layerRaceMain.changePhaseRacePhase(true);
			}
			else if (num == 1)
			{
				changePhase(LayerRaceInformation.PHASE.PADDOCK);
			}
			else if (num == 2)
			{
				changePhase(LayerRaceInformation.PHASE.NEWSPAPER);
			}
		}
	}

	public void changePhaseTitle()
	{
		changePhase(LayerRaceInformation.PHASE.TITLE);
	}

	/// <summary>
	/// Returns each horse's 0-based rank by its weighted stat sum, with the highest sum at rank 0.
	/// Ties get consecutive ranks in horse order, so every rank is used exactly once.
	/// </summary>
	public int[] sortParamRank(int speedMultiply, int staminaMultiply, int accelarateMultiply, int spiritMultiply, int gateMultiply, int temperamentMultiply)
	{
		int[] array = new int[RaceUtility.HORSE_AMOUNT];
		for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
		{
			// nowSpeed and nowStamina are truncated to int before weighting.
			array[i] = (int)speedsList[i].nowSpeed * speedMultiply + (int)speedsList[i].nowStamina * staminaMultiply + speedsList[i].accelerate * accelarateMultiply + speedsList[i].spirit * spiritMultiply + speedsList[i].gate * gateMultiply + speedsList[i].temperament * temperamentMultiply;
		}
		int[] array2 = new int[RaceUtility.HORSE_AMOUNT];
		// array2 keeps the sums in horse order, while array is sorted in place in descending
		// order.
		array.CopyTo(array2, 0);
		// Swap sort: after pass j, array[j] holds the largest of the values from j onward.
		for (int j = 0; j < array.Length; j++)
		{
			for (int k = j; k < array.Length; k++)
			{
				if (array[j] < array[k])
				{
					int num = array[j];
					array[j] = array[k];
					array[k] = num;
				}
			}
		}
		int[] array3 = new int[RaceUtility.HORSE_AMOUNT];
		ArrayList arrayList = new ArrayList();
		// Each horse's rank is the first position of its sum in the sorted array, or the next free
		// position if an earlier tie took it. E.g. sums 5, 9, 5 sort to 9, 5, 5 and give ranks 1,
		// 0, 2.
		for (int l = 0; l < RaceUtility.HORSE_AMOUNT; l++)
		{
			for (int m = 0; m < array2.Length; m++)
			{
				if (array2[l] == array[m])
				{
					if (arrayList.IndexOf(m) == -1)
					{
						arrayList.Add(m);
						array3[l] = m;
					}
					else
					{
						int num2 = 1;
						while (arrayList.IndexOf(m + num2) != -1)
						{
							num2++;
						}
						arrayList.Add(m + num2);
						array3[l] = m + num2;
					}
					break;
				}
			}
		}
		return array3;
	}

	/// <summary>
	/// Defaults to the G1 fanfare. Id 25004 gets the Dubai fanfare, ids 30100 to 30107 get the
	/// triumphal arch fanfare, and all other ids keep the default.
	/// </summary>
	private SoundManager.JINGLE getOverseaRaceJingle(int raceId)
	{
		SoundManager.JINGLE result = SoundManager.JINGLE.FANFARE_G1;
		int num = raceId;
		if (num != 25004)
		{
			switch (num)
			{
			case 30100:
			case 30101:
			case 30102:
			case 30103:
			case 30104:
			case 30105:
			case 30106:
			case 30107:
				result = SoundManager.JINGLE.FANFARE_TRIUMPHAL_ARCH;
				break;
			default:
				return result;
			}
		}
		else
		{
			result = SoundManager.JINGLE.FANFARE_DUBAI;
		}
		return result;
	}
}
