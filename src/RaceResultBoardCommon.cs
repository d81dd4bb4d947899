/*
 * Builds the race result board on an existing object and reveals it in stages. The static init
 * method parents the object under the race scene's bottom anchor, adds this component and calls
 * initialize. initialize sets each child sprite from BoardDataCommon: the track surface
 * conditions, the five placing rows, the four margins between consecutive finishers, and the
 * winner's finish time with the 4F and 3F times. It then hides them and starts the turnOnLight
 * coroutine, which reveals them on a one-second timer. pushDisplay handles taps: the first tap
 * skips the reveal, and a later tap raises the flags that end the board; getMargin turns a time
 * gap into a margin label.
 */
using System.Collections;
using UnityEngine;

public class RaceResultBoardCommon : MonoBehaviour {
////////////////////////////////////////////////////////////////////////////////
///  定数
////////////////////////////////////////////////////////////////////////////////
	////////////////////////////////////////
	/// <summary>
	///	@brief ["着差表現" : (Picture or 文字列) ]を取得:Pictureモード
	/// </summary>
	////////////////////////////////////////
	public const int GET_MARGIN_MODE_PICT = 0;

	////////////////////////////////////////
	/// <summary>
	///	@brief ["着差表現" : (Picture or 文字列) ]を取得:文字列モード
	/// </summary>
	////////////////////////////////////////
	public const int GET_MARGIN_MODE_STR = 1;

////////////////////////////////////////////////////////////////////////////////
///  メンバ変数
////////////////////////////////////////////////////////////////////////////////
	////////////////////////////////////////
	/// <summary>
	///	@brief 一気に結果の表示を隠すフラグ
	/// </summary>
	////////////////////////////////////////
	private bool _showAll = false;
	
	/// <summary>
	/// Five placing sprites found as boardRank1 to boardRank5; index i is the row for the (i+1)th
	/// finishing position.
	/// </summary>
	private GameObject[] boardObjects;
	private GameObject boardResultSet;
	/// <summary>
	/// Four margin sprites under boardResultSet; index i shows the gap between the finishers in
	/// rows i and i+1.
	/// </summary>
	private GameObject[] boardMargeObjects;
	/// <summary>
	/// Digit sprites as a 3x4 grid: row 0 is finish time minute, tens, seconds and tenths; rows 1
	/// and 2 are the 4F and 3F tens, seconds and tenths, so column 3 of those rows is null.
	/// </summary>
	private GameObject[,] boardResultSetObjects;
	private GameObject boardLamp;
	private GameObject boardDecided;
	private GameObject boardGrassCondition;
	private GameObject boardDirtCondition;

	/// <summary>
	/// False while the timed reveal is still running; turnOnLight or the first pushDisplay sets it
	/// true, and pushDisplay reads it to choose between skipping the reveal and ending the board.
	/// </summary>
	private bool showNext = false;

	private string jsonString;

	private TouchScreen touchScreenScript;
	
	private bool _winFlag = true;
	
	/// <summary>
	/// Set by pushDisplay only once the board is fully shown and the player taps again.
	/// </summary>
	public bool destroyFlag = false;
	
////////////////////////////////////////////////////////////////////////////////
///  基本メソッド
////////////////////////////////////////////////////////////////////////////////
	public void Awake() {
	}

	// Use this for initialization
	private void Start() {
        //	TouchScreen コンポーネント追加.
		GameObject touchScreen = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonTouchScreen"));
		// Setting transform.parent keeps the world transform, so the local scale and position are
		// set afterwards to give the prefab its own size at a fixed depth under the board.
		touchScreen.transform.parent = this.transform;
		touchScreen.transform.localScale = new Vector3(1f, 1f, 1f);
        touchScreen.transform.localPosition = new Vector3(0f, 0f, -100f);
		touchScreenScript = touchScreen.GetComponent<TouchScreen>();
        touchScreenScript.clearAnchor();
	}
	
	// Update is called once per frame
	private void Update() {
    }
	
