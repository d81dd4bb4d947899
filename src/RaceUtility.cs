using UnityEngine;

/// <summary>
/// The race simulation's table: running styles, race grades, the speed, stamina and excitement
/// parameters RaceSpeeds reads, and the course facts and labels of each racetrack id. Speeds are in
/// metres per second and UNIT_FRAME turns them into metres per frame (30 frames a second); lengths
/// are metres; rates are percents cut from a speed or stamina. Arrays indexed by an aptitude or
/// condition run 0..10 (10 best); arrays indexed by a 1..1000 ability run in bands of 100.
/// These values are the race-calculation base LoadCalcRaceBase picks for every version.
/// </summary>
public class RaceUtility
{
	// 脚質 (OneRaceHorseData.running_style)
	public const int FR = 0;			// 逃げ
	/// <summary>
	/// The four style values 0..3 also pick the rows of the [style, pace] grids and the entries of
	/// the four-entry per-style arrays further down.
	/// </summary>
	public const int STALKER = 1;		// 先行
	public const int SOTP = 2;			// 差し
	public const int OFFER = 3;			// 追込

	// レースの格 (OneRaceRaceData.rank): 0 new, 1..4 classes, 5 open, 6..11 graded (G3, G2, G1, Jpn3, Jpn2, Jpn1)
	public const int OLD_YOUNG = 0;
	public const int GENERAL = 1;
	public const int STAKES = 5;
	public const int OP = 6;
	public const int OP_ST = 7;
	public const int G1_NILSON = 8;
	public const int SPECIFIED_OTHERS = 9;
	public const int OVERSEA = 10;
	public const int G1_PROGRESS = 11;

	// 気合
	public const int NO_EXCITEMENT = 0;
	public const int EXCITEMENT = 1;
	public const int HI_EXCITEMENT = 2;

	/// <summary>
	/// These are static fields, not consts, and the arrays are shared: writing a field or an array
	/// element changes it for every reader for the rest of the run.
	/// </summary>
	public static int HORSE_AMOUNT = 12;
	/// <summary>
	/// Multiplying a speed by this gives metres per frame, e.g. 16.5 m/s * (1/30) = 0.55 m each
	/// frame.
	/// </summary>
	public static float UNIT_FRAME = 1f / 30f;
	public static float HORSE_BODY_SIZE = 2.4f;
	public static float HORSE_ALL_SIZE = 2.5f;

	// ----- 気合・かかり -----
	public static int[] excitementBias = { -100, -80, -60, -40, -20, 0, 20, 40, 60, 80, 100 };	// 調子 → 気性に加算
	/// <summary>
	/// excitementBias above has 11 entries, one per condition 0..10, with 0 at condition 5. These
	/// cumulative tables have 10 entries each: the no-excitement one climbs evenly 50..95, and the
	/// excitement one starts at 80 and ends at 99.
	/// </summary>
	public static int[] calcStartExitementNO = { 50, 55, 60, 65, 70, 75, 80, 85, 90, 95 };		// 累積%: 気合なし
	public static int[] calcStartExitementEX = { 80, 83, 86, 89, 91, 93, 95, 97, 98, 99 };		// 累積%: 気合
	public static float TIME_EXCITEMENT = 5f;													// 判定間隔(秒)
	public static float[] changeExcitementHi = { 4, 3.5f, 3, 2.5f, 2, 1.5f, 1.2f, 1, 0.6f, 0.3f };			// %: かかる
	public static float[] changeExcitementLow = { 2, 1.8f, 1.6f, 1.4f, 1.2f, 1, 0.8f, 0.6f, 0.4f, 0.2f };	// %: 失速
	public static float EXCITEMENT_HI = 8f;
	public static float EXCITEMENT_LOW = 4f;
	public static float HI_EXCITEMENT_HI = 15f;
	public static float HI_EXCITEMENT_LOW = 6f;
	public static float SPEED_EXCITEMENT_HI = 17f;
	public static float SPEED_EXCITEMENT_LOW = 15f;
	public static float RATIO_OF_SPEED_TO_SLOW_IF_IT_TAKES_IT_ONCE = 2f;
	public static float RATIO_OF_SPEED_TO_SLOW_IF_IT_TAKES_IT_MORE_THAN_ONCE = 3f;

