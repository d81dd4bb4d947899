/*
 * Steers a horse toward a looping list of (x, z) waypoints, one step per Update. Each move() turns
 * the current heading, rotationOffset, by at most handling degrees toward the bearing of the
 * current row of points. It then advances x and z by speed along that heading and sets the Y euler
 * angle from the target bearing. When the horse comes within 10 units of the waypoint, pointIndex
 * moves to the next row and wraps to 0 after the last. The two tables hold rows in the same layout
 * that pointX and pointZ read.
 */
using UnityEngine;
public class PaddockHorse : SuperGameObject
{
	/// <summary>
	/// Waypoint table with one row per point, where column 0 is x and column 1 is z. While it is
	/// null or empty, move() does nothing.
	/// </summary>
	public float[,] points;
	private float[] speeds;
	private float angleDelta;
	/// <summary>
	/// Current heading in degrees, measured as Atan2 measures (from +x toward +z). move() brings it
	/// back into -180..180 after each step.
	/// </summary>
	private float rotationOffset;
	private float angleSign;
	private float targetAngle;
	/// <summary>
	/// Row of points currently steered toward. move() advances it when the horse is within 10
	/// units.
	/// </summary>
	public int pointIndex=0;
	
	
	//for chukyou
	public float[,] chukyo={{-220,-180},{-220,-180},{-220,-180},{-220,-180},{-220,-179.99998f},{-220,-179.9999f},{-220,-179.99933f},{-220,-179.99664f},{-220,-179.98613f},{-220,-179.95114f},{-220,-179.85083f},{-220,-179.60031f},{-220,-179.0494f},{-220,-177.97276f},{-220,-176.08733f},{-220,-173.10425f},{-220,-168.804f},{-220,-163.10425f},{-220,-156.08733f},{-220,-147.97276f},{-220,-139.0494f},{-220,-129.60031f},{-220,-119.85083f},{-220,-109.95113f},{-220,-99.98614f},{-220,-89.99665f},{-220,-79.99932f},{-220,-69.99989f},{-220,-59.999985f},{-220,-50},{-220,-40},{-219.99998f,-30},{-219.99991f,-20},{-219.99942f,-10},{-219.99721f,-2.3283064E-09f},{-219.98882f,10},{-219.96164f,19.999998f},{-219.88583f,29.999987f},{-219.70062f,39.99989f},{-219.29991f,49.999325f},{-218.52368f,59.996647f},{-217.16397f,69.98614f},{-214.98969f,79.95113f},{-211.78708f,89.85082f},{-207.40451f,99.6003f},{-201.78708f,109.049286f},{-194.98969f,117.972084f},{-187.16397f,126.08398f},{-178.52368f,133.0904f},{-169.29993f,138.75514f},{-159.70073f,142.95508f},{-149.8865f,145.68764f},{-139.965f,147.02216f},{-130.00267f,147.02216f},{-120.04608f,145.68764f},{-110.14859f,142.95508f},{-100.39959f,138.75514f},{-90.95059f,133.0904f},{-82.02724f,126.08398f},{-73.91267f,117.972084f},{-66.895744f,109.049286f},{-61.195995f,99.6003f},{-56.895744f,89.85082f},{-53.91267f,79.95113f},{-52.02724f,69.98614f},{-50.950607f,59.996647f},{-50.399696f,49.999325f},{-50.14927f,39.99989f},{-50.04943f,29.999987f},{-50.016537f,19.999998f},{-50.013863f,10},{-50.03568f,-2.3283064E-09f},{-50.100418f,-10},{-50.250526f,-20},{-50.550922f,-30},{-51.076637f,-40},{-51.88543f,-50},{-52.983086f,-60},{-54.300346f,-70},{-55.700314f,-80},{-57.0196f,-90},{-58.125084f,-100},{-58.95838f,-110},{-59.5495f,-120},{-60.000675f,-130},{-60.453964f,-140},{-61.055496f,-150},{-61.923782f,-159.99998f},{-63.129574f,-169.9999f},{-64.69937f,-179.99933f},{-66.65026f,-189.99664f},{-69.04415f,-199.98613f},{-72.02724f,-209.95113f},{-75.81911f,-219.85072f},{-80.64507f,-229.59964f},{-86.64523f,-239.04604f},{-93.81235f,-247.9589f},{-101.99214f,-256.03845f},{-110.939514f,-262.95508f},{-120.394226f,-268.40433f},{-130.13742f,-272.15366f},{-140.01042f,-274.0601f},{-149.89967f,-274.0602f},{-159.70398f,-272.15433f},{-169.30058f,-268.40768f},{-178.52379f,-262.96893f},{-187.16399f,-256.08734f},{-194.98969f,-248.10806f},{-201.78708f,-239.44572f},{-207.40451f,-230.55025f},{-211.78708f,-221.87796f},{-214.98969f,-213.86378f},{-217.16397f,-206.88188f},{-218.52368f,-201.19264f},{-219.29991f,-196.89507f},{-219.70062f,-193.91255f},{-219.88583f,-192.02722f},{-219.96164f,-190.9506f},{-219.98882f,-190.39969f},{-219.99721f,-190.14917f},{-219.99942f,-190.04886f},{-219.99991f,-190.01387f},{-219.99998f,-190.00336f},{-220,-190.00067f},{-220,-190.0001f},{-220,-190.00002f},{-220,-190},{-220,-190},{-220,-190},{-220,-190}};
	
