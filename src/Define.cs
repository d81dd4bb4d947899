//----------------------------------------------------------------------
/// <summary>
/// 定数クラス
/// </summary>
//----------------------------------------------------------------------
using UnityEngine;
using S = SelectString;

/// <summary>
/// Holds the game's compile-time constants: build and environment switches, platform codes, Unity
/// layer numbers and quality levels, name strings for scenes, layers, prefabs, sprites, classes and
/// animations, resource folder paths, and the integer codes used for horses, training, racetracks,
/// race ranks, week events and items. It has no methods and no instance state, and every field is a
/// const, so callers read values as Define.NAME without creating an object. The C# compiler copies
/// each const value into the code that uses it, so a changed value takes effect only where that
/// code is recompiled. A few constants are built from others at compile time. Several groups end
/// with a count member that equals the number of valid codes before it.
/// </summary>
public class Define : MonoBehaviour
{


	// トラッキングID
	// ・プロパティファイル (AssemblyInfo.cs) をゲーム毎に一意のものに変更してください
	public const string GOOGLE_ANALYTICS_TRACKING_ID = "UA-XXXXXXXX-X";

	#region APP_VERSION
	// アプリケーションのバージョンは Player Setting > Info から変更してください
	public const string APP_VERSION = "1.2.7";
	#endregion

	// 開催のバージョン
	public const string RACE_VERSION = "107";

	//マーケットID
	public const string MARKET_ID = "2";

	#region ENABLE_AP
	// プラットフォーム取得
	public const int PLATFORM_ID_UNKNOWN = -1;
	/// <summary>
	/// Platform codes count up from 0, and the unknown code above is -1; PLATFORM_ID below picks
	/// one of these at compile time.
	/// </summary>
	public const int PLATFORM_ID_PC = 0;
	public const int PLATFORM_ID_IOS = 1;
	public const int PLATFORM_ID_ANDROID = 2;
	/// <summary>
	/// Fixes this build to the Android code (2). Because both sides are constants, comparing
	/// PLATFORM_ID with any platform code is a constant expression, so targeting another platform
	/// means editing this line and recompiling.
	/// </summary>
	public const int PLATFORM_ID = PLATFORM_ID_ANDROID;
	#endregion

	/// <summary>
	/// Because this is a const false, an if-statement guarded only by this flag has a constant
	/// condition, and the compiler treats its body as unreachable.
	/// </summary>
	public const bool ENABLE_PURCHASE = false;

	// 環境 (開発/検証/本番)
	public const string ENV_MODE_LOCAL = "local";
	/// <summary>
	/// These three mode strings correspond to the three E_EVN_TYPE members below, but nothing in
	/// this class ties ENV_MODE to EVN_TYPE, so changing one switch leaves the other pointing where
	/// it was.
	/// </summary>
	public const string ENV_MODE_STAGING = "staging";
	public const string ENV_MODE_PROD = "prod";

	/** 環境の種類 */
	public enum E_EVN_TYPE
	{
		/// <summary>
		/// Numbering starts at 1, so STAGING is 2 and PROD is 3, and the enum's default value 0
		/// matches none of its members.
		/// </summary>
		EVN_TYPE_LOCAL = 1,	// ローカル[開発]
		EVN_TYPE_STAGING,	// URL確認用ステージング[検証]
		EVN_TYPE_PROD,	// 本番
	}

	/** 使用する環境の種類を切り替える */
	public const E_EVN_TYPE EVN_TYPE = E_EVN_TYPE.EVN_TYPE_PROD;
    
    #region ENV_MODE
	/** 使用する環境をStringで切り替える */
	public const string ENV_MODE = ENV_MODE_PROD;
    #endregion

    #region EVN_MODE
	// API の URL
	public const string EVN_URL = "http://server.example";
    #endregion

    #region EVN_DOMAIN
	/// <summary>
	/// This is the bare host with no scheme, while EVN_URL above holds the same host with the http
	/// scheme; both are separate literals, so a host change has to be made in each.
	/// </summary>
	public const string EVN_DOMAIN = "server.example";
    #endregion

    #region EVN_DOMAIN_GET_APP_VERSION
	/// <summary>
	/// The same host as EVN_DOMAIN with a path segment appended, written as its own literal rather
	/// than built from EVN_DOMAIN, so it does not follow a change to that constant.
	/// </summary>
	public const string EVN_DOMAIN_GET_APP_VERSION = "server.example/neigh";
    #endregion

	// X-ZALTEVIK-ID AT3 Key/Secret
	public const string ENV_ATEAMID_KEY = "YOUR_API_KEY";
	public const string ENV_ATEAMID_SECRET = "YOUR_API_SECRET";
	public const string ENV_ATEAMID_BASE_URL = "";
    
    #region HTTP_X_CUSTOM_IDENTIFIER
    /// <summary>
    /// This is an HTTP header name. HTTP treats header names case-insensitively, so its casing does
    /// not affect matching by standard servers.
    /// </summary>
    public const string HTTP_X_CUSTOM_IDENTIFIER = "X-Custom-Identifier";
    #endregion

    #region APP_CODE
    public const string APP_CODE = "neigh_ja";
    #endregion

	//日付フォーマット
	public const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
    
	/// <summary>
	/// The language codes are 0 and 1. Japanese is 0, which is also the value an int field holds
	/// before anything is assigned.
	/// </summary>
	public const int LANGUAGE_JAPANESE = 0;
	public const int LANGUAGE_ENGLISH  = 1;

	//デフォルトの解像度
	public const float DEFAULT_WIDTH  = 640.0f;
	/// <summary>
	/// The reference resolution is 640 by 960, a portrait 2:3 ratio. Both values are floats, so
	/// DEFAULT_WIDTH / DEFAULT_HEIGHT gives about 0.667 rather than the 0 that integer division
	/// would give.
	/// </summary>
	public const float DEFAULT_HEIGHT = 960.0f;

	// UIカメラ用の起動時に指定するレイヤー
	public const int LAYER_ID_3D_LOWER    = 8;	
	/// <summary>
	/// The layers rise in steps of two from 8 to 20, alternating 3D and GUI for the lower, medium
	/// and upper tiers, with the touch-event layer at the highest number. Unity accepts layer
	/// indexes 0 to 31, and 8 upward is the range left for user layers.
	/// </summary>
	public const int LAYER_ID_GUI_LOWER   = 10;	
	public const int LAYER_ID_3D_MEDIUM   = 12;	
	public const int LAYER_ID_GUI_MEDIUM  = 14;	
	public const int LAYER_ID_3D_UPPER    = 16;	
	public const int LAYER_ID_GUI_UPPER   = 18;
	public const int LAYER_ID_TOUCH_EVENT = 20;	

