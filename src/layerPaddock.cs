/*
 * Shows a race paddock one horse at a time. Start computes odds and popularity ranks for all
 * horses and fills the panel and comment for the first horse. It also picks each horse's and
 * guide's walking animation from excitement, weight gap and mentality. The L and R buttons step
 * through the horses with wrap-around, only after a cooldown that Update counts down, and tell
 * PaddockManager which horse to look at. The back button forwards to the target and method that
 * setChangePhaseFunc registered.
 */
using UnityEngine;

public class layerPaddock : MonoBehaviour {
	/// <summary>
	/// The first switch is allowed 5 seconds after Start, and each later one 2 seconds after the
	/// previous switch.
	/// </summary>
	const float START_CHANGE_TIME = 5.0f;
	const float NEXT_CHANGE_TIME = 2.0f;
	/// <summary>
	/// Must be assigned before Start; its horseDataList needs at least HORSE_AMOUNT
	/// OneRaceHorseData entries, since Start and the panel cast and index them.
	/// </summary>
	public OneRaceData oneRaceData;
	GameObject changePhaseTarget;
	string changePhaseFunction = string.Empty;

	GameObject panelAnchorUp;
	GameObject panelAnchorBottom;
	UILabel labelHorseName, labelJockey, labelPopularity, labelWeight, labelYears;
	GameObject spritePaddockNo;

	PaddockManager paddockMgr;

	Comment comment;	// コメントウインドウ

	int horseIndex;
	float changeTime;
	/// <summary>
	/// Filled once in Start and indexed by horse position; shown only when the race data has no
	/// fixed odds.
	/// </summary>
	float[] oddsList = new float[RaceUtility.HORSE_AMOUNT];
	int[] oddsRankList = new int[RaceUtility.HORSE_AMOUNT];
	RaceSpeeds[] speedsList = new RaceSpeeds[RaceUtility.HORSE_AMOUNT];

	/// <summary>
	/// Anchors are found in Awake so that enableTitleBarOnline works even when it is called before
	/// Start.
	/// </summary>
	void Awake() {
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
		panelAnchorBottom = transform.FindChild("Anchor(Down)").gameObject;
	}
	