	//for nakayama
	public float[,] nakayama={{-120,-240},{-120,-240},{-120,-239.9999f},{-120,-239.99878f},{-120,-239.99133f},{-120,-239.95535f},{-120,-239.82233f},{-120,-239.43056f},{-120,-238.48433f},{-120,-236.56778f},{-120,-233.24965f},{-120,-228.24965f},{-120,-221.56778f},{-120,-213.48433f},{-120,-204.43056f},{-120,-194.82233f},{-120,-184.95535f},{-120,-174.99133f},{-120,-164.99878f},{-120,-154.9999f},{-120,-145},{-120,-135},{-120,-125},{-120,-115},{-120,-105},{-120,-95},{-120,-85},{-120,-75},{-120,-65},{-120,-55},{-120,-45},{-120,-35},{-120,-25},{-120,-15},{-120,-5},{-120,5},{-120,15},{-120,25},{-120,35},{-120,45},{-120,55},{-120,65},{-120,75},{-120,85},{-120,95},{-119.99999f,105},{-119.99989f,115},{-119.99879f,125},{-119.99133f,135},{-119.95535f,145},{-119.82233f,155},{-119.43056f,165},{-118.48433f,175},{-116.56777f,184.9999f},{-113.24966f,194.99878f},{-108.24966f,204.99133f},{-101.56777f,214.95535f},{-93.48433f,224.82233f},{-84.43056f,234.43056f},{-74.82233f,243.48433f},{-64.95535f,251.56778f},{-54.991337f,258.24966f},{-44.998783f,263.24966f},{-34.99989f,266.56778f},{-24.999996f,268.4843f},{-15,269.43045f},{-5,269.8211f},{5,269.9467f},{15,269.9467f},{25,269.8211f},{35,269.43045f},{44.999996f,268.4843f},{54.99989f,266.56778f},{64.99879f,263.24966f},{74.99133f,258.24966f},{84.95535f,251.56778f},{94.82233f,243.48433f},{104.43056f,234.43056f},{113.48433f,224.82233f},{121.56777f,214.95535f},{128.24965f,204.99133f},{133.24965f,194.99878f},{136.56778f,184.9999f},{138.48433f,175},{139.43056f,165},{139.82233f,155},{139.95535f,145},{139.99133f,135},{139.99878f,125},{139.9999f,115},{140,105},{140,95},{140,85},{140,75},{140,65},{140,55},{140,45},{140,35},{140,25},{140,15},{140,5},{140,-5},{140,-15},{140,-25},{140,-35},{140,-45},{140,-55},{140,-65},{140,-75},{140,-85},{140,-95},{140,-105},{140,-115},{140,-125},{140,-135},{140,-145},{140,-155},{140,-165},{139.9999f,-175},{139.99878f,-185},{139.99133f,-195},{139.95535f,-205},{139.82233f,-215},{139.43056f,-225},{138.48433f,-235},{136.56778f,-244.9999f},{133.24965f,-254.99878f},{128.24965f,-264.99133f},{121.56777f,-274.95535f},{113.48433f,-284.82233f},{104.43056f,-294.43057f},{94.82233f,-303.4843f},{84.95535f,-311.56778f},{74.99133f,-318.24966f},{64.99879f,-323.24966f},{54.99989f,-326.56778f},{44.999996f,-328.4843f},{35,-329.43045f},{25,-329.8211f},{15,-329.9467f},{5,-329.9467f},{-5,-329.8211f},{-15,-329.43045f},{-24.999996f,-328.4843f},{-34.99989f,-326.56778f},{-44.998783f,-323.24976f},{-54.991337f,-318.2509f},{-64.95535f,-311.57645f},{-74.82233f,-303.529f},{-84.43056f,-294.60822f},{-93.48433f,-285.39178f},{-101.56777f,-276.471f},{-108.24966f,-268.42355f},{-113.24966f,-261.7491f},{-116.56777f,-256.75024f},{-118.48433f,-253.43222f},{-119.43056f,-251.51567f},{-119.82233f,-250.56944f},{-119.95535f,-250.17767f},{-119.99133f,-250.04465f},{-119.99879f,-250.00867f},{-119.99989f,-250.00122f},{-119.99999f,-250.0001f},{-120,-250},{-120,-250}};
	