	// 品質設定
	public const int QUALITY_FASTEST   = 0; // Fastest
	/// <summary>
	/// These are indexes into Unity's quality level list. In the default list, Simple and Good sit
	/// at 2 and 3 and have no constant here, which is why FAST is 1 and BEAUTIFUL jumps to 4.
	/// </summary>
	public const int QUALITY_FAST      = 1; // Fast
	public const int QUALITY_BEAUTIFUL = 4; // Beautiful
	public const int QUALITY_FANTASTIC = 5; // Fantastic
	
	
	//--------------------------------------------------------------
	// シーン動作のIDの名称
	//--------------------------------------------------------------
	public const string SCENE_NAME_TITLE                 = "SceneTitle";
	/// <summary>
	/// Scene names are plain strings, so the compiler cannot check that each one still matches the
	/// scene it names.
	/// </summary>
	public const string SCENE_NAME_TAKE_OVER             = "SceneTakeOver";
	public const string SCENE_NAME_SETTING               = "SceneSetting";	// 初期設定
	public const string SCENE_NAME_FARM                  = "SceneFarm";		// 牧場
	public const string SCENE_NAME_RACE_TITLE            = "SceneRaceTitle";
	public const string SCENE_NAME_RACE_PADDOCK          = "ScenePaddock";
	public const string SCENE_NAME_RACE_INTRO            = "SceneRaceIntro";
	public const string SCENE_NAME_RACE_MAIN             = "SceneRaceMain";
	/// <summary>
	/// The online race main scene has its own name, separate from the offline SCENE_NAME_RACE_MAIN
	/// above.
	/// </summary>
	public const string SCENE_NAME_ONLINE_RACE_MAIN      = "SceneOnlineRaceMain";
	public const string SCENE_NAME_RACE_RESULT           = "SceneRaceResult";
	public const string SCENE_NAME_MAINTENANCE           = "SceneMaintenance";
	public const string SCENE_NAME_TRAINING              = "SceneTraining";
	public const string SCENE_NAME_BORN                  = "SceneBorn";

	public const string SCENE_NAME_OPTION                = "SceneOption";
	public const string SCENE_NAME_SNS					 = "SceneSns";

	public const string SCENE_NAME_GACHA_RECEIPT		 = "SceneGachaReceipt";
	public const string SCENE_NAME_GACHA_MERGE			 = "SceneGachaMerge";

	public const string SCENE_NAME_HALL_OF_FAME			 = "SceneHallOfFame";

	/// <summary>
	/// This is the only scene name that starts with a lowercase "s". Every other one starts with
	/// "Scene", and the string has to stay exactly as it is to keep matching.
	/// </summary>
	public const string SCENE_NAME_WEB_VIEW				 = "sceneWebView";
	public const string SCENE_NAME_SUPPORTWIDGET		 = "SceneSupportWidget";

	// シーン内で遷移可能なシーンへのタグ
	public const string TAG_NAME_SCENE = "Scene";

	// MessageBoxのイベントコールバック
	public const string MESSAGEBOX_EVENT_CALLBACK_YES = "pushButtonMessageBoxYes";
	/// <summary>
	/// Each message box callback is identified by a string. Renaming whatever these strings name is
	/// not caught at compile time, so the strings must be edited to match.
	/// </summary>
	public const string MESSAGEBOX_EVENT_CALLBACK_NO  = "pushButtonMessageBoxNo";
	public const string MESSAGEBOX_EVENT_CALLBACK_OK  = "pushButtonMessageBoxOK";

	//--------------------------------------------------------------
	// フォルダパス
	//--------------------------------------------------------------
	public const string FOLDER_PATH_PREFAB         = "prefabs/";
	/// <summary>
	/// Every folder path ends with a slash, so a name can be appended directly; for example,
	/// FOLDER_PATH_PREFAB_HORSES + PREFAB_NAME_HORSE_BABY gives "prefabs/horses/horseBaby". The
	/// subfolders repeat the "prefabs/" text instead of building on FOLDER_PATH_PREFAB, so renaming
	/// the root means editing every line.
	/// </summary>
	public const string FOLDER_PATH_PREFAB_SCENES  = "prefabs/scenes/";
	public const string FOLDER_PATH_PREFAB_LAYERS  = "prefabs/layers/";
	public const string FOLDER_PATH_PREFAB_HORSES  = "prefabs/horses/";
	public const string FOLDER_PATH_PREFAB_OBJECTS = "prefabs/objects/";
	public const string FOLDER_PATH_PREFAB_SCROLLVIEWITEMS = "prefabs/scrollViewItems/";
	public const string FOLDER_PATH_PREFAB_SOUNDS  = "prefabs/sounds/";
	public const string FOLDER_PATH_PREFAB_TRACKS  = "prefabs/tracks/";

	/// <summary>
	/// Each adult horse part has its own texture folder under the shared "textures/horseAdult/"
	/// prefix, each with a trailing slash for appending a file name.
	/// </summary>
	public const string FOLDER_PATH_TEXTURE_HORSE_ADULT_BODY       = "textures/horseAdult/body/";
	public const string FOLDER_PATH_TEXTURE_HORSE_ADULT_MENKO      = "textures/horseAdult/menko/";
	public const string FOLDER_PATH_TEXTURE_HORSE_ADULT_NUMBER     = "textures/horseAdult/number/";
	public const string FOLDER_PATH_TEXTURE_HORSE_ADULT_SHADOWROLL = "textures/horseAdult/shadowroll/";
	public const string FOLDER_PATH_TEXTURE_HORSE_ADULT_VANTAGE    = "textures/horseAdult/vantage/";
	public const string FOLDER_PATH_TEXTURE_HORSE_ADULT_ZEKKEN     = "textures/horseAdult/zekken/";

	/// <summary>
	/// The baby horse has only a body texture folder, unlike the six part folders listed for
	/// adults.
	/// </summary>
	public const string FOLDER_PATH_TEXTURE_HORSE_BABY_BODY        = "textures/horseBaby/body/";

	//--------------------------------------------------------------
	// レイヤー動作のIDの名称
	//--------------------------------------------------------------
	public const string LAYER_NAME_UI_MESSAGEBOX_YESNO        		= "prfLayerUIMessageBoxYesNo";
	public const string LAYER_NAME_UI_MESSAGEBOX_YESNO_COMMENT		= "prfLayerUIMessageBoxYesNoComment";
	public const string LAYER_NAME_UI_COMMENT     					= "prfLayerUIComment";
	public const string LAYER_NAME_UI_3DFRAME       				= "prfLayerUI3DFrame";
	public const string LAYER_NAME_BACKGROUND_COLOR					= "prfLayerBackgroundColor"; //背景の色
	public const string LAYER_NAME_INIT                             = "layerInit";
	/// <summary>
	/// The slash makes this a folder/name pair, "layerTitle" inside "layerTitle".
	/// LAYER_NAME_FARM_STABLE_STATUS and LAYER_NAME_BORN use the same form.
	/// </summary>
	public const string LAYER_NAME_TITLE                            = "layerTitle/layerTitle";
	public const string LAYER_NAME_TAKE_OVER                        = "layerTakeOver";
	public const string LAYER_NAME_FARM_STABLE_STATUS               = "layerFarm/layerFarmStableStatus";
	public const string LAYER_NAME_STATUS_RACE_STABLE               = "layerStatusHorseRaceStable";
	public const string LAYER_NAME_STATUS_RACE_FARM                 = "layerStatusHorseRaceFarm";
	public const string LAYER_NAME_STATUS_BABY                      = "layerStatusHorseBaby";
	public const string LAYER_NAME_STATUS_BROODMARES                = "layerStatusHorseBroodmares";

