/*
 * Builds the paddock scene. Awake picks a sky and lightmap from the current race, and Start places
 * the camera and creates horseAmount horses dressed from race data. Every frame the horses move
 * round a circle of radius 15 about the world origin as spinAngle grows, and the camera target
 * trails the horse being viewed. A coroutine switches the camera to follow that horse after 2
 * seconds and turns on PaddockNavigation's buttons 2.5 seconds later. Setting currentLookIndex, as
 * PaddockNavigation does, retargets the camera.
 */
using UnityEngine;
using System.Collections;

public class PaddockManager : MonoBehaviour 
{
	private int _currentLookIndex;
	private GameObject[] _horses;
	private float spinAngle;
	private GameObject paddockHorse;
	private GameObject paddockGuide;
	private SuperCamera superCamera;
	/// <summary>
	/// Radians added to spinAngle each frame, so spin speed depends on frame rate. At 30 frames a
	/// second that is 0.105 rad/s, a full lap in about 60 seconds.
	/// </summary>
	private float rotationSpeed = .0035f;
	private int radius = 15;
	private int horseAmount = 12;
	/// <summary>
	/// Transform of the horse the camera follows. It stays null until the 2-second timer runs.
	/// </summary>
	private Transform currentTarget;
	
	private void Awake()
	{
        Application.targetFrameRate = 30;
		Sky sky = gameObject.AddComponent<Sky>();													// スカイボックス再生成
		GameObject raceMain = GameObject.Find("layerRaceMain(Clone)");
		if (raceMain != null) {
			LayerRaceMain raceMainScript = raceMain.GetComponent<LayerRaceMain>();					// 天候データ（※NGなら自滅）
			bool isNight = false;
			// Track ids 11, 15, 17, 23, 24, 25 and 30 get the night sky; any other id leaves
			// isNight false.
			switch (raceMainScript.getOneRaceData().raceData.racetrack_id) {
			case 11:
				isNight = true;
				break;
			case 17:
				isNight = true;
				break;
			case 15:
				isNight = true;
				break;
			case 23:
				isNight = true;
				break;
			case 24:
				isNight = true;
				break;
			case 25:
				isNight = true;
				break;
			case 30:
				isNight = true;
				break;
			}
			if (raceMainScript != null) {
				sky.setupWeather(raceMainScript.getOneRaceData().raceData.weather, isNight);			// 天候→スカイボックス再生成
			} else {
				UnityEngine.Debug.LogWarning("(PaddockManager) Could not find the script 'LayerRaceMain'");
			}
		} else {
			// With no race layer, weather 0 and daytime are used.
			sky.setupWeather(0, false);
		}
		LightmapSupport.changeLightmap("paddock", 2); 												// ライントマップ再生成
	}
	
	// Use this for initialization
	void Start () 
	{
		// Requires an object tagged Camera(3D) with a SuperCamera. The assignments after it set
		// the opening pose and zoom.
		superCamera = GameObject.FindGameObjectWithTag("Camera(3D)").GetComponent<SuperCamera>();
		
		superCamera.x = (0+0.5844307f);
		superCamera.y = (5.1098900f);
		superCamera.z = (24.9332000f);
		
		superCamera.rotationX = 0f;
		superCamera.rotationY = 157.8938f;
		superCamera.rotationZ = 0f;
		
		superCamera.zoom = 80;
		superCamera.startZoom = 60;
		superCamera.endZoom = 60;
		superCamera.lookOffset = new Vector3(0,0,0);
		
		createHorses();
		
		//update horse stat panel
		StartCoroutine( "initialZoomTimer" );

	
	}
	
	private void Update()
	{
		
		spinAngle += rotationSpeed;
		for (int i = 0; i < horses.Length; i ++)
		{
			calculateObjectRadian(i, spinAngle);
		}
		
		if (currentTarget != null)
		{
			// Places the camera target at -5 x, +2 y and +5 z from the followed horse. It is
			// updated each frame as the horse circles.
			superCamera.targetLocation = new Vector3(currentTarget.position.x - 5, currentTarget.position.y + 2, currentTarget.position.z + 5);
		}
	}
	
	private void OnDestroy()
	{
		// #:インスタンス破棄をコントローラーで管理しているため、スカイボックスと現地カメラの設定リセットをここで行う
		GameObject skybox = GameObject.Find( "Sky" );
        if ( skybox != null )
		{
			UnityEngine.Object.Destroy(skybox);
		}
		if (superCamera != null)
		{
			superCamera.restoreDefaults();
		}
	}
	
	//	2秒のズーム完了直後に処理を実行
	private IEnumerator initialZoomTimer(){		
		
		//zoom in effect
		yield return new WaitForSeconds( 2.0f );
		// After the opening zoom, the camera sticks to and orbits the object chosen by
		// updateHorseStats. That object is horse currentLookIndex, which is 0 at first.
		superCamera.stateReached = false;
		superCamera.stickToObject = true;
		superCamera.stickyDistance = 5f;
		superCamera.stickyHeight = 1f;
		superCamera.stickyOrbit = 30f;
		superCamera.lookOffset.y = 1.2f;
		superCamera.snapToView = false;
		updateHorseStats();
	
		yield return new WaitForSeconds(2.5f);
		// Needs PaddockNavigation on this same GameObject.
		gameObject.GetComponent<PaddockNavigation>().enableUI();
	}
	
