/*
 * Builds and runs one training scene. readyTraining picks a strength level from the horse's
 * mentality, then sets up the sky and course model, the horses and the camera, in that order.
 * beginTraining starts the run animations, the gate and the sounds, and Update then moves the
 * horses each frame until a distance limit is reached. Call setPlayerHarnessInfo and
 * setOpponentHarnessInfo before readyTraining, because setHorses reads their fields. OnDestroy
 * restores the camera and removes the objects the scene added.
 */
using UnityEngine;
using System.Collections;

/*************************************************************
 * 調教シーン調整用
 * 
 * ゲームに参加している馬も調教シーンで一緒に走ることができるようにしてあります。
 * 一人調教か二人調教で下記の使い分けをしてください。
 *	(一人調教)trainingWithFriend = 0;
 *	(二人調教)trainingWithFriend = 1;
 ************************************************************/


public class TrainingRun : MonoBehaviour {

	// 調教コース番号設定
	const int TRAINING_TYPE_GRASS			= 0;	// 芝コース
	/// <summary>
	/// These values are compared with trainingType in readyTraining, setHorses, setCamera and
	/// Update to choose the ground type, course path, camera preset and movement rules.
	/// </summary>
	const int TRAINING_TYPE_DIRT			= 1;	// ダートコース
	const int TRAINING_TYPE_WOODCHIP		= 2;	// ウッドチップコース
	const int TRAINING_TYPE_HANROU			= 3;	// 坂路コース
	const int TRAINING_TYPE_GATE			= 4;	// ゲート練習
	const int TRAINING_TYPE_POOL			= 5;	// プール

	// 馬のスピードレベル設定
	const int TRAINING_STRENGTH_WEAK		= 0;	// 弱い
	/// <summary>
	/// Each strength level shifts the player's maxSpeed in setStrengthLevels in steps of 0.007,
	/// from -0.014 for WEAK to +0.014 for POWERFUL.
	/// </summary>
	const int TRAINING_STRENGTH_MEDIOCRE	= 1;	// やや弱い
	const int TRAINING_STRENGTH_AVERAGE		= 2;	// 普通
	const int TRAINING_STRENGTH_STRONG		= 3;	// やや強い
	const int TRAINING_STRENGTH_POWERFUL 	= 4;	// 強　い

	// 調教鞭設定
	const int TRAINING_VIGOR_LOW			= 0;
	/// <summary>
	/// Vigor sets the player's base maxSpeed in setStrengthLevels (0.5, 0.65 or 0.7) and chooses
	/// the run animation clip in beginTraining.
	/// </summary>
	const int TRAINING_VIGOR_MEDIUM			= 1;
	const int TRAINING_VIGOR_HIGH			= 2;

	// コースの距離設定
	const float TRAINING_LENGTH_COURSE		= 130.0f;
	/// <summary>
	/// These lengths are assigned to RaceHorse.lengthToRun and are also the distances in Update
	/// past which the camera stops following the player.
	/// </summary>
	const float TRAINING_LENGTH_GATE		= 30.0f;	// ゲート練習
	const float TRAINING_LENGTH_HANROU		= 120.0f;	// 坂路コース

	// カメラ調整値
	// レースっぽくするために引きで始まって、だんだん寄っていくと自由がきいていい感じ！
	const float TRAINING_RUN_START_ZOOM		= 40f;
	/// <summary>
	/// setCamera copies these into SuperCamera for the grass, dirt and woodchip courses.
	/// </summary>
	const float TRAINING_RUN_END_ZOOM		= 60f;
	const float TRAINING_RUN_ZOOM_DELAY		= 2f;
	const float TRAINING_RUN_ZOOM_TIME		= 2f;

	// 坂路コース用
	const float TRAINING_HANROU_START_ZOOM	= 2f;
	/// <summary>
	/// On the hanrou course, Update also adds 0.0245 to zoom each frame while it is below 20,
	/// separately from this preset.
	/// </summary>
	const float TRAINING_HANROU_END_ZOOM	= 10f;
	const float TRAINING_HANROU_ZOOM_DELAY	= 0f;
	const float TRAINING_HANROU_ZOOM_TIME	= 5f;

	// ゲート練習用
	const float TRAINING_GATE_START_ZOOM	= 80f; // 80がよし
	/// <summary>
	/// The start and end zoom are equal, so the gate view stays at 80 throughout.
	/// </summary>
	const float TRAINING_GATE_END_ZOOM		= 80f;
	const float TRAINING_GATE_ZOOM_DELAY	= 1f;
	const float TRAINING_GATE_ZOOM_TIME		= 8f;

	// プールコース用
	const float TRAINING_POOL_START_ZOOM	= 30f;
	/// <summary>
	/// Pool camera preset, applied in setCamera relative to the pool horse.
	/// </summary>
	const float TRAINING_POOL_END_ZOOM		= 40f;
	const float TRAINING_POOL_ZOOM_DELAY	= 0f;
	const float TRAINING_POOL_ZOOM_TIME		= 5f;