	public const string LAYER_NAME_SETTING                          = "layerSetting";
	/// <summary>
	/// These three are built at compile time from LAYER_NAME_SETTING, so this one becomes
	/// "layerSetting/layerSettingFarmName". Changing LAYER_NAME_SETTING changes all three derived
	/// names together.
	/// </summary>
	public const string LAYER_NAME_SETTING_CREATE_FARM              = LAYER_NAME_SETTING + "/" + "layerSettingFarmName";
	public const string LAYER_NAME_SETTING_CHANGE_DRESS             = LAYER_NAME_SETTING + "/" + "layerSettingChangeDress";
	public const string LAYER_NAME_SETTING_CHANGE_HARNESS           = LAYER_NAME_SETTING + "/" + "layerSettingChangeHarness";
	public const string LAYER_NAME_TRAINING                 			= "layerTraining";
	public const string LAYER_NAME_EVENT_BIRTH_3DSCENE              = "prfLayerEventBirth3DScene";
	public const string LAYER_NAME_EVENT_BIRTH_MAIN                 = "prfLayerEventBirthMain";
	public const string LAYER_NAME_EVENT_BIRTH_CROWNNAME            = "prfLayerEventBirthCrownName";
	public const string LAYER_NAME_EVENT_MOVETO_RACETRACK           = "prfLayerEventMoveToRaceTrack";
	public const string LAYER_NAME_EVENT_EXPAND_FARM                = "prfLayerEventExpandFarm";
	public const string LAYER_NAME_EVENT_RETIRE_BROODMARES          = "prfLayerEventRetireBroodmares";
	public const string LAYER_NAME_EVENT_DEAD_BROODMARES            = "prfLayerEventDeadBroodmares";
	public const string LAYER_NAME_RACE_TITLE                       = "prfLayerRaceTitle";
	public const string LAYER_NAME_RACE_TITLE_ORDER                 = "prfLayerRaceTitleOrder";
	public const string LAYER_NAME_RACE_TITLE_NEWSPAPER             = "prfLayerRaceTitleNewspaper";
	public const string LAYER_NAME_RACE_RESULT                      = "prfLayerRaceResult";
	public const string LAYER_NAME_RACE_RESULT_BOARD                = "prfLayerRaceResultBoard";
	public const string LAYER_NAME_RACE_RESULT_WINNERSCIRCLE        = "prfLayerRaceResultWinnersCircle";
	public const string LAYER_NAME_RACE_RESULT_LIST                 = "prfLayerRaceResultList";
	public const string LAYER_NAME_RACE_RESULT_PRIZE                = "prfLayerRaceResultPrize";
	public const string LAYER_NAME_CONNECTION                       = "layerConnection";
	public const string LAYER_NAME_NOWLOADING                       = "layerNowLoading";
	public const string LAYER_NAME_BLACK                            = "layerBlack";
	public const string LAYER_NAME_OPTION                    		= "layerOption";
	public const string LAYER_NAME_SUPPORTWIDGET					= "layerSupportWidget";
	public const string LAYER_NAME_SNS						 		= "layerSns";

	/// <summary>
	/// This is the same text as LAYER_NAME_WEB_VIEW plus a trailing slash, so LAYER_FOLDER_WEB_VIEW
	/// + LAYER_NAME_WEB_VIEW gives "layerWebView/layerWebView", the folder/name form used by
	/// LAYER_NAME_TITLE.
	/// </summary>
	public const string LAYER_FOLDER_WEB_VIEW = "layerWebView/";
	
	public const string LAYER_NAME_WEB_VIEW					 		= "layerWebView";
	public const string LAYER_NAME_MAINTENANCE						= "layerMaintenance";
	public const string LAYER_NAME_BORN                             = "layerBorn/layerBorn";

	/// <summary>
	/// These two constants are named with a double underscore, LAYER__NAME, so any reference has to
	/// spell them exactly that way.
	/// </summary>
	public const string LAYER__NAME_GACHA_RECEIPT					= "layerGachaReceipt";
	public const string LAYER__NAME_GACHA_MERGE						= "layerGachaMerge";

	public const string LAYER_NAME_HALL_OF_FAME						= "layerHallOfFame";

	#region CONST_PREFAB_NAME
	//--------------------------------------------------------------
	// PrefabのIDの名称
	//--------------------------------------------------------------
	public const string PREFAB_NAME_HORSE_RACE          = "horseRace";
	/// <summary>
	/// Prefab names carry no folder, so they are appended to a folder path when one is needed. Baby
	/// and jockey each have a plain name and a "Hi"-suffixed name, while the adult horse has only
	/// the "Hi" and "AllParts" forms.
	/// </summary>
	public const string PREFAB_NAME_HORSE_ADULT_HI      = "horseAdultHi";
	public const string PREFAB_NAME_HORSE_ADULT_ALLPARTS= "horseAdultAllParts";
	public const string PREFAB_NAME_HORSE_BODY          = "horseBody";
	public const string PREFAB_NAME_HORSE_BABY          = "horseBaby";
	public const string PREFAB_NAME_HORSE_BABY_HI       = "horseBabyHi";
	public const string PREFAB_NAME_HORSE_NAMEPLATE     = "horseNamePlate";
	public const string PREFAB_NAME_HORSE_JOCKEY        = "horseJockey";
	public const string PREFAB_NAME_HORSE_JOCKEY_HI     = "horseJockeyHi";
	/// <summary>
	/// The BGM and sound effect names sit in the same list as the model prefab names and follow the
	/// same no-folder form.
	/// </summary>
	public const string PREFAB_NAME_BGM_FARM            = "bgmFarm";
	public const string PREFAB_NAME_BGM_STABLE          = "bgmStable";
	public const string PREFAB_NAME_SOUNDEFFECT_HORSE_ADULT_NEIGH = "seHorseAdultNeigh";
	#endregion

	#region SPRITE_PUSH_NAME
	//--------------------------------------------------------------
	// Spriteアニメ動作のIDの名称
	//--------------------------------------------------------------
	public const string SPRITE_NAME_CROWNNAME_POSITION_FOWARD   = "UIButtonPositionFoward";
	/// <summary>
	/// The crown name position sprites share their FOWARD, BACK and RANDOM suffixes with the
	/// HORSE_CROWNNAME_POSITION codes 1 to 3 further down. The RANDOM sprite string is
	/// "UIButtonRandom", without the word Position.
	/// </summary>
	public const string SPRITE_NAME_CROWNNAME_POSITION_BACK     = "UIButtonPositionBack";
	public const string SPRITE_NAME_CROWNNAME_POSITION_RANDOM   = "UIButtonRandom";
	public const string SPRITE_NAME_CALENDAR_MONTH              = "MainMenuButtonCalendarMonth";
	public const string SPRITE_NAME_CALENDAR_WEEK               = "MainMenuButtonCalendarWeek";
	/// <summary>
	/// The pennant sprites form an on/off pair that differ only in their final word.
	/// </summary>
	public const string SPRITE_NAME_PENNANT_ON                  = "MainMenuOwnerInfoObjectPennantOn";
	public const string SPRITE_NAME_PENNANT_OFF                 = "MainMenuOwnerInfoObjectPennantOff";
	#endregion

	//--------------------------------------------------------------
	// クラスの名称
	//--------------------------------------------------------------
	public const string CLASS_NAME_SCENE_BASE                       = "SceneBase";
	/// <summary>
	/// Class names held as strings are not updated by a class rename, unlike a typeof reference, so
	/// each string has to be edited by hand to keep matching.
	/// </summary>
	public const string CLASS_NAME_LAYER_BASE                       = "LayerBase";
	public const string CLASS_NAME_HORSE_BASE                       = "HorseBase";
	public const string CLASS_NAME_HORSE_FARM                       = "HorseFarm";
	public const string CLASS_NAME_HORSE_STABLE                     = "HorseStable";
	public const string CLASS_NAME_HORSE_STATUS                     = "HorseStatus";
	public const string CLASS_NAME_HORSE_TRAINING                   = "HorseTraining";
	public const string CLASS_NAME_HORSE_BABY                       = "HorseBaby";

	#region CONST_ANIME_NAME
	//--------------------------------------------------------------
	// アニメーションの名称	※アニメーション名、アニメーションステート名共通
	//--------------------------------------------------------------

	//--ゲート
	public const string ANIME_NAME_GATE_OPEN						= "open";

