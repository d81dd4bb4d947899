/// <summary>
/// Simulates one horse's race ahead of time as a per-frame list of distances, and turns its
/// abilities into a betting index and win odds. setData copies and clamps the horse and race inputs
/// and resets all per-run state. setParameter then scales speed and stamina by weight, distance,
/// ground, direction, condition and fatigue, draws excitement and gate delay, and fixes the start,
/// middle and spurt lengths with their speeds and rates. getSpeedArray spends stamina frame by
/// frame through those phases, including random kakari and stall states, and compresses the frames
/// into speedArrayList. initialize runs all of this in that order; initializeOdds runs only what
/// the index needs.
/// </summary>
public class RaceSpeeds{

    // ---- 定数 ----
	public const int NORMAL = 0;			// 通常速度.
	/// <summary>
	/// NORMAL, KAKARI and STALL use the same numbering as the middle-phase state in getSpeedArray:
	/// 0 is normal speed, 1 is kakari at kakariMaxSpeed, and 2 is stall at stallMaxSpeed.
	/// </summary>
	public const int KAKARI = 1;			// かかり速度.
	public const int STALL = 2;				// 失速速度.
	public const int IMMUTABLE = 0;			// 距離変化なし
	public const int VARIABLE = 1;          // 可変距離
	
    /// <summary>
    /// These are the values getJockeyCommentNumber returns from the flags getSpeedArray sets, and
    /// initialize stores the result in raceCommonNumber.
    /// </summary>
    public const int JOCKEY_COMMENT_NO_COMMENT         = 0;    // 台詞なしスルー表示
    public const int JOCKEY_COMMENT_NO_STAMINA_KAKARI  = 1;    // ガス欠とかかりの台詞
    public const int JOCKEY_COMMENT_NO_STAMINA         = 2;    // ガス欠の台詞
    public const int JOCKEY_COMMENT_KAKARI             = 3;    // かかりの台詞

    // -------------

    // ----- 全般 -----

    private int _spirit;                                        // 気性.
	/// <summary>
	/// setData clamps this to 1..1000. It shortens every acceleration and deceleration time through
	/// the per-style base-minus-ratio formulas, and it also adds to the index.
	/// </summary>
	private int _accelerate;									// 加速力.
    /// <summary>
    /// This is an aptitude step kept in 0..10. calcGoodDistanceFromParameter maps it to a base
    /// distance through RaceUtility.goodDistance, and that base is the lower edge of the preferred
    /// distance window.
    /// </summary>
    private int _goodDistance;									// 距離適正.
	/// <summary>
	/// This is the clamped ability value. calcSpeedAndStamina copies it into nowStamina before
	/// applying any percentage cut.
	/// </summary>
	private int _stamina;                                       // 持久力.
	/// <summary>
	/// Temperament selects the 100-wide row for the gate excitement draw and, without excitement,
	/// for the middle-phase kakari and stall draw. It is also added unweighted to the index.
	/// </summary>
	private int _temperament;                                   // 精神力.
	/// <summary>
	/// calcStartTime adds this to excitement to pick the gate-time row. In the index it is weighted
	/// by (3 - runningStyle / 5) / 2.
	/// </summary>
	private int _gate;                                          // ゲート.
	/// <summary>
	/// This is the ability speed after every multiplicative cut in calcSpeedAndStamina.
	/// startDashMaxSpeed is linear in it and spurtMaxSpeed is quadratic in it.
	/// </summary>
	private float _nowSpeed;	                                // 現在のスピード.
    /// <summary>
    /// This is the working stamina. calcSpeedAndStamina cuts it once, then getSpeedArray drains it
    /// each frame. A value at or below zero ends every running phase after the start acceleration.
    /// </summary>
    private float _nowStamina;                                  // 現在のスタミナ.
    /// <summary>
    /// This is a snapshot taken at the end of setParameter, before getSpeedArray starts draining
    /// nowStamina.
    /// </summary>
    private float _calcStamina;								    // 上がり算出用のスタミナ.
    private string _horseName;                                  // 馬名.
    private int _horseNumber;                                   // 馬番.
    /// <summary>
    /// Per-frame top speed of the start phase, already passed through calcMoveDefault and the
    /// ground-experience factor.
    /// </summary>
    private float _startDashMaxSpeed;						    // 序盤最大スピード.
    private float _kakariMaxSpeed;                          // かかり最大スピード.
    /// <summary>
    /// Distance covered while accelerating from 0 to startDashMaxSpeed, from
    /// calcAccelerateDistance.
    /// </summary>
    private float _startDashAccelLength;                        // 序盤加速度.
    /// <summary>
    /// This is startDashTotalLength minus the acceleration distance. If acceleration alone covers
    /// the start phase it is negative, and the constant-speed start loop then writes no frames.
    /// </summary>
    private float _startDashMaxSpeedLength;				        // 序盤距離.
    /// <summary>
    /// This is middleLength minus the start-to-middle transition distance. Together with that
    /// transition it makes up the whole middle phase.
    /// </summary>
    private float _remainingMiddleLength;                       // 前半からスパート前までの距離.
    /// <summary>
    /// Distance of the climb from middleMaxSpeed to spurtMaxSpeed. getSpeedArray recomputes it when
    /// a kakari lowers spurtMaxSpeed.
    /// </summary>
    private float _middleSpurtLength;                           // 中盤のみの距離.
    /// <summary>
    /// Per-frame spurt speed. The first and second kakari in getSpeedArray cut it by a percentage,
    /// and after each cut it is raised back to the style's spurt no-stamina speed if it fell below.
    /// </summary>
    private float _spurtMaxSpeed;				                // スパート最大スピード.
    private float _middleMaxSpeed;				                // 中盤最大スピード.
    private float _startDashMiddleLength;				        // 序盤から中盤までの加速距離.
    /// <summary>
    /// Constant-speed spurt distance: spurtLengthBase minus middleSpurtLength, floored at 0.
    /// </summary>
    private float _spurtLength;									// スパート状態の距離.
    /// <summary>
    /// Base spurt distance from the style table, plus the pace bias, the tight-turn bias and a
    /// random extra. It covers both the climb to spurt speed and the constant spurt.
    /// </summary>
    private float _spurtLengthBase;								// 基本距離(スパート状態状態 + 中盤のみ).
    /// <summary>
    /// Value from the spirit bucket times RaceUtility.UNIT_FRAME, computed in setParameter.
    /// </summary>
    private float _seriaiSpeed;                                 // 競り合いスピード.
    /// <summary>
    /// Holds NO_EXCITEMENT, EXCITEMENT or HI_EXCITEMENT from the gate draw, or the fallback 0 from
    /// calcStartExitement. It shifts the gate row and selects the middle-phase kakari odds.
    /// </summary>
    private int _excitement;                                    // 気合.
    /// <summary>
    /// Gate delay in frames. getSpeedArray writes this many zero-distance frames before the horse
    /// moves.
    /// </summary>
    private int _startWait;                                     // 発走待ち.
    private int[] _blockArray;                                  // 妨害時間.
    /// <summary>
    /// Index into the per-style tables. The FR, STALKER, SOTP and OFFER constants select
    /// style-specific values, and other values mostly fall back to FR.
    /// </summary>
    private int _runningStyle;                                 // 脚質.
    /// <summary>
    /// Stamina left when the middle phase ends. If stamina ran out earlier, it holds the first
    /// non-positive value.
    /// </summary>
    private float _competitionStamina;                          // 最終スタミナ.
    /// <summary>
    /// Number of times the middle phase entered the kakari state. Only the first two entries cut
    /// spurtMaxSpeed.
    /// </summary>
    private int _kakariCount;                                   // かかり回数.
    /// <summary>
    /// Compressed timeline built at the end of getSpeedArray. It holds one SpeedArrayStruct for
    /// each change in speed sampled every 30 frames.
    /// </summary>
    private System.Collections.ArrayList _speedArrayList;
    /// <summary>
    /// Seventh power of the scaled ability total, summed over all horses by the caller for
    /// calcWinOdds.
    /// </summary>
    private float _indexSupportRateCalculation;
    /// <summary>
    /// Cumulative distance of the first frame that left stamina at or below zero. It stays 0 if
    /// stamina never ran out in the running phases.
    /// </summary>
    private float _debugNoStaminaLength;
    private float _debugSeriaiSecond;
    /// <summary>
    /// Holds one of the JOCKEY_COMMENT_* values.
    /// </summary>
    private int _raceCommonNumber;                            // 実況用フラグ.
    private int _raceCommonGateTime;

    /// <summary>
    /// Clamped ability speed. calcSpeedAndStamina restarts nowSpeed from it on every call.
    /// </summary>
    private int speed;                                          // 穴馬補正のみ用.
    private int distance;
    /// <summary>
    /// These are the per-style aptitudes, clamped to 1..1000. setRunningStyleValue copies the one
    /// matching runningStyle into runningStyleValue.
    /// </summary>
    private int fr;
    private int stalker;
    private int sotp;
    private int offer;

    // ----- 馬体重 -----

    private int bestWeight;										// ベスト体重.

    // ----- 適正 -----

    private int dirt;                                           // 未経験馬場適正.
    /// <summary>
    /// Column index of the track-condition tables in calcSpeedAndStamina.
    /// </summary>
    private int badTrack;                                       // 不良馬場適正.
    /// <summary>
    /// Indexes smallTurningRate and smallTurningSpeedRate when the track is flagged as a tight-turn
    /// track.
    /// </summary>
    private int smallTurningCircle;                             // 小回り適正.
    /// <summary>
    /// Used when trackDirection is 1; clockwise below is used when it is 0.
    /// </summary>
    private int antiClockwise;                                  // 左回り適正.
    private int clockwise;                                      // 右回り適正.
    /// <summary>
    /// Indexes slopeRate only on tracks flagged with a steep slope.
    /// </summary>
    private int slope;                                          // 急坂適正.

    // ----- 当日の馬の状態 -----

    private int nowWeight;						                // その時の体重.
    /// <summary>
    /// Clamped to 0..10. It indexes the condition tables and, through excitementBias, shifts
    /// temperament before the gate excitement draw.
    /// </summary>
    private int condition;						                // その時の調子.
    /// <summary>
    /// Clamped to 1..1000, so calcStaminaReductionByTiredParamter always finds one of its ten
    /// 100-wide buckets.
    /// </summary>
    private int tired;							                // その時の疲労度.
    /// <summary>
    /// setData sets this to 50 before clamping it to 50..80.
    /// </summary>
    private int bearWeight;								        // その時の負担重量.

    // ----- 当日の競馬場・レース状態 -----
    
    private int raceTrackId;									// 競馬場でのID.
    /// <summary>
    /// Course length, in the same units as speedArraySum. Every phase boundary and the 600 cutoff
    /// for kakari are measured against it.
    /// </summary>
    private float trackDistance;					            // 距離.
    /// <summary>
    /// Condition code of the ground in use. The track-condition cut applies only for values 0..3.
    /// </summary>
    private int trackCondition;			                        // 馬場状態.
    /// <summary>
    /// A value of 0 selects the clockwise tables and 1 the anti-clockwise tables in
    /// calcSpeedAndStamina; any other value applies no direction cut.
    /// </summary>
    private int trackDirection;				                    // 左回り、右回り.
    /// <summary>
    /// Copy of raceData.ground. 1 selects the dirt tables, 0 the plain (turf) tables, and 2 the
    /// all-weather tables.
    /// </summary>
    private int trackDirt;			                            // 芝 or ダート.
    private int trackSlope;					                    // 急坂.
    private int trackSmallTurning;				                // 小回り.

    // ----- 当日補正値 -----

    public int raceWinCombo;                                              // 連勝補正.
    private bool checkOnline;                                   // オンラインレイダーズチェックプラグ.
    /// <summary>
    /// When true, setParameter replaces the drawn excitement with NO_EXCITEMENT.
    /// </summary>
    private bool jockeyExciteInvalidity;						// 騎手気合オフプラグ.
    /// <summary>
    /// Starts at a fixed 1000 whatever the horse's stamina. It takes the same percentage cuts as
    /// nowStamina except fatigue, and only the index reads it.
    /// </summary>
    private float oddsStamina;                                  // オッズ補正用スタミナ.
    /// <summary>
    /// Starts from the raw input speed, capped per style. It takes the same cuts as nowSpeed plus
    /// the ground-experience cut, and only the index reads it.
    /// </summary>
    private float oddsSpeed;                                    // オッズ補正用スピード.
    /// <summary>
    /// Set by calcMiddleSpeedArray whenever it writes a kakari frame.
    /// </summary>
    private bool leastOneceKakariFlag;                          // かかった瞬間のフラグ.
    /// <summary>
    /// Set by any frame that leaves stamina at or below zero.
    /// </summary>
    private bool noStaminaFlag;                                 // ガス欠した瞬間のフラグ.
    /// <summary>
    /// Current per-frame speed carried from one loop of getSpeedArray to the next. The no-stamina
    /// fill continues from its last value.
    /// </summary>
    private float move;                                         // 次の速度.
    /// <summary>
    /// Row selector for the random extra lengths in setstartDashTotalLength and setSpurtLength.
    /// </summary>
    private int runningStyleValue;                              // 脚質値.
    private float startDashAcceleration;                        // 序盤の加速.
    private float startDashAccelerationTime;                    // 序盤の加速時間.
    /// <summary>
    /// Start phase length: the style base, plus the pace bias when raceType is 1, plus a random
    /// extra.
    /// </summary>
    private float startDashTotalLength;				            // 序盤距離.
    /// <summary>
    /// Per-frame change from startDashMaxSpeed to middleMaxSpeed. It is negative when the middle
    /// speed is lower.
    /// </summary>
    private float _startDashMiddleDeceleration;                 // 序盤から中盤へ向かう時の減速値.
    private float startDashMiddleDecelerationTime;              // 序盤から中盤へ向かう時の減速時間.
    private float middleLength;                                 // 中盤距離.
    /// <summary>
    /// Stamina spent per STAMINA_LOSS_MIDDLE_METER of distance in the middle phase. The start and
    /// spurt phases add their own extra to it.
    /// </summary>
    private float _middleConsumptionStamina;                    // 中盤の消費スタミナ.
    /// <summary>
    /// Per-frame change from middleMaxSpeed toward kakariMaxSpeed.
    /// </summary>
    private float kakariAcceleration;                           // かかりの加速.
    private float kakariAccelerationTime;                       // かかりの加速時間.
    /// <summary>
    /// Per-frame target speed of the stall state.
    /// </summary>
    private float stallMaxSpeed;                                    // 失速の最大スピード.
    /// <summary>
    /// Per-frame change from middleMaxSpeed toward stallMaxSpeed. It is negative when the stall
    /// speed is lower.
    /// </summary>
    private float stallDeceleration;                            // 失速の減速.
    private float stallDecelerationTime;                        // 失速の減速時間.
    private float middleSpurtAcceleration;                      // 中終盤加速.
    private float middleSpurtAccelerationTime;                  // 中終盤加速時間.
    /// <summary>
    /// Rate toward the plain no-stamina speed, used before the spurt climb would have begun.
    /// </summary>
    private float noStaminaDeceleration;                        // ガス欠時の減速.
    private float spurtEndDeceleration;                         // スパート終了時の減速.
    /// <summary>
    /// Speed of the last written frame when stamina ran out. It is the starting point of both
    /// no-stamina rates.
    /// </summary>
    private float spurtEndSpeed;                                // スパート終了時の速度.
    /// <summary>
    /// Frames that both no-stamina rates are spread over.
    /// </summary>
    private float spurtEndDecelerationTime;                     // スパート終了時の減速.
    /// <summary>
    /// Distance before the finish that setInjuryIndex compares against.
    /// </summary>
    private float _injuryLength;                                // 最終妨害までの距離.
    private bool injuryFlag;                                    // 妨害を受けたかどうか.
    /// <summary>
    /// Frame index stored by setInjuryIndex.
    /// </summary>
    private int injuryIndex;                                    // 妨害を受けた時のインデックス.
    private int blockNum;                                       // ブロック数.
    private int blockCounter;                                   // ブロックタイム.

    // ----- スピード配列用 -----