	void Start () {
		horseIndex = 0;
		changeTime = START_CHANGE_TIME;

		labelHorseName = panelAnchorBottom.transform.FindChild("Label(HorseName)").gameObject.GetComponent<UILabel>();
		labelJockey = panelAnchorBottom.transform.FindChild("Label(Jockey)").gameObject.GetComponent<UILabel>();
		labelPopularity = panelAnchorBottom.transform.FindChild("Label(Popularity)").gameObject.GetComponent<UILabel>();
		labelWeight = panelAnchorBottom.transform.FindChild("Label(Weight)").gameObject.GetComponent<UILabel>();
		labelYears = panelAnchorBottom.transform.FindChild("Label(Years)").gameObject.GetComponent<UILabel>();
		spritePaddockNo = panelAnchorBottom.transform.FindChild("Sprite (PaddockNo)").gameObject;

		paddockMgr = GameObject.Find("paddock").GetComponent<PaddockManager>();

		ResolutionSupport.entryAnchorUp(panelAnchorUp);
		ResolutionSupport.entryAnchorBottom(panelAnchorBottom);

		GameObject obj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonComment"));
		obj.transform.parent = panelAnchorUp.transform;
		obj.transform.localPosition = new Vector3(0,700.0f,0);
		obj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		comment = obj.GetComponent<Comment>();
		comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
		comment.clearBackGround();
		comment.clearTouch();
		string[] s1 = {Localiz.str[402]};
		comment.setText(s1);

		//オッズ計算
		LoadCalcRaceBase load = new LoadCalcRaceBase();
		// Loads the base race data for this race's text version before the RaceSpeeds objects are
		// built from it.
		load.getCalcRaceBaseXml(oneRaceData.raceData.calcRaceBaseTextVersion);
		for(int i = 0; i < RaceUtility.HORSE_AMOUNT; i++) {
			speedsList[i] = new RaceSpeeds();
			speedsList[i].initializeOdds(
				i, oneRaceData.raceData
				, (OneRaceHorseData)oneRaceData.horseDataList[i]);
		}
		RaceHorses.calcOddsRank(
			ref speedsList
			, ref oddsList
			, ref oddsRankList
			, RaceUtility.HORSE_AMOUNT);

		uodateInformationPanel(horseIndex);

		setComment(horseIndex);

		// 馬歩行アニメセット
		for(int i = 0; i < RaceUtility.HORSE_AMOUNT; i++) {
			PaddockHorseAnimation nowAnm = paddockMgr.horses[i].GetComponent<PaddockHorseAnimation>();
			PaddockGuideAnimation guideAnm = paddockMgr.horses[i].transform.FindChild("horseGuide(Clone)").GetComponent<PaddockGuideAnimation>();

			OneRaceHorseData od = (OneRaceHorseData)oneRaceData.horseDataList[i];
			int cond = od.weight - od.best_weight;

			// The first match wins: excitement levels, then an own horse with a weight gap of 10
			// or more or mentality 3 or below, then gap 0 with mentality 10, then mentality 4 to 9
			// or a large gap. Example: a gap of 12 on a horse that is not the player's skips the
			// third case and gets KubiJouge, while mentality 2 with a gap of 5 falls to the plain
			// walk.
			if(speedsList[i].excitement == RaceUtility.HI_EXCITEMENT) {
				nowAnm.nowPlayAnimation = "horseAdultWalkAbare";
				guideAnm.nowPlayAnimation = "guideWalkAbare";
			}
			else if(speedsList[i].excitement == RaceUtility.EXCITEMENT) {
				nowAnm.nowPlayAnimation = "horseAdultWalkKubiSita";
				guideAnm.nowPlayAnimation = "guideWalkKubiSita";
			}
			else if((10 <= cond || cond <= -10 || od.mentality <= 3)
			&& od.mine_flg == true){
				nowAnm.nowPlayAnimation = "horseAdultWalkSyonbori";
				guideAnm.nowPlayAnimation = "guideWalkSyonbori";
			}
			else if(cond == 0 && od.mentality == 10) {
				nowAnm.nowPlayAnimation = "horseAdultWalkKaroyaka";
				guideAnm.nowPlayAnimation = "guideWalkKaroyaka";
			}
			else if(4 <= od.mentality && od.mentality <= 9
			|| cond <= -10 || 10 <= cond) {
				nowAnm.nowPlayAnimation = "horseAdultWalkKubiJouge";
				guideAnm.nowPlayAnimation = "guideWalkKubiJouge";
			}
			else {
				nowAnm.nowPlayAnimation = "horseAdultWalk";
				guideAnm.nowPlayAnimation = "guideWalk";
			}
		}
	}

	void OnDestroy() {
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
		ResolutionSupport.clearAnchorBottom(panelAnchorBottom);
	}

	// Update is called once per frame
	void Update () {
		// The cooldown clamps at zero; the buttons compare against 0.0001 rather than exactly
		// zero.
		changeTime -= Time.deltaTime;
		if(changeTime < 0.0f){
			changeTime = 0.0f;
		}
		
		// The back key is ignored while a loading layer is shown.
		if(SceneManager.Instance.hasLayerNowLoading() == false) {
			if(Application.platform == RuntimePlatform.Android) {
				if(Input.GetKeyUp(KeyCode.Escape)) {
					pushButtonBack();
				}
			}
		}
	}

	public void enableTitleBarOnline(bool flag) {
		string barName = "CommonTitleBar";
		if(flag == true) {
			barName = "CommonTitleBarOnline";
		}
		GameObject barObj = panelAnchorUp.transform.FindChild("Sprite (TitlBar)").gameObject;
		NGUISupport.changeSpriteImage(barObj, barName);
		// The scale is set after the sprite swap, so the bar stays 640 by 82.
		barObj.transform.localScale = new Vector3(640.0f, 82.0f, 1.0f);
	}

	/// <summary>
	/// pushButtonBack later sends funcName to target via SendMessage; until this is called, back
	/// only plays a sound.
	/// </summary>
	public void setChangePhaseFunc(GameObject target, string funcName) {
		changePhaseTarget = target;
		changePhaseFunction = funcName;
	}
	
	void pushButtonR() {
		if(SceneManager.Instance.hasLayerNowLoading() == false) {
			if(changeTime <= 0.0001f) {
				SoundManager.playSe(SoundManager.SE.OK);
				// Steps back with wrap-around, so index 0 goes to HORSE_AMOUNT - 1.
				if(horseIndex > 0) {
					horseIndex--;
				}
				else {
					horseIndex = RaceUtility.HORSE_AMOUNT-1;
				}
				uodateInformationPanel(horseIndex);
				setComment(horseIndex);
				
				paddockMgr.currentLookIndex = horseIndex;
				
				// Restarts the cooldown, so the next switch needs 2 more seconds.
				changeTime = NEXT_CHANGE_TIME;
			}
		}
	}
	
