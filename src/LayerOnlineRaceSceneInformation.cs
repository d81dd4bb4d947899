/*
 * Prepares and shows the pre-race information screen for an online race. Start plays the fanfare
 * for the race's rank, then computes each horse's odds and four parameter rankings from RaceSpeeds
 * and writes the rounded odds into the shared horse data. Update runs a one-time init for the
 * current phase: TITLE pushes a web view whose post data carries the race as JSON, and PADDOCK
 * builds the paddock model and UI. The web view reports back through pushButton, which switches
 * phase, starts the race or closes the view.
 */
using System;
using System.Collections;
using UnityEngine;

public class LayerOnlineRaceSceneInformation : LayerOnlineRaceSceneBase
{
	public enum PHASE
	{
		TITLE,
		PADDOCK,
		NEWSPAPER,
		RACE
	}

	private LayerOnlineRaceSceneInformation.PHASE nowPhase;

	private GameObject paddockModelObj;

	private GameObject paddockUIObj;

	public OneRaceData oneRaceData;

	/// <summary>
	/// These arrays are indexed by horse slot and sized HORSE_AMOUNT, so horseDataList must hold at
	/// least that many entries for Start and no more than that for initTitlePhase.
	/// </summary>
	private float[] oddsList = new float[RaceUtility.HORSE_AMOUNT];

	private int[] oddsRankList = new int[RaceUtility.HORSE_AMOUNT];

	private int[] oddsSpeedList = new int[RaceUtility.HORSE_AMOUNT];

	private int[] oddsStaminaList = new int[RaceUtility.HORSE_AMOUNT];

	private int[] oddsAccelateList = new int[RaceUtility.HORSE_AMOUNT];

	private int[] oddsSpiritList = new int[RaceUtility.HORSE_AMOUNT];

	private RaceSpeeds[] speedsList = new RaceSpeeds[RaceUtility.HORSE_AMOUNT];

	private GameObject anchorUpObj;

	/// <summary>
	/// Set once the paddock has been opened, and passed to changePhaseRace when the race starts.
	/// </summary>
	private bool lookedPadockFlg;

	/// <summary>
	/// Clearing phaseInitFlg makes Update run the new phase's init on the next frame in which no
	/// layer is loading.
	/// </summary>
	private void changePhase(LayerOnlineRaceSceneInformation.PHASE phase)
	{
		this.phaseInitFlg = false;
		this.nowPhase = phase;
	}