    /// <summary>
    /// The passed object is moved, not copied. The offline race scene anchor is tried first, then
    /// the online one; if neither exists it returns null before changing the object or adding the
    /// component.
    /// </summary>
    public static GameObject init(GameObject obj, float z, BoardDataCommon boardData) {
        GameObject cloneObj = obj;
        GameObject bottomAnchor = GameObject.Find("sceneRaceMain(Clone)/layerRaceRace(Clone)/Anchor(Bottom)");
        if(bottomAnchor == null) {
            bottomAnchor = GameObject.Find("sceneOnlineRaceMain(Clone)/layerOnlineRaceSceneRace(Clone)/Anchor(Bottom)");
        }

        if(bottomAnchor == null) {
            return null;
        }
		// Reset after reparenting so the board sits at the anchor's origin at the requested depth
		// z.
		cloneObj.transform.parent = bottomAnchor.transform;
		cloneObj.transform.localScale = new Vector3(1f, 1f, 1f);
		cloneObj.transform.localPosition = new Vector3(0f, 0f, z);
        // initialize runs right away, while Start (which creates the touch screen) runs later, so
        // touchScreenScript is still null during initialize.
        RaceResultBoardCommon boardCommon = cloneObj.AddComponent<RaceResultBoardCommon>();
        boardCommon.initialize(boardData);
        return cloneObj;
    }

