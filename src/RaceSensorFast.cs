/*
 * Drives a race camera from a sequence of camera sets. At startup it maps the race's track,
 * surface and length to a list of camera set ids from the cameraLists resource, parses the
 * cameraData resource, then loads the first set. Each external call to update() finds the rank-1
 * horse and, once it comes within areaRadius of the current set's sensor point, loads the next
 * set's sensor, tripod and zoom settings. fakeUpdate() then advances the zoom, either scaled by
 * distance to the tripod or stepped from start to end after an optional delay. xmlIndex is the
 * shared cursor into the id list, and breakOut() stops all further processing.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

public class RaceSensorFast : MonoBehaviour
{

	public RaceManager raceManager;
	public RaceHorse[] horses;
	/// <summary>
	/// Cursor into findCameraSetList; each successful camera set load increments it, so it points
	/// at the next set to load.
	/// </summary>
	public int xmlIndex;
	public Vector3 sensorPosition = Vector3.one;
	public Vector3 horsePosition = Vector3.one;
	/// <summary>
	/// Distance in world units within which the leader must come to the sensor point before the
	/// next camera set is loaded.
	/// </summary>
	int areaRadius = 5;
	public float zoomTime = 1f;
	Hashtable courseSpecifics;
	string[] findCameraSetList;
	XMLStringParser cameraDataXML;
	public Vector3 tripodPosition = Vector3.one;
	/// <summary>
	/// canZoom and tallyDelayTimer form the delay gate that is reset by the zoomDelay setter and
	/// released in fakeUpdate.
	/// </summary>
	bool canZoom;
	public float startZoom;
	public float endZoom;
	public float timeValue;
	public float timerValue;
	public float zoomValue;
	public float delay;
	bool tallyDelayTimer;
	
	public float zoom = -1f;
	public float originalDistance;
	public bool persistentZoom;
	bool breakOutOfLoop;
	/// <summary>
	/// Counts update() calls not skipped by breakOut(); the falling-zoom branch uses it to grow
	/// timeValue.
	/// </summary>
	int updateIndex;
	
	/// <summary>
	/// Order matters: the course data must be read before the first camera set can be loaded, and
	/// that load consumes index 0.
	/// </summary>
	void Awake()
	{
		raceManager = this.gameObject.GetComponent<RaceManager>();
		horses = raceManager.raceHorses.horses;
		initializeAndReadCourseData();
		updateSensorAndCameraPosition();
	}
	/// <summary>
	/// Lowercase name, so Unity does not call it per frame; it runs only when called from outside.
	/// </summary>
	public void update()
	{
		if (breakOutOfLoop)
		{
			return;
		}
		updateIndex++;
		
		for (int i = 0; i < horses.Length; i++)
		{

			// Only the first horse with rank 1 in array order is used; if none has rank 1, the
			// leader position keeps its previous value.
			if (horses[i].rank == 1)
			{
				horsePosition.x = horses[i].transformX;
				horsePosition.y = horses[i].transformY;
				horsePosition.z = horses[i].transformZ;
				
				float dist = Vector3.Distance(horsePosition, sensorPosition);
				
				if (dist < areaRadius)
				{
					updateSensorAndCameraPosition();
				}
				break;
			}
		}
		fakeUpdate();
	}
	public void breakOut()
	{
		breakOutOfLoop = true;
	}
	void updateSensorAndCameraPosition()
	{
		// Once every id has been consumed, the method returns and the last loaded settings stay in
		// force.
		if (findCameraSetList != null && xmlIndex >= findCameraSetList.Length)
		{
			return;
		}
		Debug.Log("/root/cameraSet[@id='" + findCameraSetList[xmlIndex] + "']");
		// Throws if course data failed to load and the list or parser is still null.
		XmlNode cameraXML = cameraDataXML.nodeFromPath("/root/cameraSet[@id='" + findCameraSetList[xmlIndex] + "']");
		Debug.Log(cameraXML["sensor"].Name);
		XmlElement sensor = cameraXML["sensor"];
			sensorPosition.x = Single.Parse(sensor["x"].InnerText, CultureInfo.InvariantCulture);
			sensorPosition.y = Single.Parse(sensor["y"].InnerText, CultureInfo.InvariantCulture);
			sensorPosition.z = Single.Parse(sensor["z"].InnerText, CultureInfo.InvariantCulture);		
		
		cameraXML = cameraDataXML.nodeFromPath("/root/cameraSet[@id='" + findCameraSetList[xmlIndex] + "']");
		XmlElement camera = cameraXML["camera"];
			zoom = Single.Parse(camera["zoom"]["start"].InnerText, CultureInfo.InvariantCulture);
			zoomValue = Single.Parse(camera["zoom"]["start"].InnerText, CultureInfo.InvariantCulture);
			startZoom = Single.Parse(camera["zoom"]["start"].InnerText, CultureInfo.InvariantCulture);
			endZoom = Single.Parse(camera["zoom"]["end"].InnerText, CultureInfo.InvariantCulture);
			zoomTime = Single.Parse(camera["zoom"]["time"].InnerText, CultureInfo.InvariantCulture);			
			// Assigning through the zoomDelay property also resets the delay timer and canZoom for
			// the new set.
			zoomDelay = Single.Parse(camera["zoom"]["delay"].InnerText, CultureInfo.InvariantCulture);
			tripodPosition.x = Single.Parse(camera["position"]["x"].InnerText, CultureInfo.InvariantCulture);
			tripodPosition.y = Single.Parse(camera["position"]["y"].InnerText, CultureInfo.InvariantCulture);
			tripodPosition.z = Single.Parse(camera["position"]["z"].InnerText, CultureInfo.InvariantCulture);
			
		// Horizontal (XZ) distance from the leader's last copied position to the tripod;
		// fakeUpdate divides by it to scale the automatic zoom.
		float dx = horsePosition.x - tripodPosition.x;
		float dz = horsePosition.z - tripodPosition.z;
		originalDistance = Mathf.Sqrt(dx * dx + dz * dz);
		
		persistentZoom = Boolean.Parse(camera["zoom"]["auto"].InnerText);
		// Advanced only after a full parse, so a throw part-way leaves the same set to be loaded
		// again on the next trigger.
		xmlIndex++;
	}
	void fakeUpdate()
	{
		if (persistentZoom)
		{
				float dx = horsePosition.x - tripodPosition.x;
				float dz = horsePosition.z - tripodPosition.z;
				float currentDistance = Mathf.Sqrt(dx * dx + dz * dz); 
				
				// Zoom is startZoom scaled by originalDistance / currentDistance. For example,
				// startZoom 40, originalDistance 20 and currentDistance 10 give 40 / 50 * 100 =
				// 80. With a positive startZoom, a current distance of 0 gives infinity, which is
				// clamped to 100 below.
				float tempZoom = startZoom / (currentDistance / originalDistance * 100) * 100;
				zoom = tempZoom;
				if (zoom < 1) { zoom = 1; }
				if (zoom > 100) { zoom = 100; }
				
		}
		else if (startZoom != endZoom)
		{
			if (!persistentZoom)
			{
				if (canZoom)
				{
					if (startZoom != endZoom)
					{
						// A zero duration would divide by zero in the step below, so it is treated
						// as one.
						if (zoomTime == 0)
						{
							zoomTime = 1;
						}
					}
					
					if (startZoom > endZoom)
					{
						if (zoomValue > endZoom)
						{
							// Here timeValue grows by updateIndex × 0.033 each call (0.066 when
							// updateIndex is 2), while the rising branch adds a fixed 0.033.
							timeValue = timeValue + updateIndex * 33 / 1000f;
							// Each call moves zoomValue by the range divided by 30 × zoomTime, so
							// the ramp takes 30 × zoomTime calls. For example, start 50, end 20
							// and time 2 give steps of 0.5 over 60 calls.
							zoomValue = zoomValue - ((startZoom - endZoom) / (30 * zoomTime));
						}
					}
					else if (startZoom < endZoom)
					{
						if (zoomValue < endZoom)
						{
							timeValue = timeValue + 0.033f;
							zoomValue = zoomValue + ((endZoom - startZoom) / (30 * zoomTime));
						}
					}
				}
			}
		}
		// The delay timer also runs in persistent mode; at 0.033 per call, a delay of 1 releases
		// canZoom after about 31 calls.
		if (tallyDelayTimer)
		{
			timerValue = timerValue + 0.033f;
			if (timerValue >= zoomDelay)
			{
				canZoom = true;
				tallyDelayTimer = false;
			}
		}
	}
	/// <summary>
	/// Setting the delay restarts the gate. Zero lets the ramp start at once, and any other value
	/// blocks it until timerValue reaches the delay, so a negative delay opens on the first timer
	/// tick.
	/// </summary>
	public float zoomDelay
	{
		get
		{
			return this.delay;
		}
		set
		{
			delay = value;
			if (value == 0f)
			{
				timerValue = 0f;
				canZoom = true;
				tallyDelayTimer = false;
			}
			if (value != 0f) 
			{
				canZoom = false;
				timerValue = 0f;
				tallyDelayTimer = true;
			}
		}
	
	}
	/// <summary>
	/// Builds the course key (name, terrain, length) from the race data, then loads the id list and
	/// the camera data parser. On a missing resource or an empty list it logs a warning, leaving
	/// findCameraSetList or cameraDataXML null.
	/// </summary>
	public void initializeAndReadCourseData()
	{
		string courseName = string.Empty;
		string terrain = string.Empty;
		int racetrack_id = raceManager.raceData.raceData.racetrack_id;
		int raceLength =  raceManager.courseLength;
		int ground = raceManager.raceData.raceData.ground;
		int inOut = raceManager.raceData.raceData.inout;
		
		// Several ids share one course name (14/15, 16/17, 20/23, 21/24, 22/25, 29/30); id 10 and
		// any unlisted id leave the name empty.
		switch(racetrack_id) {
			case 0:{
				courseName = "courseSapporo";
				break;
			}
			case 1:{
				courseName = "courseHakodate";
				break;
			}
			case 2:{
				courseName = "courseFukushima";
				break;
			}
			case 3:{
				courseName = "courseNiigata";
				break;
			}
			case 4:{
				courseName = "courseTokyo";
				break;
			}
			case 5:{
				courseName = "courseNakayama";
				break;
			}
			case 6:{
				courseName = "courseChukyo";
				break;
			}
			case 7:{
				courseName = "courseKyoto";
				break;
			}
			case 8:{
				courseName = "courseHanshin";
				break;
			}
			case 9:{
				courseName = "courseKokura";
				break;
			}
			
			case 10:{
				Debug.LogError("No course @ 10");
				break;
			}
			
			case 11:{
				courseName = "courseMeydan";
				break;
			}
			
			case 12:{
				courseName = "courseLongChamp";
				break;
			}
			
			case 13:{
				courseName = "courseFunabashi";
				break;
			}
			
			case 14:{
				courseName = "courseOi";
				break;
			}
			case 15:{
				courseName = "courseOi";
				break;
			}
			
			case 16:{
				courseName = "courseKawasaki";
				break;
			}
			case 17:{
				courseName = "courseKawasaki";
				break;
			}
			
			case 18:{
				courseName = "courseMorioka";
				break;
			}
			
			case 19:{
				courseName = "courseUrawa";
				break;
			}
			
			case 20:{
				courseName = "courseSeoul";
				break;
			}
			case 21:{
				courseName = "coursePusan";
				break;
			}
			case 22:{
				courseName = "courseJeju";
				break;
			}
			
			case 23:{
				courseName = "courseSeoul";
				break;
			}
			case 24:{
				courseName = "coursePusan";
				break;
			}
			case 25:{
				courseName = "courseJeju";
				break;
			}
			
			case 26:{
				courseName = "courseSantaanita";
				break;
			}
			
			case 27:{
				courseName = "courseShatin";
				break;
			}
			
			case 28:{
				courseName = "courseAscot";
				break;
			}
			
			case 29:{
				courseName = "courseHappyvalley";
				break;
			}
			
			case 30:{
				courseName = "courseHappyvalley";
				break;
			}
		}

		StringBuilder courseLengthSb = new StringBuilder();
		// Length key such as "track1600", with "o" appended when inout is 1, giving "track1600o".
		courseLengthSb.Append("track" + raceLength.ToString());
		if (inOut == 1)
		{
			courseLengthSb.Append("o");
		}
		
		// Any ground value other than 0 is treated as dirt.
		if (ground == 0)
		{
			terrain = "grass";
		}
		else terrain = "dirt";
		
		courseSpecifics = new Hashtable();
				courseSpecifics["name"] = courseName;
				courseSpecifics["terrain"] = terrain;
				courseSpecifics["length"] = courseLengthSb.ToString();
		
		Debug.Log(courseSpecifics["name"] + "," + courseSpecifics["terrain"] + "," + courseSpecifics["length"]);
		
		
		// open camera lists and read "findCameraSetList"
		TextAsset textAsset = Resources.Load("text/cameraLists") as TextAsset;
        if (textAsset != null)
        {
			// Windows line endings are normalised to \n before parsing.
			string content = Regex.Replace(textAsset.text, @"\r\n", "\n");
			XMLStringParser xmlstringparser = new XMLStringParser(content);
			XmlNode sectionXMLNode = xmlstringparser.nodeFromPath("/root/" + courseSpecifics["name"]);
			// The XmlNode indexer returns null for a missing terrain or length element, so the
			// next member access throws instead of reaching a warning.
			XmlElement model = sectionXMLNode[(string)courseSpecifics["terrain"]][(string)courseSpecifics["length"]];					
			string nodeCdata = model.InnerText;
			if (nodeCdata.Trim().Length <= 0)
			{
				Debug.LogWarning("(Sensor) no contents to parse for " + courseSpecifics["name"] + " : " + courseSpecifics["terrain"] + " : " + courseSpecifics["length"]);
				return;
			}
			// The element text is a comma-separated list of camera set ids, trimmed so they match
			// the id attributes looked up in cameraData.
			findCameraSetList = nodeCdata.Split(',');
			for (int i = 0; i < findCameraSetList.Length; i++)
			{
				findCameraSetList[i] = findCameraSetList[i].Trim();
			}
			
			if (findCameraSetList != null && findCameraSetList.Length > 0)
			{
				// open up cameraData and read an array of xml from the newly gathered "findCameraSetList"
				TextAsset cameraTextAsset = Resources.Load("text/cameraData") as TextAsset;
		        if (cameraTextAsset != null)
		        {
					string contentString = Regex.Replace(cameraTextAsset.text, @"\r\n", "\n");
					// Parsed once here and reused by every later camera set lookup.
					cameraDataXML = new XMLStringParser(contentString);
				}
				else Debug.LogWarning("(Sensor) 'cameraData' file could not be read - CHECK THE FILE NAME, LOCATION AND VADILITY");
			}
			else
			{
				Debug.LogWarning("(Sensor) 'cameraLists' file was not parsed correctly - CHECK THE CONTENT VADILITY");
			}
		}
		else Debug.LogWarning("(Sensor) 'cameraLists' file could not be read - CHECK THE FILE NAME, LOCATION AND VADILITY");
	}
}