	/// <summary>
	/// On the hanrou course, groundIncrement grows by this amount each frame while it is below
	/// 0.0255. It therefore caps after about 51 frames, roughly 1.7 s at the 30 fps set in Start.
	/// </summary>
	float baseIncVal = 0.0005f;

	//　メインデータ保存の場所
	public TrainingSelectData data = null;
	// 調教が終わったときに表示するオブジェクトの名前
	public string settingsObject;
	// 調教タイプ、強さ、鞭の強さ情報
	public int trainingType = 0;
	/// <summary>
	/// readyTraining replaces this with a value mapped from mentality whenever Mentality is in
	/// 0..10.
	/// </summary>
	public int trainingStrength = 0;
	public int trainingVigor = 0;

	// 選択した調教
	RaceHorse playerHorse;
	// 誰かと選択した調教
	RaceHorse opponentHorse;
	// プールの木馬
	GameObject poolHorse;
	// カメラ動作定義
	SuperCamera superCamera;
	// コースの初期位置等の情報取得
	float[,] course;
	// 調教中かどうか判定
	bool trainingInProgress = false;
	// ゲート情報
	GameObject gate;
	// 3Dカメラ保存
	GameObject NGUICam3D;
	// トレーニングコースのモデル
	GameObject trainingCourseModel;
	// 空情報
	GameObject skyObj;
	/// <summary>
	/// 0 means a solo run and 1 means the second horse also runs. It is forced to 0 for the pool in
	/// setHorses and for the gate in setStrengthLevels.
	/// </summary>
	int trainingWithFriend = 0;
	
	/// <summary>
	/// Height added to each horse per frame on the hanrou course. It starts at 0 and is never reset
	/// on this component.
	/// </summary>
	float groundIncrement;
	
	/*----------------------
		プレイヤー情報
	----------------------*/
	int playerUniformType;
	/// <summary>
	/// Player appearance values. setPlayerHarnessInfo sets them and setHorses reads them; they stay
	/// 0 if readyTraining runs first.
	/// </summary>
	int playerUniformColor;
	int playerUniformPatternColor;
	int playerUniformHelmetColor;
	int playerHoodColor;
	int playerShadowrollColor;
	int playerBandageColor;
	
	/*----------------------
		NPC情報
	----------------------*/
	int opponentUniformType;
	/// <summary>
	/// Opponent appearance values, set by setOpponentHarnessInfo. The opponent model is built only
	/// from these and a fresh STATUS.
	/// </summary>
	int opponentUniformColor;
	int opponentUniformPatternColor;
	int opponentUniformHelmetColor;
	int opponentHoodColor;
	int opponentShadowrollColor;
	int opponentBandageColor;
	int opponentHairColor;
	int opponentHeadWhitespot;
	int opponentLegWhitespotFL;
	int opponentLegWhitespotFR;
	int opponentLegWhitespotBL;
	int opponentLegWhitespotBR;

	/// <summary>
	/// Update moves horses by a fixed step per frame with no delta time, so run speed follows this
	/// 30 fps target.
	/// </summary>
	void Start() {
		
		Application.targetFrameRate = 30;
		// シーンに配置を行う
		GameObject world = GameObject.Find("World");
		
		// Without a World object, this component stays where it is in the hierarchy.
		if (world != null) {
			gameObject.transform.parent = world.transform;
		}

		// readyTraining overwrites data with its own argument.
		data = GameObject.Find("trainingSelect").GetComponent<TrainingSelectData>();
	}

