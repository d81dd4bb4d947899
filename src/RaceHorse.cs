/*
 * Steps a single horse along a course stored as rows of x and z in two float[,] arrays. When
 * courseExtension is set, the horse first runs that lead-in from row tailIndex, then joins course
 * at courseEntryIndex and wraps at course's end. An outside loop calls setNextSpeed to pull the
 * next target speed from the speeds schedule and calls move to steer, accelerate, apply spurt and
 * stamina effects, change lanes and advance waypoints, both scaled by one multiplier. reset
 * returns the horse to its start, and replayAssign/replayReset and skipAssign/skipReset save and
 * restore two separate snapshots of the running state. When useModel is set, the Unity transforms
 * follow the simulated values.
 */
using System;
using System.Collections;
using UnityEngine;

public class RaceHorse : SuperGameObject
{
	/// <summary>
	/// Speed schedule of SpeedArrayStruct entries, read in order by setNextSpeed; it must be set
	/// before that method runs.
	/// </summary>
	private ArrayList _speeds;

	/// <summary>
	/// Main course waypoints: row i holds x in column 0 and z in column 1, so Length * 0.5 is the
	/// number of rows.
	/// </summary>
	private float[,] _course;

	/// <summary>
	/// Optional lead-in path in the same layout; when non-null the horse starts at row tailIndex of
	/// it and moves onto course once its last row is reached.
	/// </summary>
	private float[,] _courseExtension;

	/// <summary>
	/// Row of course where the horse starts when there is no lead-in, and where it joins course
	/// after the lead-in.
	/// </summary>
	private uint _courseEntryIndex;

	private int _slot;

	public float _speed;

	public float _maxSpeed;

	private uint _pointIndex;

	private uint _tailIndex;

	private int _rank;

	public int _horseNumber;

	private int _horseFavorite;

	private bool _didFinish;

	private float _predictedTime;

	private int _currentSlot;

	private float _lengthToRun;

	private float _finishTime;

	private int _finishRank;

	private int _currentRank;

	private bool _inverse;

	private float _distanceTravelled;

	private bool _isVC;

	private bool _isTraining;

	private int _popularityRank;

	private float _winOdds;

	private int _winCombo;

	private bool _isPlayer;

	private int _fastBurnRanking;

	/// <summary>
	/// Refill value for competitionStamina, which move drains during spurts and reset restores from
	/// this.
	/// </summary>
	private float _competitionStaminaBase;

	private float _competitionStamina;

	private float _middleConsumptionStamina;

	private float _spurtMaxSpeed;

	private GameObject _self;

	private Transform _modelHorse;

	private Transform _model;

	private RaceHorseAnimation _horseAnimation;

	private float _timeAt4F;

	private float _timeAt3F;

	private bool _didPassFinal4F;

	private bool _didPassFinal3F;

	private int _raceCommentNumber;

	private int _raceCommentGateTime;

	private float _middleSpeed;

	private float _kakariSpeed;

	private float _spirit;

	private float _startDashTotalDist;

	private float _lastSpurtDist;

	private float _lastSpurtDistRemainder;

	private bool _isSpurting;

	private bool _hasExtraEffort;

	private int _startWait;

	private int _excitement;

	private float _injuryLength;

	private int _runningStyle;

	private int _kakariCount;

	private int _skipNumber;

	private int _skipMilliseconds;

	private int _skipSeconds;

	private int _debugGoodDistance;

	private float _debugStamina;

	private float _debugNowStamina;

	private float _debugStartDashMaxSpeed;

	private float _debugMiddleSpurtLength;

	private float _debugSpurtMaxSpeed;

	private float _debugMiddleMaxSpeed;

	private float _debugSpurtLength;

	private float _debugSpurtLengthBase;

	private float _debugSeriaiSecond;

	private bool _debugDidPass5F;

	private float _debugTimePass5F;

	private float _debugNoStaminaLength;

	private bool _useModel = true;

	public float _transformX;

	public float _transformY;

	public float _transformZ;

	/// <summary>
	/// -1 means no override; any other value replaces maxSpeed plus the spurt offset as the speed
	/// cap in move.
	/// </summary>
	public float _tempSlowDownSpeed = -1f;

	private string _horseName = Localiz.str[618];

	/// <summary>
	/// Distance between neighbouring lanes; the inverse setter reads it, so it must be set before
	/// inverse.
	/// </summary>
	private float _slotSpacing = 1f;

	private bool _autoRotateToPoint = true;

	public bool passedLast100;

	public bool displayDebugMoji = true;

	public TextMesh debugMoji;

	public int _pointerType;

	private Transform modelJockey;

	/// <summary>
	/// Lane offsets along the model's local z, indexed by slot and filled by the inverse setter;
	/// Awake replaces this array with 12 zeros.
	/// </summary>
	private float[] slots = new float[RaceUtility.HORSE_AMOUNT];

	/// <summary>
	/// Current lateral offset of the model, eased toward slots[slot] by move and set directly by
	/// jumpToSlot.
	/// </summary>
	private float localTransformZ;

	private float angleDelta;

	private float rotationOffset;

	private float angleSign;

	private float targetAngle;

	/// <summary>
	/// Counts setNextSpeed calls that got past its early returns; compared with each schedule
	/// entry's index.
	/// </summary>
	private int speedIndex;

	/// <summary>
	/// Position of the next unread entry in speeds.
	/// </summary>
	private int speedArrayListIndex;

	/// <summary>
	/// Degrees the heading may turn per move call: 20 at the start, dropped to 2 once
	/// distanceTravelled passes 100, and set back to 20 by reset.
	/// </summary>
	private int handling = 20;

	/// <summary>
	/// Speed added per move call, times the multiplier, until the cap is reached.
	/// </summary>
	private float acceleration = 0.01f;

	/// <summary>
	/// Frames left in a lane-change lock: a positive value counts down, 0 reopens both directions
	/// and becomes -1, and -1 means idle.
	/// </summary>
	private int movableTimer;

	private bool canMoveUp = true;

	private bool canMoveDown = true;

	/// <summary>
	/// Set once the lead-in path has been run to its end, so move targets course from then on.
	/// </summary>
	private bool tailDidRun;

	/// <summary>
	/// Makes move choose its starting waypoint only once after pointIndex was reset to 0.
	/// </summary>
	private bool didSetStart;

	private float actualSpeed;

	/// <summary>
	/// Yaw last given to initialRotation, reapplied by reset.
	/// </summary>
	private float startRot;

	/// <summary>
	/// Frames left in the fade from maxSpeed down to the no-stamina spurt speed; starts at
	/// SPURT_COMPETITION_DECELERATION_TIME * 30 and counts down while stamina is spent.
	/// </summary>
	private int extraEffortCounter;