    private float[] speedArray;                                 // スピードを格納する配列.
    /// <summary>
    /// Next free frame. calcMiddleSpeedArray reads the entry just before it as the previous speed.
    /// </summary>
    private int speedIndex;                                     // スピードを格納する添え字.
    /// <summary>
    /// Scratch struct reused while speedArrayList is built.
    /// </summary>
    private SpeedArrayStruct speedArrayStruct;                  // スピードの構造体インスタンス.
                                                                // コメントは一気に距離が変わる箇所
    private float speedArraySum;                                // スピードの合計.

    // ---------------

    // ---------- ここから下は一部分のみ使用しているのでPC版参考資料に存在しない。 ----------

    // 速度をframeに強制的に変更する処理
    public static float calcMoveDefault(float param)
    {
	    // Scales a table speed by RaceUtility.UNIT_FRAME into the per-frame unit that speedArray
	    // stores. Each max speed in this class passes through this method.
	    return param * RaceUtility.UNIT_FRAME;
    }
	
	// -------------

    // 計算   1頭の全データを計算.
    public void initialize(int i, OneRaceRaceData oneRaceRaceData, OneRaceHorseData oneRaceHorseData)
    {
        // setData must run first. It clamps the inputs and zeroes every per-run field, and
        // calcSpeedAndStamina later multiplies into the oddsSpeed that setData sets.
        setData(oneRaceHorseData, oneRaceRaceData);
        // Scales the abilities, draws excitement and gate delay, and fixes every phase length,
        // speed and rate that getSpeedArray reads.
        setParameter(oneRaceRaceData.race_type, oneRaceRaceData.racePace);
        // Runs after setParameter, so the index sees oddsSpeed and oddsStamina with every track
        // and condition cut applied.
        calcIndexSupportRateCalculation();
        // Fills the frames, builds speedArrayList and sets noStaminaFlag and leastOneceKakariFlag.
        getSpeedArray();

        // Has to follow getSpeedArray; before that both flags still hold the false values from
        // setData.
        raceCommonNumber = getJockeyCommentNumber();
        // Exposes the gate delay, in frames, as drawn by calcStartTime.
        raceCommonGateTime = startWait;
    }

    /// <summary>
    /// 指数 、オッズ算出のため用
    /// </summary>
    /// <param name="i"></param>
    /// <param name="oneRaceRaceData"></param>
    /// <param name="oneRaceHorseData"></param>
    public void initializeOdds(int i, OneRaceRaceData oneRaceRaceData, OneRaceHorseData oneRaceHorseData)
    {
        // Shares the clamping and reset with initialize, but no random draw happens on this path:
        // excitement, gate time, phase lengths and frames are not computed.
        setData(oneRaceHorseData, oneRaceRaceData);
        // Applies the same cuts that setParameter applies, which is all that the index needs.
        calcSpeedAndStamina();
        calcIndexSupportRateCalculation(); 
    }

    /// <summary>
    /// 指数の算出
    /// </summary>
    public void calcIndexSupportRateCalculation()
    {
        // スピードに対する指数
        float baseSpeed = oddsSpeed * (RaceUtility.maxSpeedOfOddsOnly[0] / RaceUtility.maxSpeedOfOddsOnly[runningStyle]);
        // baseSpeed rescales oddsSpeed by the ratio of the style-0 cap to this style's cap.
        // speedRate grows quadratically: a baseSpeed of 100 gives 100 * 100 / 50 + 100 * 3 = 200 +
        // 300 = 500.
        float speedPowerTwo = baseSpeed * baseSpeed / 50f;
        float speedRate = speedPowerTwo + (baseSpeed * 3f);

        // 加速能力に対する指数
        float acceleratePower = accelerate * (1.5f + (float)runningStyle / 5.0f);

        // スタミナ含め  「性向 ・ 精神力 ・ 馬体重 の指数」
        float measurementStamina = oddsStamina * (3f - (float)runningStyle / 5f) + (float)temperament + (float)spirit;

        // ゲートに対する指数
        float rateOfGate = (float)gate * (3f - (float)runningStyle / 5.0f) / 2.0f;

        // The acceleration weight rises by 0.2 per style step (from 1.5), the stamina weight falls
        // by 0.2 and the gate weight by 0.1. The total is divided by 100 and raised to the seventh
        // power. For example, totals of 1000 and 1200 give 10^7 and 12^7, about 1.0e7 and 3.58e7,
        // so a 20% stronger total gets about 3.6 times the share.
        float TotalParam = (speedRate + acceleratePower + measurementStamina + rateOfGate) / 100f;

        // 7乗にしてIndexSupportRateCalculationに入れる。
        indexSupportRateCalculation = UnityEngine.Mathf.Pow(TotalParam, 7f);
    }

    /// <summary>
    /// 単勝オッズの算出
    /// </summary>
    /// <param name="totalIndexSupportRateCalculation">全馬の7乗の指数の総和</param>
    public float calcWinOdds(float totalIndexSupportRateCalculation)
    {
        // オッズ = 80 / (馬の７乗指数 / 全馬の７乗指数の合計 * 100)  #発売率とテラ銭
        float odds = indexSupportRateCalculation / totalIndexSupportRateCalculation * 100.0f;
        // odds is the horse's percentage share of the summed indexes: a fifth of the total gives
        // 20. Shares at or below 0.008 take the fixed 9999.9, which also keeps 80 / odds away from
        // a zero divisor.
        float winOdds = 0f;
        // 単純にオッズで割ると切り上げいなるので、下三桁を削除。
        if (odds <= 0.008f)
        {
            // ゼロで割るのをプラグで防ぐ。
            winOdds = 9999.9f;
        }
        else
        {
            // The payout is 80 divided by the share, truncated to one decimal. A 20% share gives
            // 80 / 20 * 10 = 40, which becomes 4.0. A 30% share gives 26.66, floored to 26, which
            // becomes 2.6.
            winOdds = UnityEngine.Mathf.Floor(80.0f / odds * 10f) / 10f;
        }
        // 最低払戻金額を設定。
        if (winOdds < 1.1f)
        {
            // Shares above about 72.7% would pay under 1.1, so they are raised to it. For example,
            // a 90% share gives floor(8.88) / 10 = 0.8, which is stored as 1.1.
            winOdds = 1.1f;
        }

        return winOdds;
    }

    /// <summary>
    /// ゲートの時間を抽選
    /// </summary>
    /// <param name="nStTemperament"></param>
    /// <param name="nCoCondition"></param>
    /// <returns></returns>
    public int calcStartExitement(int nStTemperament, int nCoCondition)
    {
        int i;
        
	    i = 0;

	    // A condition outside the excitementBias table returns 0 without a random draw.
	    if ( nCoCondition < 0 || nCoCondition >= RaceUtility.excitementBias.Length ){
		    return 0;
	    }

        // excitementBias shifts temperament by condition before bucketing, so the same horse can
        // fall into a different row under a different condition.
        int temperament = nStTemperament + RaceUtility.excitementBias[nCoCondition];

        // Rows are 100 wide: a shifted temperament of 350 uses row 3 (300 < t <= 400). Values at
        // or below 100, negatives included, use row 0. Anything above 1000 leaves i at 0 without a
        // draw.
        if (temperament <= 100)
        {
            i = calcExcitementPercent(RaceUtility.calcStartExitementNO[0], RaceUtility.calcStartExitementEX[0]);
        }
        else if (temperament <= 200)
        {
            i = calcExcitementPercent(RaceUtility.calcStartExitementNO[1], RaceUtility.calcStartExitementEX[1]);
        }
        else if (temperament <= 300)
        {
            i = calcExcitementPercent(RaceUtility.calcStartExitementNO[2], RaceUtility.calcStartExitementEX[2]);
        }
        else if (temperament <= 400)
        {
            i = calcExcitementPercent(RaceUtility.calcStartExitementNO[3], RaceUtility.calcStartExitementEX[3]);
        }
        else if (temperament <= 500)
        {
            i = calcExcitementPercent(RaceUtility.calcStartExitementNO[4], RaceUtility.calcStartExitementEX[4]);
        }
        else if (temperament <= 600)
        {
            i = calcExcitementPercent(RaceUtility.calcStartExitementNO[5], RaceUtility.calcStartExitementEX[5]);
        }
        else if (temperament <= 700)
        {
            i = calcExcitementPercent(RaceUtility.calcStartExitementNO[6], RaceUtility.calcStartExitementEX[6]);
        }
        else if (temperament <= 800)
        {
            i = calcExcitementPercent(RaceUtility.calcStartExitementNO[7], RaceUtility.calcStartExitementEX[7]);
        }
        else if (temperament <= 900)
        {
            i = calcExcitementPercent(RaceUtility.calcStartExitementNO[8], RaceUtility.calcStartExitementEX[8]);
        }
        else if (temperament <= 1000)
        {
            i = calcExcitementPercent(RaceUtility.calcStartExitementNO[9], RaceUtility.calcStartExitementEX[9]);
        }

        return i;
    }

    // データをセットする.
    private void setData(OneRaceHorseData horseData,
                         OneRaceRaceData raceData){

        // ----- 馬本来のパラメータ -----

	    horseName                   = horseData.name;
        horseNumber                 = horseData.number;
	    speed						= horseData.speed;
        accelerate					= horseData.accelerate;
	    stamina						= horseData.stamina;
        distance					= horseData.distance;
        temperament                 = horseData.temperament;
        spirit						= horseData.spirit;
	    gate						= horseData.gate;
	    fr							= horseData.fr;
	    stalker						= horseData.stalker;
	    sotp						= horseData.sotp;
	    offer						= horseData.offer;

        // Abilities are clamped to 1..1000, so spirit, runningStyleValue and the middle-phase
        // temperament lookup each land in one of the ten 100-wide rows later.
        if ( speed > 1000 ) { speed = 1000; }
        if ( accelerate > 1000 ) { accelerate = 1000; }
        if ( stamina > 1000 ) { stamina = 1000; }
        if ( distance > 1000 ) { distance = 1000; }
        if ( temperament > 1000 ) { temperament = 1000; }
        if ( spirit > 1000 ) { spirit = 1000; }
        if ( gate > 1000 ) { gate = 1000; }
        if ( fr > 1000 ) { fr = 1000; }
        if ( stalker > 1000 ) { stalker = 1000; }
        if ( sotp > 1000 ) { sotp = 1000; }
        if ( offer > 1000 ) { offer = 1000; }

        if ( speed < 1 ) { speed = 1; }
        if ( accelerate < 1 ) { accelerate = 1; }
        if ( stamina < 1 ) { stamina = 1; }
        if ( distance < 1 ) { distance = 1; }
        if ( temperament < 1 ) { temperament = 1; }
        if ( spirit < 1 ) { spirit = 1; }
        if ( gate < 1 ) { gate = 1; }
        if ( fr < 1 ) { fr = 1; }
        if ( stalker < 1 ) { stalker = 1; }
        if ( sotp < 1 ) { sotp = 1; }
        if ( offer < 1 ) { offer = 1; }

        // ----- 馬体重ベスト -----

        bestWeight = horseData.best_weight;

        // ------ 馬適正 -----

        goodDistance				= horseData.good_distance;
        dirt						= horseData.dirt;
        badTrack					= horseData.bad_track;
        smallTurningCircle			= horseData.small_turning_circle;
        antiClockwise				= horseData.anti_clockwise;
        clockwise					= horseData.clockwise;
        slope						= horseData.slope;

        // ---------------

        if ( bestWeight > 600 ) { bestWeight = 600; }
        // Aptitudes become table indexes and are kept in 0..10. The later lookups still check each
        // table's Length before indexing.
        if ( goodDistance > 10 ) { goodDistance = 10; }
        if ( dirt > 10 ) { dirt = 10; }
        if ( badTrack > 10 ) { badTrack = 10; }
        if ( smallTurningCircle > 10 ) { smallTurningCircle = 10; }
        if ( antiClockwise > 10 ) { antiClockwise = 10; }
        if ( clockwise > 10 ) { clockwise = 10; }
        if ( slope > 10 ) { slope = 10; }

        if ( bestWeight < 350 ) { bestWeight = 350; }
        if ( goodDistance < 0 ) { goodDistance = 0; }
        if ( dirt < 0 ) { dirt = 0; }
        if ( badTrack < 0 ) { badTrack = 0; }
        if ( smallTurningCircle < 0 ) { smallTurningCircle = 0; }
        if ( antiClockwise < 0 ) { antiClockwise = 0; }
        if ( clockwise < 0 ) { clockwise = 0; }
        if ( slope < 0 ) { slope = 0; }

        // ----- 当日の馬の状態 -----
	
	    nowWeight					= horseData.weight;
	    // nowSpeed and nowStamina take the unclamped inputs here, but calcSpeedAndStamina
	    // overwrites both from the clamped fields before they are used on either path.
	    nowSpeed					= horseData.speed;
	    nowStamina					= horseData.stamina;
	    oddsStamina					= 1000;
        // oddsSpeed starts from the raw horseData.speed. calcOddsMaxSpeed caps it only for styles
        // in the FR..OFFER range.
        oddsSpeed                   = calcOddsMaxSpeed(horseData.speed, horseData.running_style);
	    condition					= horseData.mentality;
        tired                       = horseData.tired;
        // Carried weight is set to 50, so the 50..80 clamp below leaves it at 50.
        bearWeight					= 50;

        if (nowWeight > 600) { nowWeight = 600; }
        if (condition > 10) { condition = 10; }
        if (tired > 1000) { tired = 1000; }
        if (bearWeight > 80) { bearWeight = 80; }

        if (nowWeight < 350) { nowWeight = 350; }
        if (condition < 0) { condition = 0; }
        if (tired < 1) { tired = 1; }
        if (bearWeight < 50) { bearWeight = 50; }

        // ----- 当日の競馬場・レース状態 -----

	    raceTrackId					= raceData.racetrack_id;
	    trackDistance				= raceData.distance;

        // ground selects which condition field applies: 1 the dirt field, 0 the grass field, and
        // any other value the all-weather field.
        if (raceData.ground == 1)
        {
            trackCondition          = raceData.dirt_condition;
        }
        else if (raceData.ground == 0)
        {
            trackCondition          = raceData.grass_condition;
        }
        else
        {
            trackCondition          = raceData.aw_condition;
        }

	    // The direction, slope and tight-turn flags come from the track id, not from raceData.
	    trackDirection				= RaceUtility.checkDataForDirectionFromTrackID( raceData.racetrack_id, false );
	    trackDirt					= raceData.ground;
	    trackSlope					= RaceUtility.checkDataForSlopeFromTrackID( raceData.racetrack_id, false );
	    trackSmallTurning			= RaceUtility.checkDataForSmallTurningFromTrackID( raceData.racetrack_id, false );

        // ----- 当日補正値 -----

        checkOnline                 = false;
	    raceWinCombo					= horseData.race_win_combo;
	    jockeyExciteInvalidity		= horseData.jockey_excite_invalidity;
	    // From here on every field is per-run state. Zeroing it lets the same instance be
	    // initialized again for another race.
	    leastOneceKakariFlag		= false;
	    noStaminaFlag				= false;
	    move						= 0;
	    runningStyle						= horseData.running_style;
	    runningStyleValue			= 0;
	    excitement					= 0;
	    startWait					= 0;
	    startDashMaxSpeed			= 0;
	    startDashAcceleration		= 0;
	    startDashAccelerationTime	= 0;
	    startDashAccelLength		= 0;
	    startDashMaxSpeedLength		= 0;
	    startDashTotalLength		= 0;
	    startDashMiddleDeceleration				= 0;
	    startDashMiddleDecelerationTime			= 0;
	    startDashMiddleLength		= 0;
	    middleMaxSpeed				= 0;
	    middleLength				= 0;
        remainingMiddleLength       = 0;
	    middleConsumptionStamina	= 0;
	    kakariMaxSpeed				= 0;
	    kakariAcceleration			= 0;
	    kakariAccelerationTime		= 0;
	    stallMaxSpeed				= 0;
	    stallDeceleration			= 0;
	    stallDecelerationTime		= 0;
	    middleSpurtAcceleration		= 0;
	    middleSpurtAccelerationTime	= 0;
        middleSpurtLength           = 0;
	    spurtMaxSpeed				= 0;
	    spurtLengthBase				= 0;
	    spurtLength					= 0;
	    noStaminaDeceleration		= 0;
	    spurtEndDeceleration		= 0;
	    spurtEndSpeed				= 0;
	    spurtEndDecelerationTime	= 0;
	    injuryLength				= 0;
	    injuryFlag					= false;
	    injuryIndex					= 0;
	    kakariCount					= 0;
	    debugNoStaminaLength		= 0f;
    }