	/// <summary>
	/// Runs only while trainingInProgress is set by beginTraining. It moves the horses one step,
	/// lifts them on the hanrou slope, and releases the camera once the player passes the course
	/// length.
	/// </summary>
	void Update() {

		// ゲート練習で100m以上だと動かさない
		if (trainingType == TRAINING_TYPE_GATE && playerHorse.distanceTravelled > 100) {
			// Past 100 units in gate practice, the whole frame is skipped, so nothing moves any
			// more.
			return;
		}

		// The pool horse is animated in place and never moved, so the pool skips this block.
		if (trainingInProgress && trainingType != TRAINING_TYPE_POOL) {
			if (playerHorse != null) {
				// On flat courses this stops the horses 10 units after the camera lets go at 130.
				// The early return also skips the opponent's move, so both horses stop together.
				if (trainingType != TRAINING_TYPE_HANROU && playerHorse.distanceTravelled > 140.0f) {
					return;
				}
				// プレイヤーの馬を動かす
				playerHorse.move(1.0f);
				// A null self marks the run finished, so later frames skip all movement.
				if (playerHorse.self == null) {
					trainingInProgress = false;
				}
			}
			if (opponentHorse != null) {
				opponentHorse.move(1.0f);
			}
			
			// Hanrou climb. Horses start at y = 18 from setHorses and rise by groundIncrement each
			// frame. Once it caps at about 0.0255 per frame, that is about 0.77 per second at 30
			// fps.
			if (trainingType == TRAINING_TYPE_HANROU) {
				float incVal = 0.0245f;
				if(groundIncrement < 0.0255f) {
					groundIncrement += baseIncVal;
				}
				if (playerHorse != null) {
					playerHorse.y += groundIncrement;
					// zoom climbs from the start value of 2 toward 20 at 0.0245 per frame, which
					// takes about 735 frames, near 24.5 s at 30 fps.
					if ((bool)superCamera && superCamera.zoom < 20) {
						superCamera.zoom += incVal;
					}
				}
				if (opponentHorse != null) {
					opponentHorse.y += groundIncrement;
				}
				
				// 坂路移動終了判定
				if (playerHorse.distanceTravelled > TRAINING_LENGTH_HANROU) {
					// Clearing the target and stickiness leaves the camera where it is while the
					// horse runs on.
					superCamera.targetObject = null;
					superCamera.stickToObject = false;
				}
			}
			else if (gate != null) {

				// ゲート練習移動終了判定
				if (playerHorse.distanceTravelled > TRAINING_LENGTH_GATE) {
						// Gate practice releases the camera after 30 units, though the horse keeps
						// moving until the 100-unit check above.
						superCamera.targetObject = null;
						superCamera.stickToObject = false;
				}

			} else {
				// 移動終了判定
				if (playerHorse.distanceTravelled > TRAINING_LENGTH_COURSE) {
						// Grass, dirt and woodchip release the camera at 130 units.
						superCamera.targetObject = null;
						superCamera.stickToObject = false;
				}

			}
		}
	}

	/// <summary>
	/// Undoes setCamera's change to the 3D camera and removes the sky created in setCourseModel. It
	/// resets SuperCamera, stops the pool ambience started in beginTraining, and destroys the
	/// objects named "Main Camera" and "statusWindow".
	/// </summary>
	void OnDestroy() {
		
		// 3Dカメラを元に戻す
		if (NGUICam3D != null) {
			NGUICam3D.GetComponent<Camera>().enabled = true;
		}
		
		Object.Destroy(skyObj);
		skyObj = null;

		if (superCamera != null) {
			superCamera.restoreDefaults();
		}
		if (trainingType == TRAINING_TYPE_POOL) {
			SoundManager.stopEnv(SoundManager.ENV.TRAINING_POOL, 0.5f);
		}

		// ステータスを初期化
		GameObject.Destroy(GameObject.Find("Main Camera"));
		// Both objects are looked up by name, so any object with these names in the scene is
		// destroyed.
		GameObject.Destroy(GameObject.Find("statusWindow"));
	}

	/// <summary>
	/// 調教ゾーン準備
	/// </summary>
	/// <param name='tType'>
	/// コース決定
	/// </param>
	/// <param name='tStrength'>
	/// 馬のレベル
	/// </param>
	/// <param name='tVigor'>
	/// 調教の強さ
	/// </param>
	public void readyTraining(int tType, int tStrength, int tVigor, int tWithFriend, TrainingSelectData data) {
		// The caller's tStrength is replaced by a level from data.status.Mentality: 0-2 WEAK, 3-4
		// MEDIOCRE, 5-6 AVERAGE, 7-8 STRONG, 9-10 POWERFUL. For example, mentality 6 gives
		// AVERAGE, a speed offset of 0. Values outside 0..10 keep the passed tStrength.
		this.data = data;

		switch (data.status.Mentality){
			case 0:
				tStrength = TRAINING_STRENGTH_WEAK;
			break;
			case 1:
				tStrength = TRAINING_STRENGTH_WEAK;
			break;
			case 2:
				tStrength = TRAINING_STRENGTH_WEAK;
			break;
			case 3:
				tStrength = TRAINING_STRENGTH_MEDIOCRE;
			break;
			case 4:
				tStrength = TRAINING_STRENGTH_MEDIOCRE;
			break;
			case 5:
				tStrength = TRAINING_STRENGTH_AVERAGE;
			break;
			case 6:
				tStrength = TRAINING_STRENGTH_AVERAGE;
			break;
			case 7:
				tStrength = TRAINING_STRENGTH_STRONG;
			break;
			case 8:
				tStrength = TRAINING_STRENGTH_STRONG;
			break;
			case 9:
				tStrength = TRAINING_STRENGTH_POWERFUL;
			break;
			case 10:
				tStrength = TRAINING_STRENGTH_POWERFUL;
			break;
		}
		trainingType = tType;
		trainingStrength = tStrength;
		trainingVigor = tVigor;
		trainingWithFriend = tWithFriend;
		
		// setHorses needs the course objects already in the scene, and setCamera reads
		// playerHorse, gate and poolHorse, which setHorses assigns. That is why these calls run in
		// this order.
		setCourseModel();
		setHorses();
		setCamera();
		// 芝系のとき0、ダート・ウッドチップのとき1、プールのとき2を設定
		int groundType = 0;
		// Grass, hanrou and gate use 0, dirt and woodchip use 1, and the pool uses 2. Any other
		// type keeps 0.
		switch (trainingType) {
		case TRAINING_TYPE_DIRT:
			groundType = 1;
			break;
		case TRAINING_TYPE_GRASS:
			groundType = 0;
			break;
		case TRAINING_TYPE_WOODCHIP:
			groundType = 1;
			break;
		case TRAINING_TYPE_HANROU:
			groundType = 0;
			break;
		case TRAINING_TYPE_GATE:
			groundType = 0;
			break;
		case TRAINING_TYPE_POOL:
			groundType = 2;
			break;
		}
		// For the pool both horses are null, so no ground type is applied there.
		if (playerHorse != null) {
				TrainingAnimation playerAnimation = playerHorse.modelHorse.GetComponent<TrainingAnimation>();
				playerAnimation.groundType = groundType;
		}
		if (opponentHorse != null) {
				TrainingAnimation opponentAnimation = opponentHorse.modelHorse.GetComponent<TrainingAnimation>();
				opponentAnimation.groundType = groundType;
		}
	}

