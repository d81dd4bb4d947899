/*
 * Drives one race horse along a named course path to find where a distance of LENGTH ends. Start
 * finds the camera, the main course and its optional extension path, hands them to the horse
 * through resetPosition, and makes the camera follow the horse model. The reset button reapplies
 * that setup. The go button makes Update move the horse every frame until distanceTravelled
 * reaches LENGTH. In the editor, OnDrawGizmos walks the horse to LENGTH once and marks the
 * position it reaches with a red sphere.
 */
using UnityEngine;

public class DebugCourseLength : MonoBehaviour
{
	// course distances
	private const float LENGTH = 2400;
	private const string COURSE = "happyvalleyGrassMain";
	private const string EXT = "happyvalleyGrass2400";
	/// <summary>
	/// Cleared by the first gizmo pass that finds the horse at or past LENGTH. From then on the
	/// stored goal is drawn and the horse is not walked again.
	/// </summary>
	private bool goalNotSet = true;
	
	// horse info
	private const float MAXSPEED = 0.6f;
	private const uint TAILINDEX = 0;
	
	private float [,] course;
	private float [,] courseExtension;
	private int courseEntryIndex = 1;
	
	private RaceHorse horse;
	
	public bool go = false;
	
	private Vector3 goal;
	
	private SuperCamera cam;
	
	private int index = 0;
	
	private bool stopAll;
	
	void Start()
	{
		//initialize variables
		Debug.Log(COURSE);
		cam = GameObject.Find("Camera(3D)").GetComponent<SuperCamera>();
		GameObject obj = GameObject.Find(COURSE);
		
		if(obj != null)
		{
			this.course = obj.GetComponent<VectorCourse>().retrievePath();
			Debug.Log(obj.name);
			
			GameObject objExt = GameObject.Find(EXT);
			
			if(objExt != null)
			{
				this.courseExtension = objExt.GetComponent<VectorCourse>().retrievePath();
				Debug.Log(objExt.name);
			}
			
			this.horse = GameObject.Find("raceHorse").GetComponent<RaceHorse>();
			
			cam.targetObject = this.horse.modelHorse.transform;
			cam.stickToObject = true;
			cam.strictMode = true;
			
			cam.stickyOrbit = 75.0f;
			cam.stickyDistance = 5.0f;
			cam.lookOffset.y = 1.0f;
			
			this.resetPosition();		// we call this because the start case and case where we reset are very similar
		}
		else
			Debug.Log("NO COURSE:" + COURSE);
	}
	
	private void resetPosition()
	{
		this.horse.course = this.course;
		this.horse.courseExtension = this.courseExtension;
		this.horse.courseEntryIndex = (uint)courseEntryIndex;
		this.horse.tailIndex = TAILINDEX;
		this.horse.horseNumber = 0;
		this.horse.maxSpeed = MAXSPEED;
		// All course fields are assigned before reset, so the horse resets against this course.
		// index only counts calls for the log.
		this.horse.reset();
		
		index++;
		Debug.Log("Called " + this.index + " time(s)");
	}
	
	void OnGUI()
	{
		// create a reset button
		if(GUI.Button(new Rect(10, 10, 65, 50), "reset"))
		{
			this.resetPosition();
		}
		
		// create a go button
		if(GUI.Button(new Rect(70, 10, 65, 50), "go"))
		{
			this.go = true;
			this.cam.stickyOrbit = -150.0f;
			this.cam.stickyDistance = 20.0f;
			this.cam.stickyHeight = 7.0f;
		}
	}
	
	void Update ()
	{
		// stopAll is set the first time no horse is found, so the error is logged once instead of
		// every frame.
		if(this.stopAll)
			return;
		
		if(this.horse != null)
		{
			// Once distanceTravelled reaches LENGTH the horse is no longer moved, even though go
			// stays true.
			if(this.horse.distanceTravelled < LENGTH && this.go)
			{
				// always push it
				this.horse.maxSpeed = MAXSPEED;
				
				this.horse.move(1.0f);
			}
		}else
		{
			Debug.Log("NO HORSE" + this.horse);
			this.stopAll = true;
		}
	}
	
	void OnDrawGizmos()
	{
		if(this.horse != null)
		{
			if(this.goalNotSet)
			{
				// bring the horse to the end
				while(this.horse.distanceTravelled < LENGTH)
				{
					this.horse.move(1.0f);
				}
			}
			
			if(this.horse.distanceTravelled >= LENGTH && this.goalNotSet)
			{
				this.goalNotSet = false;
				this.goal = this.horse.transform.position;
			}
			
			if(!this.goalNotSet)
			{
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(this.goal, 0.2f);
			}
		}
	}
	
	private float determineDistance(Vector3 a, Vector3 b)
	{
		float result = Vector3.Distance(a, b);
		
		return result;
	}
}