	private void Start()
	{
		// Pairs with setSleepNever in OnDestroy.
		UtilityFunction.setSleepDefault();
		Debug.Log("LayerRaceInformation start");
		this.oneRaceData = this.layerOnlineRaceMain.getOneRaceData();
		SoundManager.stopBgm(1f);
		SoundManager.playEnv(SoundManager.ENV.BUZZ, 0f);
		// Rank 5 plays the open fanfare; 6, 7, 9 and 10 the special one; 8 and 11 the G1 one;
		// every other rank the general one. An overseas race overrides this choice below.
		int rank = this.oneRaceData.raceData.rank;
		SoundManager.JINGLE jingle;
		if (rank != 5)
		{
			if (rank != 6)
			{
				if (rank != 7)
				{
					if (rank != 8)
					{
						if (rank != 9)
						{
							if (rank != 10)
							{
								if (rank != 11)
								{
									jingle = SoundManager.JINGLE.FANFARE_GENERAL;
								}
								else
								{
									jingle = SoundManager.JINGLE.FANFARE_G1;
								}
							}
							else
							{
								jingle = SoundManager.JINGLE.FANFARE_SPECIAL;
							}
						}
						else
						{
							jingle = SoundManager.JINGLE.FANFARE_SPECIAL;
						}
					}
					else
					{
						jingle = SoundManager.JINGLE.FANFARE_G1;
					}
				}
				else
				{
					jingle = SoundManager.JINGLE.FANFARE_SPECIAL;
				}
			}
			else
			{
				jingle = SoundManager.JINGLE.FANFARE_SPECIAL;
			}
		}
		else
		{
			jingle = SoundManager.JINGLE.FANFARE_OPEN;
		}
		if (RaceAllManager.isOverseaRace(this.oneRaceData.raceData.race_id))
		{
			jingle = this.getOverseaRaceJingle(this.oneRaceData.raceData.race_id);
		}
		SoundManager.playJingle(jingle, 1f);
		LoadCalcRaceBase loadCalcRaceBase = new LoadCalcRaceBase();
		loadCalcRaceBase.getCalcRaceBaseXml(this.oneRaceData.raceData.calcRaceBaseTextVersion);
		// Each horse's RaceSpeeds is set up from the race and horse data; calcOddsRank then fills
		// oddsList and oddsRankList from them.
		for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
		{
			this.speedsList[i] = new RaceSpeeds();
			this.speedsList[i].initializeOdds(i, this.oneRaceData.raceData, (OneRaceHorseData)this.oneRaceData.horseDataList[i]);
		}
		RaceHorses.calcOddsRank(ref this.speedsList, ref this.oddsList, ref this.oddsRankList, RaceUtility.HORSE_AMOUNT);
		// Each list ranks the horses by a weighted score: speed alone; speed times 3 plus stamina;
		// speed times 3 plus accelerate times 2; speed times 3 plus gate plus temperament, with a
		// spirit weight of 0.
		this.oddsSpeedList = this.sortParamRank(1, 0, 0, 0, 0, 0);
		this.oddsStaminaList = this.sortParamRank(3, 1, 0, 0, 0, 0);
		this.oddsAccelateList = this.sortParamRank(3, 0, 2, 0, 0, 0);
		this.oddsSpiritList = this.sortParamRank(3, 0, 0, 0, 1, 1);
		for (int j = 0; j < RaceUtility.HORSE_AMOUNT; j++)
		{
			OneRaceHorseData oneRaceHorseData = (OneRaceHorseData)this.oneRaceData.horseDataList[j];
			// Odds are truncated to one decimal, e.g. 3.47 becomes 3.4.
			oneRaceHorseData.odds = Mathf.Floor(this.oddsList[j] * 10f) / 10f;
			oneRaceHorseData.oddsRanking = this.oddsRankList[j];
		}
		this.changePhase(LayerOnlineRaceSceneInformation.PHASE.TITLE);
	}

	private void Update()
	{
		// Init runs only while phaseInitFlg is false and then sets it; for phases other than TITLE
		// and PADDOCK it only sets the flag.
		if (!SceneManager.Instance.hasLayerNowLoading() && !this.phaseInitFlg)
		{
			if (!this.phaseInitFlg)
			{
				switch (this.nowPhase)
				{
				case LayerOnlineRaceSceneInformation.PHASE.TITLE:
					this.initTitlePhase();
					break;
				case LayerOnlineRaceSceneInformation.PHASE.PADDOCK:
					this.initPaddockPhase();
					break;
				}
				this.phaseInitFlg = true;
				return;
			}
			switch (this.nowPhase)
			{
			case LayerOnlineRaceSceneInformation.PHASE.TITLE:
				this.updateTitlePhase();
				break;
			case LayerOnlineRaceSceneInformation.PHASE.PADDOCK:
				this.updatePaddockPhase();
				break;
			}
		}
	}

	private void OnDestroy()
	{
		UtilityFunction.setSleepNever();
	}