	// 調教ゾーン開始部分
	// UI部分でのrunボタン + UIの操作によるシーンの開始
	public void beginTraining(int tType, int tStrength, int tVigor, int tWithFriend, TrainingSelectData data) {
		// Uses the horses, gate and trainingType prepared by readyTraining. Setting
		// trainingInProgress is what makes Update start moving the horses.
		trainingInProgress = true;
		// setHorsesの後なので初期化されてるはず
		if (playerHorse != null) {
			TrainingAnimation playerAnimation = playerHorse.modelHorse.GetComponent<TrainingAnimation>();
			playerAnimation.tVigor = tVigor;
		}
		
		if (opponentHorse != null) {
			TrainingAnimation opponentAnimation = opponentHorse.modelHorse.GetComponent<TrainingAnimation>();
			opponentAnimation.tVigor = tVigor;
		}
		
		// 調教の強さでアニメーション変更
		if (tVigor == 0) {
			if (playerHorse != null) {
				playerHorse.modelHorse.GetComponent<TrainingAnimation>().initialize("horseJockeyRun", 1.0f, 0f);
			}
			if (opponentHorse != null) {
				opponentHorse.modelHorse.GetComponent<TrainingAnimation>().initialize("horseJockeyRun", 1.0f, 0.25f);
			}
		} else if (tVigor == 1) {
			if (playerHorse != null) {
				playerHorse.modelHorse.GetComponent<TrainingAnimation>().initialize("horseJockeySpurt", 1.0f, 0f);
			}
			if (opponentHorse != null) {
				opponentHorse.modelHorse.GetComponent<TrainingAnimation>().initialize("horseJockeySpurt", 1.0f, 0.25f);
			}
		} else if (tVigor == 2) {
			if (playerHorse != null) {
				playerHorse.modelHorse.GetComponent<TrainingAnimation>().initialize("horseJockeySpurtMutiHard", 1.0f, 0f);
			}
			if (opponentHorse != null) {
				opponentHorse.modelHorse.GetComponent<TrainingAnimation>().initialize("horseJockeySpurtMutiHard", 1.0f, 0.25f);
			}
		}
		// ゲート開く音
		if (gate != null) {
			gate.animation.Play("gateJapanOpen");
			SoundManager.playSe(SoundManager.SE.GATE_OPEN, 1.0F);
		}
		// The ambience starts with 0.0f here; OnDestroy stops it with 0.5f.
		if (trainingType == TRAINING_TYPE_POOL) {
			SoundManager.playEnv(SoundManager.ENV.TRAINING_POOL, 0.0f);
			SoundManager.playSe(SoundManager.SE.HORSE_BREATH, 1.0F);
		}
		
		// ステータス画面更新
		GameObject statusWindow = GameObject.Find("statusWindow");
		// A missing status window is skipped here, unlike in createTrainingInformation.
		if (statusWindow != null) {
			statusWindow.GetComponent<TrainingPaneStatus>().updateForRun();
		}
	}

	/// <summary>
	/// 調教情報の作成
	/// </summary>
	public void createTrainingInformation(int tType, int tVigor, int tWithFriend, Hashtable trainingDataArray, int[,] arrowArray, int opponentAfterSpeed, int opponentAfterStamina, int opponentAfterAccelerate, int opponentAfterSpirit, int opponentAfterTemperament, int opponentAfterGate) {
		
		// 情報表示パネル
		GameObject statusWindow = GameObject.Find("statusWindow");
		// ステータス位置調整
		statusWindow.transform.localPosition = new Vector3(0, -50, 0);
		// ステータス画面の初期化を行う
		TrainingPaneStatus paneStatus = statusWindow.GetComponent<TrainingPaneStatus>();
		// Expects a statusWindow object to exist. It moves the window 50 units down and turns on
		// runOneByOne.
		paneStatus.runOneByOne = true;
	}