	/// <summary>
	/// Snapshot written by skipAssign and read by skipReset.
	/// </summary>
	private float skipTransformX;

	private float skipTransformZ;

	private float skipLocalTransformZ;

	private float skipMaxSpeed;

	private float skipDistanceTravelled;

	private uint skipPointIndex;

	private int skipSpeedIndex;

	private int skipSpeedArrayListIndex;

	private float skipTempSlowDownSpeed;

	private int skipSlot;

	private int skipCurrentSlot;

	private int skipRank;

	private bool skipDidFinish;

	private float skipFinishTime;

	private int skipFinishRank;

	private int skipCurrentRank;

	private bool skipHasExtraEffort;

	private bool skipIsSpurting;

	private float skipSpirit;

	private float skipLastSpurtDist;

	private float skiplastSpurtDistRemainder;

	private float skipSpeed;

	private float skipAngleDelta;

	private float skipRotationOffset;

	private float skipAngleSign;

	private float skipTargetAngle;

	private int skipHandling;

	private int skipMovableTimer;

	private bool skipCanMoveUp;

	private bool skipCanMoveDown;

	private bool skipTailDidRun;

	private bool skipDidSetStart;

	private float skipCompetitionStamina;

	private int skipExtraEffortCounter;

	private float skipMiddleConsumptionStamina;

	/// <summary>
	/// Second, independent snapshot written by replayAssign and read by replayReset, so a skip
	/// snapshot and a replay snapshot can be held at the same time.
	/// </summary>
	private float replayTransformX;

	private float replayTransformZ;

	private float replayLocalTransformZ;

	private float replayMaxSpeed;

	private float replayDistanceTravelled;

	private uint replayPointIndex;

	private int replaySpeedIndex;

	private int replaySpeedArrayListIndex;

	private float replayTempSlowDownSpeed;

	private int replaySlot;

	private int replayCurrentSlot;

	private int replayRank;

	private bool replayDidFinish;

	private float replayFinishTime;

	private int replayFinishRank;

	private int replayCurrentRank;

	private bool replayHasExtraEffort;

	private bool replayIsSpurting;

	private float replaySpirit;

	private float replayLastSpurtDist;

	private float replaylastSpurtDistRemainder;

	private float replaySpeed;

	private float replayAngleDelta;

	private float replayRotationOffset;

	private float replayAngleSign;

	private float replayTargetAngle;

	private int replayHandling;

	private int replayMovableTimer;

	private bool replayCanMoveUp;

	private bool replayCanMoveDown;

	private bool replayTailDidRun;

	private bool replayDidSetStart;

	private float replayCompetitionStamina;

	private int replayExtraEffortCounter;

	private float replayMiddleConsumptionStamina;

	public ArrayList speeds
	{
		get
		{
			return _speeds;
		}
		set
		{
			_speeds = value;
		}
	}

	public float[,] course
	{
		get
		{
			return _course;
		}
		set
		{
			_course = value;
		}
	}

	public float[,] courseExtension
	{
		get
		{
			return _courseExtension;
		}
		set
		{
			_courseExtension = value;
		}
	}

	public uint courseEntryIndex
	{
		get
		{
			return _courseEntryIndex;
		}
		set
		{
			_courseEntryIndex = value;
		}
	}

	public int slot
	{
		get
		{
			return _slot;
		}
		set
		{
			_slot = value;
		}
	}

	public float speed
	{
		get
		{
			return _speed;
		}
		set
		{
			_speed = value;
		}
	}

	public float maxSpeed
	{
		get
		{
			return _maxSpeed;
		}
		set
		{
			_maxSpeed = value;
		}
	}

	public uint pointIndex
	{
		get
		{
			return _pointIndex;
		}
		set
		{
			_pointIndex = value;
		}
	}

	public uint tailIndex
	{
		get
		{
			return _tailIndex;
		}
		set
		{
			_tailIndex = value;
		}
	}

	public float transformX
	{
		get
		{
			return _transformX;
		}
		set
		{
			_transformX = value;
		}
	}

	public float transformY
	{
		get
		{
			return _transformY;
		}
		set
		{
			_transformY = value;
		}
	}

	public float transformZ
	{
		get
		{
			return _transformZ;
		}
		set
		{
			_transformZ = value;
		}
	}

	public float tempSlowDownSpeed
	{
		get
		{
			return _tempSlowDownSpeed;
		}
		set
		{
			_tempSlowDownSpeed = value;
		}
	}

	public int rank
	{
		get
		{
			return _rank;
		}
		set
		{
			_rank = value;
		}
	}

	public int horseNumber
	{
		get
		{
			return _horseNumber;
		}
		set
		{
			_horseNumber = value;
		}
	}

	public string horseName
	{
		get
		{
			return _horseName;
		}
		set
		{
			_horseName = value;
		}
	}

	public int horseFavorite
	{
		get
		{
			return _horseFavorite;
		}
		set
		{
			_horseFavorite = value;
		}
	}

	public bool didFinish
	{
		get
		{
			return _didFinish;
		}
		set
		{
			_didFinish = value;
		}
	}

	public float predictedTime
	{
		get
		{
			return _predictedTime;
		}
		set
		{
			_predictedTime = value;
		}
	}

	/// <summary>
	/// Setting this also rebuilds slots: lanes run toward negative local z when false and toward
	/// positive z when true, i * slotSpacing apart; with a spacing of 1.5, lane 2 sits at -3 or +3.
	/// </summary>
	public bool inverse
	{
		get
		{
			return _inverse;
		}
		set
		{
			_inverse = value;
			if (!value)
			{
				// The loop writes 12 entries, matching the 12-element array Awake creates.
				for (int i = 0; i < 12; i++)
				{
					slots[i] = 0f - (float)i * slotSpacing;
				}
			}
			else
			{
				for (int j = 0; j < 12; j++)
				{
					slots[j] = 0f + (float)j * slotSpacing;
				}
			}
		}
	}

	public int currentSlot
	{
		get
		{
			return _currentSlot;
		}
		set
		{
			_currentSlot = value;
		}
	}

	public float lengthToRun
	{
		get
		{
			return _lengthToRun;
		}
		set
		{
			_lengthToRun = value;
		}
	}

	public float finishTime
	{
		get
		{
			return _finishTime;
		}
		set
		{
			_finishTime = value;
		}
	}

	public int finishRank
	{
		get
		{
			return _finishRank;
		}
		set
		{
			_finishRank = value;
		}
	}

	public int currentRank
	{
		get
		{
			return _currentRank;
		}
		set
		{
			_currentRank = value;
		}
	}