	/// <summary>
	/// Needs ranking and finishTime with at least five entries each, plus every named child; a
	/// missing child throws when .gameObject is read on the null FindChild result.
	/// </summary>
	public void initialize(BoardDataCommon boardData) {
		boardObjects = new GameObject[5];
		boardMargeObjects = new GameObject[4];
		for(int i = 0; i < 5; i++) {
			boardObjects[i] = transform.FindChild("boardRank" + (i + 1)).gameObject;
		}
		boardResultSet = transform.FindChild("boardResultSet").gameObject;
		for(int i = 0; i < 4; i++) {
			boardMargeObjects[i] = boardResultSet.transform.FindChild("boardMargin" + (i + 1)).gameObject;
		}
		boardLamp = boardResultSet.transform.FindChild("boardLamp").gameObject;
		boardDecided = boardResultSet.transform.FindChild("boardDecided").gameObject;
		
		boardResultSetObjects = new GameObject[3, 4] {
			{transform.FindChild("boardTimeFinishMinute").gameObject, transform.FindChild("boardTimeFinish10s").gameObject, transform.FindChild("boardTimeFinishSeconds").gameObject, transform.FindChild("boardTimeFinishMillisecond").gameObject},
			{transform.FindChild("boardTime4F10s").gameObject, transform.FindChild("boardTime4FSeconds").gameObject, transform.FindChild("boardTime4FMillisecond").gameObject, null},
			{transform.FindChild("boardTime3F10s").gameObject, transform.FindChild("boardTime3FSeconds").gameObject, transform.FindChild("boardTime3FMillisecond").gameObject, null},
		};
		
		boardGrassCondition = transform.FindChild("boardSurfaceGrass").gameObject;
		boardDirtCondition = transform.FindChild("boardSurfaceDirt").gameObject;
		
		NGUISupport.changeSpriteImage(boardGrassCondition, "race_result_board_surface_" + boardData.conditionGrass);
		NGUISupport.changeSpriteImage(boardDirtCondition, "race_result_board_surface_" + boardData.conditionDirt);
		
		// ranking values are zero-based and shifted by one for the sprite name, e.g. ranking[0] =
		// 2 selects "race_result_board_place_3".
		NGUISupport.changeSpriteImage(boardObjects[0], "race_result_board_place_" + (boardData.ranking[0] + 1));
		NGUISupport.changeSpriteImage(boardObjects[1], "race_result_board_place_" + (boardData.ranking[1] + 1));
		NGUISupport.changeSpriteImage(boardObjects[2], "race_result_board_place_" + (boardData.ranking[2] + 1));
		NGUISupport.changeSpriteImage(boardObjects[3], "race_result_board_place_" + (boardData.ranking[3] + 1));
		NGUISupport.changeSpriteImage(boardObjects[4], "race_result_board_place_" + (boardData.ranking[4] + 1));
		
		// Each margin is the difference between consecutive finishTime entries in seconds, e.g.
		// finishTime[0] = 95.37 and finishTime[1] = 95.52 give 0.15, which getMargin maps to
		// "1_2".
		NGUISupport.changeSpriteImage(boardMargeObjects[0], "race_result_board_margin_" + getMargin(boardData.finishTime[1] - boardData.finishTime[0],GET_MARGIN_MODE_PICT));
		NGUISupport.changeSpriteImage(boardMargeObjects[1], "race_result_board_margin_" + getMargin(boardData.finishTime[2] - boardData.finishTime[1],GET_MARGIN_MODE_PICT));
		NGUISupport.changeSpriteImage(boardMargeObjects[2], "race_result_board_margin_" + getMargin(boardData.finishTime[3] - boardData.finishTime[2],GET_MARGIN_MODE_PICT));
		NGUISupport.changeSpriteImage(boardMargeObjects[3], "race_result_board_margin_" + getMargin(boardData.finishTime[4] - boardData.finishTime[3],GET_MARGIN_MODE_PICT));
		
		//	完走タイム.
		float tempfinishMinute = Mathf.Floor(boardData.finishTime[0]/60f);
		float tempfinishTenSecond = boardData.finishTime[0]- (tempfinishMinute * 60);
		float tempfinish10s = Mathf.Floor(tempfinishTenSecond * 0.1f);
		float tempfinishSeconds = Mathf.Floor(tempfinishTenSecond) - (tempfinish10s * 10);
		float tempfinishMillisecond = Mathf.Floor((tempfinishTenSecond - Mathf.Floor(tempfinishTenSecond)) * 10);
        NGUISupport.changeSpriteImage(boardResultSetObjects[0,0], "race_result_board_time_" + tempfinishMinute);
        NGUISupport.changeSpriteImage(boardResultSetObjects[0,1], "race_result_board_time_" + tempfinish10s);
        NGUISupport.changeSpriteImage(boardResultSetObjects[0,2], "race_result_board_time_" + tempfinishSeconds);
        NGUISupport.changeSpriteImage(boardResultSetObjects[0,3], "race_result_board_time_" + tempfinishMillisecond);
		
		//	4F.
        float tempMillisecond = Mathf.Floor((boardData.time4F - Mathf.Floor(boardData.time4F)) * 10);
        float tempSecond = Mathf.Floor(boardData.time4F);
        float tempSeconds = tempSecond - (Mathf.Floor(tempSecond * 0.1f) * 10);
        float temp10s = Mathf.Floor((tempSecond - tempSeconds) * 0.1f);
        NGUISupport.changeSpriteImage(boardResultSetObjects[1,0], "race_result_board_time_" + Mathf.Floor(temp10s));
        NGUISupport.changeSpriteImage(boardResultSetObjects[1,1], "race_result_board_time_" + Mathf.Floor(tempSeconds));
        NGUISupport.changeSpriteImage(boardResultSetObjects[1,2], "race_result_board_time_" + tempMillisecond);
		
		//	3F.
        tempMillisecond = Mathf.Floor((boardData.time3F - Mathf.Floor(boardData.time3F)) * 10);
        tempSecond = Mathf.Floor(boardData.time3F);
        tempSeconds = tempSecond - (Mathf.Floor(tempSecond * 0.1f) * 10);
        temp10s = Mathf.Floor((tempSecond - tempSeconds) * 0.1f);
        NGUISupport.changeSpriteImage(boardResultSetObjects[2,0], "race_result_board_time_" + Mathf.Floor(temp10s));
        NGUISupport.changeSpriteImage(boardResultSetObjects[2,1], "race_result_board_time_" + Mathf.Floor(tempSeconds));
        NGUISupport.changeSpriteImage(boardResultSetObjects[2,2], "race_result_board_time_" + tempMillisecond);

		// Everything starts hidden so turnOnLight can reveal it in order.
		for(int i = 0; i < 5; i++) {
			boardObjects[i].SetActive(false);
		}
		for(int i = 0; i < 4; i++) {
			boardMargeObjects[i].SetActive(false);
		}
		// The inner loop stops at column 2 because column 3 is null in rows 1 and 2; the one real
		// cell there, [0, 3], is handled separately.
		for(int i = 0; i < 3; i++) {
			for(int j = 0; j < 3; j++) {
				boardResultSetObjects[i, j].SetActive(false);
			}
		}
		boardResultSetObjects[0, 3].SetActive(false);
		boardLamp.SetActive(false);
		boardDecided.SetActive(false);
		
		// Started by name, so it could also be stopped by the same name string.
		StartCoroutine("turnOnLight");
    }
	
	/// <summary>
	/// Timeline: placing rows appear at 1, 2, 3, 4 and 5 seconds, then all margins, times, lamp and
	/// decided sprite at 6 seconds, after which taps are armed. pushDisplay does not stop this
	/// coroutine, so after an early tap it keeps running and sets the same objects active again.
	/// </summary>
	private IEnumerator turnOnLight() {
		
		for(int i = 0; i < 5; i++) {
			yield return new WaitForSeconds(1f);
			boardObjects[i].SetActive(true);
		}
		yield return new WaitForSeconds(1f);
		for(int i = 0; i < 4; i++) {
			boardMargeObjects[i].SetActive(true);
		}
		for(int i = 0; i < 3; i++) {
			for(int j = 0; j < 3; j++) {
				boardResultSetObjects[i, j].SetActive(true);
			}
		}
		boardResultSetObjects[0, 3].SetActive(true);
		boardLamp.SetActive(true);
		boardDecided.SetActive(true);
		
		showNext = true;
		touchScreenScript.countStart = true;
	}
	