	// コースモデルを作る
	void setCourseModel() {
		// Sky
		Sky skyBuilder = gameObject.AddComponent<Sky>();
		// The sky object is kept so OnDestroy can destroy it.
		skyBuilder.setupWeather(0, false);
		skyObj = skyBuilder.sky;
		
		// Pool and hanrou each load their own model. Grass, dirt, woodchip and gate share the
		// course model and its lightmap.
		if (trainingType == TRAINING_TYPE_POOL) {
			trainingCourseModel = (GameObject)Instantiate(Resources.Load("prefabs/training/trainingPool"));
		}
		else if (trainingType == TRAINING_TYPE_HANROU) {
			trainingCourseModel = (GameObject)Instantiate(Resources.Load("prefabs/training/trainingModelHanrou"));
			LightmapSupport.changeLightmap("tyoukyoujou", 1);
		} else {
			trainingCourseModel = (GameObject)Instantiate(Resources.Load("prefabs/training/trainingModelCourse"));
			LightmapSupport.changeLightmap("Cyoukyoujyou", 4);
		}
		// Parenting ties the course model to this object.
		trainingCourseModel.transform.parent = gameObject.transform;
	}
	// 表示する馬を設定
	void setHorses() {
		// プレイヤー（馬）の表示距離
		float gap = 2.0f;
		// The defaults apply unless a case overrides them. Rotation is -90 except on the hanrou
		// course (90). Every known non-pool type replaces the 190 run length, and the pool returns
		// early.
		float initialRotation = -90.0f;
		float tLengthToRun = 190.0f;
		string courseName = "trainingCourseGrass";
		bool useGate = false;
		
		// Non-pool runs use trainingHorse1 and remove the pool horse; the pool branch below
		// removes both race horses instead.
		if (trainingType != TRAINING_TYPE_POOL) {
			playerHorse = GameObject.Find("trainingHorse1").GetComponent<RaceHorse>();
			GameObject.Destroy(GameObject.Find("trainingPoolHorse"));
		}
		switch (trainingType) {
			// 芝コース
			case TRAINING_TYPE_GRASS:
				tLengthToRun = TRAINING_LENGTH_COURSE;
				courseName = "trainingCourseGrass";
			break;
			
			//  ダートコース
			case TRAINING_TYPE_DIRT:
				tLengthToRun = TRAINING_LENGTH_COURSE;
				courseName = "trainingCourseDirt";
			break;
			
			// ウッドチップ
			case TRAINING_TYPE_WOODCHIP:
				tLengthToRun = TRAINING_LENGTH_COURSE;
				courseName = "trainingCourseWoodChip";
			break;
			
			// ゲート
			case TRAINING_TYPE_GATE:
				tLengthToRun = TRAINING_LENGTH_GATE;
				courseName = "trainingCourseGrass";
				useGate = true;
			break;
			
			// 坂路
			case TRAINING_TYPE_HANROU: 
				tLengthToRun = TRAINING_LENGTH_HANROU;
				courseName = "trainingCourseHanrou";
				initialRotation = 90.0f;
				// Only the hanrou course destroys the unused second horse when running solo.
				if (trainingWithFriend == 0) {
					GameObject.Destroy(GameObject.Find("trainingHorse2"));
				}
			break;
			
			case TRAINING_TYPE_POOL:
				// The pool forces a solo run and returns early, so the course path, gate, strength
				// levels and start height are never set. The wooden horse is placed at a fixed
				// point and animated with kakari(0.6f).
				trainingWithFriend = 0;
				poolHorse = GameObject.Find("trainingPoolHorse");
				if (poolHorse != null) {
					poolHorse.transform.position = new Vector3(1.0f, -1.4f, 0.0f);
					poolHorse.GetComponent<TrainingAnimation>().kakari(0.6f);
				}
				GameObject.Destroy(GameObject.Find("trainingHorse1"));
				GameObject.Destroy(GameObject.Find("trainingHorse2"));
				
				
				// プールの馬見た目設定
				GameObject poolHorseModel = transform.FindChild("trainingPoolHorse").gameObject;
				if (poolHorseModel != null) {
					var poolModel = HorseBase.setHorse(data.status, poolHorseModel, "HorseBase");
					
					poolModel.setMaterialAdultZekken(1,1);
					poolModel.setMaterialAdultMenkoWithShadowRoll(playerHoodColor, playerShadowrollColor);
					poolModel.setMaterialAdultBodyWithBandage(data.status.hairColor, playerBandageColor, playerHoodColor);
					poolModel.setMaterialAdultMark(data.status.headWhitespot, 
												   data.status.legWhitespotFL,
												   data.status.legWhitespotFR,
												   data.status.legWhitespotBL,
												   data.status.legWhitespotBR);
				}
				return;
		}
		// The second horse is bound only when trainingWithFriend is 1.
		if (trainingWithFriend == 1) {
			opponentHorse = GameObject.Find("trainingHorse2").GetComponent<RaceHorse>();
		}
		
		// The VectorCourse is enabled before retrievePath is read. Row 0 of the returned array
		// gives the start x and z used by setGate.
		GameObject.Find(courseName).GetComponent<VectorCourse>().enabled = true;
		course = GameObject.Find(courseName).GetComponent<VectorCourse>().retrievePath();

		// setGate reads course, so it must follow retrievePath.
		if (useGate) {
			setGate();
		}

		// Both horses get the same course, spacing, rotation and length. The player is horse
		// number 1 and the opponent 0. reset is called after these are assigned, and
		// autoRotateToPoint is turned off after reset.
		if (playerHorse != null) {
			playerHorse.isTraining = true;
			
			playerHorse.slotSpacing = gap;
			
			playerHorse.inverse = true;
			playerHorse.course = course;
			playerHorse.initialRotation = initialRotation;
			playerHorse.horseNumber = 1;
			playerHorse.lengthToRun = tLengthToRun;
			playerHorse.reset();	
			playerHorse.autoRotateToPoint = false;
			playerHorse.modelHorse.GetComponent<TrainingAnimation>().initialize("horseJockeyGatein", 1.0f, 0f);

			// プレイヤーの馬見た目設定
			GameObject jockey = transform.FindChild ("trainingHorse1/horseModel/horseJockey").gameObject;
			// The player model combines the coat and marks from data.status with the uniform and
			// tack colours from setPlayerHarnessInfo.
			if (jockey != null && data.status != null) {
				var playerModel = HorseBase.setHorse(data.status, jockey, "HorseBase");
			
				playerModel.setMaterialMenkoWithShadowRoll(playerHoodColor, playerShadowrollColor);
				playerModel.setMaterialBodyWithBandage(data.status.hairColor, playerBandageColor, playerHoodColor);
				
				playerModel.setMaterialDressDesignWithDressPattern(playerUniformType, playerUniformPatternColor);
				playerModel.setMaterialHelmetWithDressColor(playerUniformHelmetColor, playerUniformColor);
				
				playerModel.setMaterialMark(data.status.headWhitespot, 
											data.status.legWhitespotFL,
											data.status.legWhitespotFR,
											data.status.legWhitespotBL,
											data.status.legWhitespotBR);
			}
		}

		if (opponentHorse != null) {
			opponentHorse.isTraining = true;
			opponentHorse.slotSpacing = gap;
			opponentHorse.inverse = true;
			opponentHorse.course = course;
			opponentHorse.initialRotation = initialRotation;
			opponentHorse.horseNumber = 0;
			opponentHorse.lengthToRun = tLengthToRun;
			opponentHorse.reset();	
			opponentHorse.autoRotateToPoint = false;

			opponentHorse.modelHorse.GetComponent<TrainingAnimation>().initialize("horseJockeyGatein", 1.0f, 0f);
			// 相手の馬の見た目設定
			GameObject jockey2 = transform.FindChild ("trainingHorse2/horseModel/horseJockey").gameObject;
			if (jockey2 != null) {
				// A new STATUS is passed, so the opponent's look comes only from the opponent
				// fields.
				HorseBase.STATUS dummyStatus = new HorseBase.STATUS();
				var opponentModel = HorseBase.setHorse(dummyStatus, jockey2, "HorseBase");
				
				opponentModel.setMaterialMenkoWithShadowRoll(opponentHoodColor, opponentShadowrollColor);
				opponentModel.setMaterialBodyWithBandage(opponentHairColor, opponentBandageColor, opponentHoodColor);
				
				opponentModel.setMaterialDressDesignWithDressPattern(opponentUniformType, opponentUniformPatternColor);
				opponentModel.setMaterialHelmetWithDressColor(opponentUniformHelmetColor, opponentUniformColor);
				
				opponentModel.setMaterialMark(opponentHeadWhitespot, 
											opponentLegWhitespotFL,
											opponentLegWhitespotFR,
											opponentLegWhitespotBL,
											opponentLegWhitespotBR);
			}
		}

		// Runs after both horses are configured, so the speeds set there are the last ones applied
		// in setup.
		setStrengthLevels();
		
		// 坂路の種類
		if (trainingType == TRAINING_TYPE_HANROU) {
			// Hanrou horses start at height 18, and Update then raises them each frame.
			playerHorse.y = 18f;
			if (opponentHorse != null) {
				opponentHorse.y = 18f;
			}
		}
	}
	