	public float distanceTravelled
	{
		get
		{
			return _distanceTravelled;
		}
		set
		{
			_distanceTravelled = value;
		}
	}

	/// <summary>
	/// Write-only: turns the object to this yaw at once and keeps it in startRot so reset can
	/// restore the same facing.
	/// </summary>
	public float initialRotation
	{
		set
		{
			self.transform.eulerAngles = new Vector3(0f, value, 0f);
			startRot = value;
		}
	}

	public bool isVC
	{
		get
		{
			return _isVC;
		}
		set
		{
			_isVC = value;
		}
	}

	public bool isTraining
	{
		get
		{
			return _isTraining;
		}
		set
		{
			_isTraining = value;
		}
	}

	public float slotSpacing
	{
		get
		{
			return _slotSpacing;
		}
		set
		{
			_slotSpacing = value;
		}
	}

	public bool autoRotateToPoint
	{
		get
		{
			return _autoRotateToPoint;
		}
		set
		{
			_autoRotateToPoint = value;
		}
	}

	public int popularityRank
	{
		get
		{
			return _popularityRank;
		}
		set
		{
			_popularityRank = value;
		}
	}

	public float winOdds
	{
		get
		{
			return _winOdds;
		}
		set
		{
			_winOdds = value;
		}
	}

	public int winCombo
	{
		get
		{
			return _winCombo;
		}
		set
		{
			_winCombo = value;
		}
	}

	public bool useModel
	{
		get
		{
			return _useModel;
		}
		set
		{
			_useModel = value;
		}
	}

	public float timeAt3F
	{
		get
		{
			return _timeAt3F;
		}
		set
		{
			_timeAt3F = value;
		}
	}

	public float timeAt4F
	{
		get
		{
			return _timeAt4F;
		}
		set
		{
			_timeAt4F = value;
		}
	}

	public float debugTimePass5F
	{
		get
		{
			return _debugTimePass5F;
		}
		set
		{
			_debugTimePass5F = value;
		}
	}

	public bool didPassFinal4F
	{
		get
		{
			return _didPassFinal4F;
		}
		set
		{
			_didPassFinal4F = value;
		}
	}

	public bool didPassFinal3F
	{
		get
		{
			return _didPassFinal3F;
		}
		set
		{
			_didPassFinal3F = value;
		}
	}

	public int raceCommentGateTime
	{
		get
		{
			return _raceCommentGateTime;
		}
		set
		{
			_raceCommentGateTime = value;
		}
	}

	public int raceCommentNumber
	{
		get
		{
			return _raceCommentNumber;
		}
		set
		{
			_raceCommentNumber = value;
		}
	}

	public bool debugDidPass5F
	{
		get
		{
			return _debugDidPass5F;
		}
		set
		{
			_debugDidPass5F = value;
		}
	}

	public float kakariSpeed
	{
		get
		{
			return _kakariSpeed;
		}
		set
		{
			_kakariSpeed = value;
		}
	}

	public float middleSpeed
	{
		get
		{
			return _middleSpeed;
		}
		set
		{
			_middleSpeed = value;
		}
	}

	public float spirit
	{
		get
		{
			return _spirit;
		}
		set
		{
			_spirit = value;
		}
	}

	public int startWait
	{
		get
		{
			return _startWait;
		}
		set
		{
			_startWait = value;
		}
	}

	public bool hasExtraEffort
	{
		get
		{
			return _hasExtraEffort;
		}
		set
		{
			_hasExtraEffort = value;
		}
	}

	public bool isSpurting
	{
		get
		{
			return _isSpurting;
		}
		set
		{
			_isSpurting = value;
		}
	}

	public float startDashTotalDist
	{
		get
		{
			return _startDashTotalDist;
		}
		set
		{
			_startDashTotalDist = value;
		}
	}

	public float lastSpurtDist
	{
		get
		{
			return _lastSpurtDist;
		}
		set
		{
			_lastSpurtDist = value;
		}
	}

	public float lastSpurtDistRemainder
	{
		get
		{
			return _lastSpurtDistRemainder;
		}
		set
		{
			_lastSpurtDistRemainder = value;
		}
	}

	public int excitement
	{
		get
		{
			return _excitement;
		}
		set
		{
			_excitement = value;
		}
	}

	public float injuryLength
	{
		get
		{
			return _injuryLength;
		}
		set
		{
			_injuryLength = value;
		}
	}

	public int kakariCount
	{
		get
		{
			return _kakariCount;
		}
		set
		{
			_kakariCount = value;
		}
	}

	public int debugGoodDistance
	{
		get
		{
			return _debugGoodDistance;
		}
		set
		{
			_debugGoodDistance = value;
		}
	}

	public float debugStamina
	{
		get
		{
			return _debugStamina;
		}
		set
		{
			_debugStamina = value;
		}
	}

	public float debugNowStamina
	{
		get
		{
			return _debugNowStamina;
		}
		set
		{
			_debugNowStamina = value;
		}
	}

	public float debugMiddleSpurtLength
	{
		get
		{
			return _debugMiddleSpurtLength;
		}
		set
		{
			_debugMiddleSpurtLength = value;
		}
	}

	public float debugStartDashMaxSpeed
	{
		get
		{
			return _debugStartDashMaxSpeed;
		}
		set
		{
			_debugStartDashMaxSpeed = value;
		}
	}

	public float debugSpurtMaxSpeed
	{
		get
		{
			return _debugSpurtMaxSpeed;
		}
		set
		{
			_debugSpurtMaxSpeed = value;
		}
	}

	public float debugMiddleMaxSpeed
	{
		get
		{
			return _debugMiddleMaxSpeed;
		}
		set
		{
			_debugMiddleMaxSpeed = value;
		}
	}

	public float debugSpurtLengthBase
	{
		get
		{
			return _debugSpurtLengthBase;
		}
		set
		{
			_debugSpurtLengthBase = value;
		}
	}

	public float debugSpurtLength
	{
		get
		{
			return _debugSpurtLength;
		}
		set
		{
			_debugSpurtLength = value;
		}
	}

	public float debugSeriaiSecond
	{
		get
		{
			return _debugSeriaiSecond;
		}
		set
		{
			_debugSeriaiSecond = value;
		}
	}

	public float debugNoStaminaLength
	{
		get
		{
			return _debugNoStaminaLength;
		}
		set
		{
			_debugNoStaminaLength = value;
		}
	}

	public GameObject self
	{
		get
		{
			return _self;
		}
		set
		{
			_self = value;
		}
	}

	public Transform model
	{
		get
		{
			return _model;
		}
		set
		{
			_model = value;
		}
	}

	public Transform modelHorse
	{
		get
		{
			return _modelHorse;
		}
		set
		{
			_modelHorse = value;
		}
	}