	// 馬アニメーション名
	//--馬
	public const string ANIME_NAME_HORSE_NECK_ROTATE				= "horseBodyHidariMuki";
	/// <summary>
	/// Body clip strings share the "horseBody" prefix, but several constant names do not match
	/// their strings. Lookups depend only on the string, which must equal the clip or state name
	/// exactly.
	/// </summary>
	public const string ANIME_NAME_HORSE_KAKARI						= "horseBodyKakari";
	public const string ANIME_NAME_HORSE_NECK_SHAKE					= "horseBodyKubiBuruburu";
	public const string ANIME_NAME_HORSE_NECK_STRETCH				= "horseBodyKubiNobasi";
	public const string ANIME_NAME_HORSE_NECK_LITTLE				= "horseBodyKubiSukosi";
	public const string ANIME_NAME_HORSE_EAT						= "horseBodyKusa";
	public const string ANIME_NAME_HORSE_LEG_UP						= "horseBodyMigiAsiAge";
	public const string ANIME_NAME_HORSE_RUN						= "horseBodyRun";
	public const string ANIME_NAME_HORSE_SPURT						= "horseBodySpurt";
	public const string ANIME_NAME_HORSE_WAIT						= "horseBodyStandby";
	public const string ANIME_NAME_HORSE_TAIL_HAPPY					= "horseBodyTailHappy";
	public const string ANIME_NAME_HORSE_TAIL_ANGRY					= "horseBodyTailWhip";
	public const string ANIME_NAME_HORSE_SYONNBORI					= "horseBodySyonnbori";
	public const string ANIME_NAME_HORSE_WALK						= "horseBodyWalk";
	public const string ANIME_NAME_HORSE_WALK_ABARE					= "horseBodyWalkAbare";
	public const string ANIME_NAME_HORSE_WALK_KAROYAKA				= "horseBodyWalkKaroyaka";
	public const string ANIME_NAME_HORSE_WALK_KUBI_JOUGE			= "horseBodyWalkKubiJouge";
	public const string ANIME_NAME_HORSE_WALK_KUBI_SITA				= "horseBodyWalkKubiSita";
	public const string ANIME_NAME_HORSE_WALK_YOKOFURI				= "horseBodyWalkYokofuri";	
	/// <summary>
	/// The adult walk clips have the same suffixes as the body walk clips, except that YOKOFURI
	/// maps to "horseAdultWalkKubiYokofuri" and the adult sad walk is spelled "Syonbori" while the
	/// body clip is "Syonnbori". The strings follow the clip names exactly as written.
	/// </summary>
	public const string ANIME_NAME_HORSE_ADULT_WALK					= "horseAdultWalk";	
	public const string ANIME_NAME_HORSE_ADULT_WALK_ABARE			= "horseAdultWalkAbare";
	public const string ANIME_NAME_HORSE_ADULT_WALK_KAROYAKA		= "horseAdultWalkKaroyaka";
	public const string ANIME_NAME_HORSE_ADULT_WALK_KUBI_JOUGE		= "horseAdultWalkKubiJouge";
	public const string ANIME_NAME_HORSE_ADULT_WALK_KUBI_SITA		= "horseAdultWalkKubiSita";
	public const string ANIME_NAME_HORSE_ADULT_WALK_YOKOFURI		= "horseAdultWalkKubiYokofuri";
	public const string ANIME_NAME_HORSE_ADULT_WALK_SYONBORI		= "horseAdultWalkSyonbori";
	/// <summary>
	/// The baby clips repeat the body set under the "horseBaby" prefix and add a sleep clip, but
	/// they have no walk clips.
	/// </summary>
	public const string ANIME_NAME_HORSE_BABY_NECK_ROTATE           = "horseBabyHidariMuki";
	public const string ANIME_NAME_HORSE_BABY_NECK_SHAKE            = "horseBabyKubiBuruburu";
	public const string ANIME_NAME_HORSE_BABY_NECK_STRETCH          = "horseBabyKubiNobasi";
	public const string ANIME_NAME_HORSE_BABY_NECK_LITTLE           = "horseBabyKubiSukosi";
	public const string ANIME_NAME_HORSE_BABY_EAT					= "horseBabyKusa";
	public const string ANIME_NAME_HORSE_BABY_LEG_UP				= "horseBabyMigiAsiAge";
	public const string ANIME_NAME_HORSE_BABY_SLEEP					= "horseBabySleep";
	public const string ANIME_NAME_HORSE_BABY_WAIT					= "horseBabyStandby";
	public const string ANIME_NAME_HORSE_BABY_TAIL_HAPPY			= "horseBabyTailHappy";
	public const string ANIME_NAME_HORSE_BABY_TAIL_ANGRY			= "horseBabyTailWhip";
	/// <summary>
	/// The guide walk clips match the seven adult walk suffixes one for one, from the plain walk to
	/// "Syonbori".
	/// </summary>
	public const string ANIME_NAME_GUIDE_WALK						= "guideWalk";
	public const string ANIME_NAME_GUIDE_WALK_ABARE					= "guideWalkAbare";
	public const string ANIME_NAME_GUIDE_WALK_KAROYAKA				= "guideWalkKaroyaka";
	public const string ANIME_NAME_GUIDE_WALK_KUBI_JOUGE			= "guideWalkKubiJouge";
	public const string ANIME_NAME_GUIDE_WALK_KUBI_SITA				= "guideWalkKubiSita";
	public const string ANIME_NAME_GUIDE_WALK_YOKOFURI				= "guideWalkKubiYokofuri";
	public const string ANIME_NAME_GUIDE_WALK_SYONBORI				= "guideWalkSyonbori";		
	/// <summary>
	/// This is the only horse animation name with no prefix: the bare string "sleep".
	/// </summary>
	public const string ANIME_NAME_HORSE_SLEEP           			= "sleep";

	//--ジョッキー
	public const string ANIME_NAME_HORSE_JOCKEY_RUN					= "horseJockeyRun";
	public const string ANIME_NAME_HORSE_JOCKEY_KAKARI				= "horseJockeyKakari";
	public const string ANIME_NAME_HORSE_JOCKEY_SPURT				= "horseJockeySpurt";
	public const string ANIME_NAME_HORSE_JOCKEY_GATE_IN				= "horseJockeyGatein";
	public const string ANIME_NAME_HORSE_JOCKEY_RUN_VPOSE_RIGHT		= "horseJockeyRunVposeRight";
	public const string ANIME_NAME_HORSE_JOCKEY_RUN_VPOSE_LEFT		= "horseJockeyRunVposeLeft";
	/// <summary>
	/// In the strings for the second pose variant, the 2 comes after "Vpose", giving
	/// "horseJockeyRunVpose2Right", not at the end as in the constant name.
	/// </summary>
	public const string ANIME_NAME_HORSE_JOCKEY_RUN_VPOSE_RIGHT2	= "horseJockeyRunVpose2Right";
	public const string ANIME_NAME_HORSE_JOCKEY_RUN_VPOSE_LEFT2		= "horseJockeyRunVpose2Left";
	public const string ANIME_NAME_HORSE_JOCKEY_MUTI_FUSHA			= "horseJockeySpurtMutiFusha";
	public const string ANIME_NAME_HORSE_JOCKEY_MUTI_HARD			= "horseJockeySpurtMutiHard";
	/// <summary>
	/// The string ends in "Nomal", not "Normal". It is kept as written because it must equal the
	/// clip name.
	/// </summary>
	public const string ANIME_NAME_HORSE_JOCKEY_MUTI_NORMAL			= "horseJockeySpurtMutiNomal";
	#endregion