	// 進み具合のカメラ設定
	void setCamera() {
		// Picks one of three presets: the hanrou course, gate practice, or flat courses with a
		// follow camera. Pool placement is applied separately below.
		superCamera = Camera.main.GetComponent<SuperCamera>();

		NGUICam3D = GameObject.Find("Camera(3D)");
		// 3Dカメラはあきらめます。。。
		if (NGUICam3D != null) {
			// OnDestroy re-enables this camera.
			NGUICam3D.GetComponent<Camera>().enabled = false;
		}
		
		if (playerHorse != null) {
			// カメラ動作
			if (trainingType == TRAINING_TYPE_HANROU) {
				
				// Fixed camera spot on the slope, aimed one unit along x from the player horse.
				superCamera.transform.position = new Vector3(2.5f, 24.5f, -677f);
				superCamera.targetPoint = new Vector3(playerHorse.x + 1.0f, playerHorse.y, playerHorse.z);
				superCamera.zoom = TRAINING_HANROU_START_ZOOM;
				superCamera.startZoom = TRAINING_HANROU_START_ZOOM;
				superCamera.endZoom = TRAINING_HANROU_END_ZOOM;
				superCamera.zoomDelay = TRAINING_HANROU_ZOOM_DELAY;
				superCamera.zoomTime = TRAINING_HANROU_ZOOM_TIME;
				
			}else if (trainingType == TRAINING_TYPE_GATE) {
				if (gate != null) {
					// Zoom 85 is replaced by the 80 preset a few lines below.
					superCamera.zoom = 85f;
					superCamera.transform.position = new Vector3(233.3544f, 2.450259f, -55.02161f);
					superCamera.targetObject = playerHorse.transform;
					superCamera.lookSpeed = 0.3f;
					superCamera.lookOffset.y = 2.0f;
					superCamera.transform.LookAt(new Vector3(playerHorse.transform.position.x, playerHorse.transform.position.y + 3, playerHorse.transform.position.z));

					superCamera.zoom = TRAINING_GATE_START_ZOOM;
					superCamera.startZoom = TRAINING_GATE_START_ZOOM;
					superCamera.endZoom = TRAINING_GATE_END_ZOOM;
					superCamera.zoomDelay = TRAINING_GATE_ZOOM_DELAY;
					superCamera.zoomTime = TRAINING_GATE_ZOOM_TIME;
				}
			} else {
				// The friend and solo setups differ in orbit, distance and look offset.
				// lookOffset.y is then overwritten to 1.2 in both cases.
				if (trainingWithFriend == 1)
				{
					superCamera.targetObject = playerHorse.transform.FindChild ("horseModel").transform;
					superCamera.stickToObject = true;
					superCamera.stickyOrbit = -36;
					superCamera.stickyDistance = 8;
					superCamera.lookOffset = new Vector3(1.0f, 0.0f, 0.0f);
				}
				else
				{
					superCamera.targetObject = playerHorse.transform.FindChild ("horseModel").transform;
					superCamera.stickToObject = true;
					superCamera.stickyOrbit = -42;
					superCamera.stickyDistance = 7;
					superCamera.lookOffset = new Vector3(0.0f, 1.0f, 0.0f);
				}
				// Shared settings for flat courses, applied after either branch above.
				superCamera.stickyHeight = 2.5f;
				superCamera.lookOffset.y = 1.2f;
				superCamera.strictMode = true;
				superCamera.snapToView = true;
				superCamera.zoom = TRAINING_RUN_START_ZOOM;
				superCamera.startZoom = TRAINING_RUN_START_ZOOM;
				superCamera.endZoom = TRAINING_RUN_END_ZOOM;
				superCamera.zoomDelay = TRAINING_RUN_ZOOM_DELAY;
				superCamera.zoomTime = TRAINING_RUN_ZOOM_TIME;
			}
		}
		
		// プールのカメラ位置調整
		if (trainingType == TRAINING_TYPE_POOL) {
			// Places the camera 4 units along x and 3 along z from the pool horse, at height 4.
			// Requires poolHorse to have been found in setHorses.
			superCamera.transform.position = new Vector3(poolHorse.transform.position.x+4,
				4.0f,
				poolHorse.transform.position.z+3);
			
			superCamera.targetObject = poolHorse.transform;
			superCamera.lookOffset.y = 1f;
			superCamera.zoom = TRAINING_POOL_START_ZOOM;
			superCamera.startZoom = TRAINING_POOL_START_ZOOM;
			superCamera.endZoom = TRAINING_POOL_END_ZOOM;
			superCamera.zoomDelay = TRAINING_POOL_ZOOM_DELAY;
			superCamera.zoomTime = TRAINING_POOL_ZOOM_TIME;
		}
	}