    // スピード、スタミナを計算.指数にも使用
	private void calcSpeedAndStamina(){

        // Each call restarts from the clamped abilities, and oddsStamina from a fixed 1000.
        // oddsSpeed is not reset here, so each call relies on setData having just set it.
        nowSpeed                    = speed;
        nowStamina                  = stamina;
        oddsStamina                 = 1000;

        // ベスト体重との差による補正
        int weightDiff = nowWeight - bestWeight;
        // A horse lighter than its best weight loses stamina and speed; a heavier one loses speed
        // only. Each lookup returns a percent: a return of 4 scales 500 stamina by (100 - 4) *
        // 0.01 = 0.96, giving 480.
        if (weightDiff < 0)
        {
            nowStamina *= (100 - calcStaminaReductionByDeviationFromBestWeight(weightDiff)) * 0.01f;
            oddsStamina *= (100 - calcStaminaReductionByDeviationFromBestWeight(weightDiff)) * 0.01f;
            nowSpeed *= (100 - calcMinusWeightSpeedReductionByDeviationFromBestWeight(weightDiff)) * 0.01f;
            oddsSpeed *= (100 - calcMinusWeightSpeedReductionByDeviationFromBestWeight(weightDiff)) * 0.01f;
        }
        else if (weightDiff > 0)
        {
            nowSpeed *= (100 - calcSpeedReductionByDeviationFromBestWeight(weightDiff)) * 0.01f;
            oddsSpeed *= (100 - calcSpeedReductionByDeviationFromBestWeight(weightDiff)) * 0.01f;
        }

        // 距離適正による補正
        nowStamina -= nowStamina * (calcStaminaReductionByDeviationFromGoodDistance(goodDistance, trackDistance, distance) * 0.01f);
        // Distance penalties subtract a percent of the current value, which is the same as
        // multiplying by (100 - p) / 100. Stamina and speed both use the window from
        // getGoodDistanceMax.
        oddsStamina -= oddsStamina * (calcStaminaReductionByDeviationFromGoodDistance(goodDistance, trackDistance, distance) * 0.01f);
        nowSpeed -= nowSpeed * (calcSpeedReductionByDeviationFromGoodDistance(goodDistance, trackDistance, distance) * 0.01f);
        oddsSpeed -= oddsSpeed * (calcSpeedReductionByDeviationFromGoodDistance(goodDistance, trackDistance, distance) * 0.01f);

        // 馬場状態による補正
        if (trackCondition >= 0 && trackCondition <= 3 && badTrack >= 0 && badTrack <= 10)
        {
            // trackCondition selects the row and badTrack the column. The same factor is applied
            // to nowSpeed and oddsSpeed, and stamina is untouched by track condition.
            float trackRate = 0f;
            if (trackDirt == 1)
            {
                trackRate = (100f - RaceUtility.minusTrackDirt[trackCondition, badTrack]) * 0.01f;
            }
            else if (trackDirt == 0)
            {
                trackRate = (100f - RaceUtility.minusTrack[trackCondition, badTrack]) * 0.01f;
            }
            else if (trackDirt == 2)
            {
                trackRate = (100f - RaceUtility.minusTrackAllWeather[trackCondition, badTrack]) * 0.01f;
            }
            nowSpeed *= trackRate;
            oddsSpeed *= trackRate;
        }

        // 急坂適正補正
        if (trackSlope == 1 && slope >= 0 && slope < RaceUtility.slopeRate.Length)
        {
            // Only tracks flagged with a steep slope cut speed, by slopeRate indexed by the slope
            // aptitude.
            nowSpeed *= (100f - RaceUtility.slopeRate[slope]) * 0.01f;
            oddsSpeed *= (100f - RaceUtility.slopeRate[slope]) * 0.01f;
        }

        // 小回り適正補正
        if (trackSmallTurning == 1 && smallTurningCircle >= 0 && smallTurningCircle < RaceUtility.smallTurningRate.Length)
        {
            // Tight-turn tracks cut stamina and speed through two separate tables indexed by the
            // same aptitude.
            nowStamina = nowStamina * (100f - RaceUtility.smallTurningRate[smallTurningCircle]) * 0.01f;
            oddsStamina = oddsStamina * (100f - RaceUtility.smallTurningRate[smallTurningCircle]) * 0.01f;
            nowSpeed = nowSpeed * (100f - RaceUtility.smallTurningSpeedRate[smallTurningCircle]) * 0.01f;
            oddsSpeed = oddsSpeed * (100f - RaceUtility.smallTurningSpeedRate[smallTurningCircle]) * 0.01f;
        }

        // 右回り、左回り適正補正
        if (trackDirection == 0 && clockwise >= 0 && clockwise < RaceUtility.clockwiseRate.Length)
        {
            // Stamina and speed use separate direction tables, both indexed by the aptitude for
            // that direction.
            nowStamina = nowStamina * (100f - RaceUtility.clockwiseRate[clockwise]) * 0.01f;
            oddsStamina = oddsStamina * (100f - RaceUtility.clockwiseRate[clockwise]) * 0.01f;
            nowSpeed = nowSpeed * (100f - RaceUtility.clockwiseSpeedRate[clockwise]) * 0.01f;
            oddsSpeed = oddsSpeed * (100f - RaceUtility.clockwiseSpeedRate[clockwise]) * 0.01f;
        }
        else if (trackDirection == 1 && antiClockwise >= 0 && antiClockwise < RaceUtility.antiClockwiseRate.Length)
        {
            // 競馬場IDが3の芝1000mは補正しない
            if (raceTrackId != 3 || trackDistance != 1000f || trackDirt != 0)
            {
                // trackDistance is compared as the float 1000f, so only that exact distance on
                // turf at track id 3 skips this cut.
                nowStamina = nowStamina * (100f - RaceUtility.antiClockwiseRate[antiClockwise]) * 0.01f;
                oddsStamina = oddsStamina * (100f - RaceUtility.antiClockwiseRate[antiClockwise]) * 0.01f;
                nowSpeed = nowSpeed * (100f - RaceUtility.antiClockwiseSpeedRate[antiClockwise]) * 0.01f;
                oddsSpeed = oddsSpeed * (100f - RaceUtility.antiClockwiseSpeedRate[antiClockwise]) * 0.01f;
            }
        }

        // 調子による補正
        if (condition >= 0 && condition < RaceUtility.conditionStaminaRate.Length && condition < RaceUtility.conditionSpeedRate.Length)
        {
            // The condition cut applies only when condition indexes both tables.
            nowStamina = nowStamina * (100f - RaceUtility.conditionStaminaRate[condition]) * 0.01f;
            oddsStamina = oddsStamina * (100f - RaceUtility.conditionStaminaRate[condition]) * 0.01f;
            nowSpeed = nowSpeed * (100f - RaceUtility.conditionSpeedRate[condition]) * 0.01f;
            oddsSpeed = oddsSpeed * (100f - RaceUtility.conditionSpeedRate[condition]) * 0.01f;
        }

        // The ground-experience cut goes to oddsSpeed alone here; setParameter applies the same
        // factors to startDashMaxSpeed and spurtMaxSpeed instead of nowSpeed. Fatigue, applied
        // last, cuts nowStamina only, so the index never sees it.
        calcOddsSpeedMinusDirt();

        // 疲労によるスタミナ補正
        nowStamina = nowStamina * (100f - calcStaminaReductionByTiredParamter(tired)) * 0.01f;
	}

    /// <summary>
    /// HPを計算。
    /// </summary>
    private void setParameter(int raceType, int racePace){
        
        // Must come first: the max speeds below are derived from nowSpeed, and the frame-by-frame
        // stamina budget comes from nowStamina.
        calcSpeedAndStamina();

        // 気合、発走の計算

        excitement				= calcStartExitement(temperament, condition);
		
		// With the jockey flag set, NO_EXCITEMENT also steers the middle-phase kakari draw to the
		// temperament tables.
		if ( jockeyExciteInvalidity ){
			excitement = RaceUtility.NO_EXCITEMENT;
		}

        // calcStartTime reads excitement, so it must follow the override above.
        startWait               = calcStartTime();

        // 脚質補正
        setRunningStyleValue();

        // 距離の計算
        
        setstartDashTotalLength(raceType, racePace); 	// 序盤の距離決定
        // Both length setters read runningStyleValue, so setRunningStyleValue must run before
        // them. setMiddleLength then takes whatever the track leaves: for example 2000 - 300 - 600
        // = 1100.
        setSpurtLength(raceType, racePace);				// スパート状態の距離決定
        setMiddleLength();   							// 中盤の距離を決定

        // 序盤の計算

        startDashAccelerationTime   = getBaseAccelerateTime(runningStyle, accelerate);				// 序盤の加速にかかる時間
        // The acceleration time is the table time multiplied by 30. startDashMaxSpeed is already
        // per frame through calcMoveDefault.
        startDashMaxSpeed           = getStartDashMaxSpeed(nowSpeed);           // 序盤の最大速度を取得
        // Ground experience: dirt uses dirtRate, turf noDirtRate and all-weather allWeatherRate,
        // each indexed by the dirt aptitude.
        if (trackDirt == 1 && dirt >= 0 && dirt < RaceUtility.dirtRate.Length)                      // 未経験馬場適正補正
        {
            startDashMaxSpeed *= (100f - RaceUtility.dirtRate[dirt]) * 0.01f;
        }
        else if (trackDirt == 0 && dirt >= 0 && dirt < RaceUtility.noDirtRate.Length)
        {
            startDashMaxSpeed *= (100f - RaceUtility.noDirtRate[dirt]) * 0.01f;
        }
        else if (trackDirt == 2 && dirt >= 0 && dirt < RaceUtility.allWeatherRate.Length)
        {
            startDashMaxSpeed *= (100f - RaceUtility.allWeatherRate[dirt]) * 0.01f;
        }
        // Starting from 0, the rate is max / time. For example, a max of 6 over 60 frames gives
        // 0.1 per frame, and a distance of 0.5 * 0.1 * 60 * 60 = 180.
        startDashAcceleration       = calcAccelerate(startDashMaxSpeed, 0f, startDashAccelerationTime);			// 序盤の加速を求める
        startDashAccelLength        = calcAccelerateDistance(0, startDashAccelerationTime, startDashAcceleration);  // 加速している時の距離

        // If the acceleration distance exceeds startDashTotalLength, this goes negative and no
        // constant-speed start frames are written.
        startDashMaxSpeedLength     = startDashTotalLength - startDashAccelLength;								    // 最大速度の距離を求める

        // 中盤の計算

        setMiddleMaxSpeedAndConsumptionStamina();

        // The transition from start speed to middle speed has its own time. Its distance equals
        // the average of the two speeds times the frames.
        startDashMiddleDecelerationTime = getBaseDecelerationTime(runningStyle, accelerate); // 序盤から中盤までの減速にかかる時間
        startDashMiddleDeceleration = calcAccelerate(middleMaxSpeed, startDashMaxSpeed, startDashMiddleDecelerationTime);   // 序盤から中盤までの減速を求める
        startDashMiddleLength       = calcAccelerateDistance(startDashMaxSpeed, startDashMiddleDecelerationTime, startDashMiddleDeceleration);  // 町淵の速度になるまでの距離を求める

        // getSpeedArray's middle loop ends at startDashTotalLength + middleLength, which equals
        // trackDistance - spurtLengthBase.
        remainingMiddleLength       = middleLength - startDashMiddleLength; // 前半からスパートに入るまでの距離を求める
        
        // かかりの計算

		                                        // かかりの最大スピードを設定する
        kakariMaxSpeed = calcMoveDefault(RaceUtility.SPEED_EXCITEMENT_HI);

        // Kakari and stall share the start's acceleration time. Both rates are measured from
        // middleMaxSpeed, the speed a horse holds when the middle state changes.
        kakariAccelerationTime      = getBaseAccelerateTime(runningStyle, accelerate);                      // かかりの加速にかかる時間
        kakariAcceleration          = calcAccelerate(kakariMaxSpeed, middleMaxSpeed, kakariAccelerationTime);   // かかりに入る時の加速を求める
        
        // 失速の計算

		                                        // 失速の最大スピードを設定する
        stallMaxSpeed = calcMoveDefault(RaceUtility.SPEED_EXCITEMENT_LOW);

        // calcMiddleSpeedArray adds this rate on each stalled frame until the speed falls under
        // stallMaxSpeed.
        stallDecelerationTime       = getBaseAccelerateTime(runningStyle, accelerate);                      // 失速に入る時の減速にかかる時間
        stallDeceleration           = calcAccelerate(stallMaxSpeed, middleMaxSpeed, stallDecelerationTime); // 失速に入る時の加速を求める

        // スパートの計算

        middleSpurtAccelerationTime = getSpurtAccelerateTime(runningStyle, accelerate);                 // スパートに入る際の加速にかかる時間
        // The spurt speed grows with the square of nowSpeed, whereas the start speed grows
        // linearly.
        spurtMaxSpeed               = getSpurtMaxSpeed(nowSpeed);                                       // スパート時の最大速度を求める
        if (trackDirt == 1 && dirt >= 0 && dirt < RaceUtility.dirtRate.Length)                          // 未経験馬場適正補正
        {
            spurtMaxSpeed *= (100f - RaceUtility.dirtRate[dirt]) * 0.01f;
        }
        else if (trackDirt == 0 && dirt >= 0 && dirt < RaceUtility.noDirtRate.Length)
        {
            spurtMaxSpeed *= (100f - RaceUtility.noDirtRate[dirt]) * 0.01f;
        }
        else if (trackDirt == 2 && dirt >= 0 && dirt < RaceUtility.allWeatherRate.Length)
        {
            spurtMaxSpeed *= (100f - RaceUtility.allWeatherRate[dirt]) * 0.01f;
        }
        // The climb starts from middleMaxSpeed, so middleSpurtLength is the distance needed to
        // reach spurtMaxSpeed at this rate.
        middleSpurtAcceleration     = calcAccelerate(spurtMaxSpeed, middleMaxSpeed, middleSpurtAccelerationTime);   // スパートに仕入るまでの加速を求める
        middleSpurtLength           = calcAccelerateDistance(middleMaxSpeed, middleSpurtAccelerationTime, middleSpurtAcceleration);   // スパートにはいってから加速にかかる距離を求める

        // middleSpurtLength + spurtLength equals spurtLengthBase, so the spurt ends at
        // trackDistance. When the floor at 0 applies, a climb longer than spurtLengthBase moves
        // the end past it.
        spurtLength                 = spurtLengthBase - middleSpurtLength;                                   // 中盤からスパート状態そしてスパート状態から中盤までの距離を求める
        if (spurtLength < 0)
        {
            spurtLength = 0;
        }

        // Used only if stamina runs out, to time the fall toward the no-stamina speeds.
        spurtEndDecelerationTime    = getSpurtDecelerationTime(runningStyle, accelerate);					// スパート終了時にかかる減速にかかる時間

        // インデックス補正用
        seriaiSpeed = RaceUtility.UNIT_FRAME * calcPlusSeriaiSpeedReductionBySpirit(spirit);
        // calcStamina keeps the adjusted stamina budget before getSpeedArray drains nowStamina.
        calcStamina = nowStamina;
    }