	public int runningStyle
	{
		get
		{
			return _runningStyle;
		}
		set
		{
			_runningStyle = value;
		}
	}

	public int skipNumber
	{
		get
		{
			return _skipNumber;
		}
		set
		{
			_skipNumber = value;
		}
	}

	public int skipMilliseconds
	{
		get
		{
			return _skipMilliseconds;
		}
		set
		{
			_skipMilliseconds = value;
		}
	}

	public int skipSeconds
	{
		get
		{
			return _skipSeconds;
		}
		set
		{
			_skipSeconds = value;
		}
	}

	public RaceHorseAnimation horseAnimation
	{
		get
		{
			return _horseAnimation;
		}
		set
		{
			_horseAnimation = value;
		}
	}

	/// <summary>
	/// Adds a RaceHorseDiamond component the first time this becomes true; setting it back to false
	/// leaves the component in place.
	/// </summary>
	public bool isPlayer
	{
		get
		{
			return _isPlayer;
		}
		set
		{
			_isPlayer = value;
			if (value && base.gameObject.GetComponent<RaceHorseDiamond>() == null)
			{
				base.gameObject.AddComponent<RaceHorseDiamond>();
			}
		}
	}

	public int fastBurnRanking
	{
		get
		{
			return _fastBurnRanking;
		}
		set
		{
			_fastBurnRanking = value;
		}
	}

	/// <summary>
	/// Also refills competitionStamina, so setting the base restarts the stamina count.
	/// </summary>
	public float competitionStaminaBase
	{
		get
		{
			return _competitionStaminaBase;
		}
		set
		{
			_competitionStaminaBase = value;
			_competitionStamina = value;
		}
	}

	public float competitionStamina
	{
		get
		{
			return _competitionStamina;
		}
		set
		{
			_competitionStamina = value;
		}
	}

	public float middleConsumptionStamina
	{
		get
		{
			return _middleConsumptionStamina;
		}
		set
		{
			_middleConsumptionStamina = value;
		}
	}

	public float spurtMaxSpeed
	{
		get
		{
			return _spurtMaxSpeed;
		}
		set
		{
			_spurtMaxSpeed = value;
		}
	}

	/// <summary>
	/// Any non-zero value adds a RaceHorseDiamond component if none exists; isPlayer makes the same
	/// check, so the component is added only once.
	/// </summary>
	public int pointerType
	{
		get
		{
			return _pointerType;
		}
		set
		{
			_pointerType = value;
			if (pointerType != 0 && base.gameObject.GetComponent<RaceHorseDiamond>() == null)
			{
				base.gameObject.AddComponent<RaceHorseDiamond>();
			}
		}
	}

	/// <summary>
	/// Caches the object and looks up the child "horseModel" and its child "horseJockey";
	/// Transform.FindChild returns null for a missing child, so a prefab without them fails here on
	/// the next lookup.
	/// </summary>
	private void Awake()
	{
		self = base.gameObject;
		// Any lane offsets written before Awake are lost, so inverse must be set afterwards.
		slots = new float[12];
		model = self.transform.FindChild("horseModel");
		modelHorse = model.FindChild("horseJockey");
		horseAnimation = modelHorse.GetComponent<RaceHorseAnimation>();
	}

	/// <summary>
	/// Dresses the jockey model from entry index of oneRaceData.horseDataList through a HorseBase
	/// placed on the "horseModel/horseJockey" child. It passes 1-based numbers for the number cloth
	/// and helmet color, and refills extraEffortCounter to its starting value.
	/// </summary>
	public void setHorseData(OneRaceData oneRaceData, int index, int maxCount)
	{
		OneRaceHorseData oneRaceHorseData = (OneRaceHorseData)oneRaceData.horseDataList[index];
		HorseBase.STATUS status = new HorseBase.STATUS();
		// This local hides the self property; it refers to the jockey child, not this object.
		GameObject self = base.transform.FindChild("horseModel/horseJockey").gameObject;
		HorseBase horseBase = HorseBase.setHorse(status, self, "HorseBase");
		int helmetColor = RaceUtility.getHelmetColor(index + 1, maxCount);
		extraEffortCounter = (int)(RaceUtility.SPURT_COMPETITION_DECELERATION_TIME * 30f);
		horseBase.setMaterialZekken(oneRaceData.raceData.number_color, index + 1);
		horseBase.setMaterialMenkoWithShadowRoll(oneRaceHorseData.hood_color, oneRaceHorseData.shadowroll_color);
		horseBase.setMaterialBodyWithBandage(oneRaceHorseData.hair_color, oneRaceHorseData.bandage_color, oneRaceHorseData.hood_color);
		horseBase.setMaterialDressDesignWithDressPattern(oneRaceHorseData.uniform_type, oneRaceHorseData.uniform_pattern_color);
		horseBase.setMaterialHelmetWithDressColor(helmetColor, oneRaceHorseData.uniform_color);
		horseBase.setMaterialMark(oneRaceHorseData.head_whitespot, oneRaceHorseData.leg_whitespot_fr, oneRaceHorseData.leg_whitespot_fl, oneRaceHorseData.leg_whitespot_br, oneRaceHorseData.leg_whitespot_bl);
	}

	/// <summary>
	/// Shows the current speed above the horse and colors the text by state. Later checks override
	/// earlier ones, so green for extra effort has the highest priority. If no check matches, the
	/// previous color stays.
	/// </summary>
	public void drawDebugMoji(float multiplier = 1f)
	{
		if ((bool)debugMoji && displayDebugMoji)
		{
			// Per-frame speed times 30 * 60 * 60 / 1000, which is speed * 108: a speed of 0.5
			// shows "54.0".
			debugMoji.text = (speed * 30f * 60f * 60f / 1000f).ToString("F1");
			if (modelHorse.animation.IsPlaying("horseJockeyRun"))
			{
				debugMoji.renderer.material.color = Color.white;
			}
			if (modelHorse.animation.IsPlaying("horseJockeyKakari"))
			{
				debugMoji.renderer.material.color = Color.yellow;
			}
			if (isSpurting)
			{
				debugMoji.renderer.material.color = Color.red;
			}
			// Values are compared after rounding to four decimals so that float noise does not
			// flip the color. Blue marks maxSpeed below middleSpeed minus the deficit before the
			// last-spurt distance; black marks maxSpeed below middleSpeed after it.
			if (Mathf.Round(maxSpeed * 10000f) < Mathf.Round((middleSpeed - RaceUtility.MIDDLE_SPEED_DEFICIT * RaceUtility.UNIT_FRAME * multiplier) * 10000f) && distanceTravelled < lengthToRun - lastSpurtDist)
			{
				debugMoji.renderer.material.color = Color.blue;
			}
			else if (Mathf.Round(maxSpeed * 10000f) < Mathf.Round(middleSpeed * multiplier * 10000f) && distanceTravelled >= lengthToRun - lastSpurtDist)
			{
				debugMoji.renderer.material.color = Color.black;
			}
			// Red again when maxSpeed equals the recorded start-dash maximum.
			if (Mathf.Round(maxSpeed * 10000f) == Mathf.Round(debugStartDashMaxSpeed * multiplier * 10000f))
			{
				debugMoji.renderer.material.color = Color.red;
			}
			if (hasExtraEffort)
			{
				debugMoji.renderer.material.color = Color.green;
			}
		}
	}