	//--------------------------------------------------------------
	// カメラ位置変更
	//--------------------------------------------------------------
	public const string CAMERA_XML_PATH = "text/cameras/";

	// リザルトで表示するイベント
	public const int EVENT_ID_BIRTH         = 1;// 誕生
	/// <summary>
	/// Result event codes start at 1, and no event in this group uses 0.
	/// </summary>
	public const int EVENT_ID_DEAD          = 2;// 死亡
	public const int EVENT_ID_FARM_EXTEND   = 3;// 牧場拡張


	//バトルシーン戻りの場所の指定
	public const int SCENE_RETURN_ID_FARM   = 0;// 牧場に戻る
	/// <summary>
	/// These are the return destination codes: 0 for the farm and 1 for the stable.
	/// </summary>
	public const int SCENE_RETURN_ID_STABLE = 1;// 厩舎に戻る

	//コメントウィンドウのキャラクターID
	public const int UI_COMMENT_WINDOW_CHARA_ID_00 = 13;	
	/// <summary>
	/// The three character IDs run 13, 14 and 15, so each constant's suffix 00 to 02 is its offset
	/// from 13.
	/// </summary>
	public const int UI_COMMENT_WINDOW_CHARA_ID_01 = 14;	
	public const int UI_COMMENT_WINDOW_CHARA_ID_02 = 15;	

	//--------------------------------------------------------------
	// 牧場
	//--------------------------------------------------------------

	//牧場名入力制限(文字数)
	public const int FARM_NAME_INPUT_MIN = 1;
	public const int FARM_NAME_INPUT_MAX = 6;

	//--------------------------------------------------------------
	// ゼッケンの色
	//--------------------------------------------------------------
	public const int COLOR_PALETTE_ID_NONE = 0;
	/// <summary>
	/// NONE is 0 and the twelve colours run from 1 to 12 with no gaps, so a real colour ID c
	/// satisfies 1 &lt;= c &lt;= 12.
	/// </summary>
	public const int COLOR_PALETTE_ID_WHITE = 1;
	public const int COLOR_PALETTE_ID_BLACK = 2;
	public const int COLOR_PALETTE_ID_RED = 3;
	public const int COLOR_PALETTE_ID_BLUE = 4;
	public const int COLOR_PALETTE_ID_YELLOW = 5;
	public const int COLOR_PALETTE_ID_GREEN = 6;
	public const int COLOR_PALETTE_ID_PINK = 7;
	public const int COLOR_PALETTE_ID_LIGHTBLUE = 8;
	public const int COLOR_PALETTE_ID_PURPLE = 9;
	public const int COLOR_PALETTE_ID_LIGHTPURPLE = 10;
	public const int COLOR_PALETTE_ID_DARKGRAY = 11;
	public const int COLOR_PALETTE_ID_BROWN = 12;

	/// <summary>
	/// Cloth designs run from 1 to 6 with no 0 entry, unlike the colour palette, which reserves 0
	/// for NONE.
	/// </summary>
	public const int CLOTH_DESIGN_ID_LINE = 1;
	public const int CLOTH_DESIGN_ID_STRIPE = 2;
	public const int CLOTH_DESIGN_ID_TESSELLATED = 3;
	public const int CLOTH_DESIGN_ID_WAVE = 4;
	public const int CLOTH_DESIGN_ID_STAR = 5;
	public const int CLOTH_DESIGN_ID_SLANT = 6;

	//--------------------------------------------------------------
	// 馬/性別
	//--------------------------------------------------------------
	public const int HORSE_GENDER_MALE     = 0;
	/// <summary>
	/// The gender codes are 0 to 2.
	/// </summary>
	public const int HORSE_GENDER_FEMALE   = 1;
	public const int HORSE_GENDER_GELDING  = 2;

	//馬/怪我ID
	public const int HORSE_HURT_NONE = 0;
	/// <summary>
	/// Injury codes run from 0 (none) to 5.
	/// </summary>
	public const int HORSE_HURT_HAGYOU = 1;
	public const int HORSE_HURT_SOE = 2;
	public const int HORSE_HURT_KIRETU_KOSSETU = 3;
	public const int HORSE_HURT_KUKKENEN = 4;
	public const int HORSE_HURT_FUNSAI_KOSSETU = 5;
	/// <summary>
	/// HORSE_HURT_NUM is 6, one more than the last code 5, and it counts NONE as well, so an array
	/// indexed by injury ID needs 6 slots.
	/// </summary>
	public const int HORSE_HURT_NUM = 6;

	// 馬/種類
	public const int HORSE_TYPE_RACE       = 0;  // レース用
	public const int HORSE_TYPE_BABY       = 1;  // 仔馬
	public const int HORSE_TYPE_BROODMARES = 2;  // 繁殖馬
	public const int HORSE_TYPE_STALLION   = 3;  // 種牡馬
	/// <summary>
	/// HORSE_TYPE_NUM is 4, the number of type codes 0 to 3.
	/// </summary>
	public const int HORSE_TYPE_NUM        = 4;  // 種類数

	// 馬/クラス
	public const int HORSE_CLASS_YOUNG       = 0;
	/// <summary>
	/// Because YOUNG takes 0, each horse class code is one higher than the RACE_RANK code of the
	/// same name further down. For example, UNDER500 is 3 here but RACE_RANK_UNDER_500 is 2, so the
	/// two groups are not interchangeable.
	/// </summary>
	public const int HORSE_CLASS_NEWHORSE    = 1;  // 2歳戦
	public const int HORSE_CLASS_NOWIN       = 2;  // 未勝利
	public const int HORSE_CLASS_UNDER500    = 3;  // 500万
	public const int HORSE_CLASS_UNDER1000   = 4;  // 1000万
	public const int HORSE_CLASS_UNDER1600   = 5;  // 1600万
	public const int HORSE_CLASS_OPEN        = 6;  // オープン
	public const int HORSE_CLASS_BREED_MARE  = 7;  // 繁殖牝馬
	public const int HORSE_CLASS_BREED_STALLION = 8;  // 繁殖牡馬

	// 馬/どこにいるかのID
	public const int HORSE_PLACE_FARM = 0;
	/// <summary>
	/// The place codes are 0 for the farm and 1 for in the stable.
	/// </summary>
	public const int HORSE_PLACE_STABLE_IN = 1;

	//馬/種牡馬の種類
	public const int HORSE_STALLION_TYPE_INTERNAL = 0;
	public const int HORSE_STALLION_TYPE_CARD     = 1;
	public const int HORSE_STALLION_TYPE_SELF     = 2;
	public const int HORSE_STALLION_TYPE_OTHER    = 3;
	/// <summary>
	/// HORSE_STALLION_TYPE_NUM is 4, the number of stallion type codes 0 to 3.
	/// </summary>
	public const int HORSE_STALLION_TYPE_NUM      = 4;

	//馬/ステータス/ランク
	public const int HORSE_STATUS_RANK_UNKNOWN = 99;
	/// <summary>
	/// P is 0, below every lettered rank. UNKNOWN is 99, so it sorts above even SS when ranks are
	/// compared as numbers.
	/// </summary>
	public const int HORSE_STATUS_RANK_P   = 0;
	/// <summary>
	/// Each letter rank is 10 apart, with the plus form at +1 and the doubled letter at +2. So D is
	/// 10 and DP is 11, and S is 50, SP 51 and SS 52, and numeric order runs from P up to SS.
	/// </summary>
	public const int HORSE_STATUS_RANK_D   = 10; public const int HORSE_STATUS_RANK_DP  = 11;
	public const int HORSE_STATUS_RANK_C   = 20; public const int HORSE_STATUS_RANK_CP  = 21;
	public const int HORSE_STATUS_RANK_B   = 30; public const int HORSE_STATUS_RANK_BP  = 31;
	public const int HORSE_STATUS_RANK_A   = 40; public const int HORSE_STATUS_RANK_AP  = 41; public const int HORSE_STATUS_RANK_AA = 42;
	public const int HORSE_STATUS_RANK_S   = 50; public const int HORSE_STATUS_RANK_SP  = 51; public const int HORSE_STATUS_RANK_SS = 52;
	