	// ----- ゲート: 10 bands of gate + excitement, 10 delays of 0.1 s, cumulative % -----
	public static int GATE_TIME_PARAMETER_NUM = 10;
	public static int GATE_TIME_SPACE_NUM = 10;
	/// <summary>
	/// Row i is a band and column j a delay. The last column is forced to 100 so each row totals
	/// 100%, and (int) truncates. Row 0 uses base 0.75: 25, 43, … 92, then 100. Row 9 uses base
	/// 0.30: 70, 91, …, so higher bands put more of the 100% in the earliest delays.
	/// </summary>
	public static int[,] gateTime = I(10, 10, (i, j) => j == 9 ? 100 : (int)(100f * (1f - Mathf.Pow(0.75f - 0.05f * i, j + 1))));

	// ----- 序盤 -----
	public static float START_DASH_BASE_DISTANCE_FR = 400f;
	public static float START_DASH_BASE_DISTANCE_STALKER = 300f;
	public static float START_DASH_BASE_DISTANCE_SOTP = 200f;
	public static float START_DASH_BASE_DISTANCE_OFFER = 150f;
	public static int FINISH_STARTDASH_METER_PARAMETER_NUM = 10;
	public static int FINISH_STARTDASH_METER_SPACE_NUM = 5;
	/// <summary>
	/// The shape matches the NUM constants above: 10 rows and 5 columns, one column per
	/// addStartDashLength entry. Row 0 gives 22, 44, 66, 88, 100 and row 9 gives 13, 26, 39, 52,
	/// 100. Only the last column is forced, so every row ends at 100.
	/// </summary>
	public static int[,] plusM = I(10, 5, (i, j) => j == 4 ? 100 : (j + 1) * (22 - i));		// 脚質値の帯 → 累積%
	public static float[] addStartDashLength = { 0, 25, 50, 75, 100 };
	public static float getStartDashMaxSpeedBase = 16f;
	public static float getStartDashMaxSpeedDenominator = 1000f;
	/// <summary>
	/// Each value comes as a Base and a Denominator pair. The acceleration bases rise 3, 3.2, 3.4,
	/// 3.6 from FR to OFFER, while all four deceleration pairs are the same 3 and 1000.
	/// </summary>
	public static float getStartDashAccelerateTimeFRBase = 3f;
	public static float getStartDashAccelerateTimeFRDenominator = 1000f;
	public static float getStartDashAccelerateTimeSTALKERBase = 3.2f;
	public static float getStartDashAccelerateTimeSTALKERDenominator = 1000f;
	public static float getStartDashAccelerateTimeSOTPBase = 3.4f;
	public static float getStartDashAccelerateTimeSOTPDenominator = 1000f;
	public static float getStartDashAccelerateTimeOFFERBase = 3.6f;
	public static float getStartDashAccelerateTimeOFFERDenominator = 1000f;
	public static float getStartDashDecelerationTimeFRBase = 3f;
	public static float getStartDashDecelerationTimeFRDenominator = 1000f;
	public static float getStartDashDecelerationTimeSTALKERBase = 3f;
	public static float getStartDashDecelerationTimeSTALKERDenominator = 1000f;
	public static float getStartDashDecelerationTimeSOTPBase = 3f;
	public static float getStartDashDecelerationTimeSOTPDenominator = 1000f;
	public static float getStartDashDecelerationTimeOFFERBase = 3f;
	public static float getStartDashDecelerationTimeOFFERDenominator = 1000f;

