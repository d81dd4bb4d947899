/*
 * Turns the live state of a race into scrolling, typed-out commentary lines. Each frame, Update
 * does two things: it latches a few race facts (the rear third at 1000 m to go, whether the leader
 * at that point ever lost the lead) and it steps a display state machine. When a new comment is
 * needed, setComment pops the commentary phase from a two-slot stack. The matching setCommentXxx
 * handler fills placeholder values, draws a random text variant through getCommentary into
 * commentReserveList, and writes the next phase. checkCommentPhase runs only after a handler sets
 * doChecking, and it either queues one-shot interrupts in the upper slot or moves the main slot to
 * the spurt or finish phases. setSentence then cuts the reserved text into lines of at most 18
 * visible characters across four reused labels, and updateCommentaryIndex passes the subject horse
 * to the race camera.
 */
using System;
using System.Collections;
using UnityEngine;

using System.Xml.XPath;

/// <summary>
/// temporaryRaceHorses and oneRaceData must be assigned before Start, because Start reads the
/// race's course data and every Update dereferences the ranking. External code drives the
/// commentary through startBeforeComment, startRaceComment, skipRaceComment and forceCommentaryEnd,
/// and it polls the isCommentary* queries to know when to start the race or leave the scene.
/// </summary>
public class RaceCommentary : MonoBehaviour
{
	// debug用
	bool DEBUG_COMMENTARY = false;

	/// <summary>
	/// Display states of Update. The normal cycle is SET_COMMENT, then MOVE_SENTENCE, then
	/// STREAM_STRING, then back to MOVE_SENTENCE while more lines follow, or to WAIT, and WAIT
	/// leads to SET_COMMENT again. START only clears isStop before choosing the first comment.
	/// </summary>
	private const int	PHASE_STOP				= 0;	// 実況停止中
	private const int	PHASE_START				= 1;	// 実況開始準備
	private const int	PHASE_SET_COMMENT		= 2;	// 実況位相セット
	private const int	PHASE_MOVE_SENTENCE		= 3;	// 文章移動
	private const int	PHASE_STREAM_STRING		= 4;	// 文字表示開始
	private const int	PHASE_WAIT				= 5;	// 読終ウェイト

	/// <summary>
	/// Marks the upper phaseStack slot as empty, so peekPhase falls back to the main slot.
	/// </summary>
	private const int	COMMENT_PHASE_NO_STACKED		= -1;
	/// <summary>
	/// Commentary phases are compared by numeric order, not only for equality:
	/// isCommentaryLastCorner treats anything at 130 or above as past the last corner, checkKakari
	/// acts only below 200, and setReplaceCommentRace switches to the result ranking from 210. New
	/// phases must keep this ordering.
	/// </summary>
	private const int	COMMENT_PHASE_BEFORE_RACE		= 0;
	private const int	COMMENT_PHASE_BEFORE_START		= 10;
	private const int	COMMENT_PHASE_START				= 20;
	private const int	COMMENT_PHASE_AFTER_START		= 30;
	private const int	COMMENT_PHASE_INITIATIVE		= 40;
	private const int	COMMENT_PHASE_RANK_LEAD			= 50;
	private const int	COMMENT_PHASE_RANK_MIDDLE		= 60;
	private const int	COMMENT_PHASE_RANK_LAST			= 70;
	private const int	COMMENT_PHASE_RANK_RETURN		= 80;
	private const int	COMMENT_PHASE_TIME_1000M		= 100;
	private const int	COMMENT_PHASE_INJURY			= 110;
	private const int	COMMENT_PHASE_FRONT_STAND		= 120;
	private const int	COMMENT_PHASE_LAST_CORNER		= 130;
	private const int	COMMENT_PHASE_SPURT				= 200;
	private const int	COMMENT_PHASE_BEFORE_GOALT		= 205;
	private const int	COMMENT_PHASE_RANK_FIRST		= 210;
	private const int	COMMENT_PHASE_RANK_SECOND		= 220;
	private const int	COMMENT_PHASE_AFTER_GOAL		= 230;
	private const int	COMMENT_PHASE_END				= 240;

	// 文章関連の定義
	private const int	SENTENCE_LINE_WAIT			= 10;		// 文章流しの折り返し時間
	/// <summary>
	/// Of the four stored labels, three rows are visible and the fourth is the one being recycled
	/// while the text scrolls.
	/// </summary>
	private const int	SENTENCE_LINE_BASE_NUM		= 3;		// 文章の表示行数
	private const int	SENTENCE_LINE_NUM			= 4;		// 文章の格納行数
	private const int	SENTENCE_CHAR_NUM			= 18;		// 文章１行辺りの文字最大数
	/// <summary>
	/// At 10 units per frame, one scroll step of 50 takes 5 frames. With tempoUpFlag the speed
	/// doubles to 20, so 20, 40, 60 reaches 50 in 3 frames. PHASE_WAIT leaves only when timeCount
	/// exceeds SENTENCE_LINE_WAIT, which is 11 frames.
	/// </summary>
	private const float	SENTENCE_MOVE_UP_SPEED		= 10.0f;	// 文章移動の速さ
	private const float	SENTENCE_DISTANCE			= 50.0f;	// 文章移動値

	/// <summary>
	/// First argument to getCommentary, selecting a block of the text data. setCommentSpurt also
	/// reuses the values 11 to 16 as plain variant numbers inside the spurt block.
	/// </summary>
	private const int	COMMENT_BLOCK_BEFORE_RACE		= 0;
	private const int	COMMENT_BLOCK_BEFORE_START		= 1;
	private const int	COMMENT_BLOCK_START				= 2;
	private const int	COMMENT_BLOCK_AFTER_START		= 3;
	private const int	COMMENT_BLOCK_INITIATIVE		= 4;
	private const int	COMMENT_BLOCK_RANK_LEAD			= 5;
	private const int	COMMENT_BLOCK_RANK_MIDDLE		= 6;
	private const int	COMMENT_BLOCK_RANK_LAST			= 7;
	private const int	COMMENT_BLOCK_TIME_1000M		= 8;
	private const int	COMMENT_BLOCK_FRONT_STAND		= 9;
	private const int	COMMENT_BLOCK_LAST_CORNER		= 10;
	private const int	COMMENT_BLOCK_INJURY			= 11;
	private const int	COMMENT_BLOCK_SPURT				= 12;
	private const int	COMMENT_BLOCK_RANK_FIRST		= 13;
	private const int	COMMENT_BLOCK_RANK_SECOND		= 14;
	private const int	COMMENT_BLOCK_AFTER_GOAL		= 15;
	private const int	COMMENT_BLOCK_END				= 16;

	// フェーズスタック
	private const int	COMMENT_PHASE_STACK_MIN			= 0;
	/// <summary>
	/// Slot 0 holds the main flow of the commentary. Slot 1 holds a one-shot interrupt, which
	/// peekPhase returns first.
	/// </summary>
	private const int	COMMENT_PHASE_STACK_MAX			= 1;

	// コース種別
	private const int	GROUND_TYPE_TURF				= 0;
	/// <summary>
	/// Matched against raceData.ground to pick the course condition and the last-corner table.
	/// </summary>
	private const int	GROUND_TYPE_DIRT				= 1;
	private const int	GROUND_TYPE_AW					= 2;

	// スタート判定
	private const int	COMMENT_START_WAIT_HI01			= 3;
	/// <summary>
	/// startWait bands used by setReplaceCommentInit: at most 3 is the best start, 4 to 9 a good
	/// start, 20 to 24 slightly late, and 25 to 29 late. Values from 10 to 19 fall in no band.
	/// </summary>
	private const int	COMMENT_START_WAIT_HI02			= 9;
	private const int	COMMENT_START_WAIT_HI03			= 24;
	private const int	COMMENT_START_WAIT_HI04			= 29;

	// 判定用の値
	private const float	COMMENT_NO_STAMINA_DISTANCE			= 5.0f;
	/// <summary>
	/// COMMENT_NO_STAMINA_DISTANCE is how far behind the leader a horse must be before
	/// setReplaceCommentNoStamina names it. COMMENT_PHASE_LAST_SPURT is the remaining distance to
	/// lengthToRun at which checkCommentPhase starts the spurt sequence.
	/// </summary>
	private const float	COMMENT_PHASE_LAST_SPURT			= 300.0f;
	private const int	COMMENT_RACE_LENGTH_LONG			= 3000;
	private const int	COMMENT_RACE_LENGTH_SHORT			= 1200;
	private const int	COMMENT_RACE_LENGTH_1000_MINIMUM	= 1800;
	/// <summary>
	/// Gaps to the horse ahead, counted in HORSE_BODY_SIZE units, for setCommentRankMiddle: 4 or
	/// more, 2 or more, 1 or more, and anything smaller.
	/// </summary>
	private const float	COMMENT_RANK_BODY_MAX01				= 4.0f;
	private const float	COMMENT_RANK_BODY_MAX02				= 2.0f;
	private const float	COMMENT_RANK_BODY_MAX03				= 1.0f;
	/// <summary>
	/// Leader-to-last spread, counted in HORSE_ALL_SIZE units, for setCommentRankLast: 15 or more
	/// counts as a long field and under 8 as a tight one.
	/// </summary>
	private const int	COMMENT_RANK_LAST_RANGE_BETWEEN_LONG	= 15;
	private const int	COMMENT_RANK_LAST_RANGE_BETWEEN_SHORT	= 8;
	/// <summary>
	/// Compared with raceData.race_type. Any other value gets a blank line in place of the 1000 m
	/// time comment.
	/// </summary>
	private const int	RACE_TYPE_CENTRAL					= 1;
	private const int	RACE_TYPE_LOCAL						= 0;
	/// <summary>
	/// raceData.racePace values for central races, matched in setCommentTime1000m. Any value
	/// outside 1 to 4 falls to the last, fastest branch.
	/// </summary>
	private const int	CENTRAL_RACE_PACE_SLOW				= 4;
	private const int	CENTRAL_RACE_PACE_MIDDLE_SLOW		= 3;
	private const int	CENTRAL_RACE_PACE_MIDDLE			= 2;
	private const int	CENTRAL_RACE_PACE_MIDDLE_HI			= 1;
	/// <summary>
	/// Seconds for the first 1000 m in local races: 62 or more is slow, 58.5 up to but not
	/// including 62 is average, and below 58.5 is fast.
	/// </summary>
	private const float	COMMENT_PASS_1000M_SLOW				= 62.0f;
	private const float	COMMENT_PASS_1000M_HI				= 58.5f;
	/// <summary>
	/// A lead of at least 4 HORSE_ALL_SIZE units counts as a clear margin in several spurt steps. A
	/// winner whose win odds are at least 30 gets the upset comment.
	/// </summary>
	private const int	COMMENT_SPURT_RANGE_BETWEEN_LEADER_LONGER	= 4;
	private const float	COMMENT_WIN_ODDS					= 30.0f;

	/// <summary>
	/// Source of ranking (horse indices in running order), resultRanking, timeAtFirst5F and
	/// playSlowMotion. Code in this class reads it into RaceCollisions locals.
	/// </summary>
	public RaceHorses		temporaryRaceHorses;		// レース中の馬情報
	/// <summary>
	/// raceData supplies the course, distance, grade, pace and race id. horseDataList, indexed by
	/// horse index, supplies mine_flg and temperament.
	/// </summary>
	public OneRaceData		oneRaceData;				// レースデータ
	/// <summary>
	/// Found lazily on the first updateCommentaryIndex call and looked up again while it stays
	/// null.
	/// </summary>
	private RaceCamera		raceCamera;					// 実況対象を伝えるカメラ