	/// <summary>
	/// One simulation step: picks the start waypoint on the first call, turns toward the current
	/// waypoint, works out a speed offset from spurt and stamina state, moves, updates speed and
	/// distance, advances the waypoint, eases between lanes and, with useModel, turns the model and
	/// plays animation. multiplier scales turning ease, acceleration, movement and lane speed.
	/// Reaching the target lane returns early, which skips the model part and checkDistanceToGoal
	/// for that call.
	/// </summary>
	public void move(float multiplier = 1f)
	{
		// pointIndex 0 with didSetStart false marks a fresh start: the horse aims first at
		// courseEntryIndex, or at row tailIndex of the lead-in.
		if (courseExtension == null && pointIndex == 0 && !didSetStart)
		{
			pointIndex = courseEntryIndex;
			didSetStart = true;
		}
		else if (courseExtension != null && pointIndex == 0 && !didSetStart)
		{
			pointIndex = tailIndex;
			didSetStart = true;
		}
		// With no course nothing moves, though the start index above has already been chosen.
		if (course == null || course.Length == 0)
		{
			return;
		}
		float num;
		float num2;
		// num2 and num are the x and z offsets to the target waypoint. They are measured before
		// this step's movement and reused for the arrival test below.
		if (courseExtension != null && !tailDidRun)
		{
			num2 = (float)courseExtension[pointIndex, 0] - transformX;
			num = (float)courseExtension[pointIndex, 1] - transformZ;
		}
		else
		{
			num2 = (float)course[pointIndex, 0] - transformX;
			num = (float)course[pointIndex, 1] - transformZ;
		}
		// targetAngle is the heading to the waypoint in degrees, counterclockwise from +x toward
		// +z, within -180..180.
		float num3 = Mathf.Atan2(num, num2);
		targetAngle = num3 / (float)Math.PI * 180f;
		angleDelta = targetAngle - rotationOffset;
		angleSign = angleDelta / Mathf.Abs(angleDelta);
		// Turns by handling degrees toward the target, taking the other direction when the
		// difference is 180 or more so that the shorter way round is used. For example, a target
		// of 90 from 0 with handling 20 gives 20, 40, 60, 80, and then the snap below sets 90.
		rotationOffset += (float)handling * ((!(Mathf.Abs(angleDelta) >= 180f)) ? angleSign : (0f - angleSign));
		// This also covers a zero difference, where angleSign is NaN and the step above yields NaN
		// until this line replaces it.
		if (Mathf.Abs(angleDelta) < (float)handling)
		{
			rotationOffset = targetAngle;
		}
		// num4 is added to maxSpeed to form the speed cap; it stays 0 unless the horse is
		// spurting.
		float num4 = 0f;
		if (isSpurting)
		{
			// With extra effort the cap rises by spirit. While stamina lasts, each call spends
			// calcConsumptionStamina at maxSpeed, with the competition loss added to
			// middleConsumptionStamina; all four running styles use the same formula here.
			if (hasExtraEffort)
			{
				num4 = spirit * multiplier;
				if ((float)competitionStamina >= 0f)
				{
					switch (runningStyle)
					{
					case 0:
						competitionStamina -= RaceSpeeds.calcConsumptionStamina(maxSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_COMPETITION_NUM);
						break;
					case 1:
						competitionStamina -= RaceSpeeds.calcConsumptionStamina(maxSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_COMPETITION_NUM);
						break;
					case 2:
						competitionStamina -= RaceSpeeds.calcConsumptionStamina(maxSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_COMPETITION_NUM);
						break;
					case 3:
						competitionStamina -= RaceSpeeds.calcConsumptionStamina(maxSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_COMPETITION_NUM);
						break;
					}
					// Counts the frames spent in extra effort for the debug display.
					debugSeriaiSecond += 1f;
				}
			}
			else if ((float)competitionStamina >= 0f)
			{
				// Without extra effort the spurt spends stamina using a loss term chosen by
				// runningStyle; a style outside 0..3 spends nothing.
				switch (runningStyle)
				{
				case 0:
					competitionStamina -= RaceSpeeds.calcConsumptionStamina(maxSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_SPURT_NUM_FR);
					break;
				case 1:
					competitionStamina -= RaceSpeeds.calcConsumptionStamina(maxSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_SPURT_NUM_STALKER);
					break;
				case 2:
					competitionStamina -= RaceSpeeds.calcConsumptionStamina(maxSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_SPURT_NUM_SOTP);
					break;
				case 3:
					competitionStamina -= RaceSpeeds.calcConsumptionStamina(maxSpeed, RaceUtility.STAMINA_LOSS_MIDDLE_METER, middleConsumptionStamina + RaceUtility.STAMINA_LOSS_SPURT_NUM_OFFER);
					break;
				}
			}
			// Once stamina is gone the offset turns negative and replaces any spirit bonus. num5
			// grows from 0 to 1 as extraEffortCounter counts down, so the cap slides from maxSpeed
			// to the style's no-stamina speed. With a 2-second time the counter starts at 60; at
			// 45 the cap is 25% of the way down, and at 0 it sits at SPEED_NO_STAMINA_* *
			// UNIT_FRAME.
			if ((float)competitionStamina <= 0f)
			{
				float num5 = 1f;
				// Avoids a zero divisor when the deceleration time is under one frame; num5 then
				// stays 1 and the drop is immediate.
				if ((int)(RaceUtility.SPURT_COMPETITION_DECELERATION_TIME * 30f) != 0)
				{
					num5 = 1f - (float)extraEffortCounter / (RaceUtility.SPURT_COMPETITION_DECELERATION_TIME * 30f);
				}
				switch (runningStyle)
				{
				case 0:
					num4 = (maxSpeed - RaceUtility.SPEED_NO_STAMINA_SPURT_FR * RaceUtility.UNIT_FRAME) * -1f * num5;
					break;
				case 1:
					num4 = (maxSpeed - RaceUtility.SPEED_NO_STAMINA_SPURT_STALKER * RaceUtility.UNIT_FRAME) * -1f * num5;
					break;
				case 2:
					num4 = (maxSpeed - RaceUtility.SPEED_NO_STAMINA_SPURT_SOTP * RaceUtility.UNIT_FRAME) * -1f * num5;
					break;
				case 3:
					num4 = (maxSpeed - RaceUtility.SPEED_NO_STAMINA_SPURT_OFFER * RaceUtility.UNIT_FRAME) * -1f * num5;
					break;
				}
				if (extraEffortCounter > 0)
				{
					extraEffortCounter--;
				}
			}
		}
		// Movement uses the speed from the previous call times multiplier, along rotationOffset.
		actualSpeed = speed * multiplier;
		float num6 = (float)Mathf.Cos(rotationOffset * (float)Math.PI / 180f) * actualSpeed;
		float num7 = (float)Mathf.Sin(rotationOffset * (float)Math.PI / 180f) * actualSpeed;
		transformX += num6;
		transformZ += num7;
		if (useModel)
		{
			self.transform.localPosition += new Vector3(num6, 0f, num7);
		}
		// The new speed is the lower of the cap and actualSpeed plus acceleration, so speed climbs
		// by acceleration per call but can fall to the cap at once.
		if (tempSlowDownSpeed != -1f)
		{
			float num8 = tempSlowDownSpeed;
			float num9 = actualSpeed + acceleration * multiplier;
			speed = Mathf.Min(num8, num9);
		}
		else
		{
			float num10 = maxSpeed + num4;
			float num11 = actualSpeed + acceleration * multiplier;
			speed = Mathf.Min(num10, num11);
		}
		// Keeps rotationOffset within -180..180 for the next angle difference; % keeps the
		// dividend's sign in C#, so 370 becomes 10 and -190 becomes 170.
		rotationOffset %= 360f;
		if (rotationOffset > 180f)
		{
			rotationOffset -= 360f;
		}
		else if (rotationOffset < -180f)
		{
			rotationOffset += 360f;
		}
		// Distance adds the newly computed speed, not the distance just moved.
		distanceTravelled += speed;
		if (distanceTravelled > 100f)
		{
			handling = 2;
		}
		// didFinish latches once set; lengthToRun must be set before the race starts.
		if (distanceTravelled >= lengthToRun && !didFinish)
		{
			didFinish = true;
		}
		// Within 15 units of the waypoint, measured before this move, the next waypoint becomes
		// the target.
		if ((double)Mathf.Sqrt((float)(num2 * num2 + num * num)) <= 15.0)
		{
			pointIndex++;
			if (courseExtension != null && !tailDidRun)
			{
				// Past the lead-in's last row, the horse switches to course at courseEntryIndex.
				if (pointIndex == courseExtension.Length * 0.5)
				{
					tailDidRun = true;
					pointIndex = courseEntryIndex;
				}
			}
			else if (pointIndex == courseEntryIndex - 1)
			{
				// Reaching the row just before courseEntryIndex jumps straight to it; both values
				// are uint, so a courseEntryIndex of 0 makes courseEntryIndex - 1 wrap to
				// uint.MaxValue, and this never matches.
				pointIndex = courseEntryIndex;
			}
			// Wraps to row 0 after course's last row so that laps continue.
			if (pointIndex == course.Length * 0.5)
			{
				pointIndex = 0u;
			}
		}
		// Counts the lane-change lock down; when it reaches 0, both directions reopen and the
		// timer parks at -1.
		if (movableTimer != 0 && movableTimer != -1)
		{
			movableTimer--;
		}
		else if (movableTimer == 0)
		{
			movableTimer = -1;
			canMoveUp = (canMoveDown = true);
		}
		// Lane shift per call is 0.025 * multiplier; with a spacing of 1, one lane takes 40 calls
		// at multiplier 1.
		float num12 = 0.025f * multiplier;
		// A larger slot lies further toward negative z, or toward positive z when inverse is set.
		// Moving there blocks downward moves for 100 calls. Arrival sets currentSlot and ends this
		// call.
		if (slot > currentSlot)
		{
			if (canMoveUp)
			{
				canMoveDown = false;
				canMoveUp = true;
				movableTimer = 100;
				if (!inverse)
				{
					if (localTransformZ <= slots[slot])
					{
						currentSlot = slot;
						return;
					}
					localTransformZ -= num12;
				}
				else
				{
					if (localTransformZ >= slots[slot])
					{
						currentSlot = slot;
						return;
					}
					localTransformZ += num12;
				}
			}
		}
		else if (slot < currentSlot && canMoveDown)
		{
			// Moving to a smaller slot mirrors the branch above: upward moves are blocked for 100
			// calls, and the offset steps the other way.
			canMoveUp = false;
			canMoveDown = true;
			movableTimer = 100;
			if (!inverse)
			{
				if (localTransformZ > slots[slot])
				{
					currentSlot = slot;
					return;
				}
				localTransformZ += num12;
			}
			else
			{
				if (localTransformZ < slots[slot])
				{
					currentSlot = slot;
					return;
				}
				localTransformZ -= num12;
			}
		}
		// Without a model the rest only updates visuals, so it is skipped, as is
		// checkDistanceToGoal.
		if (!useModel)
		{
			return;
		}
		if (targetAngle > self.transform.rotation.x + 180f)
		{
			targetAngle -= 360f;
		}
		else if (targetAngle < self.transform.rotation.x - 180f)
		{
			targetAngle += 360f;
		}
		// The heading is negated to form a yaw, and num14 is then shifted by 360 to lie within 180
		// of the current yaw, so the eased turn goes the short way.
		float num13 = -(targetAngle - self.transform.rotation.x);
		float num14 = num13;
		if (num14 > self.transform.eulerAngles.y + 180f)
		{
			num14 -= 360f;
		}
		if (num14 < self.transform.eulerAngles.y - 180f)
		{
			num14 += 360f;
		}
		// Eases the yaw by 1/(20/multiplier) of the remaining difference per call: 5% at
		// multiplier 1 and 10% at 2.
		float num15 = (num14 - self.transform.eulerAngles.y) / (20f / multiplier);
		if (autoRotateToPoint)
		{
			self.transform.eulerAngles = new Vector3(0f, base.transform.eulerAngles.y + num15, 0f);
		}
		// Applies the lane offset to the child model while keeping its x and y.
		model.localPosition = new Vector3(model.localPosition.x, model.localPosition.y, localTransformZ);
		// The debug text and the run animation are skipped for isVC and isTraining horses.
		if (!isVC && !isTraining)
		{
			drawDebugMoji(multiplier);
			horseAnimation.playMove(multiplier);
		}
		checkDistanceToGoal();
	}