	void pushButtonL() {
		if(SceneManager.Instance.hasLayerNowLoading() == false) {
			if(changeTime <= 0.0001f) {
				SoundManager.playSe(SoundManager.SE.OK);
				// Steps forward, wrapping the last index to 0.
				if(horseIndex < RaceUtility.HORSE_AMOUNT - 1) {
					horseIndex++;
				}
				else {
					horseIndex = 0;
				}
				uodateInformationPanel(horseIndex);
				setComment(horseIndex);
				
				paddockMgr.currentLookIndex = horseIndex;
				
				changeTime = NEXT_CHANGE_TIME;
			}
		}
	}
	
	void pushButtonBack() {
		SoundManager.playSe(SoundManager.SE.BACK);
		if(changePhaseTarget != null) {
			changePhaseTarget.SendMessage(changePhaseFunction);
		}
	}
	
	void pushButtonComment() {
		// Tapping the comment acts like the L button, cooldown included.
		pushButtonL();
	}
	
	void uodateInformationPanel(int index) {
		OneRaceHorseData data = (OneRaceHorseData)oneRaceData.horseDataList[index];
		int age = UtilityProject.getHorseAge(data.age, DataManager.Instance.calender.date);
		
		labelHorseName.text = data.name;
		labelJockey.text = data.jockey_short_name;
		// Fixed odds and rank from the race data are used when both are positive; otherwise the
		// values computed in Start are shown. The odds show one decimal, so 3.46 appears as 3.5.
		if(0 < data.fix_odds
		&& 0 < data.fix_oddsRanking)
		{
			labelPopularity.text 
				= Localiz.str[403]
				+ data.fix_odds.ToString("0.0")
				+ Localiz.str[404]
				+ data.fix_oddsRanking
				+ Localiz.str[405];
		}
		else {
			labelPopularity.text
				= Localiz.str[403]
				+ oddsList[index].ToString("0.0")
				+ Localiz.str[404]
				+ oddsRankList[index]
				+ Localiz.str[405];
		}
		labelWeight.text = string.Empty + UtilityProject.getWeightString(data.weight,data.best_weight,"FFFFFF");
		labelYears.text = UtilityProject.SexString[data.sex] + age + Localiz.str[406];

		string color = UtilityFunction.getHelmetColor(index+1, RaceUtility.HORSE_AMOUNT);

		// Builds the sprite name from the 1-based horse number plus the helmet color string; index
		// 2 gives PaddockNo3 followed by that color.
		string num = "PaddockNo" + (index+1) + color;
		NGUISupport.changeSpriteImage(spritePaddockNo, num);
	}
	
	void setComment(int index) {
		OneRaceHorseData od = (OneRaceHorseData)oneRaceData.horseDataList[index];
		string str = string.Empty;
		int cond = od.weight - od.best_weight;
		
		// Checks run in order and the first match wins. The two excitement cases also play a horse
		// sound, which happens at Start and on every switch.
		if(speedsList[index].excitement == RaceUtility.HI_EXCITEMENT) {
			str = Localiz.str[407];
			SoundManager.playSe(SoundManager.SE.HORSE_NEIGH);
		}
		else if(speedsList[index].excitement == RaceUtility.EXCITEMENT) {
			str = Localiz.str[408];
			SoundManager.playSe(SoundManager.SE.HORSE_UNWILLING);
		}
		else if(10 <= cond) {
			str = Localiz.str[409];
		}
		else if(cond <= -10) {
			str = Localiz.str[410];
		}
		else if(cond == 0 && od.mentality == 10) {
			str = Localiz.str[411];
		}
		else if(9 <= od.mentality && od.mentality <= 10) {
			str = Localiz.str[412];
		}
		else if(6 <= od.mentality && od.mentality <= 8) {
			str = Localiz.str[413];
		}
		else if(4 <= od.mentality && od.mentality <= 5) {
			str = Localiz.str[414];
		}
		else if(od.mentality <= 3) {
			str = Localiz.str[415];
		}
		else {
			// Only mentality above 10, outside the earlier cases, reaches here; the comment is
			// then set to an empty string.
			UtilityFunction.errorLog ("paddock comment error!!!!!!!!!!!!");
		}
		
		string[] comm = new string[1]{str};
		comment.setText(comm);
	}
}