	// ----- 中盤: distance bands 0..1000, 1001..1400, ..., 2201..2600, 2601 and up -----
	public static int[] middleSpeedMeter = { 1000, 1400, 1800, 2200, 2600, 2601 };
	/// <summary>
	/// Each series has six entries, one per middleSpeedMeter band, falling 0.1 a band. FR turf
	/// gives 16.5, 16.4, … about 16.0, so a 2000 m race (band 1801..2200, index 3) reads about
	/// 16.2. Each later style starts 0.05 lower, dirt 0.4 below turf and AW 0.2 below turf.
	/// </summary>
	public static float[] middleSpeedFrMeter = L(16.5f, -0.1f, 6);
	public static float[] middleSpeedStalkerMeter = L(16.45f, -0.1f, 6);
	public static float[] middleSpeedSotpMeter = L(16.4f, -0.1f, 6);
	public static float[] middleSpeedOfferMeter = L(16.35f, -0.1f, 6);
	public static float[] middleSpeedDirtFrMeter = L(16.1f, -0.1f, 6);
	public static float[] middleSpeedDirtStalkerMeter = L(16.05f, -0.1f, 6);
	public static float[] middleSpeedDirtSotpMeter = L(16f, -0.1f, 6);
	public static float[] middleSpeedDirtOfferMeter = L(15.95f, -0.1f, 6);
	public static float[] middleSpeedAwFrMeter = L(16.3f, -0.1f, 6);
	public static float[] middleSpeedAwStalkerMeter = L(16.25f, -0.1f, 6);
	public static float[] middleSpeedAwSotpMeter = L(16.2f, -0.1f, 6);
	public static float[] middleSpeedAwOfferMeter = L(16.15f, -0.1f, 6);
	public static float MIDDLE_SPEED_DEFICIT = 0.2f;

	// ----- スタミナ: cost per STAMINA_LOSS_MIDDLE_METER metres run -----
	public static float STAMINA_LOSS_MIDDLE_METER = 100f;
	/// <summary>
	/// These also have six entries, as many as the distance bands, falling by 1: FR 18..13 and
	/// STALKER 17..12. SOTP and OFFER share the same 16..11 series in separate arrays.
	/// </summary>
	public static float[] staminaLossMiddleNumFr = L(18f, -1f, 6);
	public static float[] staminaLossMiddleNumStalker = L(17f, -1f, 6);
	public static float[] staminaLossMiddleNumSotp = L(16f, -1f, 6);
	public static float[] staminaLossMiddleNumOffer = L(16f, -1f, 6);
	public static float STAMINA_LOSS_START_NUM = 10f;
	public static float STAMINA_LOSS_MIDDLE_NUM_EXCITEMENT_HI = 20f;
	public static float STAMINA_LOSS_MIDDLE_NUM_EXCITEMENT_LOW = -5f;
	public static float STAMINA_LOSS_SPURT_NUM_FR = 20f;
	public static float STAMINA_LOSS_SPURT_NUM_STALKER = 15f;
	public static float STAMINA_LOSS_SPURT_NUM_SOTP = 10f;
	public static float STAMINA_LOSS_SPURT_NUM_OFFER = 10f;
	public static float STAMINA_LOSS_COMPETITION_NUM = 10f;
	/// <summary>
	/// The no-stamina speeds climb 0.2 per style from FR to OFFER, and the spurt variants sit
	/// exactly 1 m/s above them.
	/// </summary>
	public static float SPEED_NO_STAMINA_FR = 14f;
	public static float SPEED_NO_STAMINA_STALKER = 14.2f;
	public static float SPEED_NO_STAMINA_SOTP = 14.4f;
	public static float SPEED_NO_STAMINA_OFFER = 14.6f;
	public static float SPEED_NO_STAMINA_SPURT_FR = 15f;
	public static float SPEED_NO_STAMINA_SPURT_STALKER = 15.2f;
	public static float SPEED_NO_STAMINA_SPURT_SOTP = 15.4f;
	public static float SPEED_NO_STAMINA_SPURT_OFFER = 15.6f;
	public static float SPEED_INJURY = 5f;