	/// <summary>
	/// Latches passedLast100 once within 100 units of lengthToRun; only move calls it, and only on
	/// calls that reach its end.
	/// </summary>
	private void checkDistanceToGoal()
	{
		if (!passedLast100 && distanceTravelled > lengthToRun - 100f)
		{
			passedLast100 = true;
		}
	}

	/// <summary>
	/// Returns the horse to the start for another run. It clears movement, ranking and spurt state,
	/// refills stamina and extraEffortCounter, and places the horse at row tailIndex of the lead-in
	/// or row courseEntryIndex of course. finishTime, finishRank, spirit, passedLast100 and
	/// didPassFinal3F are left as they are. It needs course or courseExtension set, and horseNumber
	/// within 0..11 for jumpToSlot.
	/// </summary>
	public void reset()
	{
		maxSpeed = 0f;
		distanceTravelled = 0f;
		pointIndex = 0u;
		speedIndex = 0;
		speedArrayListIndex = 0;
		tempSlowDownSpeed = -1f;
		// slot and currentSlot both take horseNumber, so the first move starts with no lane change
		// pending.
		slot = horseNumber;
		currentSlot = horseNumber;
		rank = 0;
		didFinish = false;
		predictedTime = 0f;
		currentRank = 0;
		hasExtraEffort = false;
		isSpurting = false;
		speed = 0f;
		angleDelta = 0f;
		rotationOffset = 0f;
		angleSign = 0f;
		targetAngle = 0f;
		handling = 20;
		movableTimer = 0;
		canMoveUp = (canMoveDown = true);
		tailDidRun = false;
		// With pointIndex 0 and didSetStart false, the next move picks the start waypoint again.
		didSetStart = false;
		didPassFinal4F = false;
		competitionStamina = competitionStaminaBase;
		extraEffortCounter = (int)(RaceUtility.SPURT_COMPETITION_DECELERATION_TIME * 30f);
		if (courseExtension != null)
		{
			transformX = courseExtension[tailIndex, 0];
			transformZ = courseExtension[tailIndex, 1];
		}
		else
		{
			transformX = course[courseEntryIndex, 0];
			transformZ = course[courseEntryIndex, 1];
		}
		if (useModel)
		{
			// Restores the facing saved by initialRotation before placing the object.
			initialRotation = startRot;
			self.transform.localPosition = new Vector3(transformX, 0f, transformZ);
		}
		jumpToSlot(horseNumber);
	}