	public const int TOTAL_SPEED_WEIGHT = 3;


	//馬/ステータス/品質
	public const int HORSE_STATUS_QUALITY_UNKNOWN = 9;// 不明
	/// <summary>
	/// Lower quality codes are better marks: GOOD is 0 and BAD is 3. UNKNOWN is 9, above all of
	/// them.
	/// </summary>
	public const int HORSE_STATUS_QUALITY_BAD     = 3;// ×
	public const int HORSE_STATUS_QUALITY_TRIANGLE = 2;// △
	public const int HORSE_STATUS_QUALITY_OK      = 1;// -
	public const int HORSE_STATUS_QUALITY_GOOD    = 0;// ◎
	

	//馬/ステータス/最大値
	public const int HORSE_STATUS_UPPER_LIMIT       = 1000;
	/// <summary>
	/// Speed has a lower cap than the other stats. For example, a speed of 820 is over its 700
	/// limit even though it is under the general limit of 1000.
	/// </summary>
	public const int HORSE_STATUS_UPPER_LIMIT_SPEED = 700; //スピードだけ700

	//馬/ステータス/増減優先順位
	public const int MENTALITY_FORCE_DOWN = 0;
	/// <summary>
	/// The two mentality codes are 0 for forcing down and 1 for forcing up.
	/// </summary>
	public const int MENTALITY_FORCE_UP   = 1;

	//--------------------------------------------------------------
	// ゲームステータス（レース/トレーニング共通）
	//--------------------------------------------------------------
	public const int DISTANCE_MAGNIFICATION = 2; 

	//馬/騎手の矢印ステータス
	public const int ARROW_OFF    = 0; // OFF
	/// <summary>
	/// The arrow codes rise from 0 (off) through yellow and orange to red at 3.
	/// </summary>
	public const int ARROW_YELLOW = 1; // 黄色矢印
	public const int ARROW_ORANGE = 2; // オレンジ矢印
	public const int ARROW_RED    = 3; // 赤矢印

	//馬/成長傾向
	public const int HORSE_STATUS_GROWTH_PREMATURE    = 0; // 早熟
	/// <summary>
	/// The growth pattern codes run from 0 to 3, starting with premature.
	/// </summary>
	public const int HORSE_STATUS_GROWTH_NORMAL       = 1; // 普通
	public const int HORSE_STATUS_GROWTH_CONTINUATION = 2; // 息の長い
	public const int HORSE_STATUS_GROWTH_LATE         = 3; // 遅咲き

	// 馬/生年月日
	public const int BORN_HORSE_MONTH = 8; // 8月生まれ

	// 馬/毛色
	public const int HORSE_HAIR_COLOR_KURIGE    = 1; // 1.栗毛
	/// <summary>
	/// The coat colour codes start at 1, and no colour uses 0.
	/// </summary>
	public const int HORSE_HAIR_COLOR_TOCHIKUROGE = 2; // 2.栃栗毛
	public const int HORSE_HAIR_COLOR_KAGE      = 3; // 3.鹿毛
	public const int HORSE_HAIR_COLOR_KUROKAGE  = 4; // 4.黒鹿毛
	public const int HORSE_HAIR_COLOR_AOKAGE   = 5; // 5.青鹿毛
	public const int HORSE_HAIR_COLOR_AOGE    = 6; // 6.青毛
	public const int HORSE_HAIR_COLOR_ASHIGE    = 7; // 7.芦毛
	public const int HORSE_HAIR_COLOR_SHIROGE   = 8; // 8.白毛

	//馬/頭部模様
	public const int HORSE_HEAD_PATTERN_NORMAL  = 0;
	/// <summary>
	/// For both head and leg patterns, 0 is the normal (no pattern) case and the two patterns are 1
	/// and 2.
	/// </summary>
	public const int HORSE_HEAD_PATTERN_RYUSEI  = 1;
	public const int HORSE_HEAD_PATTERN_BIRYOHAKU  = 2;
	
	//馬/脚部模様
	public const int HORSE_LEG_PATTERN_NORMAL  = 0;
	public const int HORSE_LEG_PATTERN_HAKU    = 1;
	public const int HORSE_LEG_PATTERN_TYOUHAKU    = 2;


	//馬/血統
	public const int HORSE_PEDIGREE_ = 0;


	//馬/名前入力制限(文字数)
	public const int HORSE_NAME_INPUT_MIN = 2;
	/// <summary>
	/// The horse name bounds are 2 to 9 characters, while the farm name bounds above are 1 to 6.
	/// </summary>
	public const int HORSE_NAME_INPUT_MAX = 9;

	//馬/王冠名/つける位置
	public const int HORSE_CROWNNAME_POSITION_NONE    = 0;
	/// <summary>
	/// NONE is 0, and the three position codes 1 to 3 share their suffixes, including the FOWARD
	/// spelling, with the sprite name constants above.
	/// </summary>
	public const int HORSE_CROWNNAME_POSITION_FOWARD  = 1;
	public const int HORSE_CROWNNAME_POSITION_BACK    = 2;
	public const int HORSE_CROWNNAME_POSITION_RANDOM  = 3;

	//馬/交配/期間
	public const int HORSE_COPULATION_BEGIN = 3; // 3月から
	/// <summary>
	/// BEGIN and END are month numbers on the same scale as BORN_HORSE_MONTH (8) above.
	/// </summary>
	public const int HORSE_COPULATION_END = 4; // 4月まで


    //馬/交配/年齢制限
    public const int HORSE_COPULATION_AGE_BORDER = 20;

	//--------------------------------------------------------------
	// トレーニング関連
	//--------------------------------------------------------------
	//トレーニングアイテムのID
	public const int TRAINING_ITEM_INVALID = -1;
	/// <summary>
	/// -1 marks an invalid item, so the real items run from 0 to 6, with RANDOM as the last code.
	/// </summary>
	public const int TRAINING_ITEM_TURF    = 0 ;// 芝
	public const int TRAINING_ITEM_DART    = 1 ;// ダート
	public const int TRAINING_ITEM_WOOD    = 2 ;// ウッド
	public const int TRAINING_ITEM_SLOPE   = 3 ;// スロープ
	public const int TRAINING_ITEM_GATE    = 4 ;// ゲート
	public const int TRAINING_ITEM_POOL    = 5 ;// プール
	public const int TRAINING_ITEM_RANDOM  = 6 ;// ランダム

	//トレーニングの走り方
	public const int TRAINING_RUN_INVALID = -1;
	/// <summary>
	/// -1 marks an invalid run type; 0 and 1 are the two real run types.
	/// </summary>
	public const int TRAINING_RUN_SINGLE  = 0;// 単走
	public const int TRAINING_RUN_MULTI   = 1;// 併走

	//トレーニングで前を走る馬
	public const int TRAINING_ORDER_INVALID = -1;
	public const int TRAINING_ORDER_HORSE   = 0;// 自馬
	public const int TRAINING_ORDER_STRONG  = 1;// 強馬
	public const int TRAINING_ORDER_FULL    = 2;// 満馬
	/// <summary>
	/// TRAINING_ORDER_NUM is 3 and counts only the codes 0 to 2, not INVALID (-1).
	/// </summary>
	public const int TRAINING_ORDER_NUM     = 3;// 並走相手の種類数

