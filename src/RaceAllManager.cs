/*
 * Sets up, runs and tears down one race scene. createRaceObj finds or instantiates the horses root
 * and registers the UI anchors. It then starts the loadMap coroutine, which places the course
 * prefab, loads the track and its lightmaps from an asset bundle, and tells the owning layer that
 * loading has finished. It also hands the race data to RaceManager and builds the commentary, caps
 * and info panels, picking the variant from this GameObject's name. Most later calls, such as
 * start, skip, winning run and end flag, delegate to the raceManager field, so they need
 * createRaceObj first and fail once cleanup has nulled it. displayResultBoard and initFrame build
 * the result UI, and the static helpers answer prize and overseas questions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// レースシーンスタック管理コンポーネント
/// </summary>
public class RaceAllManager : MonoBehaviour
{
	/// <summary>
	/// アサインバンドルキー名
	/// </summary>
	static private string[] assetBundleKeyName = {
		"trackSapporo"
		, "trackHakodate"
		, "trackFukushima"
		, "trackNiigata"
		, "trackTokyo"
		, "trackNakayama"
		, "trackChukyo"
		, "trackKyoto"
		, "trackHanshin"
		, "trackKokura"
		, string.Empty
		, "trackMeydan"
		, "trackLongchamp"
		, "trackHunabashi"
		, "trackOimati"
		, "trackOimatiNight"
		, "trackKawasaki"
		, "trackKawasakiNight"
		, "trackMorioka"
		, "trackUrawa"
		, "trackSeoul"
		, "trackPusan"
		, "trackJeju"
		, "trackSeoulNight"
		, "trackPusanNight"
		, "trackJejuNight"
		, "trackSantaanita"
		, "trackShatin"
		, "trackAscot"
		, "trackHappyvalley"
		, "trackHappyvalleyNight",
	};

	/// <summary>
	/// 競走馬オブジェクトプレハブ
	/// </summary>
	private GameObject horses;

	/// <summary>
	/// 競馬場マップオブジェクト
	/// </summary>
	private GameObject track;

	/// <summary>
	/// 競馬場軌道オブジェクト
	/// </summary>
	private GameObject course;

	/// <summary>
	/// 競馬場テロップオブジェクト(勝負服描画用)
	/// </summary>
	private GameObject caps;

	/// <summary>
	/// 競馬場テロップオブジェクト(レース名描画用)
	/// </summary>
	private GameObject info;

	/// <summary>
	/// 競走馬管理スクリプトオブジェクト
	/// </summary>
	private RaceManager raceManager;

	/// <summary>
	/// リザルトボード
	/// </summary>
	private RaceResultBoardCommon _rrbc;

    /// <summary>
    /// Backing field for the winnersCircle property; initFrame fills it from the instantiated
    /// winners-circle anchor.
    /// </summary>
    private RaceWinnersCircleCommon _winnersCircle;

	/// <summary>
	/// 上部UIアンカー
	/// </summary>
	public GameObject anchorUpObj;

	/// <summary>
	/// 下部UIアンカー
	/// </summary>
	public GameObject anchorBottomObj;

	/// <summary>
	/// 賞金テクスチャ
	/// </summary>
	public Texture placeTexture;

	// 競走馬オブジェクトをデバック用に差し替える.
	private bool debugMojiFlag = false;
	/// <summary>
	/// 競走馬オブジェクト設定
	/// </summary>
	/// <param name="oneRaceData"></param>
	private void instantiateHorses(OneRaceData oneRaceData)
	{
		// With debugMojiFlag set, a debug horses prefab is used instead; the instantiated copy is
		// renamed "horses".
		if(debugMojiFlag){
			horses = GameObject.Find("debugHorses");
			if (horses == null)
			{
				horses = (GameObject)Instantiate(Resources.Load("prefabs/race/raceSceneObjects/debugHorses"));
				horses.name = "horses";
			}
			else
			{
				Debug.Log("'" + horses.name + " was found. No need to instantiate the object.");
			}
		} else {
			// An existing "horses" object in the scene is reused. A new instance has "(Clone)"
			// stripped so that later GameObject.Find("horses") calls, such as the one in
			// initHorseData, find it.
			horses = GameObject.Find("horses");
			if (horses == null)
			{
				horses = (GameObject)Instantiate(Resources.Load("prefabs/race/raceSceneObjects/horses"));
				horses.name = horses.name.Replace("(Clone)", string.Empty);
			}
		}
	}

	/// <summary>
	/// レース開始の準備
	/// </summary>
	public void createRaceObj(OneRaceData oneRaceData, GameObject ancherUp, GameObject ancherBottom, GameObject mainLayer, bool fastBurnFlg)
	{
		// Order matters here: horses must exist before GetComponent below, and the anchors must be
		// registered before caps and info are parented to anchorUpObj.
		instantiateHorses(oneRaceData);
		initMenuAnchor(ancherUp, ancherBottom);
		// Started by string name, so the coroutine runs synchronously up to its first yield. The
		// course prefab therefore exists on return, while the track arrives in later frames.
		StartCoroutine("loadMap", oneRaceData.raceData.racetrack_id);
		raceManager = horses.GetComponent<RaceManager>();
		raceManager.fastBurnFlg = fastBurnFlg;
		// RaceManager receives the race data before the player horse number and UI links are
		// assigned below.
		raceManager.settingOneRaceData(oneRaceData);
		raceManager.debugSimulator = false;

		// レース実況(テキスト)の描画用アンカーを設定
		if (Application.loadedLevelName == "SceneMain")
		{
			// The commentary instance keeps its "(Clone)" name, so this lookup stops a second one
			// from being created on repeated calls.
			GameObject obj = GameObject.Find("raceCommentary(Clone)");
			if (obj == null)
			{
				obj = (GameObject)Instantiate(Resources.Load("prefabs/race/raceSceneObjects/raceCommentary"));
				// The commentary is only parented and positioned under the bottom anchor when the
				// scene stack has an entry; otherwise it stays at the scene root.
				if (SceneManager.Instance.peek() != null)
				{
					if(ancherBottom != null)
					obj.transform.parent = anchorBottomObj.transform;
					obj.transform.localScale = new Vector3(1f, 1f, 1f);
					obj.transform.localPosition = new Vector3(0f, 86f, 0f);
				}
				// The raceManager links are only set when a new commentary object is created; if
				// one already existed, they are left as they were.
				raceManager.raceCommentaryObj = obj;
				raceManager.raceCommentary = obj.GetComponent<RaceCommentary>();
				raceManager.raceCommentary.oneRaceData = oneRaceData;
			}
		}

		//自分の馬（オープニング終了後にカメラ周りで使用する）を特定(最初に見つかった馬)
		for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
		{
			// The first horse with mine_flg wins. For example, if indexes 2 and 5 are both marked,
			// playerHorseNumber becomes 2; if none is marked, it keeps its previous value.
			if(((OneRaceHorseData)oneRaceData.horseDataList[i]).mine_flg)
			{
				raceManager.playerHorseNumber = i;
				break;
			}
		}

		//出走馬のキャップ描画
		if (this.gameObject.name == "layerRaceRace(Clone)" || this.gameObject.name == "layerOnlineRaceSceneRace(Clone)")
		{
			// Caps are created only for the offline and online race layers; other hosts, such as
			// the entry layer, get none.
			caps = (GameObject)Instantiate(Resources.Load("prefabs/race/raceSceneObjects/raceCaps"));
			if (caps != null)
			{
				caps.name = caps.name.Replace("(Clone)", string.Empty);
				caps.transform.parent = anchorUpObj.transform;
				caps.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}

		//コース情報描画
		if (this.gameObject.name == "layerRaceRace(Clone)")
		{
			info = (GameObject)Instantiate(Resources.Load("prefabs/race/raceSceneObjects/raceInfo"));
			OneRaceRaceData raceData = oneRaceData.raceData;
			// The track condition shown depends on ground: 0 uses grass_condition, 1 uses
			// dirt_condition, and any other value, for example 2, uses aw_condition.
			int condition = 0;
			if (raceData.ground == 0)
			{
				condition = raceData.grass_condition;
			}
			else if (raceData.ground == 1)
			{
				condition = raceData.dirt_condition;	//ダート馬場状態取得
			}
			else
			{
				condition = raceData.aw_condition;	//AW馬場状態取得
			}
			RaceInfo raceInfo = info.GetComponent<RaceInfo>();
			raceInfo.init(condition, raceData.racetrack_id, raceData.distance, raceData.name, raceData.rank, raceData.number, raceData.ground);
			info.transform.parent = anchorUpObj.transform;
			info.transform.localScale = new Vector3(1f, 1f, 1f);
			info.transform.localPosition = new Vector3(-230f, 410f, 0f);
			// Pressing Next sends its message to the horses object, so the race components handle
			// it rather than this layer.
			info.transform.FindChild("ButtonNext").GetComponent<UIButtonMessage>().target = horses;
		}
		else if (this.gameObject.name == "layerOnlineRaceSceneRace(Clone)")
		{
			// Online race types 2 and 9 reuse the offline info prefab with a Next button. All
			// other online types get onlineRaceInfo, whose Return button calls pushReturnButton on
			// mainLayer.
			if (oneRaceData.raceData.online_race_type == 2 || oneRaceData.raceData.online_race_type == 9)
			{
				info = (GameObject)Instantiate(Resources.Load("prefabs/race/raceSceneObjects/raceInfo"));
			}
			else
			{
				info = (GameObject)Instantiate(Resources.Load("prefabs/race/raceSceneObjects/onlineRaceInfo"));
			}
			OneRaceRaceData raceData = oneRaceData.raceData;
			int condition = 0;
			if (raceData.ground == 0)
			{
				condition = raceData.grass_condition;
			}
			else if (raceData.ground == 1)
			{
				condition = raceData.dirt_condition;	//ダート馬場状態取得
			}
			else
			{
				condition = raceData.aw_condition;	//AW馬場状態取得
			}
			RaceInfo raceInfo = info.GetComponent<RaceInfo>();
			raceInfo.init(condition, raceData.racetrack_id, raceData.distance, raceData.name, raceData.rank, raceData.number, raceData.ground);
			info.transform.parent = anchorUpObj.transform;
			info.transform.localScale = new Vector3(1f, 1f, 1f);
			// Same placement as the offline panel except z = -30.
			info.transform.localPosition = new Vector3(-230f, 410f, -30f);

			// クラシックチャンピオンは次へのボタン
			if (oneRaceData.raceData.online_race_type == 2 || oneRaceData.raceData.online_race_type == 9)
			{
				info.transform.FindChild("ButtonNext").GetComponent<UIButtonMessage>().target = horses;
			}
			else
			{
				UIButtonMessage msg = info.transform.FindChild("ButtonReturn").GetComponent<UIButtonMessage>();
				msg.target = mainLayer;
				msg.functionName = "pushReturnButton";
			}
		}
	}

	/// <summary>
	/// 非同期読み込み
	/// </summary>
	/// <param name="trackId"></param>
	/// <returns></returns>
	private IEnumerator loadMap(int trackId)
	{
		// Maps the track id to the shared course prefab name and the number of far lightmaps.
		// Night variants reuse their day course: for example, ids 14 and 15 both give "Oi" with 4
		// lightmaps. The bundle key still differs, because assetBundleKeyName[15] is the night
		// key.
		string placeName = string.Empty;
		int lightmapNum = 0;

		switch (trackId)
		{
			case 6:
				placeName = "Chukyo";
				lightmapNum = 4;
				break;
			case 2:
				placeName = "Fukushima";
				lightmapNum = 4;
				break;
			case 1:
				placeName = "Hakodate";
				lightmapNum = 4;
				break;
			case 8:
				placeName = "Hanshin";
				lightmapNum = 3;
				break;
			case 9:
				placeName = "Kokura";
				lightmapNum = 4;
				break;
			case 7:
				placeName = "Kyoto";
				lightmapNum = 4;
				break;
			case 5:
				placeName = "Nakayama";
				lightmapNum = 3;
				break;
			case 3:
				placeName = "Niigata";
				lightmapNum = 4;
				break;
			case 0:
				placeName = "Sapporo";
				lightmapNum = 4;
				break;
			case 4:
				placeName = "Tokyo";
				lightmapNum = 4;
				break;
			case 11:
				placeName = "Meydan";
				lightmapNum = 4;
				break;
			case 12:
				placeName = "Longchamp";
				lightmapNum = 4;
				break;
			case 13:
				placeName = "Funabashi";
				lightmapNum = 4;
				break;
			case 14:
				placeName = "Oi";
				lightmapNum = 4;
				break;
			case 15:
				placeName = "Oi";
				lightmapNum = 4;
				break;
			case 16:
				placeName = "Kawasaki";
				lightmapNum = 4;
				break;
			case 17:
				placeName = "Kawasaki";
				lightmapNum = 4;
				break;
			case 18:
				placeName = "Morioka";
				lightmapNum = 4;
				break;
			case 19:
				placeName = "Urawa";
				lightmapNum = 4;
				break;
			case 20:
				placeName = "Seoul";
				lightmapNum = 4;
				break;
			case 21:
				placeName = "Pusan";
				lightmapNum = 4;
				break;
			case 22:
				placeName = "jeju";
				lightmapNum = 4;
				break;
			case 23:
				placeName = "Seoul";
				lightmapNum = 4;
				break;
			case 24:
				placeName = "Pusan";
				lightmapNum = 4;
				break;
			case 25:
				placeName = "jeju";
				lightmapNum = 4;
				break;
			case 26:
				placeName = "santaanita";
				lightmapNum = 4;
				break;
			case 27:
				placeName = "Shatin";
				lightmapNum = 4;
				break;
			case 28:
				placeName = "Ascot";
				lightmapNum = 4;
				break;
			case 29:
				placeName = "Happyvalley";
				lightmapNum = 4;
				break;
			case 30:
				placeName = "Happyvalley";
				lightmapNum = 4;
				break;
		}

		//競馬場コースオブジェクト描画
		course = GameObject.Find(string.Format("course{0}", placeName));
		// Reuses an existing course object, matched by name. A new instance loses "(Clone)" so
		// that it matches next time.
		if (course == null)
		{
			course = (GameObject)Instantiate(Resources.Load(string.Format("prefabs/race/courses/course{0}", placeName)));
			course.name = course.name.Replace("(Clone)", string.Empty);
		}

		//マップを描画
		while (AssetBundleManager.Instance.useFlag)
		{
			//処理が他から呼び出されている場合処理を待つ
			yield return 0;
		}

		// No yield occurs between the wait loop ending and this assignment, so another coroutine
		// on the main thread cannot claim the manager in between.
		AssetBundleManager.Instance.useFlag = true;
		// The key array is indexed directly by racetrack id, so its positions must stay aligned
		// with the id numbering.
		string keyName = assetBundleKeyName[trackId];
		IEnumerator iterator = AssetBundleManager.Instance.getLoadIterator(keyName);

		//dataKey, AssetBundleManager.Instance.pathへのコールバック生成が終わるまで待つ
		while (AssetBundleManager.Instance.loadFlag)
		{
			// The loader iterator is advanced by hand once per frame, and the loop ends only when
			// the manager's loadFlag goes false.
			iterator.MoveNext();
			yield return 0;
		}

		//読み込まれたAssetBundle
		AssetBundle asset = AssetBundleManager.Instance.getAssetBundle();

		//Load Asset
		if (asset != null)
		{
			if (asset != null)
			{
				// The bundle's main asset becomes the track root. It keeps its "(Clone)" name,
				// which showMeshFlag relies on when it looks objects up by path.
				track = Instantiate(asset.mainAsset) as GameObject;
			}

			//ライトマップを作成
			LightmapData[] lightmapData = LightmapSettings.lightmaps;
			for (int i = 0; i < lightmapNum; i++)
			{
				string assetName = "LightmapFar-" + i;
				lightmapData[i].lightmapFar = (Texture2D)asset.Load(assetName,typeof(Texture2D));
			}
			LightmapSettings.lightmaps = lightmapData;

			// Records which place's lightmaps are now loaded.
			DataManager.Instance.lightmapName = placeName;

			//アンロード
			AssetBundleManager.Instance.release(asset);
		}
		// Cleared even when no bundle was returned, so other loaders waiting on useFlag can
		// proceed.
		AssetBundleManager.Instance.useFlag = false;

		// Signals the end of loading to whichever of the three layer scripts hosts this component,
		// identified by GameObject name.
		if (this.gameObject.name == "layerRaceRace(Clone)")
		{
			LayerRaceRace script = this.GetComponent<LayerRaceRace>();
			script.mapLodingFlag = false;
		}

		if (this.gameObject.name == "layerOnlineRaceSceneRace(Clone)")
		{
			LayerOnlineRaceSceneRace script = this.GetComponent<LayerOnlineRaceSceneRace>();
			script.mapLodingFlag = false;
		}

		if (this.gameObject.name == "layerOnlineRaceSceneEntry(Clone)") {
			LayerOnlineRaceSceneEntry script = this.GetComponent<LayerOnlineRaceSceneEntry>();
			script.mapLodingFlag = false;
		}
	}

	/// <summary>
	/// 着順ボード表示
	/// finishTimeに数値が入ってない場合onlineボードになります。
	/// </summary>
	public void displayResultBoard(OneRaceData oneRaceData, GameObject resultBoardObj)
	{
		// Builds the result board in finishing order. For each position i, where 0 is the winner,
		// the inner scan picks the horse whose ranking equals i and records its number and time.
		// If several horses share a ranking, the last one in the list is used.
		BoardDataCommon boardData = new BoardDataCommon();
		int horseAmount = RaceUtility.HORSE_AMOUNT;
		boardData.finishTime = new float[horseAmount];
		boardData.time3F = 0.0f;
		boardData.time4F = 0.0f;
		boardData.ranking = new int[horseAmount];
		boardData.raceNumber = oneRaceData.raceData.number;
		boardData.conditionDirt = oneRaceData.raceData.dirt_condition;
		boardData.conditionGrass = oneRaceData.raceData.grass_condition;

		OneRaceHorseData horseData = null;

		for (int i = 0; i < horseAmount; i++)
		{
			for (int j = 0; j < horseAmount; j++)
			{
				if (((OneRaceHorseData)oneRaceData.horseDataList[j]).ranking == i)
				{
					horseData = (OneRaceHorseData)oneRaceData.horseDataList[j];
				} 
			}
			boardData.ranking[i] = horseData.number;
			boardData.finishTime[i] = horseData.time;


			// The 3F and 4F values start from the winner's and then drop to the lowest seen. For
			// example, a winner's 3F of 35.2 followed by another horse's 34.8 leaves 34.8.
			if (i == 0)
			{
				boardData.time3F = horseData.time3f;
				boardData.time4F = horseData.time4f;
			}
			if (boardData.time4F >= horseData.time4f)
			{
				boardData.time4F = horseData.time4f;
			}
			if (boardData.time3F >= horseData.time3f)
			{
				boardData.time3F = horseData.time3f;
			}
		}

		// init returns the board GameObject; its component is kept through the rrbc property for
		// later access.
		rrbc = RaceResultBoardCommon.init(resultBoardObj, 0f, boardData).GetComponent<RaceResultBoardCommon>();
	}

	/// <summary>
	/// 勝利者スポットライト、キャップ、情報ボード、初期化
	/// </summary>
	public void initFrame(OneRaceData raceData, OneRaceHorseData horseData)
	{
		// The anchor is parented to the offline race layer if present, otherwise to the online
		// race layer, otherwise to "UI Root (2D)".
		GameObject obj = (GameObject)Instantiate(Resources.Load("prefabs/race/common/resultWinnersCircleAnchorCommon"));
		if (obj != null)
		{
			GameObject objRace = GameObject.Find("layerRaceRace(Clone)");
			GameObject objOnlineRace = GameObject.Find("layerOnlineRaceSceneRace(Clone)");
			if (objRace != null)
			{
				obj.transform.parent = objRace.transform;
			}
			else if (objOnlineRace != null)
			{
				obj.transform.parent = objOnlineRace.transform;
			}
			else
			{
				obj.transform.parent = GameObject.Find("UI Root (2D)").transform;
			}
			obj.transform.localScale = new Vector3(1f, 1f, 1f);

			Transform objAnchorBottom = obj.transform.FindChild("resultWinnersCircle");
			if (objAnchorBottom != null)
			{
				winnersCircle = objAnchorBottom.GetComponent<RaceWinnersCircleCommon>();
				if (winnersCircle != null)
				{
					WinnersCircleDataCommon winnersCircleData;
					winnersCircleData = new WinnersCircleDataCommon();
					winnersCircleData.horseName = horseData.name;
					winnersCircleData.jockeyName = horseData.jockey_full_name;
					winnersCircleData.jockeyID = horseData.jockey_id;
					winnersCircleData.sex = horseData.sex;
					winnersCircleData.age = horseData.age;
					// Counts include this race, and money adds this race's prize for the horse's
					// ranking. For example, a prize of 1000 with ranking 1 adds 400.
					winnersCircleData.raceTotalCount = horseData.race_count + 1;
					winnersCircleData.winCount = horseData.race_win_count + 1;
					winnersCircleData.money = horseData.all_money + getRankingPrizeMoney(raceData.raceData.money, horseData.ranking);
					winnersCircleData.raceRank = raceData.raceData.rank;
					winnersCircleData.raceName = raceData.raceData.name;
					winnersCircleData.raceID = raceData.raceData.race_id;
					winnersCircleData.ownerName = horseData.owner_name;

					winnersCircle.initialize(winnersCircleData);
				}

				// クラシック＆チャンプ予想中継の場合は着順を隠す&レースタイトルを差し替える
				if (raceData.raceData.online_race_type == 1 || raceData.raceData.online_race_type == 2 || raceData.raceData.online_race_type == 9) {

					objAnchorBottom.FindChild("Anchor(Bottom)/money").GetComponent<UILabel>().text = "";
					objAnchorBottom.FindChild("Anchor(Bottom)/moneyLabel").GetComponent<UILabel>().text = "";
					objAnchorBottom.FindChild("Anchor(Bottom)/winCount").GetComponent<UILabel>().text = "";
					objAnchorBottom.FindChild("Anchor(Bottom)/winCountLabel").GetComponent<UILabel>().text = "";

					// 友人プレイ、予想中継はレースタイトルを差し替える
					if (raceData.raceData.online_race_type == 1) {

						string titleUrl = string.Empty;
						string titleClassUrl = string.Empty;

						// friend_race_type 0 selects the free-play title and class sprites; any
						// other value selects the friend sprites.
						if (raceData.raceData.friend_race_type == 0) {
							titleUrl = "race_name_jpn3";
							titleClassUrl = "FarmStatusClassFree";
						} else {
							titleUrl = "race_name_jpn2";
							titleClassUrl = "FarmStatusClassFriend";
						}

						// レース名ラベルの代わりにプレイ画像を代入
						GameObject go1 = objAnchorBottom.FindChild("Anchor(Up)/raceTitle").gameObject;
						NGUISupport.changeSpriteImage(go1,titleUrl);
						// The replacement sprite is sized to a fixed 594 by 154.
						go1.transform.localScale = new Vector3(594,154,1);

						// レースタイトルのクラスアップをクラスじゃない説明に入れ替え
						GameObject go2 = objAnchorBottom.FindChild("Anchor(Up)/raceClass").gameObject;
						NGUISupport.changeSpriteImage(go2,titleClassUrl);
					}

				}
			}
		}
	}

	/// <summary>
	/// レース終了時処理
	/// </summary>
	public void cleanup()
	{
		// Cleans up the 3D scene, the horses, RaceManager, the race UI and leftover effects, then
		// unloads unused assets.
		GameObject camera = GameObject.Find("Camera(3D)");
		
		//カメラをエンジンから切り放す
		if (camera != null)
		{
			// Detaching the camera first keeps it alive, because destroying a GameObject also
			// destroys its children. Note that horses is only destroyed when the camera is found.
			camera.transform.parent = null;
			
			Destroy(horses);

			//レース用カメラ側の処理
			SuperCamera superCamera = camera.GetComponent<SuperCamera>();
			if (superCamera != null)
			{
				superCamera.targetObject = null;
				superCamera.stillCamera();
				// Resets the clip planes to 0.1 and 3000 for whatever uses the camera after the
				// race.
				camera.camera.nearClipPlane = 0.1f;
				camera.camera.farClipPlane = 3000.0f;
			}

			//レース用カメラ側の処理
			RaceCamera raceCamera = camera.GetComponent<RaceCamera>();
			if (raceCamera != null)
			{
				raceCamera.selfDestruct();
			}
			//雨コンポネントのやつも消しとこう
			Rain destroyRain = camera.GetComponent<Rain>();
			if(destroyRain != null)
                {
				Destroy(destroyRain);
			}
		}

		// raceManager.cleanup runs before the component is destroyed. Destroy is deferred to the
		// end of the frame, so cleanupRaceGUI below can still read raceManager before the field is
		// nulled.
		raceManager.cleanup();
		Destroy(track);
		Destroy(course);
		Destroy(raceManager);

		cleanupRaceGUI();

		horses = null;
		track = null;
		course = null;
		raceManager = null;

		//属性つけた青光りのイベントを消す
		GameObject winningHorse = GameObject.Find("winningHorse");
		if (winningHorse != null)
		{
			Destroy(winningHorse);
		}
		// Runs after the references are nulled so that the destroyed track and course assets can
		// be freed.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// レース中に使用するUIを削除
	/// </summary>
	public void cleanupRaceGUI()
	{
		//コメンタリー（実況テキスト）のオブジェクトを削除
		if (raceManager.raceCommentaryObj != null)
		{
			// Also clears RaceManager's references so that nothing points at the destroyed
			// commentary.
			Destroy(raceManager.raceCommentaryObj);
			raceManager.raceCommentaryObj = null;
			raceManager.raceCommentary = null;
		}
	}

	/// <summary>
	/// レース終了フラグ取得
	/// </summary>
	/// <returns></returns>
	public bool getRaceEndFlg()
	{
		// Like the delegating methods below, this needs raceManager as set by createRaceObj and
		// fails after cleanup.
		return raceManager.raceEndFlg;
	}

	/// <summary>
	/// レース開始処理
	/// </summary>
	public void raceStart()
	{
		raceManager.raceBeginHandler();
	}

	/// <summary>
	/// 予め計算した配列を取得
	/// </summary>
	/// <returns></returns>
	public Hashtable getPriorCalculationArray()
	{
		Hashtable array = raceManager.getPriorCalculationDataArray();
		return array;
	}

	/// <summary>
	/// コメンタリー（実況）がレース終了無的な事まで言ってるかどうか
	/// 20151103
	/// </summary>
	/// <returns></returns>
	public bool checkFinishCommentary()
	{
		// Needs the commentary links, which createRaceObj sets only in SceneMain when it creates
		// the commentary object.
		return raceManager.raceCommentary.isCommentary();
	}

	public void winningRunStart(bool isOversea, bool raceRank = false)
	{
		// raceRank is passed through unchanged to RaceManager together with isOversea.
		raceManager.raceWinningRunHandler(isOversea, raceRank);
	}

	/// <summary>
	/// ボードのプロパティ
	/// </summary>
	public RaceResultBoardCommon rrbc
	{
		// Set by displayResultBoard; null until a board has been shown.
		get { return _rrbc; }
		set { _rrbc = value; }
	}

    public RaceWinnersCircleCommon winnersCircle
    {
        get { return _winnersCircle; }
        set { _winnersCircle = value; }
    }

	public void raceSkipHandler()
	{
		raceManager.skipButtonTouchHandler();
	}

    /// <summary>
    /// メニュー表示UIアンカー初期化
    /// </summary>
    public void initMenuAnchor(GameObject ancherUp, GameObject ancherBottom)
    {
		// Only non-null anchors are registered with ResolutionSupport; cleanupMenuAnchor undoes
		// each registration and clears the fields.
		if(ancherUp == null){
        	anchorUpObj = null;
		}else{ 
        	anchorUpObj = ancherUp;
        	ResolutionSupport.entryAnchorUp(anchorUpObj);
		}
		if(ancherBottom == null){
        	anchorBottomObj = null;
		}else{
        	anchorBottomObj = ancherBottom;
        	ResolutionSupport.entryAnchorBottom(anchorBottomObj);
		}
    }

    /// <summary>
    /// メニュー表示UIアンカーを解除
    /// </summary>
    public void cleanupMenuAnchor()
    {
        if (anchorUpObj != null)
        {
            ResolutionSupport.clearAnchorUp(anchorUpObj);
            anchorUpObj = null;
        }

        if (anchorBottomObj != null)
        {
            ResolutionSupport.clearAnchorBottom(anchorBottomObj);
            anchorBottomObj = null;
        }
    }

	//invinsible中に動いたとき用にボタンを消す
	public void deleteButton()
	{
		//レース用
		Transform cameraControls = this.gameObject.transform.FindChild("Anchor(Bottom)/cameraControls(Clone)");
		// Looks up children by exact path. The offline camera controls and info keep "(Clone)",
		// while the caps were renamed without it. Any object that is not found is simply skipped.
		Transform cap = this.gameObject.transform.FindChild("Anchor(Up)/raceCaps");
		Transform titleObject = this.gameObject.transform.FindChild("Anchor(Up)/raceInfo(Clone)");
		GameObject cameraControlsObj = null;
		GameObject capObj = null;
		GameObject titleObjectObj = null;
		if (cameraControls != null)
		{
			cameraControlsObj = cameraControls.gameObject;
		}
		if (cap != null)
		{
			capObj = cap.gameObject;
		}
		if (titleObject != null)
		{
			titleObjectObj = titleObject.gameObject;
		}
		if (cameraControlsObj != null)
		{
			Destroy(cameraControlsObj);
		}
		if (capObj != null)
		{
			Destroy(capObj);
		}
		if (titleObjectObj != null)
		{
			Destroy(titleObjectObj);
		}
		//オンライン用
		Transform cameraControlsOnline = this.gameObject.transform.FindChild("Anchor(Bottom)/cameraControls");
		// The online camera controls are matched without the "(Clone)" suffix, and the online info
		// with it.
		Transform titleObjectOnline = this.gameObject.transform.FindChild("Anchor(Up)/onlineRaceInfo(Clone)");
		GameObject cameraControlsOnlineObj = null;
		GameObject titleObjectOnlineObj = null;
		if (cameraControlsOnline != null)
		{
			cameraControlsOnlineObj = cameraControlsOnline.gameObject;
		}
		if (titleObjectOnline != null)
		{
			titleObjectOnlineObj = titleObjectOnline.gameObject;
		}
		if (cameraControlsOnlineObj != null)
		{
			Destroy(cameraControlsOnlineObj);
		}
		if (titleObjectOnlineObj != null)
		{
			Destroy(titleObjectOnlineObj);
		}
	}

	/// <summary>
	/// 競走馬オブジェクトの初期化
	/// </summary>
	/// <param name="oneRaceData"></param>
	public void initHorseData(OneRaceData oneRaceData)
	{
		// Child raceHorse(i+1) receives slot i of the data; for example, i = 0 goes to raceHorse1.
		// Missing children, or a missing "horses" root, are skipped.
		GameObject obj = GameObject.Find("horses");

		if (obj != null)
		{
			for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
			{
				Transform horseObj = obj.transform.FindChild("raceHorse" + (i + 1));

				if (horseObj != null)
				{
					RaceHorse script = horseObj.gameObject.GetComponent<RaceHorse>();
					script.setHorseData(oneRaceData, i,RaceUtility.HORSE_AMOUNT);
				}
			}
		}
	}

	/// <summary>
	/// 雨SE再生
	/// </summary>
	/// <param name="weather"></param>
	public void rainSeStart(int weather)
	{
		// Only weather value 2 starts the rain sound (argument 2.0f); any other value does
		// nothing.
		switch (weather)
		{
			case 2:

				SoundManager.playEnv(SoundManager.ENV.RAIN,2.0f);

				break;
		}
	}

	/// <summary>
	/// コメンタリーの最終コーナー通過報告完了してる時に、歓声SE再生してないかどうかで再生
	/// </summary>
	public void raceUpdate()
	{
		// When called repeatedly, this starts the non-looping cheer once the commentary has
		// reported the last corner and the goal phase has not been reached. The isEnv check stops
		// it from restarting while it is still playing.
		if (raceManager.raceCommentary.isCommentaryLastCorner() && raceManager.phase != RaceManager.AFTER_GOAL_PHASE)
		{
			if (!SoundManager.isEnv(SoundManager.ENV.CHEER))
			{
				SoundManager.playEnv(SoundManager.ENV.CHEER, 0f);
				SoundManager.setPlayLoopEnv(SoundManager.ENV.CHEER,false);
			}
		}
	}


	/// <summary>
	/// 順位賞金額を取得
	/// </summary>
	/// <param name="prizeMoney"></param>
	/// <param name="ranking"></param>
	/// <returns></returns>
	public static int getRankingPrizeMoney(int prizeMoney, int ranking)
	{
		// Rankings are 0-based: 0 takes the full prize, 1 to 4 take 40, 25, 15 and 10 percent
		// rounded down to a multiple of 10, and any other ranking gets 0. For example, 1235 at
		// ranking 2 gives 308.75 / 10 = 30.875, floored to 30, times 10 = 300.
		int rankingPrizeMoney = 0;

		switch (ranking)
		{
			case 0:
				rankingPrizeMoney = prizeMoney;					//1着
				break;
			case 1:
				rankingPrizeMoney=(int)(System.Math.Floor(prizeMoney * 0.4 / 10)*10);		//2着
				break;
			case 2:
				rankingPrizeMoney=(int)(System.Math.Floor(prizeMoney * 0.25 / 10)*10);		//3着
				break;
			case 3:
				rankingPrizeMoney=(int)(System.Math.Floor(prizeMoney * 0.15 / 10)*10);		//4着
				break;
			case 4:
				rankingPrizeMoney=(int)(System.Math.Floor(prizeMoney * 0.1 / 10)*10);		//5着
				break;
		}
		return rankingPrizeMoney;
	}

	/// <summary>
	/// レースIDから海外レースかどうかを判定
	/// </summary>
	/// <param name="raceId"></param>
	/// <returns></returns>
	public static bool isOverseaRace(int raceId)
	{
		// Returns true only for race ids 30100 to 30109 and 25004; every other id gives false.
		bool overseaFlag = false;
		switch (raceId)
		{
			//ドバイターフ
			case 30100:
				overseaFlag = true;
				break;
			//凱旋門賞
			case 30101:
			//フォワ賞
			case 30109:
				overseaFlag = true;
				break;
			//アスコット
			//ロイヤルアスコット
			case 30102:
			//チェヴァリーパーク
			case 30103:
				overseaFlag = true;
				break;
			//香港マイル
			//カープモーターズトロフィー
			case 30104:
			//香港ヴァーズ
			case 30105:
			//コロンスターカップ
			case 30106:
			//スチュワーズカップ
			case 30107:
				overseaFlag = true;
				break;
			//KRAカップマイル
			case 30108:
				overseaFlag = true;
				break;
			//香港ヴァーズ
			case 25004:
				overseaFlag = true;
				break;
		}
		return overseaFlag;
	}

	/// <summary>
	/// 競馬場IDから海外レースかどうかを判定
	/// </summary>
	/// <param name="racetrackId"></param>
	/// <returns></returns>
	public static bool isOverseaRaceByRacetrack(int racetrackId)
	{
		// Returns true only for racetrack ids 11, 12, 26, 27 and 28. The other ids with separate
		// camera data, such as 20 to 25 and 29 to 30, give false.
		bool overseaFlag = false;
		switch (racetrackId)
		{
			case 26://サンタアニタ
			case 27://シャティン
			case 28://アスコット
				overseaFlag = true;
				break;
			case 11://メイダン
			case 12://ロンシャン
				overseaFlag = true;
				break;
		}
		return overseaFlag;
	}

	/// <summary>
	/// 月から海外レースかどうかを判定
	/// </summary>
	/// <param name="month"></param>
	/// <returns></returns>
	public static bool isOverseaRaceMonth(int month)
	{
		// Months 3, 7, 10, 11 and 12 return true; any other value, including one outside 1 to 12,
		// gives false.
		bool overseaFlag = false;
		switch (month)
		{
				case 1:
						break;
				case 2:
						break;
				case 3:
					overseaFlag = true;
						break;
				case 4:
						break;
				case 5:
						break;
				case 6:
						break;
				case 7:
					overseaFlag = true;
						break;
				case 8:
						break;
				case 9:
						break;
				case 10:
					overseaFlag = true;
						break;
				case 11:
					overseaFlag = true;
						break;
				case 12:
					overseaFlag = true;
						break;
		}
		return overseaFlag;
	}

	/// <summary>
	/// 影が変になる競馬場があるのでちょっと消して置く
	/// </summary>
	/// <param name="flag">表示するかしないか</param>
	/// <param name="racetrack_id">競馬場のID</param>
	public static void showMeshFlag(bool flag, int racetrack_id)
	{
		// Only racetrack 27 is handled. Its two plant meshes are found by full path under the
		// instantiated track, whose name still ends in "(Clone)", and their renderers are toggled.
		// Missing objects are skipped.
		switch (racetrack_id)
		{
			case 27://シャティン
				GameObject meshUra = GameObject.Find("trackShatin(Clone)/UTIBABA/uti_plants_ura");
				if (meshUra)
				{
					meshUra.renderer.enabled = flag;
				}
				GameObject meshOmote = GameObject.Find("trackShatin(Clone)/UTIBABA/uti_plants_omote");
				if (meshOmote)
				{
					meshOmote.renderer.enabled = flag;
				}
				break;
		}
	}

	/// <summary>
	/// 指定オブジェクト以下のShaderを再取得する（マゼンダになる問題の回避用）
	/// </summary>
	/// <param name="i_gameObject"></param>
	private void reattachmentShader(GameObject i_gameObject)
	{
		// Objects without a renderer recurse into their children, while objects with one are
		// handled directly and their children are not visited. Each material gets its shader
		// replaced by Shader.Find on the same name. Reading renderer.materials works on
		// per-renderer material instances.
		Renderer renderer = i_gameObject.renderer;
		
		if (renderer == null)
		{
			Transform transform = i_gameObject.transform;
			for (int i = 0; i < transform.childCount; i++)
			{
				reattachmentShader(transform.GetChild(i).gameObject);
			}
		}
		else
		{
			for (int i = 0; i < renderer.materials.Length; i++)
			{
				renderer.materials[i].shader = Shader.Find(renderer.materials[i].shader.name);
			}
		}
	}


	/// <summary>
	/// レースの競馬場IDを返す
	/// </summary>
	/// <returns></returns>
	public int getRacetrackId()
	{
		// Reads from RaceManager's race data, so it needs createRaceObj to have run.
		return raceManager.raceData.raceData.racetrack_id;
	}

	/// <summary>
	/// カメラ情報へのファイルパスを取得
	/// </summary>
	public string getNameCameraData()
	{
		// Same id numbering as loadMap, with night variants sharing the day camera data; for
		// example, 23 and 20 both give "cameraData_Seoul".
		int racetrack_id = raceManager.raceData.raceData.racetrack_id;
		string nameCameraData = string.Empty;

		switch (racetrack_id)
		{
			case 0:
				nameCameraData = "cameraData_Sapporo";
				break;
			case 1:
				nameCameraData = "cameraData_Hakodate";
				break;
			case 2:
				nameCameraData = "cameraData_Fukushima";
				break;
			case 3:
				nameCameraData = "cameraData_Niigata";
				break;
			case 4:
				nameCameraData = "cameraData_Tokyo";
				break;
			case 5:
				nameCameraData = "cameraData_Nakayam";
				break;
			case 6:
				nameCameraData = "cameraData_Chukyo";
				break;
			case 7:
				nameCameraData = "cameraData_Kyoto";
				break;
			case 8:
				nameCameraData = "cameraData_Hanshin";
				break;
			case 9:
				nameCameraData = "cameraData_Kokura";
				break;	
			case 11:
				nameCameraData = "cameraData_Meydan";
				break;
			case 12:
				nameCameraData = "cameraData_Longchamp";
				break;
			case 13:
				nameCameraData = "cameraData_Funabashi";
				break;
			case 14:
				nameCameraData = "cameraData_Oi";
				break;
			case 15:
				nameCameraData = "cameraData_Oi";
				break;
			case 16:
				nameCameraData = "cameraData_Kawasaki";
				break;
			case 17:
				nameCameraData = "cameraData_Kawasaki";
				break;
			case 18:
				nameCameraData = "cameraData_Morioka";
				break;
			case 19:
				nameCameraData = "cameraData_Urawa";
				break;
			case 20:
				nameCameraData = "cameraData_Seoul";
				break;
			case 21:
				nameCameraData = "cameraData_Pusan";
				break;
			case 22:
				nameCameraData = "cameraData_Jeju";
				break;
			case 23:
				nameCameraData = "cameraData_Seoul";
				break;
			case 24:
				nameCameraData = "cameraData_Pusan";
				break;
			case 25:
				nameCameraData = "cameraData_Jeju";
				break;
			case 26:
				nameCameraData = "cameraData_Santaanita";
				break;
			case 27:
				nameCameraData = "cameraData_Shatin";
				break;
			case 28:
				nameCameraData = "cameraData_Ascot";
				break;
			case 29:
				nameCameraData = "cameraData_Happyvalley";
				break;
			case 30:
				nameCameraData = "cameraData_Happyvalley";
				break;
		}

		return nameCameraData;
	}
}