	/// <summary>
	/// Saves the running state into the replay snapshot for replayReset to restore. The snapshot
	/// has no rotation field, so replayReset derives the facing from the course.
	/// </summary>
	public void replayAssign()
	{
		replayTransformX = transformX;
		replayTransformZ = transformZ;
		replayLocalTransformZ = localTransformZ;
		replayMaxSpeed = maxSpeed;
		replayDistanceTravelled = distanceTravelled;
		replayPointIndex = pointIndex;
		replaySpeedIndex = speedIndex;
		replayTempSlowDownSpeed = tempSlowDownSpeed;
		replaySlot = slot;
		replayCurrentSlot = currentSlot;
		replayRank = rank;
		replayDidFinish = didFinish;
		replayFinishRank = finishRank;
		replayCurrentRank = currentRank;
		replayHasExtraEffort = hasExtraEffort;
		replayIsSpurting = isSpurting;
		replaySpirit = spirit;
		replayLastSpurtDist = lastSpurtDist;
		replaylastSpurtDistRemainder = lastSpurtDistRemainder;
		replaySpeed = speed;
		replayAngleDelta = angleDelta;
		replayRotationOffset = rotationOffset;
		replayAngleSign = angleSign;
		replayTargetAngle = targetAngle;
		replayHandling = handling;
		replaySpeedArrayListIndex = speedArrayListIndex;
		replayMovableTimer = movableTimer;
		replayCanMoveUp = canMoveUp;
		replayCanMoveDown = canMoveDown;
		replayTailDidRun = tailDidRun;
		replayDidSetStart = didSetStart;
		replayCompetitionStamina = competitionStamina;
		replayExtraEffortCounter = extraEffortCounter;
		replayMiddleConsumptionStamina = middleConsumptionStamina;
	}

	/// <summary>
	/// Restores the replay snapshot and, with useModel, places the object and its child model, then
	/// points the object along the course segment that starts at pointIndex.
	/// </summary>
	public void replayReset()
	{
		transformX = replayTransformX;
		transformZ = replayTransformZ;
		localTransformZ = replayLocalTransformZ;
		maxSpeed = replayMaxSpeed;
		distanceTravelled = replayDistanceTravelled;
		pointIndex = replayPointIndex;
		speedIndex = replaySpeedIndex;
		tempSlowDownSpeed = replayTempSlowDownSpeed;
		slot = replaySlot;
		currentSlot = replayCurrentSlot;
		rank = replayRank;
		didFinish = replayDidFinish;
		finishRank = replayFinishRank;
		currentRank = replayCurrentRank;
		hasExtraEffort = replayHasExtraEffort;
		isSpurting = replayIsSpurting;
		spirit = replaySpirit;
		lastSpurtDist = replayLastSpurtDist;
		lastSpurtDistRemainder = replaylastSpurtDistRemainder;
		speed = replaySpeed;
		angleDelta = replayAngleDelta;
		rotationOffset = replayRotationOffset;
		angleSign = replayAngleSign;
		targetAngle = replayTargetAngle;
		handling = replayHandling;
		speedArrayListIndex = replaySpeedArrayListIndex;
		movableTimer = replayMovableTimer;
		canMoveUp = replayCanMoveUp;
		canMoveDown = replayCanMoveDown;
		tailDidRun = replayTailDidRun;
		didSetStart = replayDidSetStart;
		competitionStamina = replayCompetitionStamina;
		extraEffortCounter = replayExtraEffortCounter;
		middleConsumptionStamina = replayMiddleConsumptionStamina;
		if (useModel)
		{
			if (model != null)
			{
				model.transform.localPosition = new Vector3(0f, 0f, localTransformZ);
			}
			self.transform.localPosition = new Vector3(transformX, 0f, transformZ);
			getNextRotation();
		}
	}

