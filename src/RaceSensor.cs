/*
 * Moves a race camera through a per-course sequence of camera presets, using this object as a
 * proximity trigger that hops from point to point along the track. Start finds the horses and the
 * camera, builds a course key (name, terrain, length) from the race data, then reads the
 * cameraLists resource for the ordered cameraSet ids of that key and the cameraData resource for
 * the presets themselves. Each frame, Update tests whether the leading horse, or later the player
 * horse, is within areaRadius. On a hit, parse reads the preset at xmlIndex, RaceCamera receives
 * it, the sensor moves to the position stored in that preset, and the index advances. After every
 * parse, detectIfLastNode adds or removes the player's finish-line tracker near the end of the
 * list and schedules the replay through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;
using System.Text;
using System.Globalization;

public class RaceSensor : MonoBehaviour {

	/// <summary>
	/// Set to the leading horse's transform when that horse trips the sensor in the normal,
	/// non-player mode.
	/// </summary>
	public Transform	target;
	/// <summary>
	/// Filled in Start with the first HORSE_AMOUNT children of the "horses" object;
	/// addFinishLineTracker scans it for the player's horse.
	/// </summary>
	public Transform[]	horses;
	public RaceManager raceManager;
	/// <summary>
	/// Gates Update so that each trigger point fires once. It is cleared on a hit and set again by
	/// parse after the sensor has moved, and it also picks the gizmo colour.
	/// </summary>
	public bool isActive				= true;

	/// <summary>
	/// Assigned by addFinishLineTracker; in player-only mode the hit test measures from this horse.
	/// </summary>
	public RaceHorse playerHorse;
	private RaceCamera raceCamera;
	/// <summary>
	/// Serves both as the radius of the hit circle and as the half-width of the square drawn by
	/// drawAreaGizmo.
	/// </summary>
	private int areaRadius				= 5; // Referring to actual distance on the map (DO NOT ALTER)

	private string cameraDataString;
	/// <summary>
	/// Parsed cameraData file. It stays null until readXMLSettingsFiles succeeds; while it is null,
	/// each parse method logs an error and returns an empty table.
	/// </summary>
	private XMLStringParser cameraDataXML;
	private XmlNodeList cameraSettingsList;
	private XmlNodeList sensorSettingsList;
	/// <summary>
	/// Index into findCameraSetList of the next preset to apply. parse increments it, so it equals
	/// the list length once the last preset has been applied; setIndexToLast and
	/// switchIndexAndSettings can also set it directly.
	/// </summary>
	public int xmlIndex					= 0;
	/// <summary>
	/// Set by waitTillReplay so that the replay countdown is started only once.
	/// </summary>
	private bool replayAlreadySet;

	/// <summary>
	/// Holds the keys "name", "terrain" and "length", which together form the element path looked
	/// up in the cameraLists file.
	/// </summary>
	private Hashtable courseSpecifics;
	/// <summary>
	/// Ordered, trimmed cameraSet ids for the current course; it sets the length that xmlIndex is
	/// compared against.
	/// </summary>
	private string[] findCameraSetList;

	/// <summary>
	/// Read from the removeGate attribute. Each preset parsed at this index or later destroys the
	/// starting gate and hides the course mesh.
	/// </summary>
	private int gateRemovalIndex = 1;

	/// <summary>
	/// Switched on by addFinishLineTracker; from then on the hit test follows the player horse and
	/// applies the after-goal conditions.
	/// </summary>
	private bool reactToPlayerOnly;

	/// <summary>
	/// Keeps detectIfLastNode from adding the finish-line tracker more than once at the
	/// second-to-last index.
	/// </summary>
	private bool addedTrackerOnce;

	/// <summary>
	/// Racetrack id kept for the RaceAllManager.showMeshFlag call in parse.
	/// </summary>
	private int racetrackId;
		
	/// <summary>
	/// The order here matters: raceManager must be found before initializeWithCourseData reads its
	/// race data, and readXMLSettingsFiles must run after it, because it needs courseSpecifics.
	/// </summary>
	void Start () {

		raceManager = GameObject.Find( "horses" ).GetComponent<RaceManager>();	
		Transform raceHorses = GameObject.Find( "horses" ).transform;
		if( raceHorses != null ) {
			horses = new Transform[RaceUtility.HORSE_AMOUNT];
			// Takes children in sibling order, so the "horses" object needs at least HORSE_AMOUNT
			// children.
			for( int i = 0;  i < RaceUtility.HORSE_AMOUNT; i++ ) {
				horses[i] = raceHorses.GetChild( i );
			}
		} else {
			Debug.LogWarning( "(Sensor.cs : Awake() +" + this.gameObject.name +") The 'horses' prefab could not be found" );
		}
		
		GameObject raceCameraObj = null;
		raceCameraObj = GameObject.Find( "Camera(3D)" );
		if( raceCameraObj != null ) {
			raceCamera = raceCameraObj.GetComponent<RaceCamera>();
			if( raceCamera != null ) {
				// This runs only when the camera and its component exist; otherwise
				// courseSpecifics stays null and readXMLSettingsFiles only logs a warning.
				initializeWithCourseData();
			}
		} else {
			Debug.LogWarning( "No object called 'Camera3D' found" );
		}
		readXMLSettingsFiles();

	}

	/* Logs the sensor position as xml when space is pressed.
	 */
	void OnGUI() {
		// Prints the local position in the same x/y/z element form that the sensor element of a
		// cameraSet uses, so the output can be pasted into the cameraData file.
		Event currentEvent = Event.current;
		if( currentEvent.isKey && currentEvent.Equals( Event.KeyboardEvent( "space" ) ) ) {
			Debug.Log( "\n" + this.gameObject.name );
			StringBuilder positionXml = new StringBuilder();
			positionXml.Append( "<x>" + this.gameObject.transform.localPosition.x + "</x>\n" );
			positionXml.Append( "<y>" + this.gameObject.transform.localPosition.y + "</y>\n" );
			positionXml.Append( "<z>" + this.gameObject.transform.localPosition.z + "</z>" );
			Debug.Log( positionXml.ToString() );
		}
	}
	
	/// <summary>
	/// Runs in the editor each time gizmos are drawn, so the trigger area stays visible while
	/// placing sensors.
	/// </summary>
	void OnDrawGizmos() {
		drawAreaGizmo();
	}

	/* 'Start' should be left as is, but this method should be triggered at start to customize
	 * the sensor to a specific course.
	 */
	public void initializeWithCourseData() {
		string courseName 	= string.Empty; 
		string dirtGrass 	= string.Empty;

		// Reads the track id, distance, ground type and inner/outer flag that make up the key for
		// the camera list.
		int inputCourseIndex 	= raceManager.raceData.raceData.racetrack_id;
		int inputTrackLength 	= raceManager.courseLength;
		int inputCourseType 	= raceManager.raceData.raceData.ground;
		int inputInOut		 	= raceManager.raceData.raceData.inout;

		racetrackId = inputCourseIndex;

		// Maps the track id to the top-level element name in cameraLists. Several ids share one
		// element: 14 and 15, 16 and 17, 20 and 23, 21 and 24, 22 and 25, 29 and 30.
		switch (inputCourseIndex) {
		case 0:
			courseName = "courseSapporo"; 
			break;
		case 1:
			courseName = "courseHakodate"; 
			break; 
		case 2:
			courseName = "courseFukushima"; 
			break;
		case 3:
			courseName = "courseNiigata"; 
			break;
		case 4:
			courseName = "courseTokyo"; 
			break;
		case 5:
			courseName = "courseNakayama"; 
			break;
		case 6:
			courseName = "courseChukyo"; 
			break;
		case 7:
			courseName = "courseKyoto"; 
			break;
		case 8:
			courseName = "courseHanshin"; 
			break;
		case 9:
			courseName = "courseKokura"; 
			break;
		case 10:
			Debug.LogError( "No course @ 10" );
			break;
		
		case 11:
			courseName = "courseMeydan"; 
			break;
		case 12:
			courseName = "courseLongChamp"; 
			break;
		case 13:
			courseName = "courseFunabashi"; 
			break;
		case 14:
			courseName = "courseOi"; 
			break;
		case 15:
			courseName = "courseOi"; 
			break;
		case 16:
			courseName = "courseKawasaki"; 
			break;
		case 17:
			courseName = "courseKawasaki"; 
			break;
		case 18:
			courseName = "courseMorioka"; 
			break;
		case 19:
			courseName = "courseUrawa"; 
			break;

		case 20:
			courseName = "courseSeoul";
			break;
		case 21:
			courseName = "coursePusan";
			break;
		case 22:
			courseName = "courseJeju";
			break;

		case 23:
			courseName = "courseSeoul";
			break;
		case 24:
			courseName = "coursePusan";
			break;
		case 25:
			courseName = "courseJeju";
			break;

		case 26:
			courseName = "courseSantaanita";
			break;

		case 27:
			courseName = "courseShatin";
			break;
		case 28:
			courseName = "courseAscot";
			break;

		case 29:
			courseName = "courseHappyvalley";
			break;
		case 30:
			courseName = "courseHappyvalley";
			break;

		}
		
		StringBuilder courseLength = new StringBuilder();

		// For example, a course length of 1600 with inout 1 gives "track1600o", and with inout 0
		// gives "track1600".
		courseLength.Append( "track" + inputTrackLength.ToString() );
		if( inputInOut == 1 ) {
			courseLength.Append( "o" );
		}

		// Ground 0 selects "grass"; any other value selects "dirt".
		if( inputCourseType == 0 ) {
			dirtGrass = "grass";
		} else {
			dirtGrass = "dirt";
		}

		courseSpecifics = new Hashtable();
		courseSpecifics["name"] 		= courseName;
		courseSpecifics["terrain"] 	= dirtGrass;
		courseSpecifics["length"] 	= courseLength.ToString();
		
	}

	/// <summary>
	/// Jumps to the last preset without applying it. Outside slow motion, detectIfLastNode then
	/// sees the second-to-last state and adds the finish-line tracker.
	/// </summary>
	public void setIndexToLast() {
		xmlIndex = findCameraSetList.Length - 1;
		detectIfLastNode();
	}
	
	/* Camera settings file, should contain a list of setting contents associated with
	 * specific course lengths, which the sensor will execute, one after another.
	 */
	private void updateCamera() {
		// After the last preset, xmlIndex equals the list length, so any later trigger only logs
		// here.
		if( xmlIndex > findCameraSetList.Length - 1 ) {
			Debug.Log(  "Exceeded bounds - race reached the end of the cameraSet list" );
			return;
		}

		// parse also moves the sensor, re-arms it and advances xmlIndex, so each call consumes one
		// preset.
		Hashtable cameraSettings = parse();
		if( cameraSettings != null ) {
			if( raceCamera != null ) {
				raceCamera.updateAutoCamera( cameraSettings, true );
			} else {
				Debug.LogWarning( "(Sensor) raceCamera was not set to an instance of an object" );
			}
		} else {
			Debug.LogWarning( "(Sensor) Could not load from camera settings file" );
		}
	}

	/* Returns true when the leadingHorse of the raceCamera object enters the defined radius
	 * of the sensor, from which point the Sensor takes over the Camera, and dispatches a
	 * message to update the camera settings, depending on the instruction contents.
	 */
	private bool hitTestCircle() {
		// Distances are taken between local positions and must be strictly below areaRadius. A
		// horse 4.9 units away triggers the sensor; one exactly 5 units away does not.
		if( raceCamera == null ) {
			Debug.LogWarning( "(Sensor) raceCamera is null" );
		} else {
			if( reactToPlayerOnly ) {
				if( raceCamera.leadingHorse != null ) {
					float distantTest = Vector3.Distance( playerHorse.self.transform.localPosition, this.transform.localPosition ); 
					
					if( distantTest  < areaRadius ) {
						// In player-only mode, a hit hands the camera to the player before the
						// next preset is applied.
						setAfterGoalConditions();
						return true;
					}
				}
			} else {
				if( raceCamera.leadingHorse != null ) {
					float distantTest = Vector3.Distance( raceCamera.leadingHorse.self.transform.localPosition, this.transform.localPosition ); 
					if( distantTest  < areaRadius ) {
						target = raceCamera.leadingHorse.self.transform;
						return true; 
					}
				}
			}
		}
		return false;
	}
	

	void Update () {
		// Because of short-circuit evaluation, hitTestCircle runs only while the sensor is armed.
		if( isActive && hitTestCircle() ) {
			// The sensor is disarmed before updating; parse re-arms it only when the camera data
			// was loaded, so after the end of the list it stays disarmed.
			isActive = false;
			updateCamera();
		} 
	}
	
	/* Draws the debug for the area in the level editor
	 */
	private void drawAreaGizmo() {
		// Corners lie at ±areaRadius on x and z around the sensor, at a fixed height of 0.5. The
		// four lines form a square 2·areaRadius wide that encloses the hit circle.
		float[] backRight	= {this.transform.localPosition.x + areaRadius, this.transform.localPosition.z + areaRadius};
		float[] backLeft	= {this.transform.localPosition.x - areaRadius, this.transform.localPosition.z - areaRadius};
		float[] frontRight	= {this.transform.localPosition.x - areaRadius, this.transform.localPosition.z + areaRadius};
		float[] frontLeft	= {this.transform.localPosition.x + areaRadius, this.transform.localPosition.z - areaRadius};
		Vector3 _br		= new Vector3( backRight[0], 0.5f, backRight[1] );
		Vector3 _fr		= new Vector3( frontRight[0], 0.5f, frontRight[1] );
		Vector3 _bl		= new Vector3( backLeft[0], 0.5f, backLeft[1] );
		Vector3 _fl		= new Vector3( frontLeft[0], 0.5f, frontLeft[1] );
		
		// White marks an armed sensor, black one that has already fired.
		if( isActive ) {
			Gizmos.color = Color.white;
		} else {
			Gizmos.color = Color.black; 
		}

		Gizmos.DrawLine( _bl, _fl );
		Gizmos.DrawLine( _bl, _fr );
		Gizmos.DrawLine( _fr, _br );
		Gizmos.DrawLine( _fl, _br );

	}
	

	/* Executes whenever the sensor is activated, and returns a hashtable of the
	 * parsed contents to be passed on to the 'RaceCamera' object.
	 */
	private Hashtable parse() {
		Hashtable returnVal = new Hashtable();
		
		if( cameraDataXML != null ) {
			// Looks up the cameraSet whose id attribute matches the current list entry. Every
			// child element read below must exist, because a missing child yields null and the
			// InnerText access then throws.
			XmlNode findCameraSettings = cameraDataXML.nodeFromPath( "/root/cameraSet[@id='" + findCameraSetList[xmlIndex] + "']" );
			Debug.Log( "Find: " + findCameraSetList[xmlIndex]);

			XmlElement cameraSettings = findCameraSettings["camera"]; 

			// Invariant culture makes "1.5" parse the same way on every system locale.
			returnVal["position"]   	= new Vector3( float.Parse( cameraSettings["position"]["x"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["position"]["y"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["position"]["z"].InnerText, CultureInfo.InvariantCulture ) );
			returnVal["rotation"]  		= new Vector3( float.Parse( cameraSettings["rotation"]["x"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["rotation"]["y"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["rotation"]["z"].InnerText, CultureInfo.InvariantCulture ) );

			returnVal["autoZoom"]       = bool.Parse( cameraSettings["zoom"]["auto"].InnerText );
			returnVal["start"]			= float.Parse( cameraSettings["zoom"]["start"].InnerText, CultureInfo.InvariantCulture );
			returnVal["end"]    		= float.Parse( cameraSettings["zoom"]["end"].InnerText, CultureInfo.InvariantCulture );
			returnVal["time"]			= float.Parse( cameraSettings["zoom"]["time"].InnerText, CultureInfo.InvariantCulture );
			returnVal["delay"]      	= float.Parse( cameraSettings["zoom"]["delay"].InnerText, CultureInfo.InvariantCulture );
			if( (bool) returnVal["autoZoom"] == false ) {
				// Reads consecutive set0, set1 and so on until the first missing one, each as a
				// nested table. For example, set0 and set1 present with set2 absent gives two
				// entries, and a gap such as set0 followed by set2 stops after set0.
				for( int i = 0; cameraSettings["zoom"]["set" + i] != null; i++ ) {
					returnVal["set" + i] = new Hashtable();
					((Hashtable)returnVal["set" + i])["end"]    = float.Parse( cameraSettings["zoom"]["set" + i].Attributes["end"].Value, CultureInfo.InvariantCulture );
					((Hashtable)returnVal["set" + i])["time"]   = float.Parse( cameraSettings["zoom"]["set" + i].Attributes["time"].Value, CultureInfo.InvariantCulture );
					((Hashtable)returnVal["set" + i])["delay"]  = float.Parse( cameraSettings["zoom"]["set" + i].Attributes["delay"].Value, CultureInfo.InvariantCulture );
				}
			}

			returnVal["move"]           = bool.Parse( cameraSettings["move"]["sticky"].InnerText );
			returnVal["stickyDistance"] = float.Parse( cameraSettings["move"]["stickyDistance"].InnerText, CultureInfo.InvariantCulture );
			returnVal["stickyHeight"]   = float.Parse( cameraSettings["move"]["stickyHeight"].InnerText, CultureInfo.InvariantCulture );
			returnVal["stickyOrbit"]    = float.Parse( cameraSettings["move"]["stickyOrbit"].InnerText, CultureInfo.InvariantCulture );

			returnVal["look"]        	= bool.Parse( cameraSettings["look"]["auto"].InnerText );
			returnVal["target"]       	= float.Parse( cameraSettings["look"]["target"].InnerText, CultureInfo.InvariantCulture );
			returnVal["endY"]       	= float.Parse( cameraSettings["look"]["endY"].InnerText, CultureInfo.InvariantCulture );
			returnVal["offsetX"]   		= float.Parse( cameraSettings["look"]["offset"]["x"].InnerText, CultureInfo.InvariantCulture );
			returnVal["offsetY"]    	= float.Parse( cameraSettings["look"]["offset"]["y"].InnerText, CultureInfo.InvariantCulture );
			returnVal["offsetZ"]   		= float.Parse( cameraSettings["look"]["offset"]["z"].InnerText, CultureInfo.InvariantCulture );

			XmlElement sensorSettings			= findCameraSettings["sensor"];
			// The preset's sensor element places this sensor at the point where the next preset
			// will be triggered.
			this.gameObject.transform.localPosition  = new Vector3( float.Parse( sensorSettings["x"].InnerText, CultureInfo.InvariantCulture ), float.Parse( sensorSettings["y"].InnerText, CultureInfo.InvariantCulture ), float.Parse( sensorSettings["z"].InnerText, CultureInfo.InvariantCulture ) );
			
			// For example, with removeGate="1" the first preset keeps the gate, and every preset
			// from the second onward destroys it and hides the mesh.
			if( xmlIndex >= gateRemovalIndex ) {
				GameObject racegate = GameObject.Find( "gate" );
				if( racegate != null ) {
					RaceGate racegateComponent = racegate.GetComponent<RaceGate>();
					racegateComponent.destroyGate();
				}

				RaceAllManager.showMeshFlag( false, racetrackId );
			}
			
			// The sensor is re-armed only after it has moved, so it cannot fire again at its old
			// spot.
			isActive = true;
			this.xmlIndex += 1;
			// When the preset just applied was the last one, the look target is overridden with 0.
			if( this.xmlIndex == findCameraSetList.Length ) {
				returnVal["target"] = 0f; // This needs to be after the hologram image has been shown.
			}

		} else {
			Debug.LogError(  "(Sensor) camera settings data was null" );
		}
		
		// Runs on every parse, even when the data was missing, so the end-of-list handling follows
		// the current index.
		detectIfLastNode();
		return returnVal;
	}

	/* Returns the hashtable to be used when quickCut is called from RaceCamera.
	 * Typically used when the user hits 'skip' when in the goal sensor sequence.
	 */
	private Hashtable parseSkipCameraSettings( string skipCameraSettingsString ) {
		// Reads the same fields as parse except the manual zoom sets. It returns the sensor
		// position under "sensorPosition" instead of moving this object, and it leaves xmlIndex
		// and isActive unchanged.
		Hashtable returnVal = new Hashtable();
		
		if( cameraDataXML != null ) {
			XmlNode findCameraSettings = cameraDataXML.nodeFromPath( "/root/cameraSet[@id='" + skipCameraSettingsString + "']" );

			XmlElement cameraSettings = findCameraSettings["camera"]; 
			
			returnVal["position"]   	= new Vector3( float.Parse( cameraSettings["position"]["x"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["position"]["y"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["position"]["z"].InnerText, CultureInfo.InvariantCulture ) );
			returnVal["rotation"]  		= new Vector3( float.Parse( cameraSettings["rotation"]["x"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["rotation"]["y"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["rotation"]["z"].InnerText, CultureInfo.InvariantCulture ) );
			
			returnVal["autoZoom"]       = bool.Parse( cameraSettings["zoom"]["auto"].InnerText );
			returnVal["start"]			= float.Parse( cameraSettings["zoom"]["start"].InnerText, CultureInfo.InvariantCulture );
			returnVal["end"]    		= float.Parse( cameraSettings["zoom"]["end"].InnerText, CultureInfo.InvariantCulture );
			returnVal["time"]			= float.Parse( cameraSettings["zoom"]["time"].InnerText, CultureInfo.InvariantCulture );
			returnVal["delay"]      	= float.Parse( cameraSettings["zoom"]["delay"].InnerText, CultureInfo.InvariantCulture );
			
			returnVal["move"]       	= bool.Parse( cameraSettings["move"]["sticky"].InnerText );
			returnVal["stickyDistance"] = float.Parse( cameraSettings["move"]["stickyDistance"].InnerText, CultureInfo.InvariantCulture );
			returnVal["stickyHeight"]   = float.Parse( cameraSettings["move"]["stickyHeight"].InnerText, CultureInfo.InvariantCulture );
			returnVal["stickyOrbit"]    = float.Parse( cameraSettings["move"]["stickyOrbit"].InnerText, CultureInfo.InvariantCulture );
			
			returnVal["look"]        	= bool.Parse( cameraSettings["look"]["auto"].InnerText );
			returnVal["target"]       	= float.Parse( cameraSettings["look"]["target"].InnerText, CultureInfo.InvariantCulture );
			returnVal["endY"]       	= float.Parse( cameraSettings["look"]["endY"].InnerText, CultureInfo.InvariantCulture );
			returnVal["offsetX"]   		= float.Parse( cameraSettings["look"]["offset"]["x"].InnerText, CultureInfo.InvariantCulture );
			returnVal["offsetY"]    	= float.Parse( cameraSettings["look"]["offset"]["y"].InnerText, CultureInfo.InvariantCulture );
			returnVal["offsetZ"]   		= float.Parse( cameraSettings["look"]["offset"]["z"].InnerText, CultureInfo.InvariantCulture );

			XmlElement sensorSettings	= findCameraSettings["sensor"];
			returnVal["sensorPosition"]	= new Vector3( float.Parse( sensorSettings["x"].InnerText, CultureInfo.InvariantCulture ), float.Parse( sensorSettings["y"].InnerText, CultureInfo.InvariantCulture ), float.Parse( sensorSettings["z"].InnerText, CultureInfo.InvariantCulture ) );

		} else {
			Debug.LogError(  "(Sensor) skip camera settings data was null for " + skipCameraSettingsString );
		}
		return returnVal;
	}

	/* Returns the hashtable of camera settings to be used for the replay.
	 */
	private Hashtable parseReplayCameraSettings( string replayCameraSettingsString ) {
		// Same fields as parseSkipCameraSettings without the sensor position; it also changes no
		// state.
		Hashtable returnVal = new Hashtable();
		
		if( cameraDataXML != null ) {
			XmlNode findCameraSettings = cameraDataXML.nodeFromPath( "/root/cameraSet[@id='" + replayCameraSettingsString + "']" );
			
			XmlElement cameraSettings = findCameraSettings["camera"]; 
			
			returnVal["position"]   	= new Vector3( float.Parse( cameraSettings["position"]["x"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["position"]["y"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["position"]["z"].InnerText, CultureInfo.InvariantCulture ) );
			returnVal["rotation"]  		= new Vector3( float.Parse( cameraSettings["rotation"]["x"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["rotation"]["y"].InnerText, CultureInfo.InvariantCulture ), float.Parse( cameraSettings["rotation"]["z"].InnerText, CultureInfo.InvariantCulture ) );
			
			returnVal["autoZoom"]       = bool.Parse( cameraSettings["zoom"]["auto"].InnerText );
			returnVal["start"]			= float.Parse( cameraSettings["zoom"]["start"].InnerText, CultureInfo.InvariantCulture );
			returnVal["end"]    		= float.Parse( cameraSettings["zoom"]["end"].InnerText, CultureInfo.InvariantCulture );
			returnVal["time"]			= float.Parse( cameraSettings["zoom"]["time"].InnerText, CultureInfo.InvariantCulture );
			returnVal["delay"]      	= float.Parse( cameraSettings["zoom"]["delay"].InnerText, CultureInfo.InvariantCulture );
			
			returnVal["move"]       	= bool.Parse( cameraSettings["move"]["sticky"].InnerText );
			returnVal["stickyDistance"] = float.Parse( cameraSettings["move"]["stickyDistance"].InnerText, CultureInfo.InvariantCulture );
			returnVal["stickyHeight"]   = float.Parse( cameraSettings["move"]["stickyHeight"].InnerText, CultureInfo.InvariantCulture );
			returnVal["stickyOrbit"]    = float.Parse( cameraSettings["move"]["stickyOrbit"].InnerText, CultureInfo.InvariantCulture );
			
			returnVal["look"]        	= bool.Parse( cameraSettings["look"]["auto"].InnerText );
			returnVal["target"]       	= float.Parse( cameraSettings["look"]["target"].InnerText, CultureInfo.InvariantCulture );
			returnVal["endY"]       	= float.Parse( cameraSettings["look"]["endY"].InnerText, CultureInfo.InvariantCulture );
			returnVal["offsetX"]   		= float.Parse( cameraSettings["look"]["offset"]["x"].InnerText, CultureInfo.InvariantCulture );
			returnVal["offsetY"]    	= float.Parse( cameraSettings["look"]["offset"]["y"].InnerText, CultureInfo.InvariantCulture );
			returnVal["offsetZ"]   		= float.Parse( cameraSettings["look"]["offset"]["z"].InnerText, CultureInfo.InvariantCulture );

		} else {
			Debug.LogError(  "(Sensor) replay camera settings data was null for " + replayCameraSettingsString );
		}
		return returnVal;
	}
	
	/* Reads text files that contain xml data. The files are :
	 * - 'cameraLists' is a file that stores the ID's referring to a specific block of contents
	 *    in the 'cameraData' file.
	 * - 'cameraData' is a file that stores a list of block data, where each block is represented
	 *    as a camera setting at a given position on the map. 
	 */
	private void readXMLSettingsFiles() {
		if( courseSpecifics != null ) {
			TextAsset seqList = (TextAsset)Resources.Load("text/cameraLists");
			if( seqList != null ) {
				Debug.Log( courseSpecifics["name"] );

				// Converts CRLF line endings to LF before the XML is parsed.
				string regexSeqList	= Regex.Replace( seqList.text, @"\r\n", "\n"); // This little gem fixes windows uncontrolled carriage returns.. 
				XMLStringParser seqListXML = new XMLStringParser( regexSeqList );

				Debug.Log( "/root/"+courseSpecifics["name"] );

				// For example, terrain "grass" and length "track1600o" resolve to /root/<course
				// name>/grass/track1600o, whose text is a comma-separated list of cameraSet ids.
				XmlNode currentCourseSeqList	= seqListXML.nodeFromPath( "/root/"+courseSpecifics["name"] );
				XmlElement courseSeqList 		= currentCourseSeqList[(string)courseSpecifics["terrain"]][(string)courseSpecifics["length"]];

				string courseSeqListCheck = courseSeqList.InnerText;
				int skipInt = 0;
				// A list of only whitespace logs a warning and returns, leaving findCameraSetList
				// and cameraDataXML unset.
				if( courseSeqListCheck.Trim().Length > 0 ) {
					gateRemovalIndex = int.Parse(courseSeqList.Attributes["removeGate"].Value);
					findCameraSetList = courseSeqListCheck.Split(',');

					for(int i = 0; i < findCameraSetList.Length; i++ ) {
						findCameraSetList[i] = findCameraSetList[i].Trim(); 

						// skipInt becomes the index just before the entry equal to the skip
						// attribute. For the list "a, b, c" with skip="c" it is 1; if the match is
						// the first entry or there is none, it stays 0.
						if( findCameraSetList[i].Trim() == courseSeqList.Attributes["skip"].Value.ToString() ) {
							if( i >= 1 ) {
								skipInt = i - 1;
							}
						} 
					}

				} else {
					Debug.LogWarning(  "(Sensor) no contents to parse for " + courseSpecifics["name"] + " : " + courseSpecifics["terrain"] + " : " + courseSpecifics["length"] );
					return;
				}

				if( findCameraSetList != null && findCameraSetList.Length > 0 ) {
					TextAsset camList = (TextAsset)Resources.Load("text/cameraData");
				    if( camList != null ) {
						cameraDataString	= Regex.Replace( camList.text, @"\r\n", "\n"); // This little gem fixes windows uncontrolled carriage returns.. 
						// cameraDataXML must be set before updateCamera, because parse reads from
						// it.
						cameraDataXML		= new XMLStringParser( cameraDataString );
						
						// Applies the first preset at once, before any horse arrives; this also
						// moves the sensor to its first trigger point and sets xmlIndex to 1.
						updateCamera();

						Hashtable fetchSkipSettings		= parseSkipCameraSettings( courseSeqList.Attributes["skip"].Value.ToString() );
						Hashtable fetchReplaySettings	= parseReplayCameraSettings( courseSeqList.Attributes["replay"].Value.ToString() );

						if( fetchSkipSettings != null ) {
							raceCamera.skipCameraSettings = fetchSkipSettings;
						}

						if( fetchReplaySettings != null ) {
							raceCamera.replayCameraSettings = fetchReplaySettings;
						}
						

						// The skip jump point is the sensor position of the preset just before the
						// skip preset.
						XmlNode skipCamJumpSensorSetting = cameraDataXML.nodeFromPath( "/root/cameraSet[@id='" + findCameraSetList[skipInt] + "']/sensor" );
						raceCamera.skipCamJumpPoint = new Vector3( float.Parse(skipCamJumpSensorSetting["x"].InnerText, CultureInfo.InvariantCulture), float.Parse(skipCamJumpSensorSetting["y"].InnerText, CultureInfo.InvariantCulture), float.Parse(skipCamJumpSensorSetting["z"].InnerText, CultureInfo.InvariantCulture) );

					} else {
						Debug.LogWarning(  "(Sensor) 'cameraData' file could not be read - CHECK THE FILE NAME, LOCATION AND VADILITY" ); 
					}
				} else {
					Debug.LogWarning(  "(Sensor) 'cameraLists' file was not parsed correctly - CHECK THE CONTENT VADILITY" );
				}
			} else {
				Debug.LogWarning(  "(Sensor) 'cameraLists' file could not be read - CHECK THE FILE NAME, LOCATION AND VADILITY" );
			}
		} else {
			Debug.LogWarning(  "(Sensor) courseSpecifics was not set. Pass course data using the '<sensorInstance>.initializeWithCourseData( <int:courseID>, <int:courseLength>, <int:dirtGrass>, <int:inOut> )' method" );
		}
	}

	/* Adds a zoom assist object for the given node, if none exists yet.
	 */
	private void addZoomableAssist( string str ) {
		// Finding the object by name keeps at most one assist object with that name in the scene,
		// so only the first call creates one.
		if( GameObject.Find( "sensor(zoomable)" ) == null ) {
			GameObject zoomableAssist = new GameObject();
			zoomableAssist.name = "sensor(zoomable)";
			RaceCameraZoomAssist reference = zoomableAssist.AddComponent<RaceCameraZoomAssist>();
			reference.nodeName = str; 
			reference.updateCameraZoom();
		}
	}

	/* There are three possible scenarios here:
	 *
	 * Scenario 1: when we are the LAST NODE and the camera is still in JP mode (albeit Slow Motion mode)
	 *
	 * Scenario 2: when we are the SECOND LAST NODE
	 * 
	 * Scenario 3: when we are the LAST NODE and the camera has switched to replay mode
	 * 
	 */
	private void detectIfLastNode() {
		// In slow motion, only the fully consumed list is handled here: after-goal conditions
		// apply and the replay countdown starts once. Both branches return before the normal
		// handling below.
		if( raceManager.playSlowMotion && raceManager.playerInSlowMotion ) {
			if( xmlIndex == findCameraSetList.Length ) { 
				if( !replayAlreadySet ) {
					setAfterGoalConditions();
					Debug.LogWarning( "Last node - add track in 6 seconds #1" );
					StartCoroutine("waitTillReplay");
				}
				return;
			} else {
				return;
			}
		}

		// With five ids, xmlIndex is 4 after the fourth preset, so the sensor sits at the final
		// trigger point and the tracker is added.
		if( xmlIndex == findCameraSetList.Length - 1 ) {
			if( !addedTrackerOnce ) {
				addFinishLineTracker();
				Debug.LogWarning( "Tracker added #2" );
				addedTrackerOnce = true;
			}
		} else if( xmlIndex == findCameraSetList.Length ) {
			removeFinishLineTracker();
			if( !replayAlreadySet ) {
				Debug.LogWarning( "Last node - add track in 6 seconds #2" );
				// Starting the coroutine by name requires the string to match the method name
				// exactly.
				StartCoroutine("waitTillReplay");
			}

		}
	}

	/* The horse can loose the follow tracker when swapping the 
	 * leadingHorse if there is a possibility that the leadingHorse == the playerHorse 
	 */
	public void addFinishLineTracker() {
		RaceHorse reference = null;

		// Stops at the first horse with isPlayer set; if no horse has it, nothing changes.
		for( int i = 0; i < horses.Length; i++ ) {
			reference = horses[i].GetComponent<RaceHorse>(); 
			if( reference.isPlayer ) {
				playerHorse = reference;
				RaceFinishLineTracker tracker = horses[i].gameObject.AddComponent<RaceFinishLineTracker>();
				// In slow motion the tracker is timed, and its DEATH_EVENT ends the replay through
				// endReplay.
				if( raceManager.playSlowMotion && raceManager.playerInSlowMotion ) {

					tracker.timed = true;
					tracker.DEATH_EVENT += new RaceFinishLineTracker.EventHandler( endReplay );
				}

				reactToPlayerOnly = true;
				break;
			}
		}
	}

	/* Removes the follow tracker
	 */
	public void removeFinishLineTracker() {
		// Does nothing if playerHorse was never assigned, and only fades out the tracker component
		// that GetComponent finds.
		if( playerHorse != null ) {
			RaceFinishLineTracker tracker = playerHorse.GetComponent<RaceFinishLineTracker>();
			if( tracker != null ) {
				tracker.fadeOutAndDie();
			}
		}
	}
	
	/* After goal condition, switch target to TARGET_PLAYER and remove RaceCamera automatic updates.
	 * Delete the cameraControls object and set the race phase to goal standby.
	 */
	private void setAfterGoalConditions() {
		if( raceCamera != null ) {
			raceCamera.targetType = 2; // RaceCamera.TARGET_PLAYER;
			raceCamera.automaticView();
			Debug.Log( "Switched to TARGET_PLAYER" );
		}
		// Removes the "cameraControls" object after handing the camera to the player.
		Object.Destroy( GameObject.Find( "cameraControls" ) );

		if( raceManager != null ) {
			raceManager.phase = 3; // RaceManager.GOAL_STANDBY;
		}
	}

	/* After goal condition, wait 6 seconds and begin the replay,
	 * unless the user already skipped after the goal.
	 */
	private IEnumerator waitTillReplay() {

		Debug.LogWarning( "Begin replay in 6 seconds..." );
		// The flag is set before the wait, so detectIfLastNode calls during the six seconds do not
		// start a second countdown.
		replayAlreadySet = true;

		yield return new WaitForSeconds(6);
		
		// Checked after the wait so that a skip made during the countdown cancels this replay
		// start.
		if( !raceCamera.didSkipAfterGoal ) {
			Debug.Log( "switch to replay mode" );
			// In slow motion the timed tracker is added here rather than in detectIfLastNode.
			if( raceManager.playSlowMotion && raceManager.playerInSlowMotion ) {
				Debug.LogWarning( "Tracker added #1" );
				addFinishLineTracker();
			}
			raceManager.beginReplay();
		} else {
			Debug.Log( "already in replay mode" );
		}
	}
	
	/* When the replay ends, show the result board if in the main scene.
	 */
	private void endReplay() {
		// The result board is shown only when the loaded scene is "SceneMain"; otherwise the end
		// is only logged.
		if( Application.loadedLevelName == "SceneMain" ) {
			Debug.LogWarning( "end replay, show result board" );
			raceManager.beginResultBoard();
		} else {
			Debug.Log( "END REPLAY!" );
		}
	}

	/* Switch the index and update the settigns at once.
	 */
	public void switchIndexAndSettings( int index ) {
		// Applies the preset at index immediately, whether the sensor is armed or not. parse then
		// moves the sensor and sets xmlIndex to index + 1; for example, index 2 leaves it at 3.
		// index must be within the list, since nothing here checks bounds.
		xmlIndex = index;
		raceCamera.updateAutoCamera( parse(), true );
		detectIfLastNode();
	}
}