	// 馬のスピード設定
	void setStrengthLevels() {
		// 鞭設定
		float maxSpeedModifier = 1.0f;
		// Vigor sets the player's base maxSpeed. maxSpeedModifier is 1.0 in every branch, so
		// TrainingAnimation.Speed ends up 1.0.
		switch (trainingVigor){
			case TRAINING_VIGOR_LOW:
				playerHorse.maxSpeed = 0.5f;
				maxSpeedModifier = 1.0f;
			break;
			
			case TRAINING_VIGOR_MEDIUM:
				playerHorse.maxSpeed = 0.65f;
				maxSpeedModifier = 1.0f;
			break;
			
			case TRAINING_VIGOR_HIGH:
				playerHorse.maxSpeed = 0.7f;
				maxSpeedModifier = 1.0f;
			break;
		}

		// Gate practice is forced solo from this point on.
		if (trainingType == TRAINING_TYPE_GATE) {
			trainingWithFriend = 0;
		}

		// 誰かと調教する時の馬のスピード
		if ( (trainingWithFriend == 1) && (opponentHorse != null)) {
			// The opponent copies the player's speed before the strength offset below, which
			// applies to the player alone.
			opponentHorse.maxSpeed = playerHorse.maxSpeed;
			opponentHorse.speed = playerHorse.speed;
		}

		// 坂路専用のパラメータ
		float hanrouMaxSpeed = 0.5f;
		// On the hanrou course, both horses are set to 0.5 regardless of vigor.
		if (trainingType == TRAINING_TYPE_HANROU) {
			playerHorse.maxSpeed = hanrouMaxSpeed;
			if (opponentHorse != null) {
				opponentHorse.maxSpeed = hanrouMaxSpeed;
			}
			maxSpeedModifier = 1.0f;
		}

		playerHorse.modelHorse.GetComponent<TrainingAnimation>().Speed = maxSpeedModifier;
		if (opponentHorse != null) {
			opponentHorse.modelHorse.GetComponent<TrainingAnimation>().Speed = maxSpeedModifier;
		}

		// 馬の強さ設定
		switch (trainingStrength) {
			case TRAINING_STRENGTH_WEAK:
				setHorseMaxSpeed(playerHorse, -0.014f);
				break;
			case TRAINING_STRENGTH_MEDIOCRE:
				setHorseMaxSpeed(playerHorse, -0.007f);
				break;
			case TRAINING_STRENGTH_AVERAGE:
				setHorseMaxSpeed(playerHorse, 0.0f);
				break;
			case TRAINING_STRENGTH_STRONG:
				setHorseMaxSpeed(playerHorse, 0.007f);
				break;
			case TRAINING_STRENGTH_POWERFUL:
				setHorseMaxSpeed(playerHorse, 0.014f);
				break;
		}
	}