	private void createHorses()
	{
		horses = new GameObject[horseAmount];
		OneRaceData raceData = null;
		GameObject goRaceMain = GameObject.Find("sceneRaceMain(Clone)/layerRaceMain(Clone)");
		if(goRaceMain){
			LayerRaceMain layerRaceMain =  goRaceMain.GetComponent<LayerRaceMain>();
			raceData = layerRaceMain.getOneRaceData();
		}
		// Looked up after the offline layer, so when both exist the online race data is used.
		// raceData must end up non-null with at least horseAmount entries in horseDataList.
		GameObject goRaceOnlineMain = GameObject.Find("sceneOnlineRaceMain(Clone)/layerOnlineRaceMain(Clone)");
		if(goRaceOnlineMain){
			LayerOnlineRaceMain layerRaceOnlineMain =  goRaceOnlineMain.GetComponent<LayerOnlineRaceMain>();
			raceData = layerRaceOnlineMain.getOneRaceData();
		}
		
		for (int i = 0; i < horseAmount; i ++)
		{
			paddockHorse = (GameObject)Instantiate(Resources.Load("prefabs/horses/horseAdult"));
			// PaddockHorse is added without points, so its own move() returns early and the circle
			// placement here positions the horse.
			paddockHorse.AddComponent("PaddockHorse");
			paddockHorse.AddComponent("PaddockHorseAnimation");
			paddockHorse.transform.parent = transform;
			
			paddockGuide = (GameObject)Instantiate( Resources.Load( "prefabs/guide/horseGuide" ) );
			paddockGuide.transform.parent = paddockHorse.transform;
			paddockGuide.AddComponent( "PaddockGuideAnimation" );
			paddockGuide.transform.parent = paddockHorse.transform;
			
			GameObject horseShadow = (GameObject)Instantiate( Resources.Load( "prefabs/horses/horseShadow" ) );
			horseShadow.transform.parent = paddockHorse.transform;
			horseShadow.transform.position = Vector3.zero;
            horseShadow.transform.localScale = Vector3.one;
            horseShadow.name = "shadow";
			
			horses[i] = paddockHorse;
			// Angle 0 puts each new horse in its starting slot on the circle.
			calculateObjectRadian(i);

			
			HorseBase.STATUS status = new HorseBase.STATUS();
			HorseBase horse = HorseBase.setHorse( status, paddockHorse, "HorseBase" );
		
			var horseData = (OneRaceHorseData)raceData.horseDataList[i];
			// Each horse gets number i+1.
			horse.setMaterialAdultZekken(raceData.raceData.number_color, i+1);
			horse.setMaterialAdultMenkoWithShadowRoll(horseData.hood_color, horseData.shadowroll_color);
			horse.setMaterialAdultBodyWithBandage(horseData.hair_color, horseData.bandage_color, horseData.hood_color);
			horse.setMaterialAdultMark(horseData.head_whitespot, horseData.leg_whitespot_fr, 
										horseData.leg_whitespot_fl, horseData.leg_whitespot_br, horseData.leg_whitespot_bl);
		}
		
	}
	
	private void updateHorseStats()
	{
		currentTarget = horses[currentLookIndex].transform;
		
		superCamera.targetObject = currentTarget;
	}
	
	private void calculateObjectRadian(int i, float angle = 0)
	{
		// Slots are 2π/horseAmount apart (30 degrees for 12) in reverse index order, and all slots
		// shift together by angle.
		float radian = angle + (RaceUtility.HORSE_AMOUNT - 1 - i)/(float)horseAmount * (float)Mathf.PI*2;
		
		// moveBy takes a delta, so the current position is subtracted from the target point on the
		// circle.
		float xChange = 0 + radius * Mathf.Cos(radian) - horse(i).transform.position.x;
    	float zChange = 0 + radius * Mathf.Sin(radian) - horse(i).transform.position.z;
    	
		pHorse(i).moveBy(xChange, 0, zChange);
		// The 30 is 360/12 degrees, which matches the slot spacing only while horseAmount is 12.
		// angle is converted to degrees so each horse's facing turns with the spin.
		float rotationOverride = 0 - ((angle / (float)Mathf.PI *180f) + (30 * (RaceUtility.HORSE_AMOUNT - 1 - i)));
		pHorse(i).rotateTo(0,rotationOverride, 0);
		
		
	}
	
	/// <summary>
	/// Returns null for a null or empty array or an empty slot. An index outside the array still
	/// throws.
	/// </summary>
	private GameObject horse(int index)
	{
		if (horses != null)
		{
			if (horses.Length > 0)
			{
				if (horses[index] != null)
				{
					return horses[index];
				}
			}
		}
		
		return null;
	}
	
	private PaddockHorse pHorse (int index)
	{
		return horses[index].GetComponent<PaddockHorse>();
	}
	
	/// <summary>
	/// Setting this retargets the camera at once, so the value must be a valid index into horses.
	/// </summary>
	public int currentLookIndex
	{
		get { return _currentLookIndex;}
		set 
		{	
			_currentLookIndex = value;
			updateHorseStats();
		}
	}
	
	public GameObject[] horses
	{
		get { return _horses;}
		set { _horses = value; }
	}
}