	public float maxSpeed = 1f;
	public float speed = 1f;
	/// <summary>
	/// Largest turn in degrees applied per frame. A smaller gap snaps straight to the target
	/// instead.
	/// </summary>
	private int handling = 10;
	
	private void Awake()
	{	
	}
		
	private void Update()
	{
		move();
	}
	
	
	private void move()
	{
		if (points == null) {
			return;
		}
		
		if (points.Length == 0) {
			return;
		}
	
		float opp = (float)pointZ(pointIndex) - this.z; 
		float adj = (float)pointX(pointIndex) - this.x; 
		
		// Atan2(dz, dx) gives the bearing to the waypoint in radians, from +x toward +z. For
		// example, a waypoint straight ahead on +z gives 90 once converted to degrees.
		float angle = Mathf.Atan2 (opp,adj); 
		
		targetAngle = angle/(float)Mathf.PI * 180;
		angleDelta = targetAngle - rotationOffset;
		// With angleDelta of 0 this is 0/0, giving NaN. The snap check that follows then sets
		// rotationOffset to targetAngle, so the NaN does not carry over.
		angleSign = angleDelta / Mathf.Abs (angleDelta);
		
		// Turns the short way round: for a gap under 180 degrees it steps toward the target,
		// otherwise it steps the other way. Example: offset -170 and target 170 give a gap of 340,
		// so the offset goes to -180 and is wrapped instead of rising through 0.
		rotationOffset += (Mathf.Abs(angleDelta)<180 ? angleSign * handling : (-angleSign) * handling);
		if (Mathf.Abs(angleDelta) < handling)
		{
			rotationOffset = targetAngle;
		}
		
		
		// Steps along the current heading, not straight at the waypoint, so the horse curves in
		// over several frames.
		this.x += (float)Mathf.Cos(rotationOffset*(float)Mathf.PI/180) * (float)speed;
		this.z += (float)Mathf.Sin(rotationOffset*(float)Mathf.PI/180) * (float)speed;
		
		// Brings the heading back into -180..180: 370 becomes 10, 190 becomes -170, and -190
		// becomes 170.
		rotationOffset = rotationOffset%360f;
		
		if(rotationOffset > 180)		//add or subtract 360 degrees if needed
		{
			rotationOffset -= 360;
		} else if (rotationOffset < -180)
		{
			rotationOffset += 360;
		}
		
		// targetAngle is recomputed at the start of every move(), so this shift only changes the
		// yaw worked out next.
		if (targetAngle > this.transform.rotation.z + 180)
		{
			targetAngle -= 360;
		} else if (targetAngle < this.transform.rotation.z - 180)
		{
			targetAngle += 360;
		}
		
		// Negating and adding 90 turns the Atan2 bearing (from +x toward +z) into a yaw about Y
		// (from +z toward +x), offset by rotationX. A bearing of 90 with rotationX 0 gives yaw 0.
		float newAngle = -(targetAngle - rotationX) + 90;
			
		// LerpAngle clamps its t to 0..1, so once Time.time passes one second this returns
		// newAngle directly.
		float angleLerp = Mathf.LerpAngle(0, newAngle, Time.time); 
		this.transform.eulerAngles = new Vector3(0,angleLerp,0);
		
		double distance=Mathf.Sqrt(adj*adj + opp*opp); 

		// A waypoint counts as reached within 10 units.
		if(distance <= 10){ 
			pointIndex++; 
			// points.Length counts every element, two per row, so half of it is the row count.
			// With 3 rows, Length is 6 and pointIndex returns to 0 when it reaches 3.
			if(pointIndex == points.Length*.5){ 
				pointIndex = 0; 
			} 
		} 
	}
	
	
	private double pointX(int index)
	{
		return points[index, 0];
	}
	
	private double pointZ(int index)
	{
		return points[index, 1];
	}
	
}