    /// <summary>
    /// 全ての距離を元に速度配列を作成する。
    /// </summary>
    private void getSpeedArray()
    {
	    // speedArraySum is the running distance, because each entry is the distance of one frame.
	    // Each phase ends when it reaches the cumulative sum of the phase lengths so far.
	    speedIndex = 0;
        // The whole race, gate wait included, has to fit in these 10000 frames.
        speedArray = new float[10000];
        speedArraySum = 0f;

        float sum = 0f;

	    // Gate delay: startWait frames of zero distance before the horse moves.
	    while (speedIndex < startWait){
		    speedArray[speedIndex] = 0;
		    speedIndex ++;
	    }

        
	    //  序盤の加速
	    move = startDashAcceleration;
	    // The start is split at half the acceleration distance. The first half adds 1.5 times the
	    // computed rate per frame and the second half 0.5 times, until move reaches
	    // startDashMaxSpeed. This loop keeps running after stamina is gone.
	    while (speedArraySum < startDashAccelLength){
            // まだ最大ではない速度状態.
		    if ( move < startDashMaxSpeed ){

                if (speedArraySum <= startDashAccelLength * 0.5f)
                {
				    move += startDashAcceleration * 1.5f;
			    }else{
				    move += startDashAcceleration * 0.5f;
			    }
		    }
		    else
            {
			    move = startDashMaxSpeed;
		    }
		    speedArray[speedIndex] = move;
            speedArraySum += speedArray[speedIndex];
            // Stamina cost is proportional to the frame's distance: speed * (rate /
            // STAMINA_LOSS_MIDDLE_METER). During the start, STAMINA_LOSS_START_NUM is added to the
            // middle rate.
            nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_START_NUM);
                       

		    // The `== 0` test keeps only the first exhaustion point; later frames leave the
		    // recorded distance alone.
		    if ( debugNoStaminaLength == 0 && nowStamina <= 0 ){
			    debugNoStaminaLength = speedArraySum;
		    }			// スタミナを消費し切る距離

            if (nowStamina <= 0)
            {
			    noStaminaFlag = true;
		    }

		    speedIndex ++;
	    }
	    // 序盤の速度
        sum = startDashAccelLength + startDashMaxSpeedLength;
	    // Constant start speed until the start phase's total length. From here, each loop stops as
	    // soon as stamina is gone and leaves the rest of the race to the no-stamina fill.
	    while (speedArraySum < sum){

            // スタミナを消費し切っている場合は、処理を中断する。
		    if (nowStamina <= 0){
			    break;
		    }

		    speedArray[speedIndex] = startDashMaxSpeed;
            speedArraySum += speedArray[speedIndex];
            nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_START_NUM);


            if (debugNoStaminaLength == 0 && nowStamina <= 0)
            {
			    debugNoStaminaLength = speedArraySum;
		    }			// スタミナを消費し切る距離

            if (nowStamina <= 0)
            {
                noStaminaFlag = true;
            }