	/// <summary>
	/// Indexed by horse index, the child order under "horses". This is not rank order, so rank
	/// positions must go through ranking[...] first.
	/// </summary>
	private RaceHorse[]	horseList = new RaceHorse[RaceUtility.HORSE_AMOUNT];	// コメンタリーから参照する馬リスト
	/// <summary>
	/// Position of the top visible row. Row n is placed SENTENCE_DISTANCE * n lower.
	/// </summary>
	private Vector3 		sentenceBasePosition = new Vector3(-300, -320, -1);				// 文章の位置
	/// <summary>
	/// currentString is the slice of at most 18 visible characters being typed now. commentReserve
	/// is what is left of the current reserved line for the next setSentence call.
	/// </summary>
	private string			currentString = string.Empty;				// 文章ブロックで現在処理している文字列
	private string			commentReserve = string.Empty;				// 文章ブロックで次に表示する文字列
	/// <summary>
	/// Four labels used round robin through currentLineIndex, so the oldest line's label is
	/// overwritten with new text.
	/// </summary>
	private RaceCommentary.Sentence[]	sentence;	// 文章ブロック
	private RaceCommentary.Comment		comment	= new RaceCommentary.Comment();		// コメント管理用の構造体
	private RaceCommentaryReplace	commentaryReplaceTable = new RaceCommentaryReplace();	// コメンタリー置換テーブル
	private RaceCommentaryString		commentaryStringData = new RaceCommentaryString();		// コメンタリーテキストデータ保持用の構造体
	/// <summary>
	/// Lines chosen by the last handler. setSentence removes entries from the front, and an empty
	/// list keeps Update in PHASE_SET_COMMENT.
	/// </summary>
	private ArrayList			commentReserveList;		// 予約コメントリスト
	/// <summary>
	/// currentLineNum counts the lines shown so far. Below 3, new lines are placed directly. From 3
	/// on, every new line first scrolls the block up.
	/// </summary>
	private int				currentLineNum;				// 現在の文章表示位置
	/// <summary>
	/// Label slot for the next line, wrapped modulo SENTENCE_LINE_NUM in Update.
	/// </summary>
	private int				currentLineIndex;			// 現在の文章表示index
	private int				phase;						// フェイズ
	private int				characterCount;				// 文字表示用カウント
	/// <summary>
	/// Set by setCommentBeforeGoal and cleared once the leader finishes. It doubles both the scroll
	/// speed and the typing rate.
	/// </summary>
	private bool				tempoUpFlag;				// 待ち時間短縮フラグ
	private int				timeCount;					// 待ち時間用カウント
	private float				moveDistance;				// 文章移動の走行距離
	/// <summary>
	/// Chosen in setSentence. True means more text follows, so the display scrolls straight to the
	/// next line instead of waiting.
	/// </summary>
	private bool				multiLine;					// 行数表示(2行以上の表示はTRUE）
	/// <summary>
	/// Cleared by Update when every character has been shown, or earlier by a Typewriter StopEvent
	/// through eventListener.
	/// </summary>
	private bool				isStreaming;				// 文章送り中（TRUEは文章送り中）
	/// <summary>
	/// Set by the before-start and after-goal handlers, so that after their text PHASE_WAIT goes to
	/// PHASE_STOP and picks no further comment. PHASE_START clears it.
	/// </summary>
	private bool				isStop;						// コメント終了フラグ
	/// <summary>
	/// The label being typed into, kept so Update can grow its text each frame.
	/// </summary>
	private UILabel			currentLabel;				// ラベル

	//_____________________________________________________________________________
	/* コメントクラス */
	public class Sentence
	{
		/// <summary>
		/// Pairs one display row's object with the typing component whose stop event is wired in
		/// Start.
		/// </summary>
		public GameObject		labelObject;				// ラベルオブジェクト
		public Typewriter		typeWriter;				// タイプライターオブジェクト（１文字ずつ表示する奴）
	}

	/* コメント管理用のクラス */
	public class Comment
	{
		/// <summary>
		/// Per-race commentary state. Each did* flag is a one-shot latch, so each event is
		/// commented on at most once per race.
		/// </summary>
		public GameObject		raceManagerObject;			// RACE MANAGERを保持
		public GameObject[]	raceHorsesObject;			// HORSES を保持
		public int[]				phaseStack;					// スタック
		public bool				doChecking;					// チェック処理の実行
		public bool				didCheck1000m;				// 1000チェック済
		public bool				didCheckStand;				// 正面にさしかかったか
		public bool				didCheckLastCorner;			// 最終コーナー
		public bool				didCheckLastSpurt;			// スパートコメント済
		public bool				didCheckLast1000m;			// 最後の1000チェック済
		public bool				didFirstRank;				// 序盤のランクコメント済
		public bool				didLastRank;				// 巻き返し中のランクコメント済
		/// <summary>
		/// Updated by setCommentRankLead on every lead comment after the first. Comparing the two
		/// tells whether the leader changed since the previous lead comment.
		/// </summary>
		public int					leadingHorseIndex;			// 先頭だった馬の現在のインデックス
		public int					leadingHorsePrevIndex;		// 現在の先頭馬の前の先頭馬のインデックス
		/// <summary>
		/// Distances measured along the leader's distanceTravelled, past which the front-stand or
		/// last-corner comment is queued. The default 99999 means the check never fires on courses
		/// without an entry.
		/// </summary>
		public int					checkLastStandLenth		= 99999;	// 正面スタンド通過チェック距離
		public int					checkLastCornerLength		= 99999;	// 最終コーナーチェック距離
		/// <summary>
		/// Step of the spurt sequence: 0, 10, 20, 100, 200, 210, 220, 230, 240, 250, then 300. Step
		/// 300 repeats until the phase changes.
		/// </summary>
		public int					phaseLastSpurt;				// スパートコメント位相
		/// <summary>
		/// Rank position (index into ranking) of the next horse for the middle-of-field comments.
		/// It starts at 1 because position 0 is covered by the lead comment.
		/// </summary>
		public int					currentRank				= 1;		// 現在チェック済ランク
		/// <summary>
		/// Horse indices that were in the rear third when the leader had 1000 m left.
		/// setCommentRankFirst uses it to detect a come-from-behind winner.
		/// </summary>
		public ArrayList			check1000mPassFromBackList;	// 1000mチェック時に後方1/3に居た馬番リスト
		/// <summary>
		/// Stays true only while the leader recorded at 1000 m to go keeps the lead. It is false
		/// for good after any other horse heads the ranking.
		/// </summary>
		public bool				check1000mTopNoRemoved			= true;	// 1000mチェック時の1位馬から先頭交替していなければtrue
		public int					check1000mTNR_TopIndex			= -1;	// 1000mチェック時の1位馬
		public int					rachHorsesCount;			// 馬数
		public bool				startWait03;				// スタート時 位置取りに大きな変動無し
		public bool				startWait07;				// スタート時 位置取りにやや変動ありか絶好
		/// <summary>
		/// Seconds for the first 1000 m, including the fraction, compared with COMMENT_PASS_1000M_*
		/// thresholds.
		/// </summary>
		public float				pass1000mTime;				// 1000mチェック時のタイム
		/// <summary>
		/// Horse index of the favourite (popularityRank 1). It stays -1 until setReplaceCommentInit
		/// finds one.
		/// </summary>
		public int					popularityRankIndex			= -1;	// 1番人気の馬
		/// <summary>
		/// Leader recorded at spurt steps 0, 200 and 300, so later steps can tell whether the lead
		/// has changed hands.
		/// </summary>
		public int					spurt1stNo;				// スパート コメント実行時の1位

		/* フェーズスタック取り出し処理 */
		public int peekPhase( bool removeStack=false )
		{
			// An interrupt in slot 1 takes priority. With removeStack it is consumed, so the next
			// call returns slot 0 again. Example: {60, 100} returns 100 and leaves {60, -1}. The
			// main flow then resumes at 60, because interrupt handlers do not write slot 0.
			if( phaseStack[1] != COMMENT_PHASE_NO_STACKED )
			{
				int retPhase = phaseStack[1];
				if( removeStack )
				{
					phaseStack[1] = COMMENT_PHASE_NO_STACKED;
				}
				return retPhase;
			}
			return phaseStack[0];
		}
		/* フェーズセットにセットする */
		public void setPhase( int index, int phase )
		{
			// Index must be 0 or 1. Writing slot 0 while slot 1 holds an interrupt does not cancel
			// that interrupt.
			phaseStack[index] = phase;
		}
	}

	/* コンストラクタ */
	void Awake()
	{
		// 初期設定
		comment.raceManagerObject = GameObject.Find( "horses" );
		// horseList[i] is the RaceHorse on the i-th child of "horses". This is the horse index
		// used by every ranking array.
		if( comment.raceManagerObject != null )
		{
			Transform horsesTransform = comment.raceManagerObject.transform;
			comment.raceHorsesObject	= new GameObject[ RaceUtility.HORSE_AMOUNT ];
			comment.rachHorsesCount	= 0;
			for( int i=0; i < RaceUtility.HORSE_AMOUNT; i++ )
			{
				Transform child = horsesTransform.GetChild( i );
				if( child != null )
				{
					comment.raceHorsesObject[i]	= child.gameObject;
					horseList[i]					= comment.raceHorsesObject[i].GetComponent<RaceHorse>();
					comment.rachHorsesCount++;
				}
			}
		}
		// The display starts idle with the main slot at BEFORE_RACE and no interrupt. Display
		// begins only when a start method sets PHASE_START.
		phase						= PHASE_STOP;
		comment.phaseStack			= new int[2];
		comment.phaseStack[0]		= COMMENT_PHASE_BEFORE_RACE;
		comment.phaseStack[1]		= COMMENT_PHASE_NO_STACKED;
		// Text data is loaded once here, so every later getCommentary call draws from it.
		commentaryStringData.readFile( "text/Commentary" );
	}

	/* 初回起動の処理 */
	void Start()
	{
		/* 文章ブロック */
		sentence = new Sentence[ SENTENCE_LINE_NUM ];
		// Labels are found by name, "sysFont" followed by 0 to 3. Each one is hidden, set to type
		// quickly, and wired so that the end of its Typewriter also ends streaming through
		// eventListener.
		for( int i=0; i<SENTENCE_LINE_NUM; i++ )
		{
			GameObject sentenceObject = GameObject.Find( "sysFont"+i.ToString() );
			if( sentenceObject )
			{
				sentence[i] = new RaceCommentary.Sentence();
				sentence[i].labelObject = sentenceObject;
				sentence[i].labelObject.SetActive( false  );								// 文章非表示
				sentence[i].typeWriter = sentenceObject.GetComponent<Typewriter>();			// 文章流しのスクリプト
				sentence[i].typeWriter.typingSpeed = 0.01f; 								// 表示スピード調整
				sentence[i].typeWriter.StopEvent += new Typewriter.EventHandler( eventListener );
			}
		}

		// 正面スタンド通過判定の距離				RacetrackData.cs参考
		int		courseId			= oneRaceData.raceData.racetrack_id;
		// Only the listed course and distance pairs get a front-stand checkpoint, computed as race
		// length minus a per-course remaining length. Example: course 4 at 3400 m gives 3400 -
		// 2300 = 1100 m travelled.
		int		courseLength		= oneRaceData.raceData.distance;
		comment.checkLastStandLenth	= 99999;
		if( courseId == 4 && courseLength == 3400 ){
			// 阪神[芝][3400]
			comment.checkLastStandLenth	= 3400 - 2300;
		}
		if( courseId == 5 && courseLength == 3600 ){
			// 中京[芝][3600]
			comment.checkLastStandLenth	= 3600 - 1700;
		}
		if( courseId == 7 && courseLength == 3000 ){
			// 小倉[芝][3000]
			comment.checkLastStandLenth	= 3000 - 1900;
		}
		if( courseId == 7 && courseLength == 3200 ){
			// 小倉[芝][3200]
			comment.checkLastStandLenth	= 3200 - 2000;
		}
		if( courseId == 8 && courseLength == 3000 ){
			// 新潟[芝][3000]
			comment.checkLastStandLenth	= 3000 - 1900;
		}
		if( courseId == 26 && courseLength == 2414 ){
			// 出雲 = 26
			comment.checkLastStandLenth	= 2414 - 1574;
		}
		if( comment.checkLastStandLenth > 99999 )
		{
			comment.didCheckStand = true;
		}

		// 最終コーナー判定の距離		RacetrackData.cs参考
		int		dg_id				= oneRaceData.raceData.racetrack_id;
		// The last-corner checkpoint is race length minus a per-course straight length. Example:
		// turf course 0 at 2400 m gives 2150. Each id appears once per ground type, except 3, 7
		// and 8, which are split by inout, so at most one branch matches. Courses not listed keep
		// 99999 and get no last-corner comment.
		int		dg_length			= oneRaceData.raceData.distance;
		int		dg_io				= oneRaceData.raceData.inout;
		// Course 3 at 1000 m matches neither of its turf branches, so it keeps the default and
		// gets no last-corner comment.
		if( oneRaceData.raceData.ground == GROUND_TYPE_TURF )
		{
			// 芝
			if( dg_id == 3 && dg_io == 1 && dg_length != 1000 ){
				// 京都 C回り ※1200は取れるの最後以外
				comment.checkLastCornerLength = dg_length - 650;
			}
			if( dg_id == 4 ){
				// 阪神 回り区別無し
				comment.checkLastCornerLength = dg_length - 500;
			}
			if( dg_id == 8 && dg_io == 1 ){
				// 新潟 直回り
				comment.checkLastCornerLength = dg_length - 500;
			}
			if( dg_id == 7 && dg_io == 1 ){
				// 小倉 直回り
				comment.checkLastCornerLength = dg_length - 400;
			}
			if( dg_id == 3 && dg_io == 0 && dg_length != 1000 ){
				// 京都 A・B回り  ※1200は取れるの最後以外
				comment.checkLastCornerLength = dg_length - 350;
			}
			if( dg_id == 8 && dg_io == 0 ){
				// 新潟 外回り
				comment.checkLastCornerLength = dg_length - 350;
			}
			if( dg_id == 2 ){
				// 福島 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 5 ){
				// 中京 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 6 ){
				// 札幌 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 7 && dg_io == 0 ){
				// 小倉 外回り
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 9 ){
				// 函館 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 0 ){
				// 東京 回り区別無し
				comment.checkLastCornerLength = dg_length - 250;
			}
			if( dg_id == 1 ){
				// 中山 回り区別無し
				comment.checkLastCornerLength = dg_length - 250;
			}
			if( dg_id == 12 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 650;
			}
			if( dg_id == 13 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 14 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 15 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 16 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 17 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 18 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 19 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 26 ){
				// 出雲 回り区別無し
				comment.checkLastCornerLength = dg_length - 380;
			}
			if( dg_id == 27 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 430;
			}
			if( dg_id == 28 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 503;
			}
			if( dg_id == 29 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 310;
			}
			if( dg_id == 30 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 310;
			}
		}
		else if( oneRaceData.raceData.ground == GROUND_TYPE_DIRT )
		{
			// ダート
			if( dg_id == 4 ){
				// 阪神 回り区別無し
				comment.checkLastCornerLength = dg_length - 500;
			}
			if( dg_id == 3 ){
				// 京都 回り区別無し
				comment.checkLastCornerLength = dg_length - 350;
			}
			if( dg_id == 7 ){
				// 小倉 回り区別無し
				comment.checkLastCornerLength = dg_length - 350;
			}
			if( dg_id == 8 ){
				// 新潟 回り区別無し
				comment.checkLastCornerLength = dg_length - 350;
			}
			if( dg_id == 5 ){
				// 中京 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 6 ){
				// 札幌 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 9 ){
				// 函館 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 2 ){
				// 福島 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 0 ){
				// 東京 回り区別無し
				comment.checkLastCornerLength = dg_length - 250;
			}
			if( dg_id == 1 ){
				// 中山 回り区別無し
				comment.checkLastCornerLength = dg_length - 250;
			}
			if( dg_id == 13 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 14 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 400;
			}
			if( dg_id == 15 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 400;
			}
			if( dg_id == 16 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 17 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 18 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 300;
			}
			if( dg_id == 19 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 250;
			}
			if( dg_id == 26 ){
				// 出雲 回り区別無し
				comment.checkLastCornerLength = dg_length - 380;
			}
		}
		else if( oneRaceData.raceData.ground == GROUND_TYPE_AW )
		{
			// AW
			if( dg_id == 11 ){
				// 回り区別無し
				comment.checkLastCornerLength = dg_length - 400;
			}
		}
	}