	//トレーニングの最大回数
	public const int TRAINING_COUNT_MAX = 2;



	//--------------------------------------------------------------
	// 厩舎の場所
	//--------------------------------------------------------------
	public const int STABLE_PLACE_ID_INVALID   = -1;
	public const int STABLE_PLACE_ID_MIHO      =  0;
	public const int STABLE_PLACE_ID_RITTO     =  1;
	/// <summary>
	/// STABLE_PLACE_ID_NUM is 2 and counts only the valid IDs 0 and 1, so a loop from 0 to NUM-1
	/// covers every stable and skips INVALID.
	/// </summary>
	public const int STABLE_PLACE_ID_NUM       =  2;//厩舎の数


	//--------------------------------------------------------------
	// レース
	//--------------------------------------------------------------
	//競馬場
	public const int RACETRACK_ID_INVALID  = -1;
	/// <summary>
	/// The first block of tracks runs from 0 to 9, and RACETRACK_ID_NUM is 10. More track IDs
	/// continue from 11 to 30 below, so NUM counts only the first block, and no track constant here
	/// has the value 10.
	/// </summary>
	public const int RACETRACK_ID_SAPPORO  =  0; // 札幌競馬場
	public const int RACETRACK_ID_HAKODATE =  1; // 函館競馬場
	public const int RACETRACK_ID_FUKUSHIMA = 2; // 福島競馬場
	public const int RACETRACK_ID_NIIGATA  =  3; // 新潟競馬場
	public const int RACETRACK_ID_TOKYO    =  4; // 東京競馬場
	public const int RACETRACK_ID_NAKAYAMA =  5; // 中山競馬場
	public const int RACETRACK_ID_CYUKYO   =  6; // 中京競馬場
	public const int RACETRACK_ID_KYOTO    =  7; // 京都競馬場
	public const int RACETRACK_ID_HANSHIN  =  8; // 阪神競馬場
	public const int RACETRACK_ID_KOKURA   =  9; // 小倉競馬場
	public const int RACETRACK_ID_NUM      = 10; // 競馬場数

	// 開催条件
	public const int RACE_MIN_DISTANCE = 1000;    // 距離下限
	/// <summary>
	/// The race distance bounds are 1000 and 3600.
	/// </summary>
	public const int RACE_MAX_DISTANCE = 3600;    // 距離上限
	public const int RACETRACK_SPECIAL_CASE_LENGTH_LONGCHAMP = 2394;  // ロンシャン特別対応コース全長

	/// <summary>
	/// Each night variant has its own ID next to its day track; for example, OI is 14 and OI_NIGHT
	/// is 15, so day and night count as separate track IDs.
	/// </summary>
	public const int RACETRACK_ID_MEYDAN        = 11; // メイダン競馬場
	public const int RACETRACK_ID_LONGCHAMP     = 12; // ロンシャン競馬場
	public const int RACETRACK_ID_FUNABASHI     = 13;
	public const int RACETRACK_ID_OI            = 14;
	public const int RACETRACK_ID_OI_NIGHT      = 15;
	public const int RACETRACK_ID_KAWASAKI      = 16;
	public const int RACETRACK_ID_KAWASAKI_NIGHT= 17;
	public const int RACETRACK_ID_MORIOKA       = 18;
	public const int RACETRACK_ID_URAWA         = 19;
	public const int RACETRACK_ID_SEOUL         = 20;
	public const int RACETRACK_ID_PUSAN         = 21;
	public const int RACETRACK_ID_JEJU          = 22;
	public const int RACETRACK_ID_SEOUL_NIGHT   = 23;
	public const int RACETRACK_ID_PUSAN_NIGHT   = 24;
	public const int RACETRACK_ID_JEJU_NIGHT    = 25;
	public const int RACETRACK_ID_SANTAANITA    = 26; // サンタアニタ競馬場
	public const int RACETRACK_ID_SHATIN        = 27; // 沙田競馬場
	public const int RACETRACK_ID_ASCOT         = 28; // アスコット競馬場
	public const int RACETRACK_ID_HAPPYVALLEY     = 29; // ハッピーバレー競馬場
	public const int RACETRACK_ID_HAPPYVALLEY_NIGHT = 30; // ハッピーバレー競馬場


	// 開催種別 (芝 / ダート / AW)
	public const int RACETRACK_TYPE_GRASS = 0;    // 芝
	public const int RACETRACK_TYPE_DIRT  = 1;    // ダート
	public const int RACETRACK_TYPE_AW    = 2;    // AW（ポリトラック等）

	/// <summary>
	/// The course layout codes are 0 for the inside course and 1 for the outside course.
	/// </summary>
	public const int RACETRACK_INSIDE  = 0; // 内回り
	public const int RACETRACK_OUTSIDE = 1; // 外回り

	// 出場条件（番号はファイル名として使用する）
	public const int RACE_RANK_NEW_COMER     =  0; // 新馬戦（2歳戦）
	public const int RACE_RANK_NO_VICTORY    =  1; // 未勝利戦
	public const int RACE_RANK_UNDER_500     =  2; // １勝クラス
	public const int RACE_RANK_UNDER_1000    =  3; // ２勝クラス
	public const int RACE_RANK_UNDER_1600    =  4; // ３勝クラス
	public const int RACE_RANK_OPEN          =  5; // オープン条件
	public const int RACE_RANK_G3            =  6; // Ｇ３
	public const int RACE_RANK_G2            =  7; // Ｇ２
	public const int RACE_RANK_G1            =  8; // Ｇ１
	public const int RACE_RANK_JPN3          =  9; // Jpn3
	public const int RACE_RANK_JPN2          = 10; // Jpn2
	public const int RACE_RANK_JPN1          = 11; // Jpn1


	/// <summary>
	/// The number plate constants are zero-based: ZEKKEN_NUMBER_n holds n-1, so plate 12 is 11.
	/// </summary>
	public const int HORSE_ZEKKEN_NUMBER_1  =  0;// ゼッケン1
	public const int HORSE_ZEKKEN_NUMBER_2  =  1;// ゼッケン2
	public const int HORSE_ZEKKEN_NUMBER_3  =  2;// ゼッケン3
	public const int HORSE_ZEKKEN_NUMBER_4  =  3;// ゼッケン4
	public const int HORSE_ZEKKEN_NUMBER_5  =  4;// ゼッケン5
	public const int HORSE_ZEKKEN_NUMBER_6  =  5;// ゼッケン6
	public const int HORSE_ZEKKEN_NUMBER_7  =  6;// ゼッケン7
	public const int HORSE_ZEKKEN_NUMBER_8  =  7;// ゼッケン8
	public const int HORSE_ZEKKEN_NUMBER_9  =  8;// ゼッケン9
	public const int HORSE_ZEKKEN_NUMBER_10 =  9;// ゼッケン10
	public const int HORSE_ZEKKEN_NUMBER_11 = 10;// ゼッケン11
	public const int HORSE_ZEKKEN_NUMBER_12 = 11;// ゼッケン12


	//各馬の位置・行動情報
	public const int HORSE_PHASE_GATE_IN      = 0;//ゲート入り
	public const int HORSE_PHASE_EXPLAIN_GATE_IN  = 1;//ゲート入り
	public const int HORSE_PHASE_RACE         = 2;//本番位置
	public const int HORSE_PHASE_GOAL_AFTER   = 3;//ゴール後