	// ゲート設定
	void setGate() {
		// ゲート位置調整
		gate = GameObject.Find("gateJapan");
		// When the gate is found, any opponent's self object is destroyed. The gate is placed at
		// course row 0's x, with z + 2 and y 0.
		if (playerHorse != null && gate != null) {
			
			if (opponentHorse != null && opponentHorse.self != null) {
				Destroy(opponentHorse.self);
			}
			
			Debug.Log(course[0, 0] + ", " + course[0, 1]);
			gate.transform.position = new Vector3(course[0, 0], 0, (course[0, 1]) + 2.0f);
		}
	}
	
	// 課題終了
	void destroyScene () {
		// Teardown is handed to the LayerTraining component on the object named "layerTraining".
		LayerTraining layerTraining = GameObject.Find("layerTraining").GetComponent<LayerTraining>();
		layerTraining.destroyTrainingScene();
	}
	
	// 馬に設定したスピード値を設定
	void setHorseMaxSpeed (RaceHorse h, float s) {
		// A null horse is ignored. The offset adds to the current maxSpeed, so repeated calls
		// stack.
		if (h != null) {
			h.maxSpeed += s;
		}
	}

	/// <summary>
	/// Call this before readyTraining, because setHorses and the pool branch read these fields.
	/// </summary>
	public void setPlayerHarnessInfo(int uniformType, int uniformColor, int uniformPatternColor, int uniformHelmetColor, int hoodColor, int shadowrollColor, int bandageColor) {
		playerUniformType = uniformType;
		playerUniformColor = uniformColor;
		playerUniformPatternColor = uniformPatternColor;
		playerUniformHelmetColor = uniformHelmetColor;
		playerHoodColor = hoodColor;
		playerShadowrollColor = shadowrollColor;
		playerBandageColor = bandageColor;
	}
	
	/// <summary>
	/// These values are used only when a second horse is bound in setHorses.
	/// </summary>
	public void setOpponentHarnessInfo(int uniformType, int uniformColor, int uniformPatternColor, int uniformHelmetColor, int hoodColor, int shadowrollColor, int bandageColor, int hairColor, int headWhitespot, int legWhitespotFL, int legWhitespotFR, int legWhitespotBL, int legWhitespotBR) {
		opponentUniformType = uniformType;
		opponentUniformColor = uniformColor;
		opponentUniformPatternColor = uniformPatternColor;
		opponentUniformHelmetColor = uniformHelmetColor;
		opponentHoodColor = hoodColor;
		opponentShadowrollColor = shadowrollColor;
		opponentBandageColor = bandageColor;
		opponentHairColor = hairColor;
		opponentHeadWhitespot = headWhitespot;
		opponentLegWhitespotFL = legWhitespotFL;
		opponentLegWhitespotFR = legWhitespotFR;
		opponentLegWhitespotBL = legWhitespotBL;
		opponentLegWhitespotBR = legWhitespotBR;
	}
	
}