	// ----- スパート -----
	public static float SPURT_LENGTH_BASE_FR = 300f;
	public static float SPURT_LENGTH_BASE_STALKER = 400f;
	public static float SPURT_LENGTH_BASE_SOTP = 500f;
	public static float SPURT_LENGTH_BASE_OFFER = 600f;
	public static int SPURT_LENGTH_METER_SPACE = 10;
	public static int SPURT_LENGTH_METER_NUM = 5;
	/// <summary>
	/// This is the same formula and shape as plusM, but a separate array, so editing one leaves the
	/// other as it is.
	/// </summary>
	public static int[,] spurtLength = I(10, 5, (i, j) => j == 4 ? 100 : (j + 1) * (22 - i));
	public static float[] addSpurtLength = { 0, 25, 50, 75, 100 };
	public static float getSpurtMaxSpeedBase = 16.2f;
	public static float getSpurtMaxSpeedDenominator = 350000f;
	public static float getSpurtAccelerateTimeFRBase = 5f;
	public static float getSpurtAccelerateTimeFRDenominator = 250f;
	public static float getSpurtAccelerateTimeSTALKERBase = 5f;
	public static float getSpurtAccelerateTimeSTALKERDenominator = 250f;
	public static float getSpurtAccelerateTimeSOTPBase = 5f;
	public static float getSpurtAccelerateTimeSOTPDenominator = 250f;
	public static float getSpurtAccelerateTimeOFFERBase = 5f;
	public static float getSpurtAccelerateTimeOFFERDenominator = 250f;
	public static float getSpurtSubAccelTimeFRBase = 2f;
	public static float getSpurtSubAccelTimeFRDenominator = 1000f;
	public static float getSpurtSubAccelTimeSTALKERBase = 2f;
	public static float getSpurtSubAccelTimeSTALKERDenominator = 1000f;
	public static float getSpurtSubAccelTimeSOTPBase = 2f;
	public static float getSpurtSubAccelTimeSOTPDenominator = 1000f;
	public static float getSpurtSubAccelTimeOFFERBase = 2f;
	public static float getSpurtSubAccelTimeOFFERDenominator = 1000f;
	public static float SPURT_COMPETITION_DECELERATION_TIME = 2f;
	/// <summary>
	/// This gives ten steps of 0.05, from 0.05 to 0.5.
	/// </summary>
	public static float[] spurtCompetitionElevatedLevel = L(0.05f, 0.05f, 10);		// 気性の帯 → 競り合い加速(m/s)

	// ----- ペース (0 high .. 4 slow): [style, pace] -----
	public static int[,] paceRateStyle = { { 30, 60, 85, 95, 100 }, { 15, 40, 70, 90, 100 }, { 10, 30, 60, 85, 100 }, { 5, 15, 40, 70, 100 } };
	/// <summary>
	/// paceRateStyle rows are cumulative and end at 100: FR reaches 85 by pace 2, OFFER only 40.
	/// Here pace 2 gives 0 for every style, and s is never 1.5, so no style row is all zero. At
	/// pace 0, FR gets +30 and OFFER -30, and pace 4 reverses both.
	/// </summary>
	public static float[,] paceBiasStartDash = F(4, 5, (s, p) => (1.5f - s) * (2 - p) * 10f);
	/// <summary>
	/// This has the opposite sign and twice the scale of the start-dash bias: at pace 0 FR gets -60
	/// and OFFER +60, and at pace 4 OFFER gets -60.
	/// </summary>
	public static float[,] paceBiasSpurt = F(4, 5, (s, p) => (s - 1.5f) * (2 - p) * 20f);
	public static float[] smallTurningSpurtBiasOnlineOnly = { 50, 25, -25, -50 };
	public static float[] maxSpeedOfOddsOnly = { 1000, 1000, 1000, 1000 };

	// ----- 適正・状態: % cut by aptitude 0..10 -----
	public static float[] dirtRate = L(3f, -0.3f, 11);			// ダートの最大速度
	/// <summary>
	/// dirtRate above falls from 3 at aptitude 0 to about 0 at 10, with float steps of 0.3. This
	/// table stays 0 through aptitude 5 and then grows 0.3 a step to 1.5.
	/// </summary>
	public static float[] noDirtRate = { 0, 0, 0, 0, 0, 0, 0.3f, 0.6f, 0.9f, 1.2f, 1.5f };	// 芝の最大速度
	public static float[] allWeatherRate = L(1.5f, -0.15f, 11);	// AWの最大速度
	/// <summary>
	/// Each series runs from its start value at aptitude 0 down to 0 at aptitude 10. The plain
	/// rates start at 10 and the *SpeedRate ones at 5, so aptitude 4 costs 6% and 3%.
	/// </summary>
	public static float[] slopeRate = L(10f, -1f, 11);
	public static float[] smallTurningRate = L(10f, -1f, 11);
	public static float[] smallTurningSpeedRate = L(5f, -0.5f, 11);
	public static float[] clockwiseRate = L(10f, -1f, 11);
	public static float[] clockwiseSpeedRate = L(5f, -0.5f, 11);
	public static float[] antiClockwiseRate = L(10f, -1f, 11);
	public static float[] antiClockwiseSpeedRate = L(5f, -0.5f, 11);
	public static float[] conditionStaminaRate = L(10f, -1f, 11);
	public static float[] conditionSpeedRate = L(5f, -0.5f, 11);
	// [condition 0 good .. 3 bad, bad-track aptitude]
	public static float[,] minusTrack = F(4, 11, (c, a) => c * (10 - a) * 0.5f);
	/// <summary>
	/// Row 0 (good track) and column 10 (best aptitude) are all zero. At condition 3 with aptitude
	/// 2, turf gives 3*8*0.5 = 12, dirt 7.2 and AW 4.8.
	/// </summary>
	public static float[,] minusTrackDirt = F(4, 11, (c, a) => c * (10 - a) * 0.3f);
	public static float[,] minusTrackAllWeather = F(4, 11, (c, a) => c * (10 - a) * 0.2f);