	/// <summary>
	/// Saves the running state into the skip snapshot, which is separate from the replay one. It
	/// also stores number, milliseconds and seconds in the public skip properties for callers to
	/// read.
	/// </summary>
	public void skipAssign(int number, int milliseconds, int seconds)
	{
		skipTransformX = transformX;
		skipTransformZ = transformZ;
		skipLocalTransformZ = localTransformZ;
		skipMaxSpeed = maxSpeed;
		skipDistanceTravelled = distanceTravelled;
		skipPointIndex = pointIndex;
		skipSpeedIndex = speedIndex;
		skipTempSlowDownSpeed = tempSlowDownSpeed;
		skipSlot = slot;
		skipCurrentSlot = currentSlot;
		skipRank = rank;
		skipDidFinish = didFinish;
		skipFinishRank = finishRank;
		skipCurrentRank = currentRank;
		skipHasExtraEffort = hasExtraEffort;
		skipIsSpurting = isSpurting;
		skipSpirit = spirit;
		skipLastSpurtDist = lastSpurtDist;
		skiplastSpurtDistRemainder = lastSpurtDistRemainder;
		skipSpeed = speed;
		skipAngleDelta = angleDelta;
		skipRotationOffset = rotationOffset;
		skipAngleSign = angleSign;
		skipTargetAngle = targetAngle;
		skipHandling = handling;
		skipSpeedArrayListIndex = speedArrayListIndex;
		skipMovableTimer = movableTimer;
		skipCanMoveUp = canMoveUp;
		skipCanMoveDown = canMoveDown;
		skipTailDidRun = tailDidRun;
		skipDidSetStart = didSetStart;
		skipCompetitionStamina = competitionStamina;
		skipExtraEffortCounter = extraEffortCounter;
		skipNumber = number;
		skipMilliseconds = milliseconds;
		skipSeconds = seconds;
		skipMiddleConsumptionStamina = middleConsumptionStamina;
	}

	/// <summary>
	/// Restores the skip snapshot the same way replayReset does; skipNumber, skipMilliseconds and
	/// skipSeconds keep their current values.
	/// </summary>
	public void skipReset()
	{
		transformX = skipTransformX;
		transformZ = skipTransformZ;
		localTransformZ = skipLocalTransformZ;
		maxSpeed = skipMaxSpeed;
		distanceTravelled = skipDistanceTravelled;
		pointIndex = skipPointIndex;
		speedIndex = skipSpeedIndex;
		tempSlowDownSpeed = skipTempSlowDownSpeed;
		slot = skipSlot;
		currentSlot = skipCurrentSlot;
		rank = skipRank;
		didFinish = skipDidFinish;
		finishRank = skipFinishRank;
		currentRank = skipCurrentRank;
		hasExtraEffort = skipHasExtraEffort;
		isSpurting = skipIsSpurting;
		spirit = skipSpirit;
		lastSpurtDist = skipLastSpurtDist;
		lastSpurtDistRemainder = skiplastSpurtDistRemainder;
		speed = skipSpeed;
		angleDelta = skipAngleDelta;
		rotationOffset = skipRotationOffset;
		angleSign = skipAngleSign;
		targetAngle = skipTargetAngle;
		handling = skipHandling;
		speedArrayListIndex = skipSpeedArrayListIndex;
		movableTimer = skipMovableTimer;
		canMoveUp = skipCanMoveUp;
		canMoveDown = skipCanMoveDown;
		tailDidRun = skipTailDidRun;
		didSetStart = skipDidSetStart;
		competitionStamina = skipCompetitionStamina;
		extraEffortCounter = skipExtraEffortCounter;
		middleConsumptionStamina = skipMiddleConsumptionStamina;
		if (useModel)
		{
			if (model != null)
			{
				model.transform.localPosition = new Vector3(0f, 0f, localTransformZ);
			}
			self.transform.localPosition = new Vector3(transformX, 0f, transformZ);
			getNextRotation();
		}
	}

	/// <summary>
	/// Advances the speed schedule by one call. speedIndex counts calls, and when it equals the
	/// next entry's index, maxSpeed becomes that entry's speed times speedSetting and the entry is
	/// consumed. For example, entries (0, 0.4) and (30, 0.5) set 0.4 on the first call and 0.5 on
	/// the 31st. Past the last entry nothing changes.
	/// </summary>
	public void setNextSpeed(float speedSetting)
	{
		// speeds must not be null; the Count check does not cover that case.
		if (speeds.Count <= 0 || speeds.Count <= speedArrayListIndex)
		{
			return;
		}
		SpeedArrayStruct speedArrayStruct = (SpeedArrayStruct)speeds[speedArrayListIndex];
		// An entry with a non-zero index and zero speed halts the schedule: speedIndex stops
		// counting, and no later entry is read.
		if (speedArrayStruct.index != 0 && speedArrayStruct.speed == 0f)
		{
			return;
		}
		if (speedArrayStruct.index == speedIndex)
		{
			maxSpeed = speedArrayStruct.speed * speedSetting;
			speedArrayListIndex++;
			// isSpurting is set once maxSpeed rises above middleSpeed, compared at four decimals,
			// at or past lastSpurtDist; this method never clears it.
			if (Mathf.Round(maxSpeed * 10000f) > Mathf.Round(middleSpeed * speedSetting * 10000f) && distanceTravelled >= lastSpurtDist)
			{
				isSpurting = true;
			}
		}
		speedIndex++;
	}

	/// <summary>
	/// Moves the model to a lane at once, without easing. It sets slot but not currentSlot, so if
	/// the two differ, a later move call updates currentSlot.
	/// </summary>
	public void jumpToSlot(int index)
	{
		slot = index;
		if (model != null)
		{
			model.transform.localPosition = new Vector3(0f, 0f, slots[index]);
		}
		localTransformZ = slots[index];
	}

	/// <summary>
	/// Faces the object along the course, from row pointIndex toward the next row or toward row 0
	/// after the last row, without easing.
	/// </summary>
	private void getNextRotation()
	{
		float num = 0f;
		float num2 = 0f;
		if ((double)(pointIndex + 1) < (double)course.Length * 0.5)
		{
			num = course[pointIndex, 0] - course[pointIndex + 1, 0];
			num2 = course[pointIndex, 1] - course[pointIndex + 1, 1];
		}
		else
		{
			num = course[pointIndex, 0] - course[0, 0];
			num2 = course[pointIndex, 1] - course[0, 1];
		}
		// The difference is taken as current minus next, so adding 180 makes the angle point
		// toward the next row.
		float num3 = Mathf.Atan2(num2, num) / (float)Math.PI * 180f + 180f;
		// The ±360 shift does not change the resulting rotation, because eulerAngles builds the
		// same rotation for angles 360 apart.
		if (num3 > 180f)
		{
			num3 -= 360f;
		}
		else if (num3 < 180f)
		{
			num3 += 360f;
		}
		base.gameObject.transform.eulerAngles = new Vector3(0f, 0f - num3, 0f);
	}

	/// <summary>
	/// Returns finishTime unchanged.
	/// </summary>
	public float gerSaveTypeFinishTime()
	{
		return finishTime;
	}
}