	/* 毎回の処理 */
	void Update()
	{
		// ranking[0] is the horse index of the current leader. Both latches below depend on it
		// every frame, whatever the display state.
		RaceCollisions temp			= temporaryRaceHorses;
		RaceHorse      leadingHorse	= horseList[temp.ranking[0]];

		/* 1000m残チェック前処理 */
		if( !comment.didCheckLast1000m
		&&	( oneRaceData.raceData.distance - (int)leadingHorse.distanceTravelled ) <= 1000 )
		{
			// Fires once, when the leader has at most 1000 m of raceData.distance left. The list
			// is built only if it does not already exist.
			comment.didCheckLast1000m = true;
			// 後方1/3位置の馬リストを取得
			if( comment.check1000mPassFromBackList == null )
			{
				float leadTravelled = horseList[temp.ranking[0]].distanceTravelled;
				float lastTravelled = horseList[temp.ranking[temp.ranking.Length-1]].distanceTravelled;
				// The cut-off sits one third of the way from last to leader. Example: leader at
				// 1400 and last at 800 gives 800 + 600 / 3 = 1000, so horses under 1000 are
				// recorded. If everyone is level, none are.
				float checkBase = lastTravelled + ( (leadTravelled-lastTravelled) / 3.0f );
				comment.check1000mPassFromBackList = new ArrayList();
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "=== 後方1/3に居る馬" );
				for( int i=0; i<temp.ranking.Length; i++ )
				{
					RaceHorse horse = horseList[temp.ranking[i]];
					// Strict less-than, so a horse exactly on the cut-off is not counted as rear.
					if( horse.distanceTravelled < checkBase ){
						comment.check1000mPassFromBackList.Add( temp.ranking[i] );
						if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "rank = " + i + " no= " + temp.ranking[i] + "  " + horse.horseName  );
					}
				}
			}
		}

		/* 1000m残チェック後の先頭馬チェック */
		if( comment.didCheckLast1000m &&
			comment.check1000mTopNoRemoved )
		{
			// Records the leader at the moment of the 1000 m check. From then on, any other horse
			// at ranking[0] clears check1000mTopNoRemoved for good.
			if( comment.check1000mTNR_TopIndex == -1 )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "=== 1000m時の1位 index = " + temp.ranking[0] );
				comment.check1000mTNR_TopIndex = temp.ranking[0];
			}
			if( temp.ranking[0] != comment.check1000mTNR_TopIndex )
			{
				comment.check1000mTopNoRemoved = false;
			}
		}

		/* コメントメイン処理 */
		switch( phase )
		{
			// PHASE_STOP ignores everything until a start method sets PHASE_START.
			case PHASE_STOP: 	break; // 何もしない
			case PHASE_START:	isStop = false; phase = PHASE_SET_COMMENT; break;			// 実況開始
			// Checks run before setComment, so an interrupt pushed into slot 1 is popped in the
			// same call. If the handler leaves the list empty, for example at END or in a silent
			// spurt step, the state stays here and setComment runs again next frame.
			case PHASE_SET_COMMENT:														// 実況位相セット
				if( comment.doChecking ){
					checkCommentPhase();
					comment.doChecking = false;
				}
				setComment();
				if( commentReserveList.Count > 0 ){
					phase = PHASE_MOVE_SENTENCE;
				}
				break;
			case PHASE_MOVE_SENTENCE:													// 文章移動
				// The first three lines go straight to rows 0, 1 and 2, because currentLineIndex
				// equals currentLineNum until it wraps. After that, all four labels rise together
				// before the recycled one is placed on the bottom row.
				if( currentLineNum < SENTENCE_LINE_BASE_NUM )
				{
					// 文章表示中
					setSentence( currentLineIndex );
				}else
				{
					float speed = SENTENCE_MOVE_UP_SPEED;
					if( tempoUpFlag )
					{
						// スパート中にもたもたしていられないので文章移動のテンポを早める
						speed += SENTENCE_MOVE_UP_SPEED;
					}
					for( int i=0; i<SENTENCE_LINE_NUM; i++ )
					{
						sentence[i].labelObject.transform.localPosition = new Vector3(	sentence[i].labelObject.transform.localPosition.x,
																						sentence[i].labelObject.transform.localPosition.y + speed,
																						sentence[i].labelObject.transform.localPosition.z );
					}
					moveDistance += speed;
					// After a full 50 units the block has moved one row. The label to be reused is
					// placed at row 2, the bottom visible row, and typing begins.
					if( moveDistance >= SENTENCE_DISTANCE )
					{
						moveDistance = 0;
						setSentence( SENTENCE_LINE_BASE_NUM - 1 );						// 最終行に設定
					}
				}
				break;
			case PHASE_STREAM_STRING:													// 文章表示
				// Once typing ends, the counters advance to the next label. Example: index 3
				// becomes 4, and 4 % 4 = 0 returns to the first label.
				if( !isStreaming )
				{
					// 文章表示完了
					if( multiLine )
					{
						phase = PHASE_MOVE_SENTENCE;
					}else
					{
						phase = PHASE_WAIT;
						timeCount = 0;
					}
					// 次の行に移動（最終行なら0に戻る）
					characterCount = 0;
					currentLineNum++;
					currentLineIndex++;
					currentLineIndex = currentLineIndex % SENTENCE_LINE_NUM;
				}else
				{
					// 文章表示中
					if( characterCount < getStringLength( currentString ) )
					{
						// Moves one visible character per frame, or two with tempoUpFlag. Tags in
						// brackets are skipped by getString, so colour codes never show up
						// half-typed.
						characterCount++;
						if( tempoUpFlag )
						{
							// スパート中にもたもたしていられないので、そのものずばりの文字表示のテンポを早める
							characterCount++;
						}
					}
					// 文章表示
					currentLabel.text = getString( currentString, characterCount );
					// Example: for "abc" the label shows "a", "ab", "abc" on successive frames,
					// and streaming ends on the third.
					if( characterCount >= getStringLength( currentString ) )
					{
						// 文章表示完了
						isStreaming = false;
					}
				}
				break;
			case PHASE_WAIT:															// 文章表示待ち時間
				timeCount++;
				// Holds the finished text for 11 frames, then either stops for good (isStop) or
				// chooses the next comment.
				if( timeCount > SENTENCE_LINE_WAIT )
				{
					// フェイズ変更
					timeCount = 0;
					if( isStop )
					{
						// 実況停止
						phase = PHASE_STOP;
					}else{
						phase = PHASE_SET_COMMENT;
					}
				}
				break;
		}
	}

	/* レース前コメント開始 */
	public void startBeforeComment()
	{
		// Pre-race flow: race intro, then the gate announcement, after which isStop halts the
		// display until startRaceComment.
		phase = PHASE_START;
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_BEFORE_RACE );
	}

	/* レースコメント開始 */
	public void startRaceComment()
	{
		// Resumes from the start call and carries on through after-start, initiative and the
		// ranking loop.
		phase = PHASE_START;
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_START );
	}

	/* レースの残りコメント部は飛ばして、順位コメントから再開 */
	public void skipRaceComment()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "* comment skip "+ horseList[temporaryRaceHorses.ranking[0]].distanceTravelled );
		// Placeholders are refreshed first, because the skipped pre-race handler would normally
		// have set them.
		setReplaceCommentInit();
		phase = PHASE_START;
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_LEAD );
		// flagOnly latches any checkpoint the leader has already passed without queuing its
		// comment. It returns after the first match, so the later flags are latched by hand below.
		// A leader already finished or inside 300 m still moves the main slot to RANK_FIRST or
		// SPURT.
		checkCommentPhase(true);
		comment.didCheck1000m			= true;
		comment.didCheckLastCorner		= true;
		comment.didFirstRank			= true;
		comment.didLastRank				= true;
	}

	/* コメント中かどうか */
	public bool isCommentary()
	{
		// Uses peek without removal. A queued interrupt in slot 1 keeps this true even after
		// forceCommentaryEnd until setComment consumes it.
		if( comment.peekPhase() == COMMENT_PHASE_END )
		{
			return false;
		}
		return true;
	}

	/* スタート待ち中かどうか */
	public bool isCommentaryStartWait()
	{
		// True only when display has stopped after the gate announcement, since
		// setCommentBeforeStart leaves the main slot at START with isStop set. Before that, either
		// the pre-race phases or a running display make it false.
		int no = comment.peekPhase();
		if( no == COMMENT_PHASE_BEFORE_RACE || no == COMMENT_PHASE_BEFORE_START )
		{
			return false;
		}
		if( phase == PHASE_STOP )
		{
			return true;
		}
		return false;
	}

	/* 最終コーナー通過中かどうか */
	public bool isCommentaryLastCorner()
	{
		// Numeric comparison, so spurt, goal, result and end phases all count as past the last
		// corner.
		int no = comment.peekPhase();
		if( no >= COMMENT_PHASE_LAST_CORNER ){
			return true;
		}
		return false;
	}

	/* 置換コメント初期化 */
	private void setReplaceCommentInit()
	{
		// Fills placeholders that stay fixed for the race: names, grade, course, weather, going,
		// field size, favourite, owned or excited horses, start quality and the first 1000 m time.
		// Keys come from Localiz.str entries.
		RaceCollisions 	temp = temporaryRaceHorses;
		string 		wk = string.Empty;

		// 名前系
		wk = oneRaceData.raceData.name;
		commentaryReplaceTable.setKey( Localiz.str[555], wk );
		wk = RaceUtility.getStringFromRankId( oneRaceData.raceData.rank );
		commentaryReplaceTable.setKey( Localiz.str[556], wk );
		wk = RaceUtility.getStringFromTrackId( oneRaceData.raceData.racetrack_id );
		commentaryReplaceTable.setKey( Localiz.str[557], wk );

		// コース種別
		wk = RaceUtility.getStringFromTrackType( oneRaceData.raceData.ground );
		commentaryReplaceTable.setKey( Localiz.str[558], wk );

		// レース距離
		wk = string.Empty + oneRaceData.raceData.distance;
		commentaryReplaceTable.setKey( Localiz.str[559], wk );

		// 天候
		wk = RaceUtility.getStringFromWeather( oneRaceData.raceData.weather );
		commentaryReplaceTable.setKey( Localiz.str[560], wk );

		// コース状態
		if( oneRaceData.raceData.ground == GROUND_TYPE_TURF )
		{
			// The going value comes from the field that matches the surface. Any ground other than
			// turf or dirt reads aw_condition.
			wk = RaceUtility.getStringFromCondition( oneRaceData.raceData.grass_condition );
		}else if( oneRaceData.raceData.ground == GROUND_TYPE_DIRT )
		{
			wk = RaceUtility.getStringFromCondition( oneRaceData.raceData.dirt_condition );
		}else{
			wk = RaceUtility.getStringFromCondition( oneRaceData.raceData.aw_condition );
		}
		commentaryReplaceTable.setKey( Localiz.str[561], wk );

		// 総頭数
		wk	= string.Empty + temp.ranking.Length;
		// Field size is taken from the ranking length, not from the number of horses found in
		// Awake.
		commentaryReplaceTable.setKey( Localiz.str[562], wk );

		// 人気馬
		for( int i=0; i < temp.ranking.Length; i++ )
		{
			// Scans horse indices, not rank order, and takes the first horse with popularityRank
			// 1.
			if( horseList[i].popularityRank == 1 )
			{
				wk = getHorseName( i );
				commentaryReplaceTable.setKey( Localiz.str[563], wk );
				comment.popularityRankIndex = i;				// チェック用にインデックスを保持
				break;
			}
		}

		// マイに・若に・★に
		int		mineHorseIndex			= -1;
		// Stops at the first owned horse. Its excitement decides whether it fills the highly
		// excited placeholder, the excited one, or neither.
		int		wakaHorseIndex			= -1;
		for( int i=0; i<temp.ranking.Length; i++ ){
			OneRaceHorseData data		= (OneRaceHorseData)oneRaceData.horseDataList[i];
			if( data.mine_flg )
			{
				RaceHorse horse			= horseList[i];
				if( horse.excitement == RaceUtility.HI_EXCITEMENT )
				{
					mineHorseIndex		= i;
				}else if( horse.excitement == RaceUtility.EXCITEMENT )
				{
					wakaHorseIndex		= i;
				}
				break;
			}
		}
		// The fallback runs whenever no highly excited owned horse was found. It picks the horse
		// with the lowest temperament in each excitement level. Strict less-than keeps the
		// earliest index on ties, and this can replace wakaHorseIndex set above.
		if( mineHorseIndex == -1 )
		{
			// マイな馬がいないので^^
			int firstTempInt		= 99999;
			for( int i=0; i<temp.ranking.Length; i++ ){
				RaceHorse horse			= horseList[i];
				if( horse.excitement == RaceUtility.HI_EXCITEMENT ){
					OneRaceHorseData data	= (OneRaceHorseData)oneRaceData.horseDataList[i];
					if( data.temperament < firstTempInt ){
						mineHorseIndex	= i;
						firstTempInt	= data.temperament;
					}
				}
			}
			firstTempInt		= 99999;
			for( int i=0; i<temp.ranking.Length; i++ ){
				RaceHorse horse			= horseList[i];
				if( horse.excitement == RaceUtility.EXCITEMENT )
				{
					OneRaceHorseData data	= (OneRaceHorseData)oneRaceData.horseDataList[i];
					if( data.temperament < firstTempInt ){
						wakaHorseIndex	= i;
						firstTempInt	= data.temperament;
					}
				}
			}
		}
		// An empty name is still written, so handlers that compare these values with string.Empty
		// see the case as absent.
		wk						= string.Empty;
		if( mineHorseIndex != -1 )
		{
			wk					= getHorseName( mineHorseIndex );
		}
		commentaryReplaceTable.setKey( Localiz.str[564], wk );
		wk						= string.Empty;
		if( wakaHorseIndex != -1 )
		{
			wk					= getHorseName( wakaHorseIndex );
		}
		commentaryReplaceTable.setKey( Localiz.str[565], wk );

		// 絶好スタートの馬
		int		firstStartWait	= 99999;
		// Best start is the smallest startWait of at most 3, with the first index kept on ties.
		// Example: startWaits {5, 2, 3} selects index 1. If no horse qualifies, the key is not
		// set.
		int		fw_index		= -1;
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "-------------------" );
		for( int i=0; i < temp.ranking.Length; i++ )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "start "+ i +" -> "+ horseList[i].startWait );
			if( horseList[i].startWait <= COMMENT_START_WAIT_HI01
			&&	horseList[i].startWait < firstStartWait )
			{
				firstStartWait	= horseList[i].startWait;
				fw_index		= i;
			}
		}
		if( fw_index != -1 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "絶好スタート "+ fw_index );
			wk			= getHorseName( fw_index );
			commentaryReplaceTable.setKey( Localiz.str[566], wk );
		}

		// 好スタートの馬
		firstStartWait	= 99999;
		// Good start is the smallest startWait from 4 to 9.
		fw_index		= -1;
		for( int i=0; i < temp.ranking.Length; i++ )
		{
			if( COMMENT_START_WAIT_HI01 < horseList[i].startWait
			&&	horseList[i].startWait <= COMMENT_START_WAIT_HI02
			&&	horseList[i].startWait < firstStartWait )
			{
				firstStartWait	= horseList[i].startWait;
				fw_index		= i;
			}
		}
		if( fw_index != -1 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "好スタート "+ fw_index );
			wk			= getHorseName( fw_index );
			commentaryReplaceTable.setKey( Localiz.str[567], wk );
		}

		// やや出遅れの馬
		firstStartWait	= 0;
		// Slightly late start is the largest startWait from 20 to 24. Example: {21, 24, 30}
		// selects the horse with 24, because 30 is outside the band.
		fw_index		= -1;
		for( int i=0; i < temp.ranking.Length; i++ )
		{
			if( 20 <= horseList[i].startWait
			&&	horseList[i].startWait <= COMMENT_START_WAIT_HI03
			&&	firstStartWait < horseList[i].startWait )
			{
				firstStartWait	= horseList[i].startWait;
				fw_index		= i;
			}
		}
		if( fw_index != -1 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "やや出遅れ "+ fw_index );
			wk			= getHorseName( fw_index );
			commentaryReplaceTable.setKey( Localiz.str[568], wk );
		}

		// 出遅れの馬
		firstStartWait	= 0;
		// Late start is the largest startWait from 25 to 29.
		fw_index		= -1;
		for( int i=0; i < temp.ranking.Length; i++ )
		{
			if( COMMENT_START_WAIT_HI03 < horseList[i].startWait
			&&	horseList[i].startWait <= COMMENT_START_WAIT_HI04
			&&	firstStartWait < horseList[i].startWait )
			{
				firstStartWait	= horseList[i].startWait;
				fw_index		= i;
			}
		}
		if( fw_index != -1 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "出遅れ "+ fw_index );
			wk			= getHorseName( fw_index );
			commentaryReplaceTable.setKey( Localiz.str[569], wk );
		}

		// 位置取りに大きな変動無し
		comment.startWait03	= true;
		// True only if every horse's startWait is at most 9. setCommentAfterStart tests it before
		// startWait07, because it is the stricter of the two.
		for( int i=0; i < temp.ranking.Length; i++ )
		{
			if( horseList[i].startWait > COMMENT_START_WAIT_HI02 )
			{
				comment.startWait03	= false;;
			}
		}
		if( comment.startWait03 && DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "0.3 " );

		// 位置取りにやや変動ありか絶好
		comment.startWait07	= true;
		// True only if every horse's startWait is at most 20.
		for( int i=0; i < temp.ranking.Length; i++ )
		{
			if( horseList[i].startWait > 20 )
			{
				comment.startWait07	= false;;
			}
		}
		if( comment.startWait07 && DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "0.7 " );
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "-------------------" );

		// 前半 5ハロンタイム
		int pass5FSec			= (int)temporaryRaceHorses.timeAtFirst5F["seconds"];
		// Whole seconds are split into minutes and seconds, and each part is followed by a
		// localized unit string.
		int pass5FMin			= pass5FSec / 60;

		int pass5FMillSec		= (int)temporaryRaceHorses.timeAtFirst5F["milliseconds"];
		int pass5FFps			= (byte)temporaryRaceHorses.timeAtFirst5F["fps"];
		wk						= string.Empty;
		if( pass5FMin > 0 )
		{
			wk	 = wk + string.Empty + pass5FMin + Localiz.str[570];
		}
		wk	 = wk + string.Empty + (pass5FSec%60) + Localiz.str[571];
		// Integer arithmetic truncates the fraction to one digit. Example: milliseconds 30 and fps
		// 60 give 30 / 60 * 1000 = 500, and 500 / 100 = 5.
		wk	 = wk + string.Empty + (int)( ( (float)pass5FMillSec / (float)pass5FFps ) * 1000.0f ) / 100;	// 小数点3桁から2桁目まで - 3桁目
		commentaryReplaceTable.setKey( Localiz.str[572], wk );

		// チェック用1000mタイム記憶
		comment.pass1000mTime	= (int)pass5FSec;
		// With 61 seconds plus 30 / 60 this stores 61.5, which setCommentTime1000m classes as
		// average pace for local races.
		comment.pass1000mTime	= comment.pass1000mTime + (float)pass5FMillSec / (float)pass5FFps;
	}

	/* 置換コメントレース時のパラメータセット */
	private void setReplaceCommentRace()
	{
		// Refreshed by setComment before every handler, so placeholders for positions, the
		// favourite's place, the spread and the fastest horse reflect the current frame.
		RaceHorses temp = temporaryRaceHorses;
		string 	wk		= string.Empty;

		// レース状態によってランキング配列が違うので切り替え
		int	phase			= comment.peekPhase();
		// The local phase hides the display-state field. It is the commentary phase, read without
		// popping.
		int[]	resultRank;
		// Before RANK_FIRST the live ranking is used. From the result phases on, resultRanking is
		// used.
		if( phase < COMMENT_PHASE_RANK_FIRST )
		{
			resultRank		= temp.ranking;
		}else
		{
			resultRank		= temp.resultRanking;
		}

		// Up to twelve position keys are filled. With a smaller field the higher keys are not
		// written and keep any earlier value.
		if( 0 < resultRank.Length )
		{
			// まずはひとつめ
			wk = getHorseName( resultRank[0] );
			commentaryReplaceTable.setKey( Localiz.str[573], wk );
		}
		if( 1 < resultRank.Length )
		{
			wk = getHorseName( resultRank[1] );
			commentaryReplaceTable.setKey( Localiz.str[574], wk );
		}
		if( 2 < resultRank.Length )
		{
			wk = getHorseName( resultRank[2] );
			commentaryReplaceTable.setKey( Localiz.str[575], wk );
		}
		if( 3 < resultRank.Length )
		{
			wk = getHorseName( resultRank[3] );
			commentaryReplaceTable.setKey( Localiz.str[576], wk );
		}
		if( 4 < resultRank.Length )
		{
			wk = getHorseName( resultRank[4] );
			commentaryReplaceTable.setKey( Localiz.str[577], wk );
		}
		if( 5 < resultRank.Length )
		{
			wk = getHorseName( resultRank[5] );
			commentaryReplaceTable.setKey( Localiz.str[578], wk );
		}
		if( 6 < resultRank.Length )
		{
			wk = getHorseName( resultRank[6] );
			commentaryReplaceTable.setKey( Localiz.str[579], wk );
		}
		if( 7 < resultRank.Length )
		{
			wk = getHorseName( resultRank[7] );
			commentaryReplaceTable.setKey( Localiz.str[580], wk );
		}
		if( 8 < resultRank.Length )
		{
			wk = getHorseName( resultRank[8] );
			commentaryReplaceTable.setKey( Localiz.str[581], wk );
		}
		if( 9 < resultRank.Length )
		{
			wk = getHorseName( resultRank[9] );
			commentaryReplaceTable.setKey( Localiz.str[582], wk );
		}
		if( 10 < resultRank.Length )
		{
			wk = getHorseName( resultRank[10] );
			commentaryReplaceTable.setKey( Localiz.str[583], wk );
		}
		if( 11 < resultRank.Length )
		{
			wk = getHorseName( resultRank[11] );
			commentaryReplaceTable.setKey( Localiz.str[584], wk );
		}

		// 人気馬の現在順位
		for( int i=0; i<temp.ranking.Length; i++ )
		{
			// Writes the favourite's 1-based current position between two localized strings.
			// Nothing is written if no favourite was found.
			if( temp.ranking[i] == comment.popularityRankIndex )
			{
				wk = Localiz.str[585]+(i+1)+Localiz.str[586];
				commentaryReplaceTable.setKey( Localiz.str[587], wk );
			}
		}

		// 先頭から末尾の距離
		float	range	= horseList[temp.ranking[0]].distanceTravelled - horseList[temp.ranking[temp.ranking.Length-1]].distanceTravelled;
		wk				= string.Empty + (int)( range / RaceUtility.HORSE_ALL_SIZE );
		commentaryReplaceTable.setKey( Localiz.str[588], wk );

		// 最大速度の馬
		float	speed = 0;
		// Highest current speed over horse indices. Index 0 is kept if no horse has a positive
		// speed.
		int		next  = 0;
		for( int i=0; i<temp.ranking.Length; i++ )
		{
			if( speed < horseList[i].speed ){
				speed	= horseList[i].speed;
				next	= i;
			}
		}
		wk				= getHorseName( next );
		commentaryReplaceTable.setKey( Localiz.str[589], wk );
	}

	/* 置換コメントスタミナ切れ時のパラメータセット */
	private void setReplaceCommentNoStamina()
	{
		RaceCollisions 	temp			= temporaryRaceHorses;

		// まずは先頭馬の距離を保持
		float	lTravelled			= horseList[temp.ranking[0]].distanceTravelled;

		// 該当馬を探す
		string 	wk					= string.Empty;
		// Finds the first horse in rank order that trails the leader by at least 5 and is past its
		// no-stamina distance. The leader can never qualify. If none is found, the key is set to
		// empty.
		for( int i=0; i<temp.ranking.Length; i++ )
		{
			RaceHorse horse				= horseList[temp.ranking[i]];
			if( ( lTravelled - horse.distanceTravelled ) >= COMMENT_NO_STAMINA_DISTANCE )
			{
				if( checkNoStamina( temp.ranking[i] ) )
				{
					wk					= getHorseName( temp.ranking[i] );
					break;
				}
			}
		}

		// 見つかっていたらセット
		commentaryReplaceTable.setKey( Localiz.str[590], wk );
	}

	/* 置換コメント実況特別パラメータセット */
	private void setReplaceCommentCommentary( int no )
	{
		// 名前
		RaceCollisions temp									= temporaryRaceHorses;
		// Fills the per-subject keys: name, 1-based rank, horse number (index + 1), lane word,
		// gaps to the neighbours and cap colour. Handlers call it before getCommentary so those
		// keys describe the horse being talked about.
		string					wk							= String.Empty;
		int						currentRank					= 0;

		wk													= getHorseName( no );
		commentaryReplaceTable.setKey( Localiz.str[591], wk );
		wk													= string.Empty;
		for( int i=0; i<temp.ranking.Length; i++ )
		{
			if( temp.ranking[i] == no )
			{
				currentRank									= i;
				wk											= string.Empty + (i+1);
				break;
			}
		}
		commentaryReplaceTable.setKey( Localiz.str[592], wk );
		wk													= string.Empty + (no+1);
		commentaryReplaceTable.setKey( Localiz.str[593], wk );

		// 位置取り
		wk													= Localiz.str[594];
		// A horse at three slot spacings or more gets the second word. Otherwise it gets the
		// first.
		if( horseList[no].currentSlot >= ( horseList[no].slotSpacing * 3.0f ) )
		{
			wk												= Localiz.str[595];
		}
		commentaryReplaceTable.setKey( Localiz.str[596], wk );

		// 離され具合 前 -> 後
		if( 0 < currentRank )
		{
			// Gap to the horse ahead, only when the subject is not leading. It is truncated to
			// HORSE_ALL_SIZE units and clamped at 0, so 2.6 units reads as 2.
			float	distance								= horseList[temp.ranking[currentRank-1]].distanceTravelled - horseList[temp.ranking[currentRank]].distanceTravelled;
			int		distInt									= (int)( distance / RaceUtility.HORSE_ALL_SIZE );
			if( distInt < 0 )	distInt = 0;
			wk												= string.Empty + distInt;
			commentaryReplaceTable.setKey( Localiz.str[597], wk );
		}
		// 離され具合 後 -> 前
		if( currentRank < temp.ranking.Length - 1 )
		{
			// Gap to the horse behind, only when the subject is not last.
			float	distance								= horseList[temp.ranking[currentRank]].distanceTravelled - horseList[temp.ranking[currentRank+1]].distanceTravelled;
			int		distInt									= (int)( distance / RaceUtility.HORSE_ALL_SIZE );
			if( distInt < 0 )	distInt = 0;
			wk												= string.Empty + distInt;
			commentaryReplaceTable.setKey( Localiz.str[598], wk );
		}

		// 帽子の色
		string 					color						= UtilityFunction.getHelmetColor( no+1, temp.ranking.Length );
		wk													= string.Empty;
		if( color.CompareTo( "white" )==0 ) {
			wk												= Localiz.str[599];
		}else if( color.CompareTo( "black" )==0 ) {
			wk												= Localiz.str[600];
		}else if( color.CompareTo( "red" )==0 ) {
			wk												= Localiz.str[601];
		}else if( color.CompareTo( "blue" )==0 ) {
			wk												= Localiz.str[602];
		}else if( color.CompareTo( "yellow" )==0 ) {
			wk												= Localiz.str[603];
		}else if( color.CompareTo( "green" )==0 ) {
			wk												= Localiz.str[604];
		}else if( color.CompareTo( "orange" )==0 ) {
			wk												= Localiz.str[605];
		}else if( color.CompareTo( "pink" )==0 ) {
			wk												= Localiz.str[606];
		}
		commentaryReplaceTable.setKey( Localiz.str[607], wk );
	}

	/* 置換コメントゴール後時のパラメータセット */
	private void setReplaceCommentGoal()
	{
		// Clears one key before the after-goal text is drawn.
		string wk = string.Empty;
		commentaryReplaceTable.setKey( Localiz.str[608], wk );
	}

	/* 文章指定セット処理 */
	private ArrayList getCommentary( int state, int ifBlock )
	{
		ArrayList retArray;
		// Variant count for this block and sub-block. Random.Range with integers excludes the
		// upper bound, so the variant is 0 to numCount - 1.
		int			numCount	= commentaryStringData.getRandBlockCount( state, ifBlock );
		retArray				= commentaryStringData.getString( state, ifBlock, UnityEngine.Random.Range( 0, numCount ) );
		// Placeholders are replaced in place. Every key a variant uses must already be set when
		// this runs, which is why handlers fill keys first.
		for( int i=0; i<retArray.Count; i++ )
		{
			string	wk	= (string)retArray[i];
			wk				= commentaryReplaceTable.replaceString( wk );
			retArray[i]		= wk;
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( wk );
		}
		return retArray;
	}

	/* 文章空取得処理 */
	private ArrayList getEmptyCommentary( int lineCount )
	{
		// A list of blank strings. Each one is typed as nothing, giving a short silent pause
		// through the normal display cycle.
		ArrayList retArray	= new ArrayList();
		for( int i=0; i<lineCount; i++ ){
			retArray.Add( String.Empty );
		}
		return retArray;
	}

	/* 文章セット処理 */
	private void setSentence( int position )
	{
		// Shows the label in this line's slot and moves it to the given row before the text is
		// chosen.
		int lineIndex = currentLineIndex % SENTENCE_LINE_NUM;
		/* 文章セット処理 */
		sentence[lineIndex].labelObject.SetActive( true );
		sentence[lineIndex].labelObject.transform.localPosition = new Vector3( sentenceBasePosition.x,
																				sentenceBasePosition.y - SENTENCE_DISTANCE * position,
																				sentenceBasePosition.z );

		// multiLine is decided before the next entry is pulled, from what will still remain.
		// Example: two reserved lines give true. A single 25-character line gives false, but 18
		// characters show now and 7 stay in commentReserve.
		multiLine = false;
		string		comment;
		if( commentReserveList.Count > 1 )
		{
			multiLine = true;
		}
		if( getStringLength( commentReserve ) > SENTENCE_CHAR_NUM )
		{
			multiLine = true;
		}
		// The next list entry is pulled only once the previous line is used up. Update enters here
		// only with entries in the list or with more text promised by multiLine.
		if( getStringLength( commentReserve ) == 0 )
		{
			commentReserve = (string)commentReserveList[0];
			commentReserveList.RemoveAt(0);
		}
		if( getStringLength( commentReserve ) > SENTENCE_CHAR_NUM  )
		{
			// The cut is made by visible characters, and the substring uses the returned length,
			// so tags stay with the part they precede.
			comment  = getString( commentReserve, SENTENCE_CHAR_NUM );
			commentReserve = commentReserve.Substring( comment.Length, commentReserve.Length - comment.Length );
		}else{
			comment  = commentReserve.Substring( 0, commentReserve.Length );
			commentReserve = string.Empty;
		}
		// Clears the label and arms PHASE_STREAM_STRING. Update then types currentString into it
		// one step per frame.
		UILabel label 					= sentence[lineIndex].labelObject.GetComponent<UILabel>();
		label.text 						= string.Empty;
		currentLabel					= label;
		currentString					= comment;					// 文章の頭
		characterCount 					= 0;						// 表示文字カウントを0にする
		phase							= PHASE_STREAM_STRING;	// 文章表示へ
		isStreaming						= true;						// 文章表示中
	}

	/* スパート用コメントイベント通知 */
	private void eventListener( GameObject e )
	{
		// A Typewriter stop makes Update treat the current line as finished on its next frame.
		isStreaming						= false;
	}

	/* 実況セット処理 */
	private void setComment()
	{
		// rachHorsesCount is set to the full horse count on every call, replacing the count made
		// in Awake.
		comment.rachHorsesCount 	= RaceUtility.HORSE_AMOUNT;
		// 毎回使うパラメータはココでセット
		setReplaceCommentRace();

		// 馬番コントロール用（10頭以上）
		RaceCollisions temp			= temporaryRaceHorses;
		// Built on every call, but printed only when debugging.
		string debugRankStr			= "rank ";
		for( int i=0; i<temp.ranking.Length; i++ )
		{
			debugRankStr			= debugRankStr + temp.ranking[i] + ", ";
		}
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( debugRankStr );

		// フェーズスタック処理
		int phase = comment.peekPhase(true);
		// Popping here consumes any interrupt, so it is commented once. Each handler sets the
		// following main phase itself, except the interrupt handlers, after which slot 0 picks up
		// again.
		switch( (int)phase )
		{
			case COMMENT_PHASE_BEFORE_RACE:
				setCommentBeforeRace();
				break;
			case COMMENT_PHASE_BEFORE_START:
				setCommentBeforeStart();
				break;
			case COMMENT_PHASE_START:
				setCommentStart();
				break;
			case COMMENT_PHASE_AFTER_START:
				setCommentAfterStart();
				break;
			case COMMENT_PHASE_INITIATIVE:
				setCommentInitiative();
				break;
			case COMMENT_PHASE_RANK_LEAD:
				setCommentRankLead();
				break;
			case COMMENT_PHASE_RANK_MIDDLE:
				setCommentRankMiddle();
				break;
			case COMMENT_PHASE_RANK_LAST:
				setCommentRankLast();
				break;
			case COMMENT_PHASE_RANK_RETURN:
				setCommentRankReturn();
				break;
			case COMMENT_PHASE_TIME_1000M:
				setCommentTime1000m();
				break;
			case COMMENT_PHASE_FRONT_STAND:
				setCommentFrontStand();
				break;
			case COMMENT_PHASE_LAST_CORNER:
				setCommentLastCorner();
				break;
			case COMMENT_PHASE_SPURT:
				setCommentSpurt();
				break;
			case COMMENT_PHASE_BEFORE_GOALT:
				setCommentBeforeGoal();
				break;
			case COMMENT_PHASE_RANK_FIRST:
				setCommentRankFirst();
				break;
			case COMMENT_PHASE_RANK_SECOND:
				setCommentRankSecond();
				break;
			case COMMENT_PHASE_AFTER_GOAL:
				setCommentAfterGoal();
				break;
			case COMMENT_PHASE_END:
				// 終了では何もしない
				break;
			// Unhandled values, including COMMENT_PHASE_INJURY, are logged and the main slot
			// returns to the leading-horse comment.
			default:
				UtilityFunction.errorLog( "RaceCommentary setComment default case" );
				comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_LEAD );
				break;
		}
	}

	/* コメントフェーズチェック */
	private void checkCommentPhase( bool flagOnly=false )
	{
		RaceCollisions 	temp		= temporaryRaceHorses;
		RaceHorse			leader		= horseList[temp.ranking[0]];

		// チェック処理の呼び出し
		if( leader.didFinish ){
			// A finished leader takes priority over every other check and ends the faster tempo.
			// Only the first matching check acts on each call.
			tempoUpFlag	= false;
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_FIRST );
			return;
		}

		// 1800m以上（ダート以外）で1000mチェック
		if( oneRaceData.raceData.distance >= 1800
		&&	oneRaceData.raceData.ground != GROUND_TYPE_DIRT
		&&	leader.distanceTravelled >= 1000.0f
		&&	!comment.didCheck1000m ){
			// Only races of 1800 m or more on non-dirt ground get this time comment, when the
			// leader passes 1000 m. The flag latches even with flagOnly.
			comment.didCheck1000m = true;
			if( !flagOnly )
			{
				comment.setPhase( COMMENT_PHASE_STACK_MAX, COMMENT_PHASE_TIME_1000M );
			}
			return;
		}

		// 正面スタンド走破
		if( !comment.didCheckStand &&
			leader.distanceTravelled > comment.checkLastStandLenth )
		{
			// Interrupts go into slot 1, so the main flow resumes afterwards. With flagOnly they
			// are only latched.
			comment.didCheckStand	= true;
			if( !flagOnly )
			{
				comment.setPhase( COMMENT_PHASE_STACK_MAX, COMMENT_PHASE_FRONT_STAND );
			}
			return;
		}
		// 最終コーナー走破
		if( !comment.didCheckLastCorner &&
			leader.distanceTravelled > comment.checkLastCornerLength )
		{
			// Latches once the leader passes the last-corner distance computed in Start.
			comment.didCheckLastCorner	= true;
			if( !flagOnly )
			{
				comment.setPhase( COMMENT_PHASE_STACK_MAX, COMMENT_PHASE_LAST_CORNER );
			}
			return;
		}
		// ゴール直前
		if( ( leader.lengthToRun - leader.distanceTravelled ) <= COMMENT_PHASE_LAST_SPURT &&
			!comment.didCheckLastSpurt )
		{
			// Within 300 of lengthToRun, the main slot is replaced rather than interrupted, so the
			// ranking loop ends and the spurt sequence begins.
			comment.didCheckLastSpurt	= true;
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_SPURT );
			return;
		}
	}

	/* コメント処理 */
	private void setCommentBeforeRace()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= レース前" );
		// The camera is given -1 here and in several other handlers, and a horse index when one
		// horse is the subject.
		updateCommentaryIndex( -1 );
		setReplaceCommentInit();
		// Grade 6 and above pick a variant by race_id. Unlisted graded races and all other races
		// share variant 22.
		if( oneRaceData.raceData.rank >= 6 )
		{
			// 重賞レースはレースIDを参照して当てはまるコメントを採用する
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######重賞レース raceId = "+ oneRaceData.raceData.race_id );
			int idInt	= -1;
			switch( oneRaceData.raceData.race_id )
			{
				case 10164	: idInt = 0		; break;
				case 10324	: idInt = 1		; break;
				case 10345	: idInt = 2		; break;
				case 10365	: idInt = 3		; break;
				case 10430	: idInt = 4		; break;
				case 10450	: idInt = 5		; break;
				case 10478	: idInt = 6		; break;
				case 10508	: idInt = 7		; break;
				case 10538	: idInt = 8		; break;
				case 10558	: idInt = 9		; break;
				case 10639	: idInt = 10	; break;
				case 10968	: idInt = 11	; break;
				case 11020	: idInt = 12	; break;
				case 11051	: idInt = 13	; break;
				case 11071	: idInt = 14	; break;
				case 11137	: idInt = 15	; break;
				case 11165	: idInt = 16	; break;
				case 11186	: idInt = 17	; break;
				case 11214	: idInt = 18	; break;
				case 11241	: idInt = 19	; break;
				case 11260	: idInt = 20	; break;
				case 11292	: idInt = 21	; break;
				case 25004	: idInt = 23	; break;
				case 30100	: idInt = 23	; break;
				case 30101	: idInt = 24	; break;
				case 30102	: idInt = 25	; break;
				case 30103	: idInt = 26	; break;
				case 30104	: idInt = 27	; break;
				case 30105	: idInt = 28	; break;
				case 30106	: idInt = 29	; break;
				case 30107	: idInt = 30	; break;
				default		: idInt = 22	; break;	// 該当なし
			}
			commentReserveList	= getCommentary( COMMENT_BLOCK_BEFORE_RACE, idInt );
		}else{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######通常レース" );
			commentReserveList	= getCommentary( COMMENT_BLOCK_BEFORE_RACE, 22 );
		}
		// The gate announcement comes next.
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_BEFORE_START );
	}
	/* コメント処理 */
	private void setCommentBeforeStart()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= スタート直前" );
		updateCommentaryIndex( -1 );
		// The variant is chosen from whether a placeholder holds a non-empty value. Earlier checks
		// take priority.
		if( commentaryReplaceTable.getString( Localiz.str[609], false ).CompareTo( string.Empty ) != 0 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######激しくイレ込み" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_BEFORE_START, 0 );
		}else if( commentaryReplaceTable.getString( Localiz.str[610], false ).CompareTo( string.Empty ) != 0 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######ややイレ込み" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_BEFORE_START, 1 );
		}else{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######ゲートに収まりました" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_BEFORE_START, 2 );
		}
		// 最後のアナウンスは無音でないとまずいなー
		commentReserveList.Add(  String.Empty );
		// Two blank lines follow the announcement before isStop halts the display.
		commentReserveList.Add(  String.Empty );
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_START );
		// The main slot is left at START, which makes isCommentaryStartWait true once display
		// stops.
		isStop = true;
	}
	/* コメント処理 */
	private void setCommentStart()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= スタート" );
		updateCommentaryIndex( -1 );
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######スタート" );
		// One start call, then the after-start comment.
		commentReserveList			= getCommentary( COMMENT_BLOCK_START, 0 );
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_AFTER_START );
	}
	/* コメント処理 */
	private void setCommentAfterStart()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= スタート直後" );
		updateCommentaryIndex( -1 );
		// The first match wins, in this order: late, slightly late, best, good start. It then
		// falls back to the startWait03 and startWait07 flags.
		if( commentaryReplaceTable.getString( Localiz.str[611], false ).CompareTo( string.Empty ) != 0 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######おっと！が大きく出遅れた" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_START, 0 );
		}else if( commentaryReplaceTable.getString( Localiz.str[612], false ).CompareTo( string.Empty ) != 0 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######やや出遅れた格好となりました" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_START, 1 );
		}else if( commentaryReplaceTable.getString( Localiz.str[613], false ).CompareTo( string.Empty ) != 0 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######絶好のスタートを切りました" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_START, 2 );
		}else if( commentaryReplaceTable.getString( Localiz.str[614], false ).CompareTo( string.Empty ) != 0 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######きれいなスタート" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_START, 3 );
		}else if( comment.startWait03 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######全馬ほぼ横一線のスタート" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_START, 4 );
		}else if( comment.startWait07 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######ややばらついたスタート" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_START, 5 );
		}else{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######ここからどういう競馬を見せるのか" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_START, 6 );
		}
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_INITIATIVE );
	}
	/* コメント処理 */
	private void setCommentInitiative()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= 先手争い" );
		updateCommentaryIndex( -1 );
		// Race length chooses the variant: 3000 m or more, 1200 m or less, or anything between.
		int	raceLength		= oneRaceData.raceData.distance;
		if( raceLength >= COMMENT_RACE_LENGTH_LONG )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######3000m以上" );
			commentReserveList					= getCommentary( COMMENT_BLOCK_INITIATIVE, 0 );
		}else if( raceLength <= COMMENT_RACE_LENGTH_SHORT )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######1200m未満" );
			commentReserveList					= getCommentary( COMMENT_BLOCK_INITIATIVE, 1 );
		}else{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######距離それ以外" );
			commentReserveList					= getCommentary( COMMENT_BLOCK_INITIATIVE, 2 );
		}
		// From here on, each ranking handler asks for checks, so checkpoints can interrupt the
		// loop of lead, middle, last and return.
		comment.doChecking						= true;
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_LEAD );
	}
	/* コメント処理 */
	private void setCommentRankLead()
	{
		RaceCollisions 	temp	= temporaryRaceHorses;
		// The leader's keys are set before the variant is drawn, so the text names the current
		// leader.
		setReplaceCommentCommentary( temp.ranking[0] );
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= 順位情報（先頭）->"+ temp.ranking[0] );
		updateCommentaryIndex( -1 );
		if( !comment.didFirstRank )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######初回の順位" );
			commentReserveList				= getCommentary( COMMENT_BLOCK_RANK_LEAD, 0 );
			comment.didFirstRank			= true;
		}else{
			// Finds ranks 1 and 2 by each horse's rank field, scanning horse indices.
			float[] wdTravelled				= new float[2];
			for( int i=0; i<temp.ranking.Length; i++ )
			{
				RaceHorse horse				= horseList[i];
				if( horse.rank == 1 ){
					wdTravelled[0]			= horse.distanceTravelled;
					comment.leadingHorsePrevIndex = comment.leadingHorseIndex;
					comment.leadingHorseIndex	  = i;
				}
				if( horse.rank == 2 ){
					wdTravelled[1]			= horse.distanceTravelled;
				}
			}

			// Example: a 3.4 unit gap selects the pulling-away variant, even if the leader has
			// changed. Below 3, keeping the lead is tested next, then excitement.
			float	leaderRange				= Mathf.Abs( wdTravelled[0] - wdTravelled[1] ) / RaceUtility.HORSE_ALL_SIZE;
			if( leaderRange >= 3.0f )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######後続との差を大きく広げています" );
				commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_LEAD, 1 );
			}else if( comment.leadingHorseIndex == comment.leadingHorsePrevIndex )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######先頭をキープしています" );
				commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_LEAD, 2 );
			}else if( checkKakari( temp.ranking[0] ) )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######かかり気味に先頭を行くのは" );
				commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_LEAD, 3 );
			}else{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######このあたりで先頭は" );
				commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_LEAD, 4 );
			}
		}
		comment.doChecking						= true;
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_MIDDLE );
	}
	/* コメント処理 */
	private void setCommentRankMiddle()
	{
		RaceCollisions 	temp		= temporaryRaceHorses;
		float[]				wdTravelled	= new float[2];
		// Comments on one mid-field horse per call, measuring its gap to the horse directly ahead
		// in HORSE_BODY_SIZE units. Example: 2.5 bodies selects variant 3.
		updateCommentaryIndex( temp.ranking[comment.currentRank] );
		setReplaceCommentCommentary( temp.ranking[comment.currentRank] );
		RaceHorse			wInterest	= horseList[temp.ranking[comment.currentRank]];
		wdTravelled[0]					= wInterest.distanceTravelled;
		wInterest						= horseList[temp.ranking[comment.currentRank-1]];
		wdTravelled[1]					= wInterest.distanceTravelled;
		float		distance			= ( wdTravelled[1] - wdTravelled[0] ) / RaceUtility.HORSE_BODY_SIZE;
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= 順位情報（中団）"+ comment.currentRank );
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "rank "+ comment.currentRank +" ->"+ temp.ranking[comment.currentRank]   + "    "+ wdTravelled[0] );
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "rank ->"+ (comment.currentRank-1)  +" ->"+ temp.ranking[comment.currentRank-1] + "    "+ wdTravelled[1] );
		// Excitement checks come before the gap bands.
		if( checkKakari( temp.ranking[comment.currentRank] ) )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######かかり気味にあがっていくのは" );
			commentReserveList				= getCommentary( COMMENT_BLOCK_RANK_MIDDLE, 0 );
		}else if( checkStall( temp.ranking[comment.currentRank] ) )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######レースに集中できないか" );
			commentReserveList				= getCommentary( COMMENT_BLOCK_RANK_MIDDLE, 1 );
		}else if( distance >= COMMENT_RANK_BODY_MAX01 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######前の馬から大きく離れまして" );
			commentReserveList				= getCommentary( COMMENT_BLOCK_RANK_MIDDLE, 2 );
		}else if( distance >= COMMENT_RANK_BODY_MAX02 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######少し差が開いたか" );
			commentReserveList				= getCommentary( COMMENT_BLOCK_RANK_MIDDLE, 3 );
		}else if( distance >= COMMENT_RANK_BODY_MAX03 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######やや間を置いて" );
			commentReserveList				= getCommentary( COMMENT_BLOCK_RANK_MIDDLE, 4 );
		}else{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######中団 他" );
			commentReserveList				= getCommentary( COMMENT_BLOCK_RANK_MIDDLE, 5 );
		}
		comment.currentRank++;
		// Walks positions 1 to Length - 2. Example: with 10 horses, positions 1 to 8 are covered,
		// then 9 resets to 1 and hands over to the last-place comment. Interrupts pause the walk
		// without losing its place.
		if( comment.currentRank >= temp.ranking.Length - 1 )
		{
			comment.currentRank = 1;
			comment.doChecking = true;
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_LAST );
		}else
		{
			comment.doChecking = true;
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_MIDDLE );
		}
	}
	/* コメント処理 */
	private void setCommentRankLast()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= 順位情報（最後尾）" );
		RaceHorse		horse;
		float[]			wdTravelled = new float[3];
		// The camera is given -2 here.
		updateCommentaryIndex( -2 );
		RaceCollisions	temp		= temporaryRaceHorses;
		setReplaceCommentCommentary( temp.ranking[temp.ranking.Length-1] );
		horse						= horseList[temp.ranking[temp.ranking.Length-1]];
		wdTravelled[0]				= horse.distanceTravelled;
		horse						= horseList[temp.ranking[temp.ranking.Length-2]];
		wdTravelled[1]				= horse.distanceTravelled;
		horse						= horseList[temp.ranking[0]];
		wdTravelled[2]				= horse.distanceTravelled;
		// The first pass looks at the gap between last and second-last, with 3 bodies or more as a
		// clear last. Later passes describe the whole field's spread instead.
		if( !comment.didLastRank )
		{
			if( ( wdTravelled[1] - wdTravelled[0] ) >= RaceUtility.HORSE_BODY_SIZE * 3.0f )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######最後方は" );
				commentReserveList		= getCommentary( COMMENT_BLOCK_RANK_LAST, 0 );
			}else{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######一番後から" );
				commentReserveList		= getCommentary( COMMENT_BLOCK_RANK_LAST, 1 );
			}
			comment.didLastRank		= true;
		}else
		{
			// Example: a spread of 16 units selects the long-field variant, 5 the tight one, and
			// 10 the middle one.
			int	rangeBetween		= (int)( ( wdTravelled[2] - wdTravelled[0] ) / RaceUtility.HORSE_ALL_SIZE );
			if( rangeBetween >= COMMENT_RANK_LAST_RANGE_BETWEEN_LONG )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######馬群の長さは  15" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_RANK_LAST, 2 );
			}else if( rangeBetween < COMMENT_RANK_LAST_RANGE_BETWEEN_SHORT )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######馬群の長さは  8" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_RANK_LAST, 3 );
			}else{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######馬群の長さは  0" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_RANK_LAST, 4 );
			}
		}
		// A blank line follows before the return comment.
		commentReserveList.Add( string.Empty );
		comment.doChecking		= true;
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_RETURN );
	}
	/* コメント処理 */
	private void setCommentRankReturn()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= 順位情報（戻り）" );
		updateCommentaryIndex( -1 );
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######もう一度先頭から  0" );
		// Variant 5 of the last-place block bridges back to the leader, and the ranking loop
		// repeats.
		commentReserveList		= getCommentary( COMMENT_BLOCK_RANK_LAST, 5 );
		comment.doChecking		= true;
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_LEAD );
	}
	/* コメント処理 */
	private void setCommentTime1000m()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= 1000m通過タイム" );
		updateCommentaryIndex( -1 );
		// Does not set the main slot, so after this interrupt the ranking loop continues where it
		// was.
		if( oneRaceData.raceData.distance >= COMMENT_RACE_LENGTH_1000_MINIMUM )
		{
			// Central races use the pace value from the race data. Local races use the measured
			// first 1000 m time from setReplaceCommentInit.
			if( oneRaceData.raceData.race_type == RACE_TYPE_CENTRAL )
			{
				// 中央
				if( oneRaceData.raceData.racePace == CENTRAL_RACE_PACE_SLOW )
				{
					if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######1000mの通過タイムはスローペース" );
					commentReserveList	= getCommentary( COMMENT_BLOCK_TIME_1000M, 0 );
				}else if( oneRaceData.raceData.racePace == CENTRAL_RACE_PACE_MIDDLE_SLOW )
				{
					if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######1000mの通過タイムはミドルスローペース" );
					commentReserveList	= getCommentary( COMMENT_BLOCK_TIME_1000M, 1 );
				}else if( oneRaceData.raceData.racePace == CENTRAL_RACE_PACE_MIDDLE )
				{
					if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######1000mの通過タイムはミドルペース" );
					commentReserveList	= getCommentary( COMMENT_BLOCK_TIME_1000M, 2 );
				}else if( oneRaceData.raceData.racePace == CENTRAL_RACE_PACE_MIDDLE_HI )
				{
					if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######1000mの通過タイムはハイミドルペース" );
					commentReserveList	= getCommentary( COMMENT_BLOCK_TIME_1000M, 3 );
				}else{
					if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######1000mの通過タイムはハイペース" );
					commentReserveList	= getCommentary( COMMENT_BLOCK_TIME_1000M, 4 );
				}
			}else if( oneRaceData.raceData.race_type == RACE_TYPE_LOCAL )
			{
				// 地方
				if( comment.pass1000mTime >= COMMENT_PASS_1000M_SLOW )
				{
					if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######1000mの通過タイムはスローペース" );
					commentReserveList	= getCommentary( COMMENT_BLOCK_TIME_1000M, 5 );
				}else if( COMMENT_PASS_1000M_HI <= comment.pass1000mTime &&
						  comment.pass1000mTime < COMMENT_PASS_1000M_SLOW )
				{
					if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######1000mの通過タイムは平均的なペース" );
					commentReserveList	= getCommentary( COMMENT_BLOCK_TIME_1000M, 6 );
				}else{
					if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######1000mの通過タイムはハイペース" );
					commentReserveList	= getCommentary( COMMENT_BLOCK_TIME_1000M, 7 );
				}
			}else{
				// 交流とか
				commentReserveList	= getEmptyCommentary( 1 );
			}
		}else{
			// 短い距離ではこのコメントは無し
			commentReserveList = getEmptyCommentary( 1 );
		}
	}
	/* コメント処理 */
	private void setCommentFrontStand()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= 正面スタンド" );
		updateCommentaryIndex( -1 );
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######正面スタンド前にさしかかりました" );
		// A single line. The main flow resumes afterwards.
		commentReserveList = getCommentary( COMMENT_BLOCK_FRONT_STAND, 0 );
	}
	/* コメント処理 */
	private void setCommentLastCorner()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= 最終コーナー" );
		updateCommentaryIndex( -1 );
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######最終コーナーを回って最後の直線" );
		commentReserveList		= getCommentary( COMMENT_BLOCK_LAST_CORNER, 0 );
		// Checks are requested at once, so the spurt can follow the corner without waiting for
		// another loop handler.
		comment.doChecking		= true;
	}
	/* コメント処理 */
	private void setCommentSpurt()
	{
		// マジでややこしい条件処理をしていく
		RaceCollisions 	temp		= temporaryRaceHorses;
		// remainLength uses raceData.distance, while the spurt trigger in checkCommentPhase uses
		// the leader's lengthToRun.
		float	remainLength		= oneRaceData.raceData.distance - horseList[temp.ranking[0]].distanceTravelled;
		float	leaderTravelled		= horseList[temp.ranking[0]].distanceTravelled;
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= スパート last "+ remainLength );

		// The three conditions below are computed on every call, but each is read only by its own
		// step (230, 240 or 250).
		int		no3;

		// 追い上げで交わした時のチェック
		bool	passForLeader		= false;

		// 先頭以外で最も遅い馬
		float	leastSpeed			= 99999.9f;
		// The slowest horse after the leader. passForLeader is true when it is between 1 and 4
		// HORSE_ALL_SIZE units behind the leader.
		int	racingSpeedCheckNo		= -1;
		for( int i=1; i<temp.ranking.Length; i++ ){
			RaceHorse horse			= horseList[temp.ranking[i]];
			if( horse.speed < leastSpeed ){
				leastSpeed			= horse.speed;
				racingSpeedCheckNo	= i;
			}
		}
		RaceHorse 	passChecker		= horseList[temp.ranking[racingSpeedCheckNo]];
		if( leaderTravelled - RaceUtility.HORSE_ALL_SIZE >= passChecker.distanceTravelled &&
			passChecker.distanceTravelled >= leaderTravelled - RaceUtility.HORSE_ALL_SIZE * 4.0f )
		{
			passForLeader = true;
		}

		// ２～４番手が先頭から１馬身以内に固まっているか
		bool	finishLeader		= true;

		// finishLeader stays true only if positions 2 to 4, or fewer in a small field, are all
		// within one HORSE_ALL_SIZE of the leader.
		no3							= temp.ranking.Length;
		if( no3 > 4 ){
			no3						= 4;
		}
		for( int i=1; i<no3; i++ )
		{
			RaceHorse horse			= horseList[temp.ranking[i]];
			if( horse.distanceTravelled < leaderTravelled - RaceUtility.HORSE_ALL_SIZE )
			{
				finishLeader		= false;
			}
		}

		// スタミナ切れチェック（3位以内）
		bool	check2ndSomeone			= false;
		int		someone2ndCheck			= -1;
		// Finds the first of the top three, in rank order, that is past its no-stamina distance.
		no3								= temp.ranking.Length;
		if( no3 > 3 ){
			no3						= 3;
		}
		for( int i=0; i<no3; i++ )
		{
			if( checkNoStamina( temp.ranking[i] ) ){
				check2ndSomeone		= true;
				someone2ndCheck		= i;
				break;
			}
		}

		// 1つ目
		if( comment.phaseLastSpurt == 0 )
		{
			// Each call handles one step and advances phaseLastSpurt. The first three steps name
			// the leader, second and third.
			updateCommentaryIndex( -1 );
			setReplaceCommentCommentary( temp.ranking[0] );
			comment.spurt1stNo	= temp.ranking[0];
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######現在先頭は" );
			commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 0 );
			comment.phaseLastSpurt = 10;
		}else if( comment.phaseLastSpurt == 10 )
		{
			updateCommentaryIndex( temp.ranking[1] );
			setReplaceCommentCommentary( temp.ranking[1] );
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######追走するのは" );
			commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 1 );
			comment.phaseLastSpurt = 20;
		}else if( comment.phaseLastSpurt == 20 )
		{
			updateCommentaryIndex( temp.ranking[2] );
			setReplaceCommentCommentary( temp.ranking[2] );
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######３番手に" );
			commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 2 );
			comment.phaseLastSpurt = 100;
		}else if( comment.phaseLastSpurt == 100 )
		{
			// 1位人気馬の位置取り確認
			int pNo	= 0;
			// pNo is the favourite's 1-based position, or 0 if not found, which falls to the last
			// branch. Example: 3 selects variant 4 and 6 selects variant 5.
			for( int i=0; i< temp.ranking.Length; i++ )
			{
				if( temp.ranking[i] == comment.popularityRankIndex )
				{
					pNo		= i+1;
					break;
				}
			}
			updateCommentaryIndex( comment.popularityRankIndex );
			setReplaceCommentCommentary( comment.popularityRankIndex );
			if( pNo == 1 )
			{
				// 1位
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######＜1人気馬名＞が早くも先頭に" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 3 );
			}else if( 1 < pNo && pNo <= 4 )
			{
				// 4位以内
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######＜1人気馬名＞は前方の絶好の位置" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 4 );
			}else if( 4 < pNo && pNo <= 8 )
			{
				// 8位以内
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######＜1人気馬名＞は現在馬群の中団か" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 5 );
			}else{
				// 9位以下
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######＜1人気馬名＞はまだ後方に待機している" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 6 );
			}
			// A blank line follows the favourite comment.
			commentReserveList.Add( string.Empty );
			comment.phaseLastSpurt	= 200;
		}else if( comment.phaseLastSpurt == 200 )
		{
			updateCommentaryIndex( -1 );
			setReplaceCommentCommentary( temp.ranking[0] );
			// Gap from leader to second in whole HORSE_ALL_SIZE units. At 4 or more the leader is
			// clear. Otherwise the text depends on whether spurt1stNo still leads.
			int wdRange		= (int)( ( horseList[temp.ranking[0]].distanceTravelled - horseList[temp.ranking[1]].distanceTravelled ) / RaceUtility.HORSE_ALL_SIZE );
			if( wdRange >= COMMENT_SPURT_RANGE_BETWEEN_LEADER_LONGER )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######現在先頭は" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 7 );
			}else if( comment.spurt1stNo == temp.ranking[0] )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######依然として" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 8 );
			}else{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######ここで先頭が" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 9 );
			}
			comment.spurt1stNo		= temp.ranking[0];
			comment.phaseLastSpurt	= 210;
		}else if( comment.phaseLastSpurt == 210 )
		{
			updateCommentaryIndex( temp.ranking[1] );
			setReplaceCommentCommentary( temp.ranking[1] );
			int wdRange		= (int)( ( horseList[temp.ranking[0]].distanceTravelled - horseList[temp.ranking[1]].distanceTravelled ) / RaceUtility.HORSE_ALL_SIZE );
			if( wdRange >= COMMENT_SPURT_RANGE_BETWEEN_LEADER_LONGER )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######２番手に" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 10 );
			}else if( 1 <= wdRange && wdRange < COMMENT_SPURT_RANGE_BETWEEN_LEADER_LONGER )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######追いかけるのは" );
				// The block constants here serve only as the numbers 11 to 16, continuing the
				// spurt variant sequence up to the literals 17 to 20.
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, COMMENT_BLOCK_INJURY );
			}else{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######先頭との差はわずか！" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, COMMENT_BLOCK_SPURT );
			}
			comment.phaseLastSpurt	= 220;
		}else if( comment.phaseLastSpurt == 220 )
		{
			updateCommentaryIndex( -1 );
			setReplaceCommentCommentary( temp.ranking[0] );
			int wdRange		= (int)( ( horseList[temp.ranking[0]].distanceTravelled - horseList[temp.ranking[1]].distanceTravelled ) / RaceUtility.HORSE_ALL_SIZE );
			int wdRangeTR	= -1;
			if( temp.ranking.Length >= 3 ){
				wdRangeTR	= (int)( ( horseList[temp.ranking[0]].distanceTravelled - horseList[temp.ranking[2]].distanceTravelled ) / RaceUtility.HORSE_ALL_SIZE );
			}
			// Example: a gap of 7 selects variant 13 and 4 selects 14. A gap of 1 or less with
			// third place 4 or more back selects 15. Anything else gives a blank line.
			if( wdRange >= 6 )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######強い！これは一頭次元が違う" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, COMMENT_BLOCK_RANK_FIRST );
			}else if( wdRange >= 3 )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######リードを保っている" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, COMMENT_BLOCK_RANK_SECOND );
			}else if( wdRangeTR != -1 &&
					  wdRange <= 1 &&
					  wdRangeTR >= COMMENT_SPURT_RANGE_BETWEEN_LEADER_LONGER  )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######勝負は2頭に絞られた！" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, COMMENT_BLOCK_AFTER_GOAL );
			}else{
				commentReserveList = getEmptyCommentary( 1 );
			}
			comment.phaseLastSpurt = 230;
		}else if( comment.phaseLastSpurt == 230 )
		{
			// Steps 230, 240 and 250 may add nothing. The previous list is then empty, so the next
			// frame moves straight on to the following step.
			if( passForLeader )
			{
				// 先頭に迫る馬
				updateCommentaryIndex( temp.ranking[racingSpeedCheckNo] );
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######＜最速馬名＞がすごい脚！" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, COMMENT_BLOCK_END );
			}
			comment.phaseLastSpurt = 240;
		}else if( comment.phaseLastSpurt == 240 )
		{
			if( finishLeader )
			{
				// 上位が接戦
				updateCommentaryIndex( -1 );
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######さあ大混戦の中最後の叩きあい！" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 17 );
			}
			comment.phaseLastSpurt = 250;
		}else if( comment.phaseLastSpurt == 250 )
		{
			if( check2ndSomeone )
			{
				// 上位馬の体力切れ（パターンランダム
				updateCommentaryIndex( temp.ranking[someone2ndCheck] );
				setReplaceCommentNoStamina();
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######はここでいっぱいになったか！" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 18 );
			}
			comment.phaseLastSpurt = 300;
		}else if( comment.phaseLastSpurt == 300 )
		{
			// Step 300 repeats on every call until a later phase takes over. It reports whether
			// the leader is still spurt1stNo.
			updateCommentaryIndex( -1 );
			setReplaceCommentCommentary( temp.ranking[0] );
			if( comment.spurt1stNo == temp.ranking[0] )
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######先頭は！がリード！" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 19 );
			}else
			{
				if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######先頭をとらえたか！" );
				commentReserveList	= getCommentary( COMMENT_BLOCK_SPURT, 20 );
			}
			comment.spurt1stNo		= temp.ranking[0];
		}

		// The 50 used for line spacing is also the cut-off on remaining distance here. Under it,
		// the commentary goes quiet before the goal.
		if( SENTENCE_DISTANCE > remainLength )
		{
			// 切り捨てる
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_BEFORE_GOALT );
		}else
		{
			// 次のフェーズも実施
			comment.doChecking = horseList[temp.ranking[0]].didFinish;
			// Checks are requested only once the leader has finished, so checkCommentPhase then
			// switches the main slot to RANK_FIRST.
			if( comment.doChecking && DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "====== goal !!!!" );
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_SPURT );
		}
	}
	/* コメント処理 */
	private void setCommentBeforeGoal()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= ゴール直前の待ち last "+ ( oneRaceData.raceData.distance - horseList[temporaryRaceHorses.ranking[0]].distanceTravelled ) );
		// The main slot stays BEFORE_GOALT, so blank lines repeat at the faster tempo until the
		// checks see the leader finish.
		commentReserveList	= getEmptyCommentary( 1 );
		tempoUpFlag			= true;
		comment.doChecking	= true;
	}
	/* コメント処理 */
	private void setCommentRankFirst()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= １着コメント" );
		RaceCollisions	temp		= temporaryRaceHorses;
		updateCommentaryIndex( -1 );

		// 1000m残時点で後方1/3に居た馬が勝ったか
		bool			check1000m		= false;
		// Whether the winner was in the rear third at 1000 m to go.
		if( comment.check1000mPassFromBackList != null )
		{
			for( int i=0; i<comment.check1000mPassFromBackList.Count; i++ )
			{
				if( temp.ranking[0] == (int)comment.check1000mPassFromBackList[i] )
				{
					check1000m			= true;
					break;
				}
			}
		}

		// At most three finish times are read. With fewer horses the unused slots stay 0.
		int				retireCount	= 3;	// 比較する馬数
		float[]			finishTimes	= new float[3];
		if( temp.ranking.Length < 3 )
		{
			retireCount				= temp.ranking.Length;
		}
		for( int i=0; i<retireCount; i++ )
		{
			RaceHorse		horse		= horseList[temp.ranking[i]];
			finishTimes[i]				= horse.finishTime;
		}

		// Finish-time gaps are divided by 0.22, 0.1 and 0.02 to give margin counts. Example: a 0.1
		// s gap gives 0.45, 1.0 and 5, which selects variant 1. A 0.05 s gap gives 0.23, 0.5 and
		// 2.5, which selects variant 2.
		float			lengthBySecond	= Mathf.Abs( finishTimes[1] - finishTimes[0] ) / 0.22f;
		float			lengthByHead	= Mathf.Abs( finishTimes[1] - finishTimes[0] ) / 0.1f;
		float			lengthByNeck	= Mathf.Abs( finishTimes[1] - finishTimes[0] ) / 0.02f;
		float			lengthByEick	= Mathf.Abs( finishTimes[2] - finishTimes[0] ) / 0.02f;

		// Slow-motion finishes skip every margin test and the second-place comment.
		if( temporaryRaceHorses.playSlowMotion )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######２頭並んで今ゴールイン！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_FIRST, 3 );
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_END );
		}else if( lengthBySecond >= 6.0f )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######圧勝！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_FIRST, 0 );
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_AFTER_GOAL );
		}else if( lengthByHead >= 1.0f &&
				  lengthBySecond <= 0.5f )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######今ゴールイン！１着は" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_FIRST, 1 );
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_SECOND );
		}else if( lengthByNeck >= 1.0f &&
			 	  lengthByHead < 1.0f )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######今ゴールイン！わずかに" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_FIRST, 2 );
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_AFTER_GOAL );
		}else if( retireCount > 2 &&
				  lengthByEick < 1.0f )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######一団のまま今ゴールイン！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_FIRST, 4 );
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_END );
		}else if( comment.check1000mTopNoRemoved )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######華麗な逃げ切り勝ちを収めました！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_FIRST, 5 );
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_SECOND );
		}else if( check1000m )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######豪快な差し切り勝ち！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_FIRST, 6 );
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_SECOND );
		}else{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######今１着でゴールイン！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_FIRST, 7 );
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_SECOND );
		}

		// With two or fewer horses the second-place comment is skipped, overriding the phase
		// chosen above.
		if( retireCount <= 2 )
		{
			// 出走が２頭以下
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_END );
		}
	}
	/* コメント処理 */
	private void setCommentRankSecond()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= ２着コメント" );
		RaceCollisions	temp			= temporaryRaceHorses;
		float[]			finishTimes		= new float[3];
		// Uses the live ranking's second and third horses.
		updateCommentaryIndex( temp.ranking[1] );
		RaceHorse		horse			= horseList[temp.ranking[1]];
		finishTimes[0]					= horse.finishTime;
		// The phase is kept and no lines are added, so this check repeats on the next frame until
		// the horse finishes.
		if( !horse.didFinish ){
			// ２着馬がまだゴールしていなければ次回に再チェック
			comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_RANK_SECOND );
			return;
		}
		horse							= horseList[temp.ranking[2]];
		finishTimes[1]					= horse.finishTime;

		// Same scaling as for the winner. Example: a 0.05 s gap gives 0.5 and 2.5, which selects
		// variant 1.
		float	lengthByFinish			= Mathf.Abs( finishTimes[1] - finishTimes[0] ) / 0.1f;
		float	lengthByNeck			= Mathf.Abs( finishTimes[1] - finishTimes[0] ) / 0.02f;

		if( lengthByFinish >= 1.0f )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######そして２着に" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_SECOND, 0 );
		}else if( lengthByNeck >= 1.0f &&
				  lengthByFinish <= 1.0f )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######２着は？か！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_SECOND, 1 );
		}else{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######２着以下は混戦です！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_RANK_SECOND, 2 );
		}
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_AFTER_GOAL );
	}
	/* コメント処理 */
	private void setCommentAfterGoal()
	{
		if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "================= ゴール後" );
		RaceCollisions	temp		= temporaryRaceHorses;
		updateCommentaryIndex( -1 );
		setReplaceCommentGoal();
		// Graded races take priority. Then come a winning favourite and a winner at odds of 30 or
		// more, and otherwise the generic line.
		if( oneRaceData.raceData.rank >= 6 )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######＜1番手馬名＞が＜レース名＞を制しました！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_GOAL, 3 );
		}else if( temp.ranking[0] == comment.popularityRankIndex ) {
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######＜1番手馬名＞が人気に応えました！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_GOAL, 5 );
		}else if( horseList[temp.ranking[0]].winOdds >= COMMENT_WIN_ODDS )
		{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######場内がどよめきます！" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_GOAL, 6 );
		}else{
			if( DEBUG_COMMENTARY ) UnityEngine.MonoBehaviour.print( "######勝ったのは" );
			commentReserveList			= getCommentary( COMMENT_BLOCK_AFTER_GOAL, 7 );
		}
		// 終了前の無音
		isStop = true;
		// After this text, isStop halts display and isCommentary returns false.
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_END );
	}

	/* パラメータから馬名を取得 */
	private string getHorseName( int index )
	{
		string retStr			= string.Empty;;
		OneRaceHorseData data	= (OneRaceHorseData)oneRaceData.horseDataList[index];
		// Owned horses are wrapped in bracketed colour tags. getStringLength and getString skip
		// these tags when counting.
		if( data.mine_flg ){
			retStr				= retStr + "[00FF00]";
		}
		retStr					= retStr + horseList[index].horseName;
		if( data.mine_flg ){
			retStr				= retStr + "[FFFFFF]";
		}
		return retStr;
	}

	/* 装飾部をカットして本文の文字列長を取得 */
	private int getStringLength( string str )
	{
		// Counts only characters outside [...] pairs. Example: "[00FF00]Abc[FFFFFF]" gives 3. A
		// '[' without a closing ']' hides the rest of the string.
		int ret = 0;
		bool checkFlag = false;
		for( int i=0; i < str.Length; i++ )
		{
			string s = str.Substring( i,1 );
			if( !checkFlag )
			{
				// [文字］を装飾部としてカウントしない
				if( s.CompareTo( "[" ) == 0 )
				{
					checkFlag = true;
				}else{
					ret++;
				}
			}else{
				if( s.CompareTo( "]" ) == 0 )
				{
					checkFlag = false;
				}
			}
		}
		return ret;
	}

	/* 装飾部が混じった表示用文字列を文字数分だけ取り出して整合性が取れるようにして返す */
	private string getString( string str, int strCount )
	{
		// Returns the prefix holding strCount visible characters, including the tags before and
		// between them. It stops right after the last counted character, so a trailing closing tag
		// is left out. Example: count 2 on "[00FF00]Abc" gives "[00FF00]Ab".
		int cnt = 0;
		bool checkFlag = false;
		string ret = string.Empty;
		for( int i=0; i < str.Length; i++ )
		{
			string s = str.Substring( i,1 );
			ret += s;
			if( !checkFlag )
			{
				// [文字］を装飾部としてカウントしない
				if( s.CompareTo( "[" ) == 0 )
				{
					checkFlag = true;
				}else{
					cnt++;
					if( strCount <= cnt )
					{
						break;
					}
				}
			}else{
				if( s.CompareTo( "]" ) == 0 )
				{
					checkFlag = false;
				}
			}
		}
		return ret;
	}

	/* 興奮状態を読み取って先頭のかかりを煽るかどうか */
	private bool checkKakari( int index )
	{
		/* スパート前のフェーズのみチェックする */
		if( comment.peekPhase() < COMMENT_PHASE_SPURT ){
			// Active only before the spurt. It matches maxSpeed within 0.01 of the high-excitement
			// speed instead of testing float equality.
			float	speed = horseList[index].maxSpeed;
			if( RaceUtility.SPEED_EXCITEMENT_HI - 0.01f <= speed && speed <= RaceUtility.SPEED_EXCITEMENT_HI + 0.01f )
			{
				return true;
			}
		}

		return false;
	}

	/* 興奮状態を読み取って中団のレースへの集中度を見る */
	private bool checkStall( int index )
	{
		/* 毎フェーズ行う */
		float	speed = horseList[index].maxSpeed;
		// Same tolerance test against the low-excitement speed, in every phase.
		if( RaceUtility.SPEED_EXCITEMENT_LOW - 0.01f <= speed && speed <= RaceUtility.SPEED_EXCITEMENT_LOW + 0.01f )
		{
			return true;
		}

		return false;
	}

	/* DebugNoStaminaペナルティ状態かどうか*/
	private bool checkNoStamina( int index )
	{
		RaceHorse horse = horseList[index];
		// A no-stamina distance of 0 means none is set. Otherwise the horse counts as spent from
		// that distance on.
		if( horse.debugNoStaminaLength == 0.0f )
		{
			// スタミナ切れ距離の指定無し
			return false;
		}
		if( horse.distanceTravelled >= horse.debugNoStaminaLength )
		{
			// 指定の距離を越えたらスタミナ切れ
			return true;
		}

		return false;
	}

	/* コメントを強制終了 */
	public void forceCommentaryEnd()
	{
		// Only the main slot changes. An interrupt already queued in slot 1 is still commented
		// first.
		comment.setPhase( COMMENT_PHASE_STACK_MIN, COMMENT_PHASE_END );
	}

	/* 実況メモリを更新する */
	private void updateCommentaryIndex( int index )
	{
		if( raceCamera == null )
		{
			// Looked up by name only while raceCamera is null, then cached.
			GameObject camera		= GameObject.Find( "Camera(3D)" );
			raceCamera				= camera.GetComponent<RaceCamera>();
		}
		if( raceCamera != null )
		{
			// The camera receives the subject horse index, or the negative values passed by the
			// handlers.
			raceCamera.commentaryIndex	= index;
		}
	}
}