	//状況
	public const int HORSE_SITUATION_RACE_START = 0;
	/// <summary>
	/// The race situation codes run from 0 to 3, ending with the spurt.
	/// </summary>
	public const int HORSE_SITUATION_RACE_MIDDLE      = 1;
	public const int HORSE_SITUATION_RACE_PRE_SPURT   = 2;
	public const int HORSE_SITUATION_RACE_SPURT       = 3;

	//脚質
	public const int RUNNING_STYLE_FR    = 0;
	public const int RUNNING_STYLE_STALKER	     = 1;
	public const int RUNNING_STYLE_SOTP	         = 2;
	public const int RUNNING_STYLE_OFFER	     = 3;
	/// <summary>
	/// RUNNING_STYLE_NUM is 4, the number of style codes 0 to 3.
	/// </summary>
	public const int RUNNING_STYLE_NUM           = 4;//脚質の数

	//hudの拡大率
	public const float MAGNIFICATION = 1.0f;
	//FPS
	public const float FPS = 30;
	/// <summary>
	/// FPS_HALF is its own literal and is not derived from FPS, so changing FPS leaves it at 15. At
	/// 30 frames per second one frame lasts 1/30, about 0.033 seconds.
	/// </summary>
	public const float FPS_HALF = 15;

	//--------------------------------------------------------------
	// 週イベント
	//--------------------------------------------------------------
	public const int WEEK_EVENT_NO								= 0; //イベント無し
	/// <summary>
	/// Week event codes run from 0 to 21, and no event in this group uses 8. 0 means no event.
	/// </summary>
	public const int WEEK_EVENT_RACE_JOIN						= 1;
	public const int WEEK_EVENT_RACE_INVITATION					= 2; //レース開催のお知らせ
	public const int WEEK_EVENT_HORSE_BORN						= 3; //馬が生まれました。
	public const int WEEK_EVENT_HORSE_CHILD_SALE				= 4;
	public const int WEEK_EVENT_TROPHY							= 5; //トロフィー
	public const int WEEK_EVENT_LOGIN_BONUS						= 6; //ログインボーナス
	public const int WEEK_EVENT_HOME_EXTENSION					= 7; //施設拡張
	public const int WEEK_EVENT_SYSTEM_WEB_VIEW					= 9;
	public const int WEEK_EVENT_SYSTEM_TITLE					= 10;
	public const int WEEK_EVENT_AP_ERROR_USE_ITEM				= 11;
	public const int WEEK_EVENT_AP_ERROR_BUY_ITEM				= 12;
	public const int WEEK_EVENT_HORSE_MOTHER_SALE				= 13;
	public const int WEEK_EVENT_HORSE_RACE_RETIRE				= 14; //レース馬の引退予告
	public const int WEEK_EVENT_IN_STABLE_MESSAGE				= 15;
	public const int WEEK_EVENT_HORSE_RECOVER					= 16; //馬の回復のお知らせ
	public const int WEEK_EVENT_HORSE_REFRESH					= 17;
	public const int WEEK_EVENT_HORSE_TRAINING_REFRESH			= 18;
	public const int WEEK_EVENT_ONLINE_RACE_TUTORIAL			= 19; //オンライン開催のチュートリアル
	public const int WEEK_EVENT_RACE_VICTORY					= 20;
	public const int WEEK_EVENT_OVERSEA_RACE					= 21; //海外レース

	//WeekEventHistoryItemのHideParam
	public const int HIDE_PARAM_TRACK_DIRT = 0;
	public const int HIDE_PARAM_DISTANCE_UNDER = 1;
	public const int HIDE_PARAM_DISTANCE_TOP = 2;
	public const int HIDE_PARAM_BAD_TRACK = 3;
	public const int HIDE_PARAM_SLOPE = 4;
	public const int HIDE_PARAM_ANTI_CLOCKWISE = 5;
	public const int HIDE_PARAM_CLOCKWISE = 6;
	public const int HIDE_PARAM_TRACK_GRASS = 7;
	public const int HIDE_PARAM_SMALL_TURNING = 8;
	public const int HIDE_PARAM_GOOD_TRACK = 9;
	public const int HIDE_PARAM_FIXED_FORM = 10;
	/// <summary>
	/// HIDE_PARAM_TOTAL_COUNT is 11, the number of codes 0 to 10, so it matches the size of an
	/// array indexed by these codes.
	/// </summary>
	public const int HIDE_PARAM_TOTAL_COUNT = 11;

	//アイテム種別ID
	public const int ITEM_TYPE_FAT           = 0;
	/// <summary>
	/// The item type codes run from 0 to 7.
	/// </summary>
	public const int ITEM_TYPE_RECOVERY      = 1; // 回復用アイテム
	public const int ITEM_TYPE_AMUZING       = 2;
	public const int ITEM_TYPE_GACHA_TICKET  = 3; // ガチャチケット
	public const int ITEM_TYPE_GACHA_POINT   = 4; // ガチャポイント
	public const int ITEM_TYPE_JOCKEY        = 5;
	public const int ITEM_TYPE_OTHER         = 6; // その他
	public const int ITEM_TYPE_AP_RECOVERY   = 7; // AP回復用アイテム

	// アイテムNoの定数群
	public const int ITEM_NO_AP_RECOVERY     = 100010;	// AP回復用のアイテム
	public const int ITEM_SPA				 = 100009;

	// 海外レース
	public const int OVERSEA_RACE_TRIOMPHE              = 30100;
	/// <summary>
	/// The overseas race IDs are consecutive from 30100 to 30109. DUBAI_WC_2 has its own ID,
	/// distinct from DUBAI_WC.
	/// </summary>
	public const int OVERSEA_RACE_DUBAI_WC              = 30101;
	public const int OVERSEA_RACE_BREEDERS_CUP_TURF     = 30102;
	public const int OVERSEA_RACE_BREEDERS_CUP_CLASSIC  = 30103;
	public const int OVERSEA_RACE_HONGKONG_SPRINT       = 30104;
	public const int OVERSEA_RACE_HONGKONG_MILE         = 30105;
	public const int OVERSEA_RACE_HONGKONG_CUP          = 30106;
	public const int OVERSEA_RACE_HONGKONG_VASE         = 30107;
	public const int OVERSEA_RACE_KGVI_QES              = 30108;
	public const int OVERSEA_RACE_DUBAI_WC_2            = 30109;

	// オンライン海外レース
	public const int ONLINE_OVERSEA_RACE_TRIOMPHE       = 25004;


	// レースタイプID
	public const int RACE_TYPE_ID_OFFLINE = 0;                          // オフライン開催
	/// <summary>
	/// Race type IDs are 0 for offline and 1 for online.
	/// </summary>
	public const int RACE_TYPE_ID_ONLINE = 1;                           // オンライン開催

	// オンライン開催種別
	public const int ONLINE_RACE_TYPE_ID_NORMAL = 0;
	/// <summary>
	/// The online race types use 0 to 3 and then 9, and no type here uses 4 to 8.
	/// </summary>
	public const int ONLINE_RACE_TYPE_ID_FRIEND = 1;
	public const int ONLINE_RACE_TYPE_ID_EVENT  = 2;
	public const int ONLINE_RACE_TYPE_ID_NORMAL2 = 3;
	public const int ONLINE_RACE_TYPE_ID_EVENT_GHK_ONLINE_BET = 9;

	// フレンド開催種別
	public const int FRIEND_RACE_TYPE_ID_FREE   = 0;                    // フリー開催
	/// <summary>
	/// The friend race types are 0 for free and 1 for friend.
	/// </summary>
	public const int FRIEND_RACE_TYPE_ID_FRIEND = 1;                    // フレンド開催

}