		    speedIndex ++;
	    }

        //  序盤から中盤の減速
        move = startDashMiddleDeceleration + startDashMaxSpeed;
        // The transition runs until the start length plus startDashMiddleLength. move begins one
        // step past startDashMaxSpeed and changes by startDashMiddleDeceleration each frame.
        sum = startDashAccelLength + startDashMaxSpeedLength + startDashMiddleLength;
	    while (speedArraySum < sum){

            // スタミナを消費し切っている場合は、処理を中断する。
		    if (nowStamina <= 0){
			    break;
		    }

            // This comparison picks the clamp direction: Max when slowing down to middleMaxSpeed,
            // Min when speeding up to it, so move never passes the middle speed.
            if (startDashMaxSpeed >= middleMaxSpeed)
            {
			    move = UnityEngine.Mathf.Max(move + startDashMiddleDeceleration, middleMaxSpeed);
		    }
		    else
            {
			    move = UnityEngine.Mathf.Min(move + startDashMiddleDeceleration, middleMaxSpeed);
		    }
		    speedArray[speedIndex] = move;
            speedArraySum += speedArray[speedIndex];

            // The four styles drain at the same middleConsumptionStamina in this phase; a
            // runningStyle outside them spends no stamina here.
            if (runningStyle == RaceUtility.FR)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina);
            }
            else if (runningStyle == RaceUtility.STALKER)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina);
            }
            else if (runningStyle == RaceUtility.SOTP)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina);
            }
            else if (runningStyle == RaceUtility.OFFER)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina);
            }

            if ( debugNoStaminaLength == 0 && nowStamina <= 0 ){
			    debugNoStaminaLength = speedArraySum;
		    }			// スタミナを消費し切る距離
            
            if (nowStamina <= 0)
            {
                noStaminaFlag = true;
            }

		    speedIndex ++;
	    }

        // 中盤の速度
        sum = startDashAccelLength + startDashMaxSpeedLength + middleLength;
        // kakarizanna holds the middle state (0 normal, 1 kakari, 2 stall). randumChange counts
        // frames since the last state check.
        int kakarizanna = 0;
        int kakariWayNiwaNow = 0;
        int randumChange = 0;
        // Per-frame offset of -MIDDLE_SPEED_DEFICIT, 0 or +MIDDLE_SPEED_DEFICIT (scaled by
        // UNIT_FRAME) added to the normal middle speed, redrawn at each check while normal.
        float middleRandumSpeed = 0;
	    while (speedArraySum < sum ){

            // スタミナを消費し切っている場合は、ループを中断する。
		    if (nowStamina <= 0){
			    break;
		    }

            // かかりなし = 0,かかり中 = 1,失速 = 2 
		    if ( kakarizanna == 0 ){
			    // Each call writes exactly one frame. The kakari state targets kakariMaxSpeed with
			    // the extra EXCITEMENT_HI drain; the stall state targets stallMaxSpeed with the
			    // EXCITEMENT_LOW drain.
			    calcMiddleSpeedArray(kakariWayNiwaNow, middleMaxSpeed + middleRandumSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina);
		    }else if ( kakarizanna == 1 ){
			    calcMiddleSpeedArray(kakariWayNiwaNow, kakariMaxSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_MIDDLE_NUM_EXCITEMENT_HI ,kakarizanna, kakariAcceleration);
		    }else{
			    calcMiddleSpeedArray(kakariWayNiwaNow, stallMaxSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_MIDDLE_NUM_EXCITEMENT_LOW, kakarizanna, stallDeceleration);
		    }
		    randumChange ++;

            // ゴール前600mではかからないようにする
            if (trackDistance - 600 > speedArraySum && nowStamina > 0)
            {
			    // State changes are evaluated once every TIME_EXCITEMENT * 30 frames, and the
			    // current state persists between checks.
			    if (randumChange >= RaceUtility.TIME_EXCITEMENT * 30)
                {
                    // かからない場合はかかる判定を行う
				    if (kakarizanna == 0)
                    {
					    //  気合の計算
					    if (excitement == RaceUtility.NO_EXCITEMENT)
                        {
						    // Without gate excitement, the kakari and stall odds come from the
						    // temperament row. The second argument is cumulative, so the row's low
						    // chance is added on top of its high chance.
						    if (temperament <= 100)
                            {
							    kakarizanna = setMiddleExcitementIn(RaceUtility.changeExcitementHi[0], RaceUtility.changeExcitementHi[0] + RaceUtility.changeExcitementLow[0]);
						    }
						    else if ( temperament <= 200 )
                            {
							    kakarizanna = setMiddleExcitementIn(RaceUtility.changeExcitementHi[1], RaceUtility.changeExcitementHi[1] + RaceUtility.changeExcitementLow[1]);
						    }
                            else if (temperament <= 300)
                            {
							    kakarizanna = setMiddleExcitementIn(RaceUtility.changeExcitementHi[2],RaceUtility.changeExcitementHi[2] + RaceUtility.changeExcitementLow[2]);
						    }
                            else if (temperament <= 400)
                            {
							    kakarizanna = setMiddleExcitementIn(RaceUtility.changeExcitementHi[3], RaceUtility.changeExcitementHi[3] + RaceUtility.changeExcitementLow[3]);
						    }
                            else if (temperament <= 500)
                            {
							    kakarizanna = setMiddleExcitementIn(RaceUtility.changeExcitementHi[4], RaceUtility.changeExcitementHi[4] + RaceUtility.changeExcitementLow[4]);
						    }
                            else if (temperament <= 600)
                            {
							    kakarizanna = setMiddleExcitementIn(RaceUtility.changeExcitementHi[5], RaceUtility.changeExcitementHi[5] + RaceUtility.changeExcitementLow[5]);
						    }
                            else if (temperament <= 700)
                            {
							    kakarizanna = setMiddleExcitementIn(RaceUtility.changeExcitementHi[6], RaceUtility.changeExcitementHi[6] + RaceUtility.changeExcitementLow[6]);
						    }
                            else if (temperament <= 800)
                            {
							    kakarizanna = setMiddleExcitementIn(RaceUtility.changeExcitementHi[7], RaceUtility.changeExcitementHi[7] + RaceUtility.changeExcitementLow[7]);
						    }
                            else if (temperament <= 900)
                            {
							    kakarizanna = setMiddleExcitementIn(RaceUtility.changeExcitementHi[8], RaceUtility.changeExcitementHi[8] + RaceUtility.changeExcitementLow[8]);
						    }
                            else if (temperament <= 1000)
                            {
							    kakarizanna = setMiddleExcitementIn(RaceUtility.changeExcitementHi[9], RaceUtility.changeExcitementHi[9] + RaceUtility.changeExcitementLow[9]);
						    }
					    }
                        else if (excitement == RaceUtility.EXCITEMENT)
                        {
						    // Excited and highly excited horses use fixed odds instead of their
						    // temperament row; any other excitement value leaves the horse normal.
						    kakarizanna = setMiddleExcitementIn(RaceUtility.EXCITEMENT_HI, RaceUtility.EXCITEMENT_HI + RaceUtility.EXCITEMENT_LOW);
					    }
                        else if (excitement == RaceUtility.HI_EXCITEMENT)
                        {
						    kakarizanna = setMiddleExcitementIn(RaceUtility.HI_EXCITEMENT_HI, RaceUtility.HI_EXCITEMENT_HI + RaceUtility.HI_EXCITEMENT_LOW);
					    }

					    if ( kakarizanna == 0 ){
						    kakariWayNiwaNow = 0;
					    }else{
						    kakariWayNiwaNow = 1;
					    }
					    if ( kakarizanna == 1 ){
						    // Only the first two kakari entries cut spurtMaxSpeed, each by its own
						    // percentage. A third entry still counts but changes no speed. After a
						    // cut, the speed is raised back to the style's spurt no-stamina speed
						    // if it fell below.
						    kakariCount ++;
						    if ( kakariCount == 1 ){
							    spurtMaxSpeed *=(100f - RaceUtility.RATIO_OF_SPEED_TO_SLOW_IF_IT_TAKES_IT_ONCE) * 0.01f;
						    } else if ( kakariCount == 2 ){
							    spurtMaxSpeed *=(100f - RaceUtility.RATIO_OF_SPEED_TO_SLOW_IF_IT_TAKES_IT_MORE_THAN_ONCE) * 0.01f;
						    }
						    // かかられても速度は一定速度以下にはしない
						    if ( kakariCount == 1 || kakariCount == 2 ){
							    if ( calcMoveDefault(setNoStaminaSpeed(true)) > spurtMaxSpeed ){
								    spurtMaxSpeed = calcMoveDefault(setNoStaminaSpeed(true));
							    }
							    // The spurt climb depends on spurtMaxSpeed, so its rate and length
							    // are recomputed. spurtLength absorbs the change, which keeps the
							    // finish distance fixed while it stays above 0.
							    middleSpurtAcceleration = calcAccelerate(spurtMaxSpeed, middleMaxSpeed, middleSpurtAccelerationTime);
							    middleSpurtLength = calcAccelerateDistance(middleMaxSpeed, middleSpurtAccelerationTime, middleSpurtAcceleration);
                                spurtLength = spurtLengthBase - middleSpurtLength;
							    if ( spurtLength < 0 ){
								    spurtLength = 0;
							    }
						    }
					    }
                    }else{
					    // かかっていたら次はかからない
					    if ( kakarizanna == 1 ){
						    // A kakari state turns into a stall at the next check, and a stall
						    // into normal, so a horse passes through a stall before returning to
						    // normal.
						    kakarizanna = 2;
					    }else if ( kakarizanna == 2 ){
						    kakarizanna = 0;
					    }

					    // かかりなくなったら再び気合によっては高低交互に代わる
					    if ( kakarizanna == 0 ){
						    kakariWayNiwaNow = 1;
					    }else{
						    kakariWayNiwaNow = 0;
					    }
				    }
    			
				    if ( kakarizanna == 0 ){
					    // A normal horse redraws its middle speed offset from Abs(rand(3)), one of
					    // three cases.
					    int randumPattern = UnityEngine.Mathf.Abs(MyRand.getInstance().rand(3));
					    switch ( randumPattern ){
						    case 0:
							    middleRandumSpeed = 0;	
							    break;
						    case 1:
							    middleRandumSpeed = RaceUtility.MIDDLE_SPEED_DEFICIT * -1;
							    break;
						    case 2:
							    middleRandumSpeed = RaceUtility.MIDDLE_SPEED_DEFICIT;
							    break;
					    }
					    middleRandumSpeed *= RaceUtility.UNIT_FRAME;
				    }
				    // Restarts the frame count for the next check.
				    randumChange = 0;
			    }
            }
            else
            {
				// Within the last 600 the horse is put back to normal on each frame. Cuts already
				// made to spurtMaxSpeed stay in effect.
				kakarizanna = 0;
			}
        }

        // Stamina left at the end of the middle phase. If it ran out earlier, this is the first
        // non-positive value.
        competitionStamina          = nowStamina;

        // スパートに入ってしたの速度はスパートの加速

        move = middleMaxSpeed + middleSpurtAcceleration;
        // move restarts from middleMaxSpeed rather than from the last written frame, and the climb
        // ends after middleSpurtLength.
        sum = startDashAccelLength + startDashMaxSpeedLength + startDashMiddleLength + remainingMiddleLength + middleSpurtLength;
	    while (speedArraySum < sum )
        {    // スパートに入る直前まで走る.

            // スタミナを消費し切っている場合は、ループを中断する。
		    if (nowStamina <= 0){
			    break;
		    }

            // Min clamps a rising climb and Max a falling one, for a spurtMaxSpeed that was cut
            // below middleMaxSpeed.
            if (spurtMaxSpeed >= middleMaxSpeed)
            {
			    move = UnityEngine.Mathf.Min(move + middleSpurtAcceleration, spurtMaxSpeed);
		    }
		    else
            {
			    move = UnityEngine.Mathf.Max(move + middleSpurtAcceleration, spurtMaxSpeed);
		    }
		    speedArray[speedIndex] = move;
            speedArraySum += speedArray[speedIndex];

            if (runningStyle == RaceUtility.FR)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina);
            }
            else if (runningStyle == RaceUtility.STALKER)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina);
            }
            else if (runningStyle == RaceUtility.SOTP)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina);
            }
            else if (runningStyle == RaceUtility.OFFER)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina);
            }


            if ( debugNoStaminaLength == 0 && nowStamina <= 0 ){
			    debugNoStaminaLength = speedArraySum;
		    }			// スタミナを消費し切る距離

            if (nowStamina <= 0)
            {
                noStaminaFlag = true;
            }

		    speedIndex ++;
	    }

        // スパート状態の距離
        sum = startDashAccelLength + startDashMaxSpeedLength + startDashMiddleLength + remainingMiddleLength + middleSpurtLength + spurtLength;
        // Constant spurt at spurtMaxSpeed up to the spurt end. Each style adds its own spurt drain
        // to the middle rate.
        while (speedArraySum < sum)
        {

            // スタミナを消費し切っている場合は、ループを中断する。
		    if (nowStamina <= 0){
			    break;
		    }

            speedArray[speedIndex] = spurtMaxSpeed;
            speedArraySum += speedArray[speedIndex];

            if (runningStyle == RaceUtility.FR)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_SPURT_NUM_FR);
            }
            else if (runningStyle == RaceUtility.STALKER)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_SPURT_NUM_STALKER);
            }
            else if (runningStyle == RaceUtility.SOTP)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_SPURT_NUM_SOTP);
            }
            else if (runningStyle == RaceUtility.OFFER)
            {
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_SPURT_NUM_OFFER);
            }

    		if ( debugNoStaminaLength == 0 && nowStamina <= 0 ){
			    debugNoStaminaLength = speedArraySum;
    		}			// スタミナを消費し切る距離

            if (nowStamina <= 0)
            {
                noStaminaFlag = true;
            }

            speedIndex ++;
        }

        // スパート通常速度より落ちる速度の計算

	    if ( nowStamina <= 0 ){
		    // Runs only when some phase stopped with stamina gone. It fills frames from that point
		    // to the spurt end without further stamina accounting.
		    float fNoStamKasokuBaseMin = 0;
		    float fNoStamKasokuBaseMax = 0;

		    float fNoStamKasokuAfterMin = 0;
		    float fNoStamKasokuAfterMax = 0;

            // Min is the style's plain no-stamina speed and Max its spurt variant, both converted
            // to per-frame units below.
            fNoStamKasokuBaseMin = setNoStaminaSpeed();
            fNoStamKasokuBaseMax = setNoStaminaSpeed(true);

		    fNoStamKasokuAfterMin = calcMoveDefault(fNoStamKasokuBaseMin);
		    fNoStamKasokuAfterMax = calcMoveDefault(fNoStamKasokuBaseMax);

		    // The fall starts from the last written frame; if no frame was written, it starts at
		    // the minimum.
		    if ( speedIndex != 0 ){
			    spurtEndSpeed = speedArray[speedIndex - 1];
		    }else{
			    spurtEndSpeed = fNoStamKasokuAfterMin;
		    }

		    float fNoStaminaBorderLine;
		    float fSpurtEndLine;

            // Before the border, which marks where the spurt climb would start, speed heads for
            // the minimum; after it, speed heads for the spurt variant.
            fNoStaminaBorderLine = startDashAccelLength + startDashMaxSpeedLength + startDashMiddleLength + remainingMiddleLength;
            fSpurtEndLine = startDashAccelLength + startDashMaxSpeedLength + startDashMiddleLength + remainingMiddleLength + middleSpurtLength + spurtLength;


            // Both rates span spurtEndDecelerationTime frames from spurtEndSpeed. For example,
            // going from 8 to 5 over 30 frames gives -0.1 per frame.
            noStaminaDeceleration = calcAccelerate(fNoStamKasokuAfterMin, spurtEndSpeed, spurtEndDecelerationTime);				// ガス欠の減速を求める
            spurtEndDeceleration = calcAccelerate(fNoStamKasokuAfterMax, spurtEndSpeed, spurtEndDecelerationTime);				// スパートが終了する時の減速を求める

		    float fNoStamTempMin = 0;
		    float fNoStamTempMax = 0;

		    // move continues from its last value in the earlier loops, not from spurtEndSpeed.
		    while (speedArraySum < fSpurtEndLine){
			    fNoStamTempMin = fNoStamKasokuAfterMin;
			    fNoStamTempMax = fNoStamKasokuAfterMax;

			    // Each frame the targets move up one UNIT_FRAME, down one, or stay as they are.
			    int hoseitmp = UnityEngine.Mathf.Abs(MyRand.getInstance().rand(3));

                switch (hoseitmp)
                {
				    case 0:
					    break;
				    case 1:
					    fNoStamTempMin += RaceUtility.UNIT_FRAME;
					    fNoStamTempMax += RaceUtility.UNIT_FRAME;
					    break;
				    case 2:
					    fNoStamTempMin -= RaceUtility.UNIT_FRAME;
					    fNoStamTempMax -= RaceUtility.UNIT_FRAME;
					    break;
			    }
			    // A target at or above spurtEndSpeed is approached from below with Min; otherwise
			    // it is approached from above with Max, so move does not pass the jittered target.
			    if ( fNoStamTempMin >= spurtEndSpeed ){
				    if ( speedArraySum < fNoStaminaBorderLine ){
					    move = UnityEngine.Mathf.Min(move + noStaminaDeceleration, fNoStamTempMin);
				    }
				    else
                    {
					    move = UnityEngine.Mathf.Min(move + spurtEndDeceleration, fNoStamTempMax);
				    }
			    }
			    else
                {
				    if ( speedArraySum < fNoStaminaBorderLine ){
					    move = UnityEngine.Mathf.Max(move + noStaminaDeceleration, fNoStamTempMin);
				    }
				    else
                    {
					    move = UnityEngine.Mathf.Max(move + spurtEndDeceleration, fNoStamTempMax);
				    }
			    }
			    speedArray[speedIndex] = move;
                speedArraySum += speedArray[speedIndex];
			    speedIndex ++;
		    }
	    }

        // インデックス用
        speedArrayStruct = new SpeedArrayStruct();
        // Each entry pairs a speed with the sample position at which it took effect.
        speedArrayList = new System.Collections.ArrayList();
        // Samples every 30th frame; with this step, i % 30 is always 0. Frame 30 is recorded with
        // index 0, and a later sample is recorded with index i / 30 (frame 90 gives 3) only when
        // its speed differs from the last recorded one. Once the recorded speed equals the
        // SPEED_INJURY speed, nothing more is added. Frames past the finish hold 0.
        for (int i = 30; i < speedArray.Length; i += 30)
        {
            if (i == 30)
            {
                speedArrayStruct.index = 0;
                speedArrayStruct.speed = speedArray[i];
                speedArrayList.Add(speedArrayStruct);
            }
            else if (i % 30 == 0 && speedArrayStruct.speed != speedArray[i] && speedArrayStruct.speed != calcMoveDefault(RaceUtility.SPEED_INJURY))
            {
                speedArrayStruct.index = i / 30;
                speedArrayStruct.speed = speedArray[i];
                speedArrayList.Add(speedArrayStruct);
            }
        }
        // TrimToSize drops spare capacity; this list is the only frame data kept.
        speedArrayList.TrimToSize();

        // The frame array is released, so calcMiddleSpeedArray must not run after this point.
        speedArray = null;
    }


    // -------------- 気合、発走の計算  ------------ @

    /// <summary>
    /// 発走までの時間を計算する。
    /// </summary>
    /// <returns></returns>
    private int calcStartTime(){

        // Gate and excitement are summed before the lookup, so excitement shifts the row.
        int temp_start_value            = gate + excitement;
        int temp_time                   = calcGateTime(temp_start_value);
        // Scales the drawn slot by 30 / 10 with integer math: slot 4 gives 12 frames and slot 5
        // gives 15.
        return temp_time * 30 / 10;
    }

    /// <summary>
    /// 時間を抽選
    /// </summary>
    /// <param name="start_value"></param>
    /// <returns></returns>
    private int calcGateTime(int start_value){
        
	    int i  = 0;
	    int j  = 0;

	    // One draw decides the slot: the first column whose threshold exceeds it wins.
	    int rand_number = UnityEngine.Mathf.Abs(MyRand.getInstance().rand(100));

	    for (i = 0; i < RaceUtility.GATE_TIME_PARAMETER_NUM; i ++){

		    // Row i covers start values up to i * 100 + 100, so 250 starts at row 2. If that row
		    // has no threshold above the draw, the scan moves on to the next row, and a value that
		    // matches nothing yields slot 0.
		    if (start_value <= (i * 100 + 100))
            {
			    for (j = 0; j < RaceUtility.GATE_TIME_SPACE_NUM; j ++){
				    if (RaceUtility.gateTime[i, j] > rand_number)
                    {
					    return j;
				    }
			    }
		    }
	    }

	    return 0;
    }
    
    // 脚質
    private void setRunningStyleValue(){
	    // Unknown styles get 0, which selects the first row in both length tables.
	    switch (runningStyle){
                
		    case RaceUtility.FR:
			    runningStyleValue = fr;
			    break;

		    case RaceUtility.STALKER:
			    runningStyleValue = stalker;
			    break;

		    case RaceUtility.SOTP:
			    runningStyleValue = sotp;
			    break;

		    case RaceUtility.OFFER:
			    runningStyleValue = offer;
			    break;

		    default:
			    runningStyleValue = 0;
			    break;
	    }
    }

    private float setNoStaminaSpeed(bool spurt = false)
    {
	    // spurt false gives the plain no-stamina speed and true the spurt one, and unknown styles
	    // get the FR values. The results are table units, so callers pass them through
	    // calcMoveDefault.
	    if(!spurt) {
		    switch ( runningStyle){

			    case RaceUtility.FR:
				    return RaceUtility.SPEED_NO_STAMINA_FR;

			    case RaceUtility.STALKER:
				    return RaceUtility.SPEED_NO_STAMINA_STALKER;

			    case RaceUtility.SOTP:
				    return RaceUtility.SPEED_NO_STAMINA_SOTP;

			    case RaceUtility.OFFER:
				    return RaceUtility.SPEED_NO_STAMINA_OFFER;

			    default:
				    return RaceUtility.SPEED_NO_STAMINA_FR;
		    }
	    }else{
		    switch ( runningStyle){

			    case RaceUtility.FR:
				    return RaceUtility.SPEED_NO_STAMINA_SPURT_FR;

			    case RaceUtility.STALKER:
				    return RaceUtility.SPEED_NO_STAMINA_SPURT_STALKER;

			    case RaceUtility.SOTP:
				    return RaceUtility.SPEED_NO_STAMINA_SPURT_SOTP;

			    case RaceUtility.OFFER:
				    return RaceUtility.SPEED_NO_STAMINA_SPURT_OFFER;

			    default:
				    return RaceUtility.SPEED_NO_STAMINA_SPURT_FR;
		    }
	    }
    }


    /// <summary>
    /// 序盤距離を設定する。
    /// </summary>
    /// <param name="raceType">1の場合はペース補正を行う.</param>
    private void setstartDashTotalLength(int raceType, int racePace){

	    // Base start length per style; unknown styles use the FR length.
	    switch (runningStyle){
		    case RaceUtility.FR:
                startDashTotalLength = 1f * RaceUtility.START_DASH_BASE_DISTANCE_FR;
			    break;

		    case RaceUtility.STALKER:
                startDashTotalLength = 1f * RaceUtility.START_DASH_BASE_DISTANCE_STALKER;
			    break;

		    case RaceUtility.SOTP:
                startDashTotalLength = 1f * RaceUtility.START_DASH_BASE_DISTANCE_SOTP;
			    break;

		    case RaceUtility.OFFER:
                startDashTotalLength = 1f * RaceUtility.START_DASH_BASE_DISTANCE_OFFER;
			    break;

		    default:
                startDashTotalLength = 1f * RaceUtility.START_DASH_BASE_DISTANCE_FR;
			    break;
	    }

	    // The pace bias applies only when raceType is 1, and paces outside 0..4 fall back to 2.
	    if(raceType == 1){

		    if ( racePace < 0 || racePace > 4 ){
			    racePace = 2;
		    }

		    startDashTotalLength += RaceUtility.paceBiasStartDash[runningStyle, racePace];

		    // プラス補正がなかった時に距離が-になることがある。その対処
		    if ( startDashTotalLength < 0 ) {
			    startDashTotalLength = 0;
		    }
	    }

	    // 酷いことしてます。
	    int m = UnityEngine.Mathf.Abs(MyRand.getInstance().rand(100));

	    // Random extra length: runningStyleValue picks the first row whose bound i * 100 + 100 it
	    // fits (a value of 450 reads row 4). The first column whose plusM exceeds the draw m adds
	    // addStartDashLength[j]. The return ends the whole scan, and if nothing matches, the
	    // length stays as it is.
	    for (int i = 0; i < RaceUtility.FINISH_STARTDASH_METER_PARAMETER_NUM; i ++){
		    if (runningStyleValue <= ((i * 100) + 100)){
			    for (int j = 0; j < RaceUtility.FINISH_STARTDASH_METER_SPACE_NUM; j ++){

				    if (RaceUtility.plusM[i, j] > m){
					    startDashTotalLength += RaceUtility.addStartDashLength[j] * 1f;
					    return;
				    }
			    }
		    }
	    }
    }

    
    /// <summary>
    /// スパートの状態の距離を設定する。
    /// </summary>
    /// <param name="raceType">1の場合はペース補正を行う.</param>
    private void setSpurtLength(int raceType, int racePace){

	    // Same structure as the start length, using the spurt base tables; unknown styles use the
	    // FR base.
	    switch (runningStyle){
		    case RaceUtility.FR:
                spurtLengthBase = RaceUtility.SPURT_LENGTH_BASE_FR * 1f;
			    break;

		    case RaceUtility.STALKER:
                spurtLengthBase = RaceUtility.SPURT_LENGTH_BASE_STALKER * 1f;
			    break;

		    case RaceUtility.SOTP:
                spurtLengthBase = RaceUtility.SPURT_LENGTH_BASE_SOTP * 1f;
			    break;
		
		    case RaceUtility.OFFER:
                spurtLengthBase = RaceUtility.SPURT_LENGTH_BASE_OFFER * 1f;
			    break;

		    default:
                spurtLengthBase = RaceUtility.SPURT_LENGTH_BASE_FR * 1f;
			    break;
	    }

	    if(raceType == 1){

		    if ( racePace < 0 || racePace > 4 ){
			    racePace = 2;
		    }

		    spurtLengthBase += RaceUtility.paceBiasSpurt[runningStyle, racePace];

		    // The tight-turn spurt bias is added only when raceType is 1.
		    if (trackSmallTurning == 1)
            {
			    spurtLengthBase += RaceUtility.smallTurningSpurtBiasOnlineOnly[runningStyle];
		    }

		    // プラス補正がなかった時に距離が-になることがある。その対処
		    if ( spurtLengthBase < 0 ) {
			    spurtLengthBase = 0;
		    }
	    }

	    // 酷いことしてます。
	    int m = UnityEngine.Mathf.Abs(MyRand.getInstance().rand(100));

	    // Same row-and-column scan as for the start length, using spurtLength and addSpurtLength.
	    for (int i = 0; i < RaceUtility.SPURT_LENGTH_METER_SPACE; i ++){
		    if (runningStyleValue <= ((i * 100) + 100)){
			    for (int j = 0; j < RaceUtility.SPURT_LENGTH_METER_NUM; j ++){

				    if (RaceUtility.spurtLength[i, j] > m){
					    spurtLengthBase += RaceUtility.addSpurtLength[j] * 1f;
					    return;
   				    }
			    }
		    }
	    }
    }

    /// <summary>
    /// 中盤距離を設定する。
    /// </summary>
	private void setMiddleLength(){
        // Leftover distance between the start and the spurt. It goes negative if those two phases
        // exceed the track.
        middleLength = trackDistance - startDashTotalLength - spurtLengthBase;
	}

    // ------------------ ここからスピード系の計算 ------------------ @

    // 序盤の最大速度を設定する

    /// <summary>
    /// 序盤の最大速度を取得
    /// </summary>
    /// <param name="fCoNowSpeed">調整後のスピード(&gt;=0).</param>
    /// <returns>序盤の最大速度.</returns>
    private float getStartDashMaxSpeed(float fCoNowSpeed){
        
        // Linear in the adjusted speed: base + speed / denominator, then converted to per-frame
        // units.
        return calcMoveDefault(RaceUtility.getStartDashMaxSpeedBase + fCoNowSpeed / RaceUtility.getStartDashMaxSpeedDenominator);
    }

    /// <summary>
    /// 中盤の速度を設定する。
    /// </summary>
    private void setMiddleMaxSpeedAndConsumptionStamina(){

	    // Finds the bucket of trackDistance in middleSpeedMeter. Index 0 covers 0 to meter[0], a
	    // middle index i covers meter[i - 1] + 1 to meter[i], and the last index covers anything
	    // at or above its meter. The inner break stops at the first match. The ground picks the
	    // dirt, turf or all-weather speed table, while the stamina rate depends only on style and
	    // bucket. With no match, both values keep the zeros from setData.
	    switch (runningStyle){

		    // 逃げ
		    case RaceUtility.FR:
                for (int i = 0; i < RaceUtility.middleSpeedMeter.Length; i ++)
                {
				    if (i == 0)
                    {
					    if (trackDistance >= 0 && trackDistance <= RaceUtility.middleSpeedMeter[0])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtFrMeter[0]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedFrMeter[0]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwFrMeter[0]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumFr[0];
						    break;
					    }
				    }
				    else if (i == (RaceUtility.middleSpeedMeter.Length - 1))
                    {
					    if (trackDistance >= RaceUtility.middleSpeedMeter[i])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtFrMeter[i]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedFrMeter[i]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwFrMeter[i]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumFr[i];
						    break;
					    }
				    }
				    else
                    {
					    if (trackDistance >= (RaceUtility.middleSpeedMeter[i - 1] + 1) && trackDistance <= RaceUtility.middleSpeedMeter[i]){
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtFrMeter[i]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedFrMeter[i]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwFrMeter[i]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumFr[i];
						    break;
					    }
				    }
			    }
			    break;

		    // 先行
		    case RaceUtility.STALKER:
                // Same bucket search for STALKER, with its speed and stamina tables.
                for (int i = 0; i < RaceUtility.middleSpeedMeter.Length; i ++)
                {
				    if (i == 0){

					    if (trackDistance >= 0 && trackDistance <= RaceUtility.middleSpeedMeter[0])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtStalkerMeter[0]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedStalkerMeter[0]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwStalkerMeter[0]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumStalker[0];
						    break;
					    }
				    }
				    else if (i == (RaceUtility.middleSpeedMeter.Length - 1))
                    {
					    if (trackDistance >= RaceUtility.middleSpeedMeter[i])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtStalkerMeter[i]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedStalkerMeter[i]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwStalkerMeter[i]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumStalker[i];
						    break;
					    }
				    }
				    else
                    {
					    if (trackDistance >= (RaceUtility.middleSpeedMeter[i - 1] + 1) && trackDistance <= RaceUtility.middleSpeedMeter[i])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtStalkerMeter[i]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedStalkerMeter[i]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwStalkerMeter[i]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumStalker[i];
						    break;
					    }
				    }
			    }
			    break;

		    // 差し
		    case RaceUtility.SOTP:
                // Same bucket search for SOTP, with its speed and stamina tables.
                for (int i = 0; i < RaceUtility.middleSpeedMeter.Length; i ++)
                {
				    if (i == 0)
                    {

					    if (trackDistance >= 0 && trackDistance <= RaceUtility.middleSpeedMeter[0])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtSotpMeter[0]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedSotpMeter[0]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwSotpMeter[0]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumSotp[0];
						    break;
					    }
				    }
				    // 最後だったら
				    else if (i == (RaceUtility.middleSpeedMeter.Length - 1))
                    {
					    if (trackDistance >= RaceUtility.middleSpeedMeter[i])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtSotpMeter[i]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedSotpMeter[i]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwSotpMeter[i]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumSotp[i];
						    break;
					    }
				    }
				    else
                    {
					    if (trackDistance >= (RaceUtility.middleSpeedMeter[i - 1] + 1) && trackDistance <= RaceUtility.middleSpeedMeter[i])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtSotpMeter[i]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedSotpMeter[i]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwSotpMeter[i]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumSotp[i];
						    break;
					    }
				    }
			    }
			    break;

		    // 追込
		    case RaceUtility.OFFER:
                // Same bucket search for OFFER, with its speed and stamina tables.
                for (int i = 0; i < RaceUtility.middleSpeedMeter.Length; i ++)
                {
				    if (i == 0)
                    {

					    if (trackDistance >= 0 && trackDistance <= RaceUtility.middleSpeedMeter[0])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtOfferMeter[0]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedOfferMeter[0]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwOfferMeter[0]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumOffer[0];
						    break;
					    }
				    }
				    else if (i == (RaceUtility.middleSpeedMeter.Length - 1))
                    {
					    if (trackDistance >= RaceUtility.middleSpeedMeter[i])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtOfferMeter[i]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedOfferMeter[i]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwOfferMeter[i]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumOffer[i];
						    break;
					    }
				    }
				    else
                    {
					    if (trackDistance >= (RaceUtility.middleSpeedMeter[i - 1] + 1) && trackDistance <= RaceUtility.middleSpeedMeter[i])
                        {
						    if(trackDirt == 1)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedDirtOfferMeter[i]);
						    }else if(trackDirt == 0)
                            {
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedOfferMeter[i]);
						    }else{
							    middleMaxSpeed = calcMoveDefault(RaceUtility.middleSpeedAwOfferMeter[i]);
						    }
						    middleConsumptionStamina = RaceUtility.staminaLossMiddleNumOffer[i];
						    break;
					    }
				    }
			    }
			    break;
	    }
    }


    /// <summary>
    /// スパートの状態の速度を設定する。
    /// </summary>
    /// <param name="fCoNowSpeed"></param>
    /// <returns></returns>
	private float getSpurtMaxSpeed(float fCoNowSpeed){
		// Quadratic in the adjusted speed: doubling it quadruples the speed-dependent part of the
		// spurt speed.
		return calcMoveDefault(RaceUtility.getSpurtMaxSpeedBase + fCoNowSpeed * fCoNowSpeed / RaceUtility.getSpurtMaxSpeedDenominator);
    }
    
    
    /// <summary>
    /// 加速する時間を求める + ** 元を設定 **
    /// </summary>
    /// <param name="nRunningStyle">脚質.</param>
    /// <param name="nStAccelerate">加速力.</param>
    /// <returns></returns>
    private float getBaseAccelerateTime(int nRunningStyle, int nStAccelerate){

	    // The time falls linearly as acceleration rises: each style uses base minus accelerate /
	    // denominator, and unknown styles use FR.
	    float f_accelerateTime = 0f;

	    switch(nRunningStyle){

		    case RaceUtility.FR:
			    f_accelerateTime = RaceUtility.getStartDashAccelerateTimeFRBase - nStAccelerate / RaceUtility.getStartDashAccelerateTimeFRDenominator;
			    break;

		    case RaceUtility.STALKER:
			    f_accelerateTime = RaceUtility.getStartDashAccelerateTimeSTALKERBase - nStAccelerate / RaceUtility.getStartDashAccelerateTimeSTALKERDenominator;
			    break;

		    case RaceUtility.SOTP:
			    f_accelerateTime = RaceUtility.getStartDashAccelerateTimeSOTPBase - nStAccelerate / RaceUtility.getStartDashAccelerateTimeSOTPDenominator;
			    break;

		    case RaceUtility.OFFER:
			    f_accelerateTime = RaceUtility.getStartDashAccelerateTimeOFFERBase - nStAccelerate / RaceUtility.getStartDashAccelerateTimeOFFERDenominator;
			    break;

		    default:
			    f_accelerateTime = RaceUtility.getStartDashAccelerateTimeFRBase - nStAccelerate / RaceUtility.getStartDashAccelerateTimeFRDenominator;
			    break;
	    }

        // A result of 0 makes calcAccelerate return the target speed itself as the per-frame step.
        return 30 * f_accelerateTime;
    }


    /// <summary>
	/// 減速する時間を求める + ** 元を設定 **
    /// </summary>
    /// <param name="nRunningStyle">脚質.</param>
    /// <param name="nStAccelerate">加速力.</param>
    /// <returns></returns>
	private float getBaseDecelerationTime(int nRunningStyle, int nStAccelerate){

	    // Same form as the acceleration time, using the start-to-middle deceleration tables.
	    float f_DecelerationTime = 0f;

	    switch(nRunningStyle){

		    case RaceUtility.FR:
			    f_DecelerationTime	= RaceUtility.getStartDashDecelerationTimeFRBase - nStAccelerate / RaceUtility.getStartDashDecelerationTimeFRDenominator;
			    break;

		    case RaceUtility.STALKER:
			    f_DecelerationTime = RaceUtility.getStartDashDecelerationTimeSTALKERBase - nStAccelerate / RaceUtility.getStartDashDecelerationTimeSTALKERDenominator;
			    break;

		    case RaceUtility.SOTP:
			    f_DecelerationTime = RaceUtility.getStartDashDecelerationTimeSOTPBase - nStAccelerate / RaceUtility.getStartDashDecelerationTimeSOTPDenominator;
			    break;

		    case RaceUtility.OFFER:
			    f_DecelerationTime = RaceUtility.getStartDashDecelerationTimeOFFERBase - nStAccelerate / RaceUtility.getStartDashDecelerationTimeOFFERDenominator;
			    break;

		    default:
			    f_DecelerationTime = RaceUtility.getStartDashDecelerationTimeFRBase - nStAccelerate / RaceUtility.getStartDashDecelerationTimeFRDenominator;
			    break;
	    }

        return 30 * f_DecelerationTime;
    }

    
    /// <summary>
	/// スパート状態になるまでの加速にかかる時間を求める + ** 元を設定 **
    /// </summary>
    /// <param name="nRunningStyle">脚質.</param>
    /// <param name="nStAccelerate">加速力.</param>
    /// <returns></returns>
	private float getSpurtAccelerateTime(int nRunningStyle, int nStAccelerate){

		// Same form, using the spurt acceleration tables, for the climb from middle to spurt
		// speed.
		float f_SpurtAccelerateTime = 0f;

		switch(nRunningStyle){

			case RaceUtility.FR:
				f_SpurtAccelerateTime = RaceUtility.getSpurtAccelerateTimeFRBase - nStAccelerate / RaceUtility.getSpurtAccelerateTimeFRDenominator;
				break;

			case RaceUtility.STALKER:
				f_SpurtAccelerateTime = RaceUtility.getSpurtAccelerateTimeSTALKERBase - nStAccelerate / RaceUtility.getSpurtAccelerateTimeSTALKERDenominator;
				break;

			case RaceUtility.SOTP:
				f_SpurtAccelerateTime = RaceUtility.getSpurtAccelerateTimeSOTPBase - nStAccelerate / RaceUtility.getSpurtAccelerateTimeSOTPDenominator;
				break;

			case RaceUtility.OFFER:
				f_SpurtAccelerateTime = RaceUtility.getSpurtAccelerateTimeOFFERBase - nStAccelerate / RaceUtility.getSpurtAccelerateTimeOFFERDenominator;
				break;

			default:
				f_SpurtAccelerateTime = RaceUtility.getSpurtAccelerateTimeFRBase - nStAccelerate / RaceUtility.getSpurtAccelerateTimeFRDenominator;
				break;
		}

		return 30 * f_SpurtAccelerateTime;
	}


    /// <summary>
	/// スパート状態から一定の速度になるまでの減速にかかる時間を求める + ** 元を設定 **
    /// </summary>
    /// <param name="nRunningStyle">脚質.</param>
    /// <param name="nStAccelerate">加速力.</param>
    /// <returns></returns>
	private float getSpurtDecelerationTime(int nRunningStyle, int nStAccelerate){

		// Same form, using the spurt deceleration tables. Only the no-stamina fill uses it.
		float f_SpurtDecelerationTime = 0f;

		switch(nRunningStyle){

			case RaceUtility.FR:
				f_SpurtDecelerationTime = RaceUtility.getSpurtSubAccelTimeFRBase - nStAccelerate / RaceUtility.getSpurtSubAccelTimeFRDenominator;
				break;

			case RaceUtility.STALKER:
				f_SpurtDecelerationTime = RaceUtility.getSpurtSubAccelTimeSTALKERBase - nStAccelerate / RaceUtility.getSpurtSubAccelTimeSTALKERDenominator;
				break;

			case RaceUtility.SOTP:
				f_SpurtDecelerationTime = RaceUtility.getSpurtSubAccelTimeSOTPBase - nStAccelerate / RaceUtility.getSpurtSubAccelTimeSOTPDenominator;
				break;

			case RaceUtility.OFFER:
				f_SpurtDecelerationTime = RaceUtility.getSpurtSubAccelTimeOFFERBase - nStAccelerate / RaceUtility.getSpurtSubAccelTimeOFFERDenominator;
				break;

			default:
				f_SpurtDecelerationTime = RaceUtility.getSpurtSubAccelTimeFRBase - nStAccelerate / RaceUtility.getSpurtSubAccelTimeFRDenominator;
				break;
		}

		return 30 * f_SpurtDecelerationTime;
	}
	


    // ------------------ ここからかかり系の計算 ------------------ @

	private int setMiddleExcitementIn(float hi, float low){
        // rand(1000) scaled by 0.1 gives a one-decimal value compared against cumulative bounds.
        // With hi 5 and low 15, values below 5 give kakari, 5 up to below 15 give stall, and the
        // rest give normal.
        float   randomParam = UnityEngine.Mathf.Abs(MyRand.getInstance().rand(1000) * 0.1f);

		if (randomParam < hi)
        {
			return 1;
		}
        else if (randomParam < low)
        {
			return 2;
		}

		return 0;
    }
       
    // 最初に基礎パラメータに補正をかける 100以下は表示の段階で100で割る

    /// <summary>
	/// 適正馬体重乖離度 + 12 kgまでのスピード、スタミナ補正
    /// </summary>
    /// <param name="nWeight">調整後の重量.</param>
    /// <returns></returns>
	public int calcStaminaReductionByDeviationFromBestWeight(int nWeight){
        // Called with a negative weight difference. The first ten table values must match exactly;
        // after them come the closed ranges [w[11], w[10]] and [w[13], w[12]], and anything below
        // w[13] takes the last return. A difference that fits none of these returns 0.
        if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[0])
        {
            return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[0];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[1])
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[1];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[2])
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[2];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[3])
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[3];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[4])
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[4];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[5])
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[5];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[6])
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[6];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[7])
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[7];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[8])
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[8];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[9])
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[9];
        }
		else if (nWeight <= RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[10] &&
				  RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[11] <= nWeight)
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[10];
        }
		else if (nWeight <= RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[12] &&
				  RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[13] <= nWeight)
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[11];
        }
        else if (nWeight < RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[13])
        {
			return RaceUtility.calcStaminaReductionByDeviationFromBestWeightReturn[12];
        }
        else
        {
			return 0;
		}
	}

    /// <summary>
	/// ベスト～20kgマイナスまでのスピード補正
    /// </summary>
    /// <param name="nWeight">調整後の重量.</param>
    /// <returns></returns>
	public int calcMinusWeightSpeedReductionByDeviationFromBestWeight(int nWeight)
    {
        // Uses the same weight thresholds as the stamina lookup with the speed return table, so a
        // given difference lands on the same position in both.
        if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[0])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[0];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[1])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[1];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[2])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[2];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[3])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[3];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[4])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[4];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[5])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[5];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[6])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[6];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[7])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[7];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[8])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[8];
        }
        else if (nWeight == RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[9])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[9];
        }
        else if (nWeight <= RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[10]
            && RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[11] <= nWeight)
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[10];
        }
        else if (nWeight <= RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[12]
            && RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[13] <= nWeight)
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[11];
        }
        else if (nWeight < RaceUtility.calcStaminaReductionByDeviationFromBestWeightnWeight[13])
        {
            return RaceUtility.calcMinusSpeedReductionByDeviationFromBestWeightReturn[12];
        }
        else
        {
			return 0;
		}
	}

    /// <summary>
    /// 適正馬体重乖離度にてレースの速度補正を算出。
    /// </summary>
    /// <param name="nWeight"></param>
    /// <returns></returns>
	private int calcSpeedReductionByDeviationFromBestWeight(int nWeight){

        // For a positive difference, exact matches come first. Then come the ranges [w[10], w[11]]
        // and [w[12], w[13]], read upward, and anything above w[13] takes the last return.
        if (nWeight == RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[0])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[0];
        }
        else if (nWeight == RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[1])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[1];
        }
        else if (nWeight == RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[2])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[2];
        }
        else if (nWeight == RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[3])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[3];
        }
        else if (nWeight == RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[4])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[4];
        }
        else if (nWeight == RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[5])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[5];
        }
        else if (nWeight == RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[6])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[6];
        }
        else if (nWeight == RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[7])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[7];
        }
        else if (nWeight == RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[8])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[8];
        }
        else if (nWeight == RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[9])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[9];
        }
		else if (RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[10] <= nWeight &&
				  nWeight <= RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[11])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[10];
        }
		else if (RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[12] <= nWeight &&
				  nWeight <= RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[13])
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[11];
        }
        else if (RaceUtility.calcSpeedReductionByDeviationFromBestWeightnWeight[13] < nWeight)
        {
			return RaceUtility.calcSpeedReductionByDeviationFromBestWeightReturn[12];
        }
        else
        {
            return 0;
		}
    }


    /// <summary>
    /// 調教後の疲労によるスピード補正を算出。
    /// </summary>
    /// <param name="nCoTired">疲労.</param>
    /// <returns>疲労によるスピード補正値.</returns>
    private float calcSpeedReductionByTiredParamter(int nCoTired)
    {
        // Ten 100-wide buckets from 0 to 1000; values outside return 0.
        if (0 <= nCoTired && nCoTired <= 100)
        {
            return RaceUtility.calcSpeedReductionByTiredParamterReturn[0];
        }
        else if (100 < nCoTired && nCoTired <= 200)
        {
            return RaceUtility.calcSpeedReductionByTiredParamterReturn[1];
        }
        else if (200 < nCoTired && nCoTired <= 300)
        {
            return RaceUtility.calcSpeedReductionByTiredParamterReturn[2];
        }
        else if (300 < nCoTired && nCoTired <= 400)
        {
            return RaceUtility.calcSpeedReductionByTiredParamterReturn[3];
        }
        else if (400 < nCoTired && nCoTired <= 500)
        {
            return RaceUtility.calcSpeedReductionByTiredParamterReturn[4];
        }
        else if (500 < nCoTired && nCoTired <= 600)
        {
            return RaceUtility.calcSpeedReductionByTiredParamterReturn[5];
        }
        else if (600 < nCoTired && nCoTired <= 700)
        {
            return RaceUtility.calcSpeedReductionByTiredParamterReturn[6];
        }
        else if (700 < nCoTired && nCoTired <= 800)
        {
            return RaceUtility.calcSpeedReductionByTiredParamterReturn[7];
        }
        else if (800 < nCoTired && nCoTired <= 900)
        {
            return RaceUtility.calcSpeedReductionByTiredParamterReturn[8];
        }
        else if (900 < nCoTired && nCoTired <= 1000)
        {
            return RaceUtility.calcSpeedReductionByTiredParamterReturn[9];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 調教後の疲労によるスタミナ補正を算出。
    /// </summary>
    /// <param name="nCoTired">疲労.</param>
    /// <returns>疲労によるスタミナ補正値.</returns>
    private float calcStaminaReductionByTiredParamter(int nCoTired)
    {
        // Same buckets as the speed version. Since setData clamps tired to 1..1000, the call from
        // calcSpeedAndStamina always finds a bucket.
        if (0 <= nCoTired && nCoTired <= 100)
        {
            return RaceUtility.calcStaminaReductionByTiredParamterReturn[0];
        }
        else if (100 < nCoTired && nCoTired <= 200)
        {
            return RaceUtility.calcStaminaReductionByTiredParamterReturn[1];
        }
        else if (200 < nCoTired && nCoTired <= 300)
        {
            return RaceUtility.calcStaminaReductionByTiredParamterReturn[2];
        }
        else if (300 < nCoTired && nCoTired <= 400)
        {
            return RaceUtility.calcStaminaReductionByTiredParamterReturn[3];
        }
        else if (400 < nCoTired && nCoTired <= 500)
        {
            return RaceUtility.calcStaminaReductionByTiredParamterReturn[4];
        }
        else if (500 < nCoTired && nCoTired <= 600)
        {
            return RaceUtility.calcStaminaReductionByTiredParamterReturn[5];
        }
        else if (600 < nCoTired && nCoTired <= 700)
        {
            return RaceUtility.calcStaminaReductionByTiredParamterReturn[6];
        }
        else if (700 < nCoTired && nCoTired <= 800)
        {
            return RaceUtility.calcStaminaReductionByTiredParamterReturn[7];
        }
        else if (800 < nCoTired && nCoTired <= 900)
        {
            return RaceUtility.calcStaminaReductionByTiredParamterReturn[8];
        }
        else if (900 < nCoTired && nCoTired <= 1000)
        {
            return RaceUtility.calcStaminaReductionByTiredParamterReturn[9];
        }
        else
        {
            return 0;
        }
    }
	
	/// <summary>
	/// Maps the 0..10 aptitude to a base distance through RaceUtility.goodDistance; out-of-range
	/// steps give 0.
	/// </summary>
	private int calcGoodDistanceFromParameter(int nChGoodDistance){

		if ( nChGoodDistance >= 0 && nChGoodDistance < RaceUtility.goodDistance.Length ){
			return RaceUtility.goodDistance[nChGoodDistance];
		}

		return 0;
	}

    /// <summary>
    /// プラスで適正距離の幅。
    /// </summary>
    /// <param name="goodDistance">適正距離</param>
    /// <param name="distance">距離能力</param>
    /// <returns>適正距離の最大値</returns>
    private int getGoodDistanceMax(int goodDistance, int distance)
    {
        // 馬ごとの距離に応じて変更する推奨距離幅
        return goodDistance + (distance * 2) + 200;
    }
	
	/// <summary>
	/// Cuts stamina for a track outside the window [base, base + 2 * distance + 200]. Longer tracks
	/// read the Minus table and shorter ones the Plus table, in 100-wide steps up to 900 or more;
	/// inside the window or within 99 of an edge the result is 0. For example, base 1600 and
	/// distance 300 give a window up to 2400, so a 2700 track reads index 2 and a 1200 track reads
	/// index 3.
	/// </summary>
	private float calcStaminaReductionByDeviationFromGoodDistance(int nChGoodDistance, float fTrackDistance, int nStDistance)
    {
		// Track distance is truncated to whole units before the comparisons.
		int nChTrackDistance = (int)fTrackDistance;

		int nGoodDistance = calcGoodDistanceFromParameter(nChGoodDistance);
		int nMinusDiff = 0;

		// 適正距離の最大値
        int nGoodDistanceMax = getGoodDistanceMax(nGoodDistance, nStDistance);

		// 適正距離の最小値
        int nGoodDistanceMin = nGoodDistance;
        
		if(nChTrackDistance >= nGoodDistanceMax)
        {	// 予定距離が適性距離よりマイナスの場合のチェック(減らす距離の算出)
			nMinusDiff = nChTrackDistance - nGoodDistanceMax;
		
			if(nMinusDiff >= 900)
            {
				return RaceUtility.calcMinusStaminaReductionByDeviationFromGoodDistanceReturn[8];
            }
            else if (nMinusDiff >= 800)
            {
				return RaceUtility.calcMinusStaminaReductionByDeviationFromGoodDistanceReturn[7];
            }
            else if (nMinusDiff >= 700)
            {
				return RaceUtility.calcMinusStaminaReductionByDeviationFromGoodDistanceReturn[6];
            }
            else if (nMinusDiff >= 600)
            {
				return RaceUtility.calcMinusStaminaReductionByDeviationFromGoodDistanceReturn[5];
            }
            else if (nMinusDiff >= 500)
            {
				return RaceUtility.calcMinusStaminaReductionByDeviationFromGoodDistanceReturn[4];
            }
            else if (nMinusDiff >= 400)
            {
				return RaceUtility.calcMinusStaminaReductionByDeviationFromGoodDistanceReturn[3];
            }
            else if (nMinusDiff >= 300)
            {
				return RaceUtility.calcMinusStaminaReductionByDeviationFromGoodDistanceReturn[2];
            }
            else if (nMinusDiff >= 200)
            {
				return RaceUtility.calcMinusStaminaReductionByDeviationFromGoodDistanceReturn[1];
            }
            else if (nMinusDiff >= 100)
            {
				return RaceUtility.calcMinusStaminaReductionByDeviationFromGoodDistanceReturn[0];
            }
		}
        else if(nGoodDistanceMin >= nChTrackDistance)
        {	// 予定距離が適性距離よりプラスの場合のチェック(減らす距離の算出)
			nMinusDiff = nGoodDistanceMin - nChTrackDistance;
			if(nMinusDiff >= 900)
            {
				return RaceUtility.calcPlusStaminaReductionByDeviationFromGoodDistanceReturn[8];
            }
            else if (nMinusDiff >= 800)
            {
				return RaceUtility.calcPlusStaminaReductionByDeviationFromGoodDistanceReturn[7];
            }
            else if (nMinusDiff >= 700)
            {
				return RaceUtility.calcPlusStaminaReductionByDeviationFromGoodDistanceReturn[6];
            }
            else if (nMinusDiff >= 600)
            {
				return RaceUtility.calcPlusStaminaReductionByDeviationFromGoodDistanceReturn[5];
            }
            else if (nMinusDiff >= 500)
            {
				return RaceUtility.calcPlusStaminaReductionByDeviationFromGoodDistanceReturn[4];
            }
            else if (nMinusDiff >= 400)
            {
				return RaceUtility.calcPlusStaminaReductionByDeviationFromGoodDistanceReturn[3];
            }
            else if (nMinusDiff >= 300)
            {
				return RaceUtility.calcPlusStaminaReductionByDeviationFromGoodDistanceReturn[2];
            }
            else if (nMinusDiff >= 200)
            {
				return RaceUtility.calcPlusStaminaReductionByDeviationFromGoodDistanceReturn[1];
            }
            else if (nMinusDiff >= 100)
            {
				return RaceUtility.calcPlusStaminaReductionByDeviationFromGoodDistanceReturn[0];
            }
		}
		
		return 0;
	}

    /// <summary>
    /// 距離適性よる速度補正。
    /// </summary>
	private float calcSpeedReductionByDeviationFromGoodDistance(int nChGoodDistance, float fTrackDistance, int nStDistance){
		// Same window and 100-wide steps as the stamina version, using the speed tables.
		int nChTrackDistance = (int)fTrackDistance;

		int nGoodDistance = calcGoodDistanceFromParameter(nChGoodDistance);
		int nMinusDiff = 0;

		int nGoodDistanceMax = getGoodDistanceMax(nGoodDistance, nStDistance);
		int nGoodDistanceMin = nGoodDistance;
		
		if(nChTrackDistance >= nGoodDistanceMax){	// 予定距離が適性距離よりマイナスの場合のチェック(減らす距離の算出)

			nMinusDiff = nChTrackDistance - nGoodDistanceMax;

			if(nMinusDiff >= 900 ){
				return RaceUtility.calcMinusSpeedReductionByDeviationFromGoodDistanceReturn[8];
            }
            else if (nMinusDiff >= 800)
            {
				return RaceUtility.calcMinusSpeedReductionByDeviationFromGoodDistanceReturn[7];
            }
            else if (nMinusDiff >= 700)
            {
				return RaceUtility.calcMinusSpeedReductionByDeviationFromGoodDistanceReturn[6];
            }
            else if (nMinusDiff >= 600)
            {
				return RaceUtility.calcMinusSpeedReductionByDeviationFromGoodDistanceReturn[5];
            }
            else if (nMinusDiff >= 500)
            {
				return RaceUtility.calcMinusSpeedReductionByDeviationFromGoodDistanceReturn[4];
            }
            else if (nMinusDiff >= 400)
            {
				return RaceUtility.calcMinusSpeedReductionByDeviationFromGoodDistanceReturn[3];
            }
            else if (nMinusDiff >= 300)
            {
				return RaceUtility.calcMinusSpeedReductionByDeviationFromGoodDistanceReturn[2];
            }
            else if (nMinusDiff >= 200)
            {
				return RaceUtility.calcMinusSpeedReductionByDeviationFromGoodDistanceReturn[1];
            }
            else if (nMinusDiff >= 100)
            {
				return RaceUtility.calcMinusSpeedReductionByDeviationFromGoodDistanceReturn[0];
            }
		}
        else if(nGoodDistanceMin >= nChTrackDistance)
        {	// 予定距離が適性距離よりプラスの場合のチェック(減らす距離の算出)

			nMinusDiff = nGoodDistanceMin - nChTrackDistance;

			if(nMinusDiff >= 900 ){
				return RaceUtility.calcPlusSpeedReductionByDeviationFromGoodDistanceReturn[8];
            }
            else if (nMinusDiff >= 800)
            {
				return RaceUtility.calcPlusSpeedReductionByDeviationFromGoodDistanceReturn[7];
            }
            else if (nMinusDiff >= 700)
            {
				return RaceUtility.calcPlusSpeedReductionByDeviationFromGoodDistanceReturn[6];
            }
            else if (nMinusDiff >= 600)
            {
				return RaceUtility.calcPlusSpeedReductionByDeviationFromGoodDistanceReturn[5];
            }
            else if (nMinusDiff >= 500)
            {
				return RaceUtility.calcPlusSpeedReductionByDeviationFromGoodDistanceReturn[4];
            }
            else if (nMinusDiff >= 400)
            {
				return RaceUtility.calcPlusSpeedReductionByDeviationFromGoodDistanceReturn[3];
            }
            else if (nMinusDiff >= 300)
            {
				return RaceUtility.calcPlusSpeedReductionByDeviationFromGoodDistanceReturn[2];
            }
            else if (nMinusDiff >= 200)
            {
				return RaceUtility.calcPlusSpeedReductionByDeviationFromGoodDistanceReturn[1];
            }
            else if (nMinusDiff >= 100)
            {
				return RaceUtility.calcPlusSpeedReductionByDeviationFromGoodDistanceReturn[0];
            }
		}
		
		return 0;
	}

    /// <summary>
    /// 負担重量よる速度補正。
    /// </summary>
    private float calcSpeedReductionByTBearWeightParamter(int nCoBearWeight){
        // Weights at or below the first threshold take the first return; heavier weights must
        // match a threshold exactly, or the result is 0.
        if (nCoBearWeight <= RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[0])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[0];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[1])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[1];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[2])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[2];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[3])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[3];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[4])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[4];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[5])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[5];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[6])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[6];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[7])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[7];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[8])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[8];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[9])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[9];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[10])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[10];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[11])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[11];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[12])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[12];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[13])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[13];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[14])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[14];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[15])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[15];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[16])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[16];
        }
        else if (nCoBearWeight == RaceUtility.calcSpeedReductionByTBearWeightParamterWeight[17])
        {
			return RaceUtility.calcSpeedReductionByTBearWeightParamterReturn[17];
        }
        else
        {
			return 0;
		}
	}


    /// <summary>
    /// 負担重量よるスタミナ補正。
    /// </summary>
	private float calcStaminaReductionByTBearWeightParamter(int nCoBearWeight){
        // Same rule as the speed version: at or below the first threshold, or an exact match,
        // otherwise 0.
        if (nCoBearWeight <= RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[0])
        {
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[0];
        }
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[1]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[1];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[2]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[2];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[3]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[3];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[4]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[4];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[5]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[5];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[6]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[6];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[7]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[7];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[8]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[8];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[9]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[9];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[10]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[10];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[11]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[11];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[12]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[12];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[13]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[13];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[14]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[14];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[15]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[15];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[16]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[16];
		}
		else if(nCoBearWeight == RaceUtility.calcStaminaReductionByTBearWeightParamterWeight[17]){
			return RaceUtility.calcStaminaReductionByTBearWeightParamterReturn[17];
		}
		return 0;
	}


    /// <summary>
    /// 気性よって競り合い速度が異なる+**元を設定**
    /// </summary>
    /// <param name="nCoSpirit">気性</param>
    /// <returns>競り合い時の平均速度増減</returns>
    private float calcPlusSeriaiSpeedReductionBySpirit(int nCoSpirit){

        // Ten 100-wide spirit buckets. setData clamps spirit to 1..1000, so the call from
        // setParameter always finds a bucket.
        if (0 <= nCoSpirit && nCoSpirit <= 100){
            return RaceUtility.spurtCompetitionElevatedLevel[0];
        }
        else if (100 < nCoSpirit && nCoSpirit <= 200){
            return RaceUtility.spurtCompetitionElevatedLevel[1];
        }
        else if (200 < nCoSpirit && nCoSpirit <= 300){
            return RaceUtility.spurtCompetitionElevatedLevel[2];
        }
        else if (300 < nCoSpirit && nCoSpirit <= 400){
            return RaceUtility.spurtCompetitionElevatedLevel[3];
        }
        else if (400 < nCoSpirit && nCoSpirit <= 500){
            return RaceUtility.spurtCompetitionElevatedLevel[4];
        }
        else if (500 < nCoSpirit && nCoSpirit <= 600){
            return RaceUtility.spurtCompetitionElevatedLevel[5];
        }
        else if (600 < nCoSpirit && nCoSpirit <= 700){
            return RaceUtility.spurtCompetitionElevatedLevel[6];
        }
        else if (700 < nCoSpirit && nCoSpirit <= 800){
            return RaceUtility.spurtCompetitionElevatedLevel[7];
        }
        else if (800 < nCoSpirit && nCoSpirit <= 900){
            return RaceUtility.spurtCompetitionElevatedLevel[8];
        }
        else if (900 < nCoSpirit && nCoSpirit <= 1000){
            return RaceUtility.spurtCompetitionElevatedLevel[9];
        }
        else{
            return 0;
        }
    }

    // 気合の抽選処理を行う。
    public int calcExcitementPercent(int o_excitement_percent, int excitement_percent)
    {
        // Both bounds are cumulative and inclusive. With 60 and 90, draws up to 60 mean no
        // excitement, 61 to 90 mean excitement, and higher draws mean high excitement.
        int random_num				= UnityEngine.Mathf.Abs(MyRand.getInstance().rand(100));

        if (random_num <= o_excitement_percent)
        {
    		return RaceUtility.NO_EXCITEMENT;
    	}
        else if (random_num <= excitement_percent)
        {
    		return RaceUtility.EXCITEMENT;
    	}
        else
        {
    		return RaceUtility.HI_EXCITEMENT;
    	}
    }

    /// <summary>
    /// 加速を求める
    /// </summary>
    /// <param name="maxSpeed">達成速度.</param>
    /// <param name="firstSpeed">一秒までの速度.</param>
    /// <param name="time">加速秒数.</param>
    /// <returns>加速度.</returns>
	private float calcAccelerate(float maxSpeed, float firstSpeed, float time){

		// A zero time returns maxSpeed itself rather than a difference, so the change is made in a
		// single step.
		if (time == 0){
            return maxSpeed;
        }

        // Rate per frame, negative when the target is below the starting speed. For example, going
        // from 4 to 6 over 20 frames gives 0.1.
        return (maxSpeed - firstSpeed) / time;
    }

    /// <summary>
    /// 加速している時の距離を求める
    /// </summary>
    /// <param name="firstSpeed">一秒までの速度.</param>
    /// <param name="time">加速秒数.</param>
    /// <param name="accelerate">加速.</param>
    /// <returns></returns>
	private float calcAccelerateDistance(float firstSpeed, float time, float accelerate){
		// Distance v0 * t + a * t * t / 2, which equals the average of the start and end speeds
		// times t. From 4 to 6 over 20 frames: 4 * 20 + 0.5 * 0.1 * 400 = 100.
		return firstSpeed * time + 0.5f * accelerate * time * time;
    }


    /// <summary>
    /// スピードの代入と速度計算
    /// </summary>
    /// <param name="moveSpeed">移動スピード.</param>
    /// <param name="length">移動距離.</param>
    /// <param name="consumptionStamina">消費スタミナ.</param>
    /// <returns></returns>
    public static float calcConsumptionStamina(float moveSpeed, float length, float consumptionStamina){

		// A zero length returns 0 instead of dividing.
		if (length == 0){
            return 0f;
        }

		// Cost scales with the distance covered in the frame: 0.5 per frame at a rate of 3 per 10
		// costs 0.15.
		return (moveSpeed * (consumptionStamina / length));
    }

    private void calcMiddleSpeedArray(int mode, float maxSpeed, float length, float ConsumptionStamina, int upOrDown = 0, float acceleration = 0){
        float middleKakariArraySum = 0;
	    float f_TmpNowSpeed = 0;

	    // Appends one frame, starting from the previous frame's speed, or from maxSpeed for the
	    // very first frame.
	    if ( speedIndex != 0 ){
		    f_TmpNowSpeed = speedArray[speedIndex -1];
	    }else{
		    f_TmpNowSpeed = maxSpeed;
	    }

	    if ( upOrDown == 1 ){				// 高速状態

		    // Records that a kakari frame was written; getJockeyCommentNumber reads this later.
		    leastOneceKakariFlag = true;

		    // While at or below the kakari speed the rate is added, which can overshoot by less
		    // than one step, and the next frame then snaps to kakariMaxSpeed. For example, with
		    // max 10, rate 3 and previous 8, it writes 11 and then 10.
		    if (f_TmpNowSpeed <= maxSpeed ){
			    f_TmpNowSpeed += acceleration;
			    speedArray[speedIndex] = f_TmpNowSpeed;
                speedArraySum += speedArray[speedIndex];
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], length, ConsumptionStamina);
			    if ( debugNoStaminaLength == 0 && nowStamina <= 0){
				    debugNoStaminaLength = speedArraySum;
			    }			// スタミナを消費し切る距離

                if (nowStamina <= 0)
                {
				    noStaminaFlag = true;
			    }

			    speedIndex ++;
            }
            else
            {
                speedArray[speedIndex] = kakariMaxSpeed;
                middleKakariArraySum += speedArray[speedIndex];
                speedArraySum += speedArray[speedIndex];
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], length, ConsumptionStamina);
                if (debugNoStaminaLength == 0 && nowStamina <= 0)
                {
                    debugNoStaminaLength = speedArraySum;
                }			// スタミナを消費し切る距離

                if (nowStamina <= 0)
                {
                    noStaminaFlag = true;
                }

                speedIndex++;
            }

	    }else if ( upOrDown == 2){			// 失速状態
		    // Stall mirrors kakari: the rate is added while at or above stallMaxSpeed, and once
		    // below it the frame snaps to stallMaxSpeed.
		    if ( f_TmpNowSpeed >= maxSpeed ){
			    f_TmpNowSpeed += acceleration;
			    speedArray[speedIndex] = f_TmpNowSpeed;
                speedArraySum += speedArray[speedIndex];
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], length, ConsumptionStamina);
			    if ( debugNoStaminaLength == 0 && nowStamina <= 0){
				    debugNoStaminaLength = speedArraySum;
			    }			// スタミナを消費し切る距離

                if (nowStamina <= 0)
                {
				    noStaminaFlag = true;
			    }

			    speedIndex ++;
            }
            else
            {
                speedArray[speedIndex] = stallMaxSpeed;
                middleKakariArraySum += speedArray[speedIndex];
                speedArraySum += speedArray[speedIndex];
                nowStamina -= calcConsumptionStamina(speedArray[speedIndex], length, ConsumptionStamina);
                if (debugNoStaminaLength == 0 && nowStamina <= 0)
                {
                    debugNoStaminaLength = speedArraySum;
                }			// スタミナを消費し切る距離

                if (nowStamina <= 0)
                {
                    noStaminaFlag = true;
                }

                speedIndex++;
            }

	    }else if ( upOrDown == 0){			// 通常状態
		    // The normal state writes the target directly, so leaving a stall or changing the
		    // offset takes effect in one frame.
		    speedArray[speedIndex] = maxSpeed;
            speedArraySum += speedArray[speedIndex];
		    middleKakariArraySum += speedArray[speedIndex];
            nowStamina -= calcConsumptionStamina(speedArray[speedIndex], length, ConsumptionStamina);
		    if ( debugNoStaminaLength == 0 && nowStamina <= 0 ){
			    debugNoStaminaLength = speedArraySum;
		    }			// スタミナを消費し切る距離

            if (nowStamina <= 0)
            {
			    noStaminaFlag = true;
		    }

		    speedIndex ++;
        }
    }

    private void setInjury()
    {
    }

    private void setInjuryIndex(){
        // Stores the current frame index once the covered distance reaches injuryLength before the
        // finish. Each later call past that point overwrites it.
        if (speedArraySum >= trackDistance - injuryLength){
		    injuryIndex = speedIndex;
	    }
    }

    /// <summary>
    /// 実況用コメントフラグを返す。
    /// </summary>
    /// <returns></returns>
    private int getJockeyCommentNumber(){
	    // Checked in priority order: both flags first, then stamina only, then kakari only.
	    if (noStaminaFlag && leastOneceKakariFlag){
		    return JOCKEY_COMMENT_NO_STAMINA_KAKARI;
	    }

	    if(noStaminaFlag){
		    return JOCKEY_COMMENT_NO_STAMINA;
	    }

	    if(leastOneceKakariFlag){
		    return JOCKEY_COMMENT_KAKARI;
	    }

	    return JOCKEY_COMMENT_NO_COMMENT;
    }




    /// <summary>
    /// オッズ補正専用のマックススピードを計算。
    /// </summary>
    /// <param name="speed">スピード</param>
    /// <param name="runningStyle">脚質</param>
    /// <returns>オッズ補正専用のマックススピード</returns>
    private float calcOddsMaxSpeed(float speed, int runningStyle)
    {
        // Only styles from FR to OFFER are capped, each at maxSpeedOfOddsOnly for that style;
        // other styles return the speed unchanged.
        if (runningStyle >= RaceUtility.FR && runningStyle <= RaceUtility.OFFER)
        {
            float maxSpeed = RaceUtility.maxSpeedOfOddsOnly[runningStyle];
            if (speed > maxSpeed)
            {
                speed = maxSpeed;
            }
        }

        return speed;
    }

    /// <summary>
    /// 芝か砂かのチェックをする
    /// </summary>
    void calcOddsSpeedMinusDirt()
    {
        // Same ground-experience factors that setParameter applies to the start and spurt max
        // speeds, here applied to oddsSpeed.
        if (trackDirt == 1 && dirt >= 0 && dirt < RaceUtility.dirtRate.Length)
        {
            oddsSpeed *= (100f - RaceUtility.dirtRate[dirt]) * 0.01f;
        }
        else if (trackDirt == 0 && dirt >= 0 && dirt < RaceUtility.noDirtRate.Length)
        {
            oddsSpeed *= (100f - RaceUtility.noDirtRate[dirt]) * 0.01f;
        }
        else if (trackDirt == 2 && dirt >= 0 && dirt < RaceUtility.allWeatherRate.Length)
        {
            oddsSpeed *= (100f - RaceUtility.allWeatherRate[dirt]) * 0.01f;
        }
    }

    // get set

    public int spirit 
	{ 
		get{ return _spirit; }
		set { _spirit = value; }
	}

    public int goodDistance
	{ 
        get { return _goodDistance; } 
        set { _goodDistance = value; }
	}

    public int accelerate 
	{ 
		get { return _accelerate; } 
		set { _accelerate = value; }
	}

    public int stamina 
	{ 
		get { return _stamina; } 
		set { _stamina = value; }
	}

    public int temperament 
	{ 
		get { return _temperament; } 
		set { _temperament = value; }
	}

    public int gate 
	{ 
		get { return _gate; } 
		set { _gate = value; }
	}

    public float nowSpeed 
	{ 
		get { return _nowSpeed; } 
		set { _nowSpeed = value; }
	}

    public float nowStamina 
	{ 
		get { return _nowStamina; } 
		set { _nowStamina = value; }
	}

    public float calcStamina 
	{ 
		get { return _calcStamina; } 
		set { _calcStamina = value; }
	}

    public string horseName 
	{ 
		get { return _horseName; } 
		set { _horseName = value; }
	}

    public int horseNumber 
	{ 
		get { return _horseNumber; } 
		set { _horseNumber = value; }
	}

    public float startDashMaxSpeed 
	{ 
		get { return _startDashMaxSpeed; } 
		set { _startDashMaxSpeed = value; }
	}

    /// <summary>
    /// After getSpeedArray this holds the speed with any kakari cuts, not the value setParameter
    /// computed.
    /// </summary>
    public float spurtMaxSpeed 
	{ 
		get { return _spurtMaxSpeed; } 
		set { _spurtMaxSpeed = value; }
	}

    public float middleMaxSpeed 
	{ 
		get { return _middleMaxSpeed; } 
		set { _middleMaxSpeed = value; }
	}

    public float startDashMiddleLength 
	{ 
		get { return _startDashMiddleLength; } 
		set { _startDashMiddleLength = value; }
	}

    public float kakariMaxSpeed 
	{ 
		get { return _kakariMaxSpeed; } 
		set { _kakariMaxSpeed = value; }
	}

    public float startDashAccelLength 
	{ 
		get { return _startDashAccelLength; } 
		set { _startDashAccelLength = value; }
	}

    public float startDashMaxSpeedLength 
	{ 
		get { return _startDashMaxSpeedLength; } 
		set { _startDashMaxSpeedLength = value; }
	}
    public float remainingMiddleLength
    {
        get { return _remainingMiddleLength; }
        set { _remainingMiddleLength = value; }
    }

    /// <summary>
    /// Spirit-based value in per-frame units, set in setParameter.
    /// </summary>
    public float seriaiSpeed 
	{ 
		get { return _seriaiSpeed; } 
		set { _seriaiSpeed = value; }
	}

    public float spurtLengthBase 
	{ 
		get { return _spurtLengthBase; } 
		set { _spurtLengthBase = value; }
	}

    public float spurtLength 
	{ 
		get { return _spurtLength; } 
		set { _spurtLength = value; }
	}

    public float middleSpurtLength
    {
        get { return _middleSpurtLength; }
        set { _middleSpurtLength = value; }
    }
    public int excitement 
	{ 
		get { return _excitement; } 
		set { _excitement = value; }
	}

    /// <summary>
    /// Gate delay in frames; getSpeedArray writes this many zero frames first.
    /// </summary>
    public int startWait
	{ 
		get { return _startWait; } 
		set { _startWait = value; }
	}

    public int[] blockArray
	{ 
		get { return _blockArray; } 
		set { _blockArray = value; }
	}

    /// <summary>
    /// setInjuryIndex reads this as a distance before the finish.
    /// </summary>
    public float injuryLength
	{ 
		get { return _injuryLength; } 
		set { _injuryLength = value; }
	}

    /// <summary>
    /// Distance at which stamina first reached zero, or 0 if it never did during the running
    /// phases.
    /// </summary>
    public float debugNoStaminaLength
	{ 
		get { return _debugNoStaminaLength; } 
		set { _debugNoStaminaLength = value; }
	}

    public float debugSeriaiSecond
	{ 
		get { return _debugSeriaiSecond; } 
		set { _debugSeriaiSecond = value; }
	}

    /// <summary>
    /// setData resets this to 0, so it counts kakari entries of the current run only.
    /// </summary>
    public int kakariCount
	{ 
		get { return _kakariCount; } 
		set { _kakariCount = value; }
	}

    /// <summary>
    /// コメントで実況用の番号
    /// </summary>
    public int raceCommonNumber
    {
        get { return _raceCommonNumber; }
        set { _raceCommonNumber = value; }
    }

    /// <summary>
    /// Copy of startWait taken by initialize.
    /// </summary>
    public int raceCommonGateTime
	{ 
		get { return _raceCommonGateTime; } 
		set { _raceCommonGateTime = value; }
	}

    /// <summary>
    /// Per-frame rate; it is negative when the middle speed is lower than the start speed.
    /// </summary>
    public float startDashMiddleDeceleration
	{ 
		get { return _startDashMiddleDeceleration; } 
		set { _startDashMiddleDeceleration = value; }
	}

    /// <summary>
    /// Stamina per STAMINA_LOSS_MIDDLE_METER of distance, from the style and distance bucket.
    /// </summary>
    public float middleConsumptionStamina
	{ 
		get { return _middleConsumptionStamina; } 
		set { _middleConsumptionStamina = value; }
	}

    public int runningStyle
    {
        get { return _runningStyle; }
        set { _runningStyle = value; }
    }

    /// <summary>
    /// Stamina left when the middle phase ended.
    /// </summary>
    public float competitionStamina
	{ 
		get { return _competitionStamina; } 
		set { _competitionStamina = value; }
	}

    /// <summary>
    /// Seventh power of the scaled ability total. calcWinOdds divides it by the sum over all
    /// horses.
    /// </summary>
    public float indexSupportRateCalculation
    {
        get { return _indexSupportRateCalculation; }
        set { _indexSupportRateCalculation = value; }
    }

    /// <summary>
    /// Null until getSpeedArray runs, so initializeOdds leaves it unset.
    /// </summary>
    public System.Collections.ArrayList speedArrayList
    {
        get { return _speedArrayList; }
        set { _speedArrayList = value; }
    }
}
