/*
 * Builds and runs one horse model in a Unity scene. Static helpers turn a Hashtable of string
 * values into a STATUS record. They then instantiate the horse prefab with a shadow child and a
 * script chosen by type name, or reuse a model already under the parent when the horse Id matches.
 * Subclasses fill animeList in setUpAnime, and updateStatusAnime, which advances on Time.deltaTime
 * on each call, loops the waiting or dejected clip, plays a random petting reaction after stroke
 * succeeds, and fires a delayed neigh. Texture setters pass an ArrayList to an asset bundle load
 * that comes back in setHorseTexture, and a lock-guarded counter keeps the model lowered while
 * loads are pending.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Component added to the model by createHorse or setHorse from a type name; the name must resolve
/// to this class or a subclass, because GetComponent&lt;HorseBase&gt; is read right after and its
/// result is used at once.
/// </summary>
public class HorseBase : MonoBehaviour {

	//子オブジェクト名
	public const string		OBJECT_NAME_HORSE_SHADOW = "horse_shadow";

	//テクスチャーディレクトリ
	private const string	TEXTURE_DIRECTORY = "textures/horseJockeyHorse/";
	private const string	TEXTURE_DIRECTORY_JOCKEY = "textures/horseJockeyJockey/";
	private const string	TEXTURE_DIRECTORY_MARK = "textures/horseAdult/mark/";
	private const string	TEXTURE_DIRECTORY_NAKED = "textures/horseAdult/body/";

	/// <summary>
	/// Local Y the model is moved to while texture loads are pending. countUpAssetLoadingCount also
	/// compares the saved Y with this value so the hiding position is never stored as the place to
	/// return to.
	/// </summary>
	private const float		ASSET_LODING_POS_Y = -2000;

	//アニメーション
	protected const int		ANIME_WAIT = 0;
	/// <summary>
	/// These are indices into animeList, not clip names (ANIME_WAIT above is 0). A subclass's
	/// setUpAnime must add names so each constant's index holds its clip, since getWaitAnime and
	/// updateStatusAnime cast animeList[constant] directly.
	/// </summary>
	protected const int		ANIME_EAT = 1;
	protected const int		ANIME_NECK_ROTATE = 2;
	protected const int		ANIME_LEG_UP = 3;
	protected const int		ANIME_NECK_SHAKE = 4;
	protected const int		ANIME_TAIL_ANGRY = 5;
	protected const int		ANIME_NECK_STRETCH = 6;
	protected const int		ANIME_NECK_LITTLE = 7;
	protected const int		ANIME_SYONNBORI = 8;

	//アニメーションフェーズ
	protected const int		ANIME_PHASE_WAIT = 0;			//通常
	/// <summary>
	/// animationPhase values: updateStatusAnime starts the wait loop or a petting reaction only in
	/// ANIME_PHASE_WAIT, sets ANIME_PHASE_STROKE while a reaction plays, and returns to wait when
	/// Anime reports the clip has ended.
	/// </summary>
	protected const int		ANIME_PHASE_DOING = 1;			//アニメ中
	protected const int		ANIME_PHASE_STROKE = 2;			//撫でられる中

	//データ
	public GameObject		HorseObject;					//モデルのオブジェクト
	/// <summary>
	/// Awake puts a fresh STATUS here, then createHorse and setHorse replace it with the caller's
	/// record right after AddComponent.
	/// </summary>
	public STATUS			Status;							//ステータス
	/// <summary>
	/// Added and assigned by createHorse before setUpAnime runs; setHorse does not set it, and
	/// every animation path in this class dereferences it.
	/// </summary>
	public AnimationBase	Anime;							//アニメーションスクリプト
	
	public string			modelName;						//モデル名
	/// <summary>
	/// Changed through setStatusMode, which also switches the playing clip through changeAnimeMode.
	/// </summary>
	public bool				statusMode = false;				//ステータスモードか
	/// <summary>
	/// Holds clip names as strings; read by index with a cast to string, so any other element type
	/// throws when read.
	/// </summary>
	protected ArrayList		animeList = new ArrayList();	//アニメーションリスト
	/// <summary>
	/// Picks the child neigh over the adult one; Awake resets it to false, so a subclass must set
	/// it after Awake has run.
	/// </summary>
	protected bool			babyFlag = false;				//赤ん坊
	/// <summary>
	/// Raised by stroke and cleared by updateStatusAnime once the reaction clip has finished.
	/// </summary>
	protected bool			strokeFlag = false;				//撫でる中
	/// <summary>
	/// -1 matches none of the three reaction indices, so the first petting reaction accepts any
	/// pick.
	/// </summary>
	protected int			strokeOldAnime = -1;			//直前に撫でられて行なったアニメーション番号
	/// <summary>
	/// Filled by setAnimationRunCount with the integer Random.Range, which excludes its upper
	/// bound.
	/// </summary>
	public int				animationCount;					//アニメーションの実行間隔カウンタ
	/// <summary>
	/// Public, and also set through setAnimationPhase or reset to 0 by changeAnimeMode; meant to
	/// hold one of the ANIME_PHASE_ values.
	/// </summary>
	public int				animationPhase;					//アニメーションフェーズ
	/// <summary>
	/// Seconds until the neigh sound; a negative value means none is pending. updateStatusAnime
	/// counts it down only while it is zero or more.
	/// </summary>
	protected float			neighSeTime = -1.0f;			//いなないてカウントダウン
	protected bool			updateTextureFlag = false;				//テクスチャ更新フラグ
	/// <summary>
	/// Read both when a load starts and when its callback runs; the up and down counts stay paired
	/// only if it has the same value at both points.
	/// </summary>
	public volatile bool	loadingHideFlag = true;			//ロード後にロード中を隠すかどうか
	/// <summary>
	/// Number of pending loads that hid the model: the model is lowered when this goes from 0 to 1
	/// and restored when it returns to 0.
	/// </summary>
	private volatile int	loadingCount = 0;				//軽量化のためのローディングカウント
	/// <summary>
	/// Y saved when the first pending load lowers the model, written back when the count returns to
	/// zero.
	/// </summary>
	private volatile float	loadingPosY = 0;				//ロード中のポジションYを一時保存
	/// <summary>
	/// Guards loadingCount and loadingPosY, so a count change and its position move happen
	/// together.
	/// </summary>
	private object			lockFlag = new object ();		//スレッド用のロックフラグ

	//ステイルの状態
	public enum STATE : int {
		/// <summary>
		/// Values are compared with STATUS.State, an int parsed from the "state" entry. getStatus
		/// reads state-specific fields only for BEFORE, RACEHORSE and BROODMARE; the other states
		/// go to its error log.
		/// </summary>
		BEFORE = 0,		//未登録
		RACEHORSE,		//競走馬
		BROODMARE,		//繁殖
		CARD,			//カード
		RETIREMENT,		//引退
		BORN,			//生まれたて
	};

	/// <summary>
	/// ステイタスを初期化
	/// </summary>
	private void Awake () {
		// On an active object Unity runs Awake inside AddComponent, so the factories below see
		// this fresh STATUS and must assign theirs afterwards.
		Status = new STATUS();
		statusMode = false;
		babyFlag = false;
	}

	/// <summary>
	/// フィールド用
	/// </summary>
	private void Start () {
		
	}

	/// <summary>
	/// ステータスアニメーション
	/// </summary>
	protected void updateStatusAnime () {

		//特に何もせずアニメしていない時
		if(animationPhase == ANIME_PHASE_WAIT){
			// In the wait phase the waiting loop is restarted only after the previous clip has
			// stopped, so a loop that is already playing is not restarted on every call.
			if(Anime.isAnimation () == false){
				string name = getWaitAnime ();
				
				Anime.playAnimationNow (name, 0f, WrapMode.Loop);
				// A dejected horse (see checkSyonnbori) plays its waiting loop at half speed.
				if(checkSyonnbori()){
					Anime.speed = 0.5f;
				}
			}
		}

		//撫でる
		if(strokeFlag == true){
			//撫でる
			if(animationPhase == ANIME_PHASE_WAIT){
				//アニメを選択
				int select = -1;
				// Chooses one of three reactions and rerolls while the pick equals strokeOldAnime.
				// loop starts at 100 and is decremented only on a differing pick, so the first
				// pick that differs breaks out.
				int loop = 100;
				while(true){
					//ランダムで３種選択
					int rand = Random.Range (0, 3);
					// The integer Random.Range excludes 3, so rand is 0, 1 or 2, and each value
					// maps to one reaction.
					switch(rand){
					case 0:		select = ANIME_NECK_STRETCH;		break;	//ふれあい１
					case 1:		select = ANIME_NECK_SHAKE;			break;	//ふれあい２
					default:	select = ANIME_NECK_LITTLE;			break;	//ふれあい３
					}
					//前回と被らないようにする
					if(strokeOldAnime != select){
						if(loop-- >= 0){
							break;
						}
					}
				}
				// Remembered so the next petting cannot repeat this reaction. Picking
				// ANIME_NECK_SHAKE also schedules a neigh 0.5 s later through neighSeTime.
				strokeOldAnime = select;
				
				//アニメ再生
				Anime.changeAnimationNow ((string)animeList [select], WrapMode.Once);
				//フェーズ再生
				animationPhase = ANIME_PHASE_STROKE;
				//サウンド再生
				if(select == ANIME_NECK_SHAKE){
					//0.5秒遅らしていなないて
					neighSeTime = 0.5f;
				}
			}else if(Anime.isAnimation () == false){
				//フェーズ終了
				Anime.crossFadeSpeed = 0.3f;
				// Runs for any non-wait phase once Anime has no clip playing, not only after a
				// stroke reaction. It fades back to the wait clip and clears strokeFlag so that a
				// later stroke can start another reaction.
				Anime.changeAnimationNow ((string)animeList [ANIME_WAIT], WrapMode.Once);
				animationPhase = ANIME_PHASE_WAIT;
				strokeFlag = false;
			}
		}
		//いなないて
		if(neighSeTime >= 0.0f){
			//カウント
			neighSeTime -= Time.deltaTime;
			//発生
			if(neighSeTime < 0f){
				// Reached only on the call where the countdown first drops below zero. neighSeTime
				// then stays negative, so each scheduled neigh plays once.
				if(babyFlag == false){
					SoundManager.playSe(SoundManager.SE.HORSE_NEIGH, 1.0f);
				}else{
					SoundManager.playSe(SoundManager.SE.HORSE_CHILD_NEIGH, 1.0f);
				}
			}
		}
	}


	/// <summary>
	/// ハッシュから馬のステータスを取得
	/// </summary>
	/// <param name="info">ハッシュ情報</param>
	public static STATUS getStatus (Hashtable info) {
		// Every Parse reads an entry cast with "as string". A missing key or a non-string value
		// gives null, and Parse then throws, so info must hold every key used for the horse's
		// state. For example, a RACEHORSE entry without "tired" throws before any STATUS is
		// returned.
		STATUS status = new STATUS();
		
		//全状態
		status.Name = info["name"] as string;
		// This Id is what createHorse compares to decide whether an existing model can be reused.
		status.Id = int.Parse (info["horse_id"] as string);
		// hair_color is read twice, into Color and hairColor, so both fields always hold the same
		// value after parsing.
		status.Color = int.Parse (info["hair_color"] as string);			//馬の毛色登録
		status.Age = int.Parse (info["age"] as string);						//数え年
		status.Sex = int.Parse (info["sex"] as string);						//オス・メス
		// The switch below uses this value to choose which extra keys are required.
		status.State = int.Parse (info["state"] as string);					//状態
		status.lifeRank = int.Parse (info["life_rank"] as string);			//陣営
		status.hairColor = int.Parse (info["hair_color"] as string);		//毛色
		status.headWhitespot = int.Parse (info["head_whitespot"] as string);	//頭の白斑
		status.legWhitespotFL = int.Parse (info["leg_whitespot_fl"] as string);	//左前脚白斑
		status.legWhitespotFR = int.Parse (info["leg_whitespot_fr"] as string);	//右前脚白斑
		status.legWhitespotBL = int.Parse (info["leg_whitespot_bl"] as string);	//左後脚白斑
		status.legWhitespotBR = int.Parse (info["leg_whitespot_br"] as string);	//右後脚白斑
		
		//available="race_horse,blood_mare,card,retirement,born"
		switch(status.State){
		// Reads pedigree, grades and ranks but no current stats, weights or race record; those
		// fields keep the STATUS defaults.
		case (int)STATE.BEFORE:		//未登録
			status.rankCapacity = int.Parse (info["rank_capacity"] as string);			//ランク容量
			status.Phylesis = info["phylesis"] as string;								//系統
			status.Father = info["father"] as string;									//父馬
			status.Mother = info["mother"] as string;									//母馬
			status.growthPeak = int.Parse (info["growth_peak"] as string);				//成長曲線の頂点
			status.stableDate = int.Parse (info["stable_date"] as string);				//厩舎開始時間
			status.rankGrowth = info["rank_growth"] as string;							//成長評価
			status.rankDirt = info["rank_dirt"] as string;								//ダート適正
			status.rankDistance = info["rank_distance"] as string;						//距離適正
			status.rankSpeed = int.Parse (info["rank_speed"] as string);				//スピードランク
			status.rankStamina = int.Parse (info["rank_stamina"] as string);			//スタミナランク
			status.rankAccelerate = int.Parse (info["rank_accelerate"] as string);		//加速ランク
			status.rankSpirit = int.Parse (info["rank_spirit"] as string);				//根性ランク
			status.rankTemperament = int.Parse (info["rank_temperament"] as string);	//テンションランク
			status.rankGate = int.Parse (info["rank_gate"] as string);					//発馬ランク
			status.rankRunningStyle = info["running_style"] as string;					//脚質
			status.rankSmallTurning = int.Parse (info["rank_small_turning"] as string);	//小回ランク
			status.rankTurnR = int.Parse (info["rank_turn_r"] as string);				//右回ランク
			status.rankTurnL = int.Parse (info["rank_turn_l"] as string);				//左回ランク
			status.rankBadTrack = int.Parse (info["rank_badtrack"] as string);			//不良ランク
			status.rankSlope = int.Parse (info["rank_slope"] as string);				//坂ランク
			
			break;
		// Reads the full racing data, including the base, min, max and calc stats that
		// getTotalMaxPercent combines at the end of this case.
		case (int)STATE.RACEHORSE:	//競走馬
			status.rankCapacity = int.Parse (info["rank_capacity"] as string);			//ランク容量
			status.Weight = int.Parse (info["weight"] as string);						//体重
			status.WeightOldRace = int.Parse (info["old_weight"] as string);			//前回の体重
			status.WeightBest = int.Parse (info["best_weight"] as string);				//ベスト体重
			status.ReceptionMoney = int.Parse (info["reception_money"] as string);		//今月の賞金(会場実績)
			status.AllMoney = int.Parse (info["all_money"] as string);					//全獲得賞金
			status.RecordCount = int.Parse (info["race_count"] as string);				//レース結果の出走回数
			status.RecordWin = int.Parse (info["win_count"] as string);					//レース結果の１着回数
			status.Mentality = int.Parse (info["mentality"] as string);					//精神状態
			status.MentalityForce = int.Parse (info["mentality_force"] as string);		//気性得点
			status.growthPeak = int.Parse (info["growth_peak"] as string);				//成長曲線の頂点
			// Floats are parsed with the invariant culture, so a '.' decimal point is read the
			// same on any device locale.
			status.GrowthGauge = float.Parse (info["growth_gauge"] as string, System.Globalization.CultureInfo.InvariantCulture);			//成長ゲージ
			status.Tired = float.Parse (info["tired"] as string, System.Globalization.CultureInfo.InvariantCulture);						//疲労度
			status.G1Win = int.Parse (info["g1_win_count"] as string);					//G1馬

			//レースに出走したフラグ
			status.RaceJoinFlag = int.Parse (info["race_join_flg"] as string);

			status.TrainingFlag = int.Parse (info["training_flg"] as string);			//トレーニングのフラグ 0:まだトレなし 1:トレ済み
			status.peakOverFlg = int.Parse (info["peak_over_flg"] as string);			//ピークを過ぎたフラグ
			status.restCount = int.Parse (info["rest_count"] as string);				//休養残り日数
			status.rankGrowth = info["rank_growth"] as string;							//成長評価
			status.rankDirt = info["rank_dirt"] as string;								//ダート適正
			status.rankDistance = info["rank_distance"] as string;						//距離適正
			status.rankSpeed = int.Parse (info["rank_speed"] as string);				//スピードランク
			status.rankStamina = int.Parse (info["rank_stamina"] as string);			//スタミナランク
			status.rankAccelerate = int.Parse (info["rank_accelerate"] as string);		//加速ランク
			status.rankSpirit = int.Parse (info["rank_spirit"] as string);				//根性ランク
			status.rankTemperament = int.Parse (info["rank_temperament"] as string);	//テンションランク
			status.rankGate = int.Parse (info["rank_gate"] as string);					//発馬ランク
			status.rankRunningStyle = info["running_style"] as string;					//脚質
			status.rankSmallTurning = int.Parse (info["rank_small_turning"] as string);	//小回ランク
			status.rankTurnR = int.Parse (info["rank_turn_r"] as string);				//右回ランク
			status.rankTurnL = int.Parse (info["rank_turn_l"] as string);				//左回ランク
			status.rankBadTrack = int.Parse (info["rank_badtrack"] as string);			//不良ランク
			status.rankSlope = int.Parse (info["rank_slope"] as string);				//坂ランク

			//ランクステータス
			status.speed = int.Parse (info["speed"] as string);							//馬のスピード
			status.stamina = int.Parse (info["stamina"] as string);						//馬のスタミナ
			status.accelerate = int.Parse (info["accelerate"] as string);				//馬の加速性
			status.spirit = int.Parse (info["spirit"] as string);						//馬の根性
			status.temperament = int.Parse (info["temperament"] as string);				//馬のテンション
			status.gate = int.Parse (info["gate"] as string);							//馬の発馬
			status.distance = int.Parse (info["distance"] as string);					//馬の適正距離
			status.good_distance = int.Parse (info["good_distance"] as string);			//馬の適性

			//最小ステータス
			status.min_speed = int.Parse (info["min_speed"] as string);					//馬のスピード
			status.min_stamina = int.Parse (info["min_stamina"] as string);				//馬のスタミナ
			status.min_accelerate = int.Parse (info["min_accelerate"] as string);		//馬の加速性
			status.min_spirit = int.Parse (info["min_spirit"] as string);				//馬の根性
			status.min_temperament = int.Parse (info["min_temperament"] as string);		//馬のテンション
			status.min_gate = int.Parse (info["min_gate"] as string);					//馬の発馬
			status.min_distance = int.Parse (info["min_distance"] as string);			//馬の適性

			//最大ステータス
			status.max_speed = int.Parse (info["max_speed"] as string);					//馬のスピード
			status.max_stamina = int.Parse (info["max_stamina"] as string);				//馬のスタミナ
			status.max_accelerate = int.Parse (info["max_accelerate"] as string);		//馬の加速性
			status.max_spirit = int.Parse (info["max_spirit"] as string);				//馬の根性
			status.max_temperament = int.Parse (info["max_temperament"] as string);		//馬のテンション
			status.max_gate = int.Parse (info["max_gate"] as string);					//馬の発馬
			status.max_distance = int.Parse (info["max_distance"] as string);			//馬の適性

			//計算用ステータス
			//実ステータス
			status.calc_speed = int.Parse (info["calc_speed"] as string);				//馬のスピード
			status.calc_stamina = int.Parse (info["calc_stamina"] as string);			//馬のスタミナ
			status.calc_accelerate = int.Parse (info["calc_accelerate"] as string);		//馬の加速性
			status.calc_spirit = int.Parse (info["calc_spirit"] as string);				//馬の根性
			status.calc_temperament = int.Parse (info["calc_temperament"] as string);	//馬のテンション
			status.calc_gate = int.Parse (info["calc_gate"] as string);					//馬の発馬
			status.calc_distance = int.Parse (info["calc_distance"] as string);			//馬の適性

			//最大
			status.calc_max_speed = int.Parse (info["calc_max_speed"] as string);		//馬のスピード
			status.calc_max_stamina = int.Parse (info["calc_max_stamina"] as string);	//馬のスタミナ
			status.calc_max_accelerate = int.Parse (info["calc_max_accelerate"] as string);	//馬の加速性
			status.calc_max_spirit = int.Parse (info["calc_max_spirit"] as string);		//馬の根性
			status.calc_max_temperament = int.Parse (info["calc_max_temperament"] as string);	//馬のテンション
			status.calc_max_gate = int.Parse (info["calc_max_gate"] as string);			//馬の発馬
			status.calc_max_distance = int.Parse (info["calc_max_distance"] as string);	//馬の適性
			
			//距離適正
			status.distance_min = int.Parse (info["distance_min"] as string);
			status.distance_now = int.Parse (info["distance_now"] as string);
			status.distance_now_as_it_is = int.Parse (info["distance_now_as_it_is"] as string);
			status.distance_now_source = int.Parse (info["distance_now_source"] as string);
			status.distance_max = int.Parse (info["distance_max"] as string);
			status.distance_max_length = int.Parse (info["distance_max_length"] as string);
			status.before_speed_percent = int.Parse (info["before_speed_percent"] as string);
			status.before_stamina_percent = int.Parse (info["before_stamina_percent"] as string);
			status.before_accelerate_percent = int.Parse (info["before_accelerate_percent"] as string);
			status.before_spirit_percent = int.Parse (info["before_spirit_percent"] as string);
			status.before_temperament_percent = int.Parse (info["before_temperament_percent"] as string);
			status.before_gate_percent = int.Parse (info["before_gate_percent"] as string);
			status.one_speed_percent = int.Parse (info["one_speed_percent"] as string);
			status.one_stamina_percent = int.Parse (info["one_stamina_percent"] as string);
			status.one_accelerate_percent = int.Parse (info["one_accelerate_percent"] as string);
			status.one_spirit_percent = int.Parse (info["one_spirit_percent"] as string);
			status.one_temperament_percent = int.Parse (info["one_temperament_percent"] as string);
			status.one_gate_percent = int.Parse (info["one_gate_percent"] as string);
			status.max_now_diff_speed = int.Parse (info["max_now_diff_speed"] as string);
			status.max_now_diff_stamina = int.Parse (info["max_now_diff_stamina"] as string);
			status.max_now_diff_accelerate = int.Parse (info["max_now_diff_accelerate"] as string);
			status.max_now_diff_distance = int.Parse (info["max_now_diff_distance"] as string);
			status.max_now_diff_spirit = int.Parse (info["max_now_diff_spirit"] as string);
			status.max_now_diff_temperament = int.Parse (info["max_now_diff_temperament"] as string);
			status.max_now_diff_gate = int.Parse (info["max_now_diff_gate"] as string);

			status.fin_peak_age = int.Parse (info["fin_peak_age"] as string);
			status.peak_age = int.Parse (info["peak_age"] as string);
			status.min_age = int.Parse (info["min_age"] as string);

			//トータルの残りパーセント
			status.total_max_percent = status.getTotalMaxPercent ();							//該当馬能力の全体値のパーセント表示

			// total_max_percent is computed just above from the stats and rank_capacity read
			// earlier in this case, so that call must stay after all of those assignments.
			break;
		// Broodmares get breeding history, breedingCount and their own rank set, but no racing
		// stats. total_max_percent therefore stays 0.
		case (int)STATE.BROODMARE:	//繁殖
			status.rankCapacity = int.Parse (info["rank_capacity"] as string);			//ランク容量
			status.History1 = info["history1"] as string;								//履歴１
			status.History2 = info["history2"] as string;								//履歴２
			status.History3 = info["history3"] as string;								//履歴３
			status.breedingCount = int.Parse (info["breeding_count"] as string);		//繁殖回数
			status.rankSpeed = int.Parse (info["rank_speed"] as string);				//スピードランク
			status.rankStamina = int.Parse (info["rank_stamina"] as string);			//スタミナランク
			status.rankAccelerate = int.Parse (info["rank_accelerate"] as string);		//加速ランク
			status.rankSpirit = int.Parse (info["rank_spirit"] as string);				//根性ランク
			status.rankTemperament = int.Parse (info["rank_temperament"] as string);	//テンションランク
			status.rankPower = int.Parse (info["rank_power"] as string);				//パワーランク
			status.rankDistance = info["rank_distance"] as string;						//距離適正
			status.rankPhylesis = info["rank_phylesis"] as string;						//血統
			status.rankHair = info["rank_hair"] as string;								//毛並み
			break;
		// CARD, RETIREMENT, BORN and any unknown number come here. The error is logged and the
		// status is still returned with only the common fields filled.
		default:
			UtilityFunction.errorLog ("horse state error id:" + status.Id + " state:" + status.State);
			break;
		}

		return (status);
	}

	//繁殖馬判定
	public bool checkBreedingMonth () {
		bool flag = false;
		//繁殖馬
		int horseAge = UtilityProject.getHorseAge (Status.Age);
		// True only for a broodmare with breedingCount above 0, in calendar month 4, whose
		// converted age is 3 to 11 inclusive. Example: an age that converts to 12 gives false even
		// in month 4.
		if(Status.State == (int)STATE.BROODMARE && Status.breedingCount > 0 && DataManager.Instance.calender.month == 4 && 2 < horseAge && horseAge < 12){
			flag = true;
		}
		return (flag);
	}

	/// <summary>
	/// 指定情報から馬を作成
	/// </summary>
	/// <param name="info">情報</param>
	public static HorseBase createHorse (Hashtable info, Transform parent, string houseClass, string modelName) {
		//ステイタスからの作成
		STATUS status = getStatus (info);
		// Parsing comes first, so a Hashtable missing a needed key throws before any scene object
		// is found, destroyed or created.
		return (createHorse (status, parent, houseClass, modelName));
	}
	
	/// <summary>
	/// 指定情報から馬を作成
	/// </summary>
	/// <param name="status">ステータス</param>
	public static HorseBase createHorse (STATUS status, Transform parent, string houseClass, string modelName) {

		Transform horseTransform;
		HorseBase horseScript;

		//先に作っていたら再利用する
		if (parent != null) {
			// Unity names instantiated copies with a "(Clone)" suffix, so this finds a model that
			// this method made earlier under the same parent with the same modelName.
			horseTransform = parent.FindChild (modelName + "(Clone)");
			if (horseTransform != null) {
				horseScript = horseTransform.gameObject.GetComponent<HorseBase> ();
				// For the same Id the existing model is returned as it is, and the status passed
				// in is not applied to it. For a different Id the old model is destroyed;
				// Object.Destroy takes effect at the end of the frame, so both models sit under
				// parent until then.
				if (status.Id == horseScript.Status.Id) {
					return (horseScript);
				}
				Object.Destroy (horseTransform.gameObject);
			}
		}
		
		//オブジェクトの作成
		string objectPath = "prefabs/horses/" + modelName;
		// Loads prefabs/horses/<modelName> from Resources; the copy is named "<modelName>(Clone)",
		// which the reuse lookup above depends on.
		GameObject horse = Instantiate (Resources.Load (objectPath)) as GameObject;

		string shadowPath = "prefabs/horses/horseShadow";
		GameObject horseShadow = Instantiate (Resources.Load (shadowPath)) as GameObject;
		// The shadow becomes a child of the horse, so it follows the horse's transform and is
		// included in changeLayer below.
		horseShadow.transform.parent = horse.transform;

		// parent may be null, which puts the horse at the scene root and also skips the reuse
		// check above.
		horse.transform.parent = parent;
		horse.transform.localPosition = new Vector3 (0,0,0);
		horse.transform.eulerAngles = new Vector3 (0,0,0);
		// Set after parenting, so position, rotation and the 100× scale are all relative to
		// parent.
		horse.transform.localScale = new Vector3 (100f,100f,100f);
		
		// Adding by type name runs the new component's Awake here, which replaces Status before
		// the assignments below.
		horse.AddComponent (houseClass);
		// This returns the component just added only when houseClass names HorseBase or a subclass
		// of it.
		HorseBase script = horse.GetComponent<HorseBase> ();

		script.Status = status;
		script.HorseObject = horse;
		script.modelName = modelName;

		horse.AddComponent ("AnimationBase");
		script.Anime = horse.GetComponent<AnimationBase> ();
		// Called after Anime, Status, HorseObject and modelName are all set, so subclass overrides
		// can use them.
		script.setUpAnime ();

		// Applied last so the shadow child and anything setUpAnime attaches also move to layer 10.
		script.changeLayer (10);

		return (script);
	}
	/// <summary>
	/// Wraps an existing model by adding the script and setting Status and HorseObject only. Unlike
	/// createHorse, it adds no AnimationBase, calls neither setUpAnime nor changeLayer, and leaves
	/// modelName unset.
	/// </summary>
	public static HorseBase setHorse (STATUS status, GameObject horseObject, string houseClass) {

		horseObject.AddComponent(houseClass);
		HorseBase script = horseObject.GetComponent<HorseBase>();
		script.Status = status;
		script.HorseObject = horseObject;
		
		return (script);
	}




	public void setAnimationRunCount (int randomBegin, int randomEnd) {
		// randomEnd is excluded: for example, (60, 120) gives a value from 60 to 119.
		animationCount = Random.Range (randomBegin, randomEnd);
	}

	public void setAnimationPhase (int phase) {
		animationPhase = phase;
	}

	/// <summary>
	/// オブジェクトレイヤーを切り替える
	/// </summary>
	/// <param name="layer">レイヤー</param>
	public void changeLayer (int layer) {
		// GetComponentsInChildren returns the root transform too and, by default, only active
		// children, so inactive children keep their old layer.
		HorseObject.layer = layer;
		Transform[] obj = HorseObject.transform.GetComponentsInChildren<Transform> ();
		foreach(Transform child in obj){
			child.transform.gameObject.layer = layer;
		}
	}
	public void setStatusMode (bool flag) {
		// Stores the flag first, then changeAnimeMode switches to the wait or dejected loop chosen
		// from Status.
		statusMode = flag;
		changeAnimeMode (flag);
	}
	public void updateTexture () {
		updateTextureFlag = true;
	}



#region [virtual functions]

	/// <summary>
	/// Empty here; subclasses fill animeList in ANIME_ index order. createHorse calls it once,
	/// right after Anime is attached.
	/// </summary>
	protected virtual void setUpAnime () {}
	public virtual void setTexture () {}
	/// <summary>
	/// 撫でる
	/// </summary>
	public virtual bool stroke () {
		// Refuses petting for a dejected horse and returns false. Otherwise it raises strokeFlag,
		// which updateStatusAnime acts on in a later call once the phase is wait.
		bool flag = false;
		if(checkSyonnbori () == false){
			strokeFlag = true;
			flag = true;
		}
		return (flag);
	}
	/// <summary>
	/// アニメーションを　リザルト用に変更する
	/// </summary>
	public virtual void changeAnimeMode (bool flag) {
		// The flag argument is not read. The target clip comes from getWaitAnime, and nothing
		// changes when that clip is already Anime.nowPlayAnimation.
		string name = getWaitAnime ();
		if (name != Anime.nowPlayAnimation) {
			Anime.crossFadeSpeed = 1f;
			Anime.changeAnimationNow (name, UnityEngine.WrapMode.Loop);
			// 0 is ANIME_PHASE_WAIT. strokeFlag is left as it is, so if it was set, the next
			// updateStatusAnime call starts a fresh reaction.
			animationPhase = 0;

			if(checkSyonnbori () == true){
				Anime.speed = 0.5f;
			}
		}
	}
	/// <summary>
	/// 待機アニメ名を取得
	/// </summary>
	protected virtual string getWaitAnime () {
		// Reads the entries at index 0 and 8, so animeList must hold at least nine strings or this
		// throws.
		string waitAname = (string)animeList [ANIME_WAIT];
		if(checkSyonnbori () == true){
			waitAname = (string)animeList [ANIME_SYONNBORI];
		}
		return (waitAname);
	}
	/// <summary>
	/// しょんぼりのチェック
	/// </summary>
	/// <returns>しょんぼり</returns>
	public virtual bool checkSyonnbori () {
		// Only racehorses can be dejected: Tired of 100 or more, or any rest days left. Example:
		// Tired 99.9 with restCount 0 gives false, and Tired 40 with restCount 2 gives true; every
		// other state gives false.
		bool flag = false;
		//競争馬なら
		if(Status.State == (int)STATE.RACEHORSE){
			//疲労度が１００未満
			if(Status.Tired < 100.0f){
				flag = false;
			}else{
				flag = true;
			}
			//休養中
			if(Status.restCount > 0){
				flag = true;
			}
		}
		return (flag);
	}

#endregion

	private void countUpAssetLoadingCount () {
		lock (lockFlag) {
			// Only the first of overlapping loads lowers the model. The second test keeps a Y that
			// already equals the hiding value from being saved as the return position.
			if(loadingCount == 0 && loadingPosY != ASSET_LODING_POS_Y){
				Vector3 pos = HorseObject.transform.localPosition;
				loadingPosY = pos.y;
				pos.y = ASSET_LODING_POS_Y;
				HorseObject.transform.localPosition = pos;
			}
			loadingCount++;
		}
	}
	
	private void countDownAssetLoadingCount () {
		lock (lockFlag) {
			// The last load to finish restores the saved Y. X and Z are taken from the current
			// position, so moves made on those axes during loading are kept.
			loadingCount--;
			if(loadingCount == 0){
				Vector3 pos = HorseObject.transform.localPosition;
				pos.y = loadingPosY;
				HorseObject.transform.localPosition = pos;
			}
		}
	}

	public void setMaterialZekken (int colorNo, int zekkenNo) {
		// Every texture setter builds the same list: [0] target transform, [1] asset name (also
		// passed as the bundle name), [2] material index on that transform's renderer, [3] shader
		// texture property. setHorseTexture reads these back by position and expects the bundle at
		// [4].
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("polySurface1"));
		// D2 pads each number to two digits: colorNo 1 and zekkenNo 12 give
		// horse_zekken_number_01_12. Values of 100 or more are written in full.
		paraList.Add ("horse_zekken_number_" + string.Format ("{0:D2}", colorNo) + "_" + string.Format ("{0:D2}", zekkenNo));
		paraList.Add (0);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	public void setMaterialMenkoWithShadowRoll (int menkoNo, int shadowRollNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("polySurface1"));
		paraList.Add ("horse_menko_shadowroll_" + string.Format ("{0:D2}", menkoNo) + "_" + string.Format ("{0:D2}", shadowRollNo));
		paraList.Add (0);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	/// <summary>
	/// menkoNo is only tested against 0. Body 2, bandage 5 and a non-zero menko give
	/// Horse_body_bandage_n_02_05; with menko 0 the name is Horse_body_bandage_02_05.
	/// </summary>
	public void setMaterialBodyWithBandage (int bodyNo, int bandageNo, int menkoNo) {
		string assetName = "Horse_body_bandage_";
		if (menkoNo != 0) { assetName += "n_"; }
		assetName += string.Format ("{0:D2}", bodyNo) + "_" + string.Format ("{0:D2}", bandageNo);

		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("polySurface1"));
		paraList.Add (assetName);
		paraList.Add (1);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	/// <summary>
	/// The five numbers are joined with no padding or separator: 1, 0, 2, 0, 0 give
	/// horse_mark_10200. Each part takes one character only while it is 0 to 9.
	/// </summary>
	public void setMaterialMark (int headNo, int frontRightNo, int frontLeftNo, int backRightNo, int backLeftNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("polySurface1"));
		paraList.Add ("horse_mark_" + headNo + frontRightNo + frontLeftNo + backRightNo + backLeftNo);
		paraList.Add (1);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	/// <summary>
	/// On the polySurface1 model, the jockey clothing and helmet textures both go to material 2.
	/// </summary>
	public void setMaterialDressDesignWithDressPattern (int dressDesignNo, int dressPatternNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("polySurface1"));
		paraList.Add ("jockey_body_tosmark_" + string.Format ("{0:D2}", dressDesignNo) + "_" + string.Format ("{0:D2}", dressPatternNo));
		paraList.Add (2);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	public void setMaterialHelmetWithDressColor (int helmetNo, int dressColorNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("polySurface1"));
		paraList.Add ("jockey_helmet_tops_" + string.Format ("{0:D2}", helmetNo) + "_" + string.Format ("{0:D2}", dressColorNo));
		paraList.Add (2);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}

	/// <summary>
	/// Race model setters target the horse_hi1 child, and their "2" variants target horse_hi6; the
	/// material indices differ from the polySurface1 setters, with the number cloth going to
	/// material 2 here instead of 0.
	/// </summary>
	public void setMaterialRaceHiZekken (int colorNo, int zekkenNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("horse_hi1"));
		paraList.Add ("horse_zekken_number_" + string.Format ("{0:D2}", colorNo) + "_" + string.Format ("{0:D2}", zekkenNo));
		paraList.Add (2);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	/// <summary>
	/// Same asset name as setMaterialRaceHiZekken, but applied to horse_hi6 at material 0.
	/// </summary>
	public void setMaterialRaceHiZekken2 (int colorNo, int zekkenNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("horse_hi6"));
		paraList.Add ("horse_zekken_number_" + string.Format ("{0:D2}", colorNo) + "_" + string.Format ("{0:D2}", zekkenNo));
		paraList.Add (0);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	public void setMaterialRaceHiMenkoWithShadowRoll (int menkoNo, int shadowRollNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("horse_hi1"));
		paraList.Add ("horse_menko_shadowroll_" + string.Format ("{0:D2}", menkoNo) + "_" + string.Format ("{0:D2}", shadowRollNo));
		paraList.Add (2);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	public void setMaterialRaceHiMenkoWithShadowRoll2 (int menkoNo, int shadowRollNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("horse_hi6"));
		paraList.Add ("horse_menko_shadowroll_" + string.Format ("{0:D2}", menkoNo) + "_" + string.Format ("{0:D2}", shadowRollNo));
		paraList.Add (0);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	/// <summary>
	/// The same bandage naming rule as setMaterialBodyWithBandage, applied to horse_hi1 material 1.
	/// </summary>
	public void setMaterialRaceHiBodyWithBandage (int bodyNo, int bandageNo, int menkoNo) {
		string assetName = "Horse_body_bandage_";
		if (menkoNo != 0) { assetName += "n_"; }
		assetName += string.Format ("{0:D2}", bodyNo) + "_" + string.Format ("{0:D2}", bandageNo);

		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("horse_hi1"));
		paraList.Add (assetName);
		paraList.Add (1);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	public void setMaterialRaceHiBodyWithBandage2 (int bodyNo, int bandageNo, int menkoNo) {
		string assetName = "Horse_body_bandage_";
		if (menkoNo != 0) { assetName += "n_"; }
		assetName += string.Format ("{0:D2}", bodyNo) + "_" + string.Format ("{0:D2}", bandageNo);

		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("horse_hi6"));
		paraList.Add (assetName);
		paraList.Add (1);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	public void setMaterialRaceHiMark (int headNo, int frontRightNo, int frontLeftNo, int backRightNo, int backLeftNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("horse_hi1"));
		paraList.Add ("horse_mark_" + headNo + frontRightNo + frontLeftNo + backRightNo + backLeftNo);
		paraList.Add (1);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	public void setMaterialRaceHiMark2 (int headNo, int frontRightNo, int frontLeftNo, int backRightNo, int backLeftNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("horse_hi6"));
		paraList.Add ("horse_mark_" + headNo + frontRightNo + frontLeftNo + backRightNo + backLeftNo);
		paraList.Add (1);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}

	/// <summary>
	/// On horse_hi1 the jockey clothing and helmet go to material 0, while on polySurface1 they go
	/// to material 2.
	/// </summary>
	public void setMaterialRaceHiDressDesignWithDressPattern (int dressDesignNo, int dressPatternNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("horse_hi1"));
		paraList.Add ("jockey_body_tosmark_" + string.Format ("{0:D2}", dressDesignNo) + "_" + string.Format ("{0:D2}", dressPatternNo));
		paraList.Add (0);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	public void setMaterialRaceHiHelmetWithDressColor (int helmetNo, int dressColorNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("horse_hi1"));
		paraList.Add ("jockey_helmet_tops_" + string.Format ("{0:D2}", helmetNo) + "_" + string.Format ("{0:D2}", dressColorNo));
		paraList.Add (0);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}



	/// <summary>
	/// Adult models take textures on the child found at the path Skeleton/Reference, which
	/// FindChild walks two levels down.
	/// </summary>
	public void setMaterialAdultZekken (int colorNo, int zekkenNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("Skeleton/Reference"));
		paraList.Add ("horse_zekken_number_" + string.Format ("{0:D2}", colorNo) + "_" + string.Format ("{0:D2}", zekkenNo));
		paraList.Add (0);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	public void setMaterialAdultMenkoWithShadowRoll (int menkoNo, int shadowRollNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("Skeleton/Reference"));
		paraList.Add ("horse_menko_shadowroll_" + string.Format ("{0:D2}", menkoNo) + "_" + string.Format ("{0:D2}", shadowRollNo));
		paraList.Add (0);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	public void setMaterialAdultBodyWithBandage (int bodyNo, int bandageNo, int menkoNo) {
		string assetName = "Horse_body_bandage_";
		if (menkoNo != 0) { assetName += "n_"; }
		assetName += string.Format ("{0:D2}", bodyNo) + "_" + string.Format ("{0:D2}", bandageNo);

		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("Skeleton/Reference"));
		paraList.Add (assetName);
		paraList.Add (1);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	public void setMaterialAdultMark (int headNo, int frontRightNo, int frontLeftNo, int backRightNo, int backLeftNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("Skeleton/Reference"));
		paraList.Add ("horse_mark_" + headNo + frontRightNo + frontLeftNo + backRightNo + backLeftNo);
		paraList.Add (1);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	/// <summary>
	/// Naked and hi adult bodies use HorseSkeleton2/Reference. Body and marks both go to material
	/// 0, told apart only by _MainTex versus _DecalTex.
	/// </summary>
	public void setMaterialNakedBody (int bodyNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("HorseSkeleton2/Reference"));
		paraList.Add ("horse_body_" + string.Format ("{0:D2}", bodyNo));
		paraList.Add (0);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	public void setMaterialNakedMark (int headNo, int frontRightNo, int frontLeftNo, int backRightNo, int backLeftNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("HorseSkeleton2/Reference"));
		paraList.Add ("horse_mark_" + headNo + frontRightNo + frontLeftNo + backRightNo + backLeftNo);
		paraList.Add (0);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	/// <summary>
	/// Baby models take textures on a direct child named Reference and use the horsebaby_ asset
	/// names.
	/// </summary>
	public void setMaterialBabyBody (int bodyNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("Reference"));
		paraList.Add ("horsebaby_body_" + string.Format ("{0:D2}", bodyNo));
		paraList.Add (0);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	public void setMaterialBabyMark (int headNo, int frontRightNo, int frontLeftNo, int backRightNo, int backLeftNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("Reference"));
		paraList.Add ("horsebaby_mark_" + headNo + frontRightNo + frontLeftNo + backRightNo + backLeftNo);
		paraList.Add (0);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}


	/// <summary>
	/// Always asks for bandage 00 of the hi body set: bodyNo 7 gives Horse_body_bandage_hi_07_00.
	/// </summary>
	public void setMaterialHiAdultBody (int bodyNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("HorseSkeleton2/Reference"));
		paraList.Add ("Horse_body_bandage_hi_" + string.Format ("{0:D2}", bodyNo) + "_00");
		paraList.Add (0);
		paraList.Add ("_MainTex");
		loadTexture (paraList);
	}
	/// <summary>
	/// Takes horsebaby_mark_ asset names and applies them to the same HorseSkeleton2/Reference
	/// child as setMaterialHiAdultBody.
	/// </summary>
	public void setMaterialHiAdultMark (int headNo, int frontRightNo, int frontLeftNo, int backRightNo, int backLeftNo) {
		ArrayList paraList = new ArrayList ();
		paraList.Add (transform.FindChild ("HorseSkeleton2/Reference"));
		paraList.Add ("horsebaby_mark_" + headNo + frontRightNo + frontLeftNo + backRightNo + backLeftNo);
		paraList.Add (0);
		paraList.Add ("_DecalTex");
		loadTexture (paraList);
	}
	/// <summary>
	/// アセットバンドルから馬のテクスチャを設定
	/// </summary>
	/// <param name="paraList">変更する情報のリスト</param>
	private void loadTexture (ArrayList paraList) {
		// Each call opens one SceneManager loading session and, when loadingHideFlag is set, one
		// hide count; setHorseTexture closes both when the bundle comes back.
		SceneManager.Instance.nowLoadingStart ();
		if (loadingHideFlag) {
			countUpAssetLoadingCount ();
		}
		// The callback is given as the string "setHorseTexture" and receives this same paraList,
		// so renaming that private method means changing this string too.
		AssetBundleManager.Instance.loadAssetBundle ((string)paraList [1], paraList, gameObject, "setHorseTexture");
	}
	private void setHorseTexture (ArrayList paraList) {
		// Positions [0] to [3] are the ones built by the setter, and [4] must hold the loaded
		// AssetBundle; a missing or differently typed entry makes these casts throw.
		Transform			modelTransform = (Transform)paraList [0];
		string				texName = (string)paraList [1];
		int					matIndex = (int)paraList [2];
		string				propName = (string)paraList [3];
		AssetBundle			assetBundle = (AssetBundle)paraList [4];

		// The texture is looked up inside the bundle by the same name that was used as the bundle
		// name. Reading renderer.materials gives this renderer its own material copies, so the
		// change stays on this model.
		Texture texture = (Texture)assetBundle.Load (texName, typeof (Texture));
		//テクスチャを設定
		modelTransform.transform.renderer.materials [matIndex].SetTexture (propName, texture);
		if (loadingHideFlag) {
			countDownAssetLoadingCount ();
		}
		// Closes the session opened in loadTexture, after the texture is set and the model's Y is
		// restored.
		SceneManager.Instance.nowLoadingEnd ();
	}

	/// <summary>
	/// 馬のステータス
	/// </summary>
	public class STATUS {
		/// <summary>
		/// Plain data record. getStatus fills only the fields read for the horse's state, so the
		/// rest keep the defaults below, such as Weight 350 and breedingCount 1 for a BEFORE horse.
		/// </summary>
		public string	Name = string.Empty;				//名前
		public int		Id;									//馬ID
		public int		placeIndex = -1;					//配置番号
		public int		Color;								//毛色
		public int		Age;								//数え年
		public int		Sex;								//性別
		public int		State;								//状態
		public int		lifeRank;
		/// <summary>
		/// getStatus always overwrites the default 1 with the hair_color entry.
		/// </summary>
		public int		hairColor = 1;						//毛色
		public int		headWhitespot;						//頭の白斑
		public int		legWhitespotFL;						//左前脚白斑
		public int		legWhitespotFR;						//右前脚白斑
		public int		legWhitespotBL;						//左後脚白斑
		public int		legWhitespotBR;						//右後脚白斑
		public string	Phylesis = string.Empty;			//系統
		public string	Father = string.Empty;				//父馬
		public string	Mother = string.Empty;				//母馬
		public int		growthPeak;							//成長曲線の頂点
		public int		stableDate = 144;					//厩舎開始時間
		public int		Weight = 350;						//体重
		public int		WeightOldRace = 370;				//前回の体重
		public int		WeightBest = 350;					//ベスト体重
		public int		ReceptionMoney;						//今月の賞金
		public int		AllMoney;							//全獲得賞金
		public int		RecordCount;						//出走回数
		public int		RecordWin;							//１着回数
		public int		Mentality = 10;						//精神状態
		public int		MentalityForce;						//気性得点
		public float	GrowthGauge;						//成長ゲージ
		public float	Tired;								//疲労度
		public int		G1Win;								//G1勝利数
		public int		RaceJoinFlag;						//レースに出走したフラグ
		public int		TrainingFlag;						//トレーニングのフラグ
		/// <summary>
		/// Separate from HorseBase.strokeFlag; getStatus does not fill it.
		/// </summary>
		public bool		strokeFlag;							//撫でたフラグ
		public int		peakOverFlg;						//ピークを過ぎたフラグ
		public int		restCount;							//休養残り日数
		public string	History1 = string.Empty;			//履歴１
		public string	History2 = string.Empty;			//履歴２
		public string	History3 = string.Empty;			//履歴３
		/// <summary>
		/// checkBreedingMonth needs this to be above 0; getStatus overwrites it only for
		/// broodmares.
		/// </summary>
		public int		breedingCount = 1;					//繁殖回数
		public int		rankClass;
		public int		rankCapacity;						//ランク容量
		public string	rankGrowth = string.Empty;			//成長評価
		public string	rankDirt = string.Empty;			//ダート適正
		public string	rankDistance = string.Empty;		//距離適正
		public int		rankSpeed;							//スピードランク
		public int		rankStamina;						//スタミナランク
		public int		rankAccelerate;						//加速ランク
		public int		rankSpirit;							//根性ランク
		public int		rankTemperament;					//テンションランク
		public int		rankGate;							//発馬ランク
		public string	rankRunningStyle = string.Empty;	//脚質
		public int		rankPower;							//パワーランク
		public string	rankPhylesis = string.Empty;		//血統
		public string	rankHair = string.Empty;			//毛並み
		public int		rankSmallTurning;					//小回ランク
		public int		rankTurnR;							//右回ランク
		public int		rankTurnL;							//左回ランク
		public int		rankBadTrack;						//不良ランク
		public int		rankSlope;							//坂ランク
		/// <summary>
		/// Set by getStatus for racehorses only, from getTotalMaxPercent with addParam 0.
		/// </summary>
		public int		total_max_percent;					//能力の全体値のパーセント

		//ランクステータス
		public int		speed;
		public int		stamina;
		public int		accelerate;
		public int		spirit;
		public int		temperament;
		public int		gate;
		public int		distance;
		public int		good_distance;

		//最大ステータス
		public int		max_speed;
		public int		max_stamina;
		public int		max_accelerate;
		public int		max_spirit;
		public int		max_temperament;
		public int		max_gate;
		public int		max_distance;

		//最小ステータス
		public int		min_speed;
		public int		min_stamina;
		public int		min_accelerate;
		public int		min_spirit;
		public int		min_temperament;
		public int		min_gate;
		public int		min_distance;

		//計算用ステータス
		public int		calc_speed;
		public int		calc_stamina;
		public int		calc_accelerate;
		public int		calc_spirit;
		public int		calc_temperament;
		public int		calc_gate;
		public int		calc_distance;

		public int		calc_max_speed;
		public int		calc_max_stamina;
		public int		calc_max_accelerate;
		public int		calc_max_spirit;
		public int		calc_max_temperament;
		public int		calc_max_gate;
		public int		calc_max_distance;

		//距離適正
		public int		distance_min;
		public int		distance_now;
		public int		distance_now_as_it_is;
		public int		distance_now_source;
		public int		distance_max;
		public int		distance_max_length;
		public int		max_distance_min;
		public int		max_distance_now;
		public int		max_distance_now_as_it_is;

		public int		max_now_diff_speed;
		public int		max_now_diff_stamina;
		public int		max_now_diff_accelerate;
		public int		max_now_diff_distance;
		public int		max_now_diff_spirit;
		public int		max_now_diff_temperament;
		public int		max_now_diff_gate;

		public int		after_speed_percent;
		public int		after_stamina_percent;
		public int		after_accelerate_percent;
		public int		after_gate_percent;
		public int		after_temperament_percent;
		public int		after_spirit_percent;
		public int		after_distance_param;
		public int		before_distance_param;
		public int		before_speed_percent;
		public int		before_stamina_percent;
		public int		before_accelerate_percent;
		public int		before_gate_percent;
		public int		before_temperament_percent;
		public int		before_spirit_percent;

		public int		one_speed_percent;
		public int		one_stamina_percent;
		public int		one_accelerate_percent;
		public int		one_distance_percent;
		public int		one_gate_percent;
		public int		one_temperament_percent;
		public int		one_spirit_percent;

		public int		afterSpeedRankId;
		public int		afterStaminaRankId;
		public int		afterAccelerateRankId;
		public string	afterDistanceRankId = string.Empty;
		public int		afterGateRankId;
		public int		afterTemperamentRankId;
		public int		afterSpiritRankId;

		public int		fin_peak_age;
		public int		peak_age;
		public int		min_age;

		/// <summary>
		/// 能力の全体値のパーセントを取得
		/// </summary>
		public int getTotalMaxPercent (int addParam = 0) {
			// addParam is added to the peak and current totals but not to the min or max, so it
			// moves progress without changing the range.
			int totalMin = getParamTotalMin ();
			int totalPeak = getParamTotalPeak () + addParam;
			int totalNow = getParamTotalNow () + addParam;
			float between = getNumBetweenMaxAndMin ();
			float rest = 0f;
			//ピークと現在の小さい方
			if(totalPeak <= totalNow){
				// Progress is measured from the min total to whichever of the peak and current
				// totals is smaller.
				rest = totalPeak - totalMin;
			}else{
				rest = totalNow - totalMin;
			}
			// Example: min total 700, max 1700 (range 1000), peak 1300, now 1200 gives rest 500.
			// Then 500/1000×10000 = 5000, ×0.1 = 500, and if the capacity percent is 100, the
			// result is 500. So at full capacity the whole range maps to 1000.
			int percent = (int)Mathf.Floor (Mathf.Floor (rest / between * 10000f) * 0.1f * (HorseStatusDefine.getRankCapacityPercent (rankCapacity) * 0.01f));
			return (percent);
		}
		/// <summary>
		/// Width of the range that getTotalMaxPercent divides by; it is zero when the max and min
		/// totals are equal.
		/// </summary>
		public int getNumBetweenMaxAndMin () {
			int totalMax = getParamTotalMax ();
			int totalMin = getParamTotalMin ();
			return (totalMax - totalMin);
		}
		public int getTotalOnePercent () {
			// Percent per total point ×1000, floored: a range of 1000 gives 1 / 10 × 1000 = 100.
			return ((int)Mathf.Floor (1f / ((getParamTotalMax () - getParamTotalMin ()) * 0.01f) * 1000f));
		}
		public int getParamTotalMax () {
			// Speed counts three times in every total: max_speed 100 with each other max at 50
			// gives 300 + 6 × 50 = 600.
			int total = max_speed * 3 + max_stamina + max_accelerate + max_distance + max_gate + max_temperament + max_spirit;
			return (total);
		}
		public int getParamTotalMaxNow () {
			// Same weighting over the calc_max_ values.
			int total = calc_max_speed * 3 + calc_max_stamina + calc_max_accelerate + calc_max_distance + calc_max_gate + calc_max_temperament + calc_max_spirit;
			return (total);
		}
		public int getParamTotalMin () {
			int total = min_speed * 3 + min_stamina + min_accelerate + min_distance + min_gate + min_temperament + min_spirit;
			return (total);
		}
		public int getParamTotalPeak () {
			// Same weighting over the base stats; getTotalMaxPercent treats this as the peak
			// total.
			int total = speed * 3 + stamina + accelerate + distance + gate + temperament + spirit;
			return (total);
		}
		public int getParamTotalNow () {
			// Same weighting over the calc_ stats; getTotalMaxPercent treats this as the current
			// total.
			int total = calc_speed * 3 + calc_stamina + calc_accelerate + calc_distance + calc_gate + calc_temperament + calc_spirit;
			return (total);
		}
	}
}