	private void initTitlePhase()
	{
		DataManager.Instance.webView.titlName = Localiz.str[382];
		DataManager.Instance.webView.apps = "web";
		DataManager.Instance.webView.type = DataManager.WebView.TYPE.RED;
		int num = 0;
		int num2 = 0;
		float num3 = 0f;
		int num4 = 0;
		int num5 = 0;
		// Track condition is picked by ground: 0 uses grass, 1 dirt and any other value the
		// all-weather condition. The JSON below repeats the same choice.
		if (this.oneRaceData.raceData.ground == 0)
		{
			num2 = this.oneRaceData.raceData.grass_condition;
		}
		else if (this.oneRaceData.raceData.ground == 1)
		{
			num2 = this.oneRaceData.raceData.dirt_condition;
		}
		else
		{
			num2 = this.oneRaceData.raceData.aw_condition;
		}
		JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);
		OneRaceRaceData raceData = this.layerOnlineRaceMain.getOneRaceData().raceData;
		ArrayList horseDataList = this.layerOnlineRaceMain.getOneRaceData().horseDataList;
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
		int num6 = 99999;
		int num7 = 0;
		// If several horses have mine_flg, the last one wins; with none, the post data sends zeros
		// for the player's horse.
		for (int i = 0; i < count; i++)
		{
			OneRaceHorseData oneRaceHorseData = null;
			oneRaceHorseData = (OneRaceHorseData)horseDataList[i];
			if (oneRaceHorseData != null)
			{
				if (oneRaceHorseData.mine_flg)
				{
					num = oneRaceHorseData.running_style;
					num3 = oneRaceHorseData.odds;
					num4 = oneRaceHorseData.oddsRanking;
					num5 = oneRaceHorseData.number;
				}
				jSONObject.AddField("mine_flag_" + i, oneRaceHorseData.mine_flg);
				jSONObject.AddField("horse_id_" + i, oneRaceHorseData.horse_id);
				jSONObject.AddField("horse_name_" + i, oneRaceHorseData.name);
				jSONObject.AddField("running_style_" + i, oneRaceHorseData.running_style);
				jSONObject.AddField("sex_" + i, oneRaceHorseData.sex);
				jSONObject.AddField("age_" + i, oneRaceHorseData.age);
				jSONObject.AddField("weight_" + i, oneRaceHorseData.weight);
				// bear_weight is weight minus best_weight, e.g. 480 and 470 give 10.
				jSONObject.AddField("bear_weight_" + i, oneRaceHorseData.weight - oneRaceHorseData.best_weight);
				jSONObject.AddField("owner_" + i, oneRaceHorseData.owner_name);
				jSONObject.AddField("jockey_" + i, oneRaceHorseData.jockey_short_name);
				jSONObject.AddField("expect_speed_" + i, this.oddsSpeedList[i]);
				jSONObject.AddField("expect_stamina_" + i, this.oddsStaminaList[i]);
				jSONObject.AddField("expect_accelate_" + i, this.oddsAccelateList[i]);
				jSONObject.AddField("expect_spirit_" + i, this.oddsSpiritList[i]);
				// expect_odds is one less than the horse's odds ranking.
				jSONObject.AddField("expect_odds_" + i, oneRaceHorseData.oddsRanking - 1);
				// Fixed odds and their ranking are included only when fix_odds is positive.
				if (oneRaceHorseData.fix_odds > 0f)
				{
					jSONObject.AddField("fix_odds_" + i, oneRaceHorseData.fix_odds);
					jSONObject.AddField("fix_oddsRanking_" + i, oneRaceHorseData.fix_oddsRanking);
				}
				// Odds are sent as tenths, e.g. 3.4 becomes 34. topRank keeps the first slot with
				// the lowest such value, because the comparison is strict; it stays 0 if no value
				// is below 99999.
				jSONObject.AddField("odds_" + i, (int)(oneRaceHorseData.odds * 10f));
				if (num6 > (int)(oneRaceHorseData.odds * 10f))
				{
					num6 = (int)(oneRaceHorseData.odds * 10f);
					num7 = i;
				}
			}
		}
		jSONObject.AddField("topRank", num7);
		jSONObject.AddField("raceName", raceData.name);
		string s = jSONObject.print();
		// Only types 0, 1, 2, 3 and 9 set a page and a back callback; any other type leaves those
		// webView fields as they already were.
		switch (this.oneRaceData.raceData.online_race_type)
		{
		case 0:
			DataManager.Instance.webView.page = "onlinerace/information";
			DataManager.Instance.webView.buttonBackCallBack = new DataManager.WebView.ButtonBackCallBack(this.pushBackButton);
			break;
		case 1:
			DataManager.Instance.webView.page = "friendrace/information";
			DataManager.Instance.webView.buttonBackCallBack = new DataManager.WebView.ButtonBackCallBack(this.pushBackButton);
			break;
		case 2:
			DataManager.Instance.webView.page = "ev_impact/information";
			DataManager.Instance.webView.buttonBackCallBack = new DataManager.WebView.ButtonBackCallBack(this.pushBackButton);
			break;
		case 3:
			DataManager.Instance.webView.page = "onlinerace2/information";
			DataManager.Instance.webView.buttonBackCallBack = new DataManager.WebView.ButtonBackCallBack(this.pushBackButton);
			break;
		case 9:
			DataManager.Instance.webView.page = "ev_ghk_onlinebet/information";
			DataManager.Instance.webView.buttonBackCallBack = new DataManager.WebView.ButtonBackCallBack(this.pushBackButton);
			break;
		}
		// Only the JSON is URL-escaped; the other post fields are numbers joined as they print.
		string str = Uri.EscapeDataString(s);
		DataManager.Instance.webView.postData = string.Concat(new object[]
		{
			"running_style=",
			num,
			"&weather_id=",
			this.oneRaceData.raceData.weather,
			"&racetrack_id=",
			this.oneRaceData.raceData.racetrack_id,
			"&track_condition=",
			num2,
			"&odds=",
			num3,
			"&oddsRank=",
			num4,
			"&horseNum=",
			num5,
			"&horseCount=",
			this.oneRaceData.horseDataList.Count,
			"&json_string=",
			str
		});
		DataManager.Instance.webView.buttonClose = false;
		DataManager.Instance.webView.buttonBack = true;
		DataManager.Instance.webView.callBack = new DataManager.WebView.CallBack(this.pushButton);
		// The scene is disabled while the web view is pushed; the last branch of pushButton pops
		// the view and enables the scene again.
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
	}

	/// <summary>
	/// Back on the web view returns to the top scene with message id 0.
	/// </summary>
	public void pushBackButton()
	{
		this.layerOnlineRaceMain.changePhaseTopScene(true, 0);
	}

	/// <summary>
	/// The UI is parented under this layer with an identity local transform. layerPaddock is told
	/// to call callBackPaddockEnd on this object by name, so renaming that method breaks the way
	/// back from the paddock.
	/// </summary>
	private void initPaddockPhase()
	{
		this.lookedPadockFlg = true;
		Debug.Log("!!!!!!!!!!!!! initPaddockPhase !!!!!!!!!!!");
		this.paddockModelObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/paddock/paddock"));
		if (this.paddockModelObj != null)
		{
			this.paddockModelObj.name = "paddock";
		}
		this.paddockUIObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/layers/layerPaddock"));
		this.paddockUIObj.transform.parent = base.transform;
		this.paddockUIObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.paddockUIObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		this.paddockUIObj.transform.localScale = new Vector3(1f, 1f, 1f);
		layerPaddock component = this.paddockUIObj.GetComponent<layerPaddock>();
		component.oneRaceData = this.layerOnlineRaceMain.getOneRaceData();
		component.setChangePhaseFunc(base.gameObject, "callBackPaddockEnd");
		component.enableTitleBarOnline(true);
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
	/// Destroys both paddock objects and returns to TITLE, whose init pushes the information web
	/// view again.
	/// </summary>
	public void callBackPaddockEnd()
	{
		UnityEngine.Object.Destroy(this.paddockModelObj);
		UnityEngine.Object.Destroy(this.paddockUIObj);
		this.paddockModelObj = null;
		this.paddockUIObj = null;
		this.changePhase(LayerOnlineRaceSceneInformation.PHASE.TITLE);
	}

	/// <summary>
	/// Reads the phase number from the web view's JSON result: 3 starts the race, 1 opens the
	/// paddock, 0 re-runs the title init, and anything else pops the web view and re-enables the
	/// scene. A missing phase key or a non-numeric value throws before any branch runs.
	/// </summary>
	public void pushButton(string result)
	{
		Hashtable hashtable = UtilityFunction.jsonStringToHashtable(result);
		string s = hashtable["phase"].ToString();
		int num = int.Parse(s);
		Debug.Log(string.Concat(new object[]
		{
			"LayerRaceInformation button ===================!!!!!!!!!!!!!========= ",
			num
		}));
		if (num == 3)
		{
			this.layerOnlineRaceMain.changePhaseRace(true, this.lookedPadockFlg);
		}
		else if (num == 1)
		{
			Debug.Log("!!!!!!!!!!! PADDOCK !!!!!!!!!!!!");
			this.changePhase(LayerOnlineRaceSceneInformation.PHASE.PADDOCK);
		}
		else if (num == 0)
		{
			Debug.Log("!!!!!!!!!!! TITLE !!!!!!!!!!!!");
			this.changePhase(LayerOnlineRaceSceneInformation.PHASE.TITLE);
		}
		else
		{
			SceneManager.Instance.pop();
			SceneManager.Instance.enable();
		}
	}

	/// <summary>
	/// Re-entering TITLE pushes the information web view again at the next init.
	/// </summary>
	public void changePhaseTitle()
	{
		this.changePhase(LayerOnlineRaceSceneInformation.PHASE.TITLE);
	}

	private void createRaceTitleWebView()
	{
		DataManager.Instance.webView.titlName = Localiz.str[383];
		DataManager.Instance.webView.apps = "web";
		switch (this.oneRaceData.raceData.online_race_type)
		{
		case 0:
			DataManager.Instance.webView.page = "onlinerace/information";
			break;
		case 1:
			DataManager.Instance.webView.page = "friendrace/information";
			break;
		case 2:
			DataManager.Instance.webView.page = "ev_impact/information";
			break;
		case 3:
			DataManager.Instance.webView.page = "onlinerace2/information";
			break;
		case 9:
			DataManager.Instance.webView.page = "ev_ghk_onlinebet/information";
			break;
		}
		DataManager.Instance.webView.buttonClose = false;
		DataManager.Instance.webView.buttonBack = false;
		DataManager.Instance.webView.callBack = new DataManager.WebView.CallBack(this.pushButton);
		DataManager.Instance.webView.type = DataManager.WebView.TYPE.RED;
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
	}

	/// <summary>
	/// Returns, for each horse slot, the horse's 0-based position when scores are sorted highest
	/// first; equal scores take the next free positions in slot order. Example: scores 5, 9, 5 sort
	/// to 9, 5, 5, so the result is 1, 0, 2.
	/// </summary>
	public int[] sortParamRank(int speedMultiply, int staminaMultiply, int accelarateMultiply, int spiritMultiply, int gateMultiply, int temperamentMultiply)
	{
		int[] array = new int[RaceUtility.HORSE_AMOUNT];
		int num;
		for (num = 0; num < RaceUtility.HORSE_AMOUNT; num++)
		{
			array[num] = (int)this.speedsList[num].nowSpeed * speedMultiply + (int)this.speedsList[num].nowStamina * staminaMultiply + this.speedsList[num].accelerate * accelarateMultiply + this.speedsList[num].spirit * spiritMultiply + this.speedsList[num].gate * gateMultiply + this.speedsList[num].temperament * temperamentMultiply;
		}
		int[] array2 = new int[RaceUtility.HORSE_AMOUNT];
		array.CopyTo(array2, 0);
		// Sorts the array descending in place, while array2 keeps the scores in slot order.
		for (num = 0; num < array.Length; num++)
		{
			for (int i = num; i < array.Length; i++)
			{
				if (array[num] < array[i])
				{
					int num2 = array[num];
					array[num] = array[i];
					array[i] = num2;
				}
			}
		}
		int[] array3 = new int[RaceUtility.HORSE_AMOUNT];
		ArrayList arrayList = new ArrayList();
		for (num = 0; num < RaceUtility.HORSE_AMOUNT; num++)
		{
			for (int i = 0; i < array2.Length; i++)
			{
				// Takes the first sorted position that holds this score; if an earlier tied horse
				// already took it, the next unused position after it is used instead.
				if (array2[num] == array[i])
				{
					if (arrayList.IndexOf(i) == -1)
					{
						arrayList.Add(i);
						array3[num] = i;
					}
					else
					{
						int num3 = 1;
						while (arrayList.IndexOf(i + num3) != -1)
						{
							num3++;
						}
						arrayList.Add(i + num3);
						array3[num] = i + num3;
					}
					break;
				}
			}
		}
		return array3;
	}

	/// <summary>
	/// Defaults to the G1 fanfare; race 25004 maps to the Dubai fanfare, and 30100 through 30107
	/// map to the triumphal arch one.
	/// </summary>
	private SoundManager.JINGLE getOverseaRaceJingle(int raceId)
	{
		SoundManager.JINGLE result = SoundManager.JINGLE.FANFARE_G1;
		int num = raceId;
		switch (num)
		{
		case 25004:
			result = SoundManager.JINGLE.FANFARE_DUBAI;
			break;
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
		}
		return result;
	}
}