	// ----- 距離: good window is goodDistance[g] .. + 2 * distance + 200; cuts per 100 m outside -----
	public static int[] goodDistance = { 1000, 1100, 1200, 1300, 1400, 1600, 1800, 2000, 2200, 2400, 2600 };
	/// <summary>
	/// There are nine steps each, the k-th being (k+1) times the first. Below the window the
	/// stamina cut runs 6..54 and the speed cut 3..27. Above it the speed cut runs 5..45, while the
	/// stamina cut stays 0 throughout.
	/// </summary>
	public static float[] calcMinusStaminaReductionByDeviationFromGoodDistanceReturn = L(6f, 6f, 9);
	public static float[] calcMinusSpeedReductionByDeviationFromGoodDistanceReturn = L(3f, 3f, 9);
	public static float[] calcPlusStaminaReductionByDeviationFromGoodDistanceReturn = L(0f, 0f, 9);
	public static float[] calcPlusSpeedReductionByDeviationFromGoodDistanceReturn = L(5f, 5f, 9);

	// ----- 馬体重: kg from the best weight; 1..10 each, then 11..15, 16..20, beyond -----
	public static int[] calcStaminaReductionByDeviationFromBestWeightnWeight = { -1, -2, -3, -4, -5, -6, -7, -8, -9, -10, -11, -15, -16, -20 };
	/// <summary>
	/// The Return tables have 13 entries, matching the bands in the header: ten single-kg steps,
	/// then 11..15, 16..20 and beyond. The stamina bounds are negative and the speed bounds
	/// positive. A 13 kg deviation lands in band index 10: stamina 6, speed 4.
	/// </summary>
	public static int[] calcStaminaReductionByDeviationFromBestWeightReturn = { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 6, 8, 12 };
	public static int[] calcMinusSpeedReductionByDeviationFromBestWeightReturn = { 0, 0, 0, 1, 1, 1, 2, 2, 2, 3, 4, 6, 10 };
	public static int[] calcSpeedReductionByDeviationFromBestWeightnWeight = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 15, 16, 20 };
	public static int[] calcSpeedReductionByDeviationFromBestWeightReturn = { 0, 0, 0, 1, 1, 1, 2, 2, 2, 3, 4, 6, 10 };

	// ----- 負担重量 50..67 kg, 疲労 bands of 100 -----
	public static float[] calcSpeedReductionByTBearWeightParamterWeight = L(50f, 1f, 18);
	public static float[] calcSpeedReductionByTBearWeightParamterReturn = L(0f, 0.5f, 18);
	public static float[] calcStaminaReductionByTBearWeightParamterWeight = L(50f, 1f, 18);
	public static float[] calcStaminaReductionByTBearWeightParamterReturn = L(0f, 1f, 18);
	/// <summary>
	/// There are ten bands. The fifth gives speed 3 and stamina 6, and the last jumps to 12 and 25.
	/// </summary>
	public static float[] calcSpeedReductionByTiredParamterReturn = { 0, 0, 1, 2, 3, 4, 5, 7, 9, 12 };
	public static float[] calcStaminaReductionByTiredParamterReturn = { 0, 0, 2, 4, 6, 8, 10, 14, 18, 25 };

	/// <summary>
	/// Each element is a + d * i computed afresh rather than as a running sum, so float error does
	/// not build up along the series.
	/// </summary>
	static float[] L(float a, float d, int n)
	{
		float[] r = new float[n];
		for (int i = 0; i < n; i++) r[i] = a + d * i;
		return r;
	}

	/// <summary>
	/// Row i and column j receive f(i, j). The result is n rows by m columns, which GetLength(0)
	/// and GetLength(1) report.
	/// </summary>
	static int[,] I(int n, int m, System.Func<int, int, int> f)
	{
		int[,] r = new int[n, m];
		for (int i = 0; i < n; i++) for (int j = 0; j < m; j++) r[i, j] = f(i, j);
		return r;
	}

	/// <summary>
	/// This is the float twin of I, used for the bias and track-condition grids.
	/// </summary>
	static float[,] F(int n, int m, System.Func<int, int, float> f)
	{
		float[,] r = new float[n, m];
		for (int i = 0; i < n; i++) for (int j = 0; j < m; j++) r[i, j] = f(i, j);
		return r;
	}

	// ----- コース (racetrack ids as RaceCourses and OneRaceData.checkVisibleParam use them) -----

	/// <summary>0 右回り, 1 左回り.</summary>
	public static int checkDataForDirectionFromTrackID(int trackId, bool flag)
	{
		// Fourteen ids turn left. Any other id, including one out of range, gives 0.
		return System.Array.IndexOf(new int[] { 3, 4, 6, 11, 13, 16, 17, 18, 19, 20, 21, 23, 24, 26 }, trackId) >= 0 ? 1 : 0;
	}

	/// <summary>1 when the track has a steep slope.</summary>
	public static int checkDataForSlopeFromTrackID(int trackId, bool flag)
	{
		// Any id outside these fourteen, including one out of range, gives 0.
		return System.Array.IndexOf(new int[] { 2, 4, 5, 6, 8, 13, 16, 17, 18, 19, 20, 22, 23, 25 }, trackId) >= 0 ? 1 : 0;
	}

	/// <summary>1 when the track is a small, tight one.</summary>
	public static int checkDataForSmallTurningFromTrackID(int trackId, bool flag)
	{
		// There are twelve small-track ids, and every other id gives 0.
		return System.Array.IndexOf(new int[] { 0, 1, 2, 9, 13, 16, 17, 19, 20, 22, 23, 25 }, trackId) >= 0 ? 1 : 0;
	}

	/// <summary>
	/// 枠番 (1..8) of horse number no (1-based) among count runners: up to 8 runners one a
	/// bracket; with more, the last count - 8 brackets hold two each.
	/// </summary>
	public static int getHelmetColor(int no, int count)
	{
		// With count 12, single is 4: horses 1..4 take brackets 1..4, 5 and 6 share 5, 7 and 8
		// share 6, and horse 12 gets 4 + 9/2 = 8. With 16 runners, single is 0 and every bracket
		// holds two.
		int single = count <= 8 ? 8 : 16 - count;
		// Integer division pairs the horses after single: (no - single + 1) / 2 is 1 for the first
		// two of them, 2 for the next two, and so on.
		return no <= single ? no : single + (no - single + 1) / 2;
	}

	// ----- 表示名 (Localiz.str 620..673) -----
	public static string getStringFromRankId(int rank) { return Localiz.str[620 + rank]; }
	/// <summary>
	/// Ranks take entries 620..631 (ranks 0..11), so track ids 0..30 take 632..662, just below the
	/// ground entries.
	/// </summary>
	public static string getStringFromTrackId(int trackId) { return Localiz.str[632 + trackId]; }
	/// <summary>
	/// Ground values 0..2 take 663..665, and weather 0..3 takes 666..669.
	/// </summary>
	public static string getStringFromTrackType(int ground) { return Localiz.str[663 + ground]; }
	public static string getStringFromWeather(int weather) { return Localiz.str[666 + weather]; }
	/// <summary>
	/// Conditions 0..3 take 670..673, the last entry of the block. Every reader adds its offset
	/// with no range check, so a value outside these ranges reads another block's entry or throws
	/// past 848.
	/// </summary>
	public static string getStringFromCondition(int condition) { return Localiz.str[670 + condition]; }
}