	/// <summary>
	/// Same activations as the end of turnOnLight, done at once with no waits.
	/// </summary>
	private void showAllBoard(){
		for(int i = 0; i < 5; i++) {
			boardObjects[i].SetActive(true);
		}
		for(int i = 0; i < 4; i++) {
			boardMargeObjects[i].SetActive(true);
		}
		for(int i = 0; i < 3; i++) {
			for(int j = 0; j < 3; j++) {
				boardResultSetObjects[i, j].SetActive(true);
			}
		}
		boardResultSetObjects[0, 3].SetActive(true);
		boardLamp.SetActive(true);
		boardDecided.SetActive(true);
	}
	
	/// <summary>
	/// First tap during the reveal only shows everything and sets showNext, so the next tap goes to
	/// the else branch and sets showAll and destroyFlag. Both paths restart the touch screen count.
	/// </summary>
	public void pushDisplay() {
        if(!showNext) {
            showAllBoard();
		} else {
			showAll = true;
			destroyFlag = true;
		}
        showNext = true;
        touchScreenScript.countStart = true;
	}
////////////////////////////////////////////////////////////////////////////////
///  プロパティ
////////////////////////////////////////////////////////////////////////////////
	////////////////////////////////////////
	/// <summary>
	///	@brief 一気に表示させるフラグのアクセサ
	/// </summary>
	/// <value>表示開始ラグ</value>
	////////////////////////////////////////
	public bool showAll {
		get {return _showAll;}
		set {_showAll = value;}
	}
	
	public bool winFlag {
		get {return _winFlag;}
		set {_winFlag = value;}
	}
	
///////////////////////////
	public static string getMargin( float	marginTime, int mode = GET_MARGIN_MODE_PICT ){
		if( marginTime <= 0.020f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "nose" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( Localiz.str[ 620 ] );	// ハナ
			}
		}
		if( marginTime <= 0.040f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "head" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( Localiz.str[ 621 ] );
			}
		}
		if( marginTime <= 0.100f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "neck" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( Localiz.str[ 622 ] );
			}
		}
		if( marginTime <= 0.160f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "1_2" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "1/2" );
			}
		}
		if( marginTime <= 0.200f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "3_4" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "3/4" );
			}
		}
		if( marginTime <= 0.220f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "1" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "1" );
			}
		}
		if( marginTime <= 0.280f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "1_1_4" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "1 1/4" );
			}
		}
		if( marginTime <= 0.300f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "1_1_2" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "1 1/2" );
			}
		}
		if( marginTime <= 0.320f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "1_3_4" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "1 3/4" );
			}
		}
		if( marginTime <= 0.400f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "2" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "2" );
			}
		}
		if( marginTime <= 0.500f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "2_1_2" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "2 1/2" );
			}
		}
		if( marginTime <= 0.600f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "3" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "3" );
			}
		}
		if( marginTime <= 0.700f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "3_1_2" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "3 1/2" );
			}
		}
		if( marginTime <= 0.800f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "4" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "4" );
			}
		}
		if( marginTime <= 0.900f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "5" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "5" );
			}
		}
		if( marginTime <= 1.100f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "6" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "6" );
			}
		}
		if( marginTime <= 1.200f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "7" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "7" );
			}
		}
		if( marginTime <= 1.400f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "8" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "8" );
			}
		}
		if( marginTime <= 1.500f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "9" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "9" );
			}
		}
		if( marginTime <= 1.700f ){
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "10" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( "10" );
			}
		}
		// Catch-all for gaps above the last threshold of 1.700 seconds.
		if( marginTime > 1.700f ){	// 10F以上
			if( GET_MARGIN_MODE_PICT == mode ){
				return( "distance" );
			}
			else if( GET_MARGIN_MODE_STR == mode ){
				return( Localiz.str[ 623 ] );	// 大差
			}
		}
	
		// Reached only when mode matches neither constant, or when marginTime is NaN, since every
		// comparison, including the > 1.700 test, is false for NaN.
		return( "nose" );
	}
}
