using UnityEngine;

/// <summary>
/// Treadmill ground of the gacha scenes: while convey is set, the scene's "grass" child slides back
/// under the horses, which run on the spot, and wraps every LOOP metres.
/// </summary>
public class ConveyorGrass : MonoBehaviour
{
	private const float SPEED = 0.5f;		// metres a frame, a gallop
	private const float LOOP = 10f;

	public bool convey;

	private Transform grass;

	private void Start()
	{
		grass = transform.Find("grass");
	}

	private void Update()
	{
		if (!convey || grass == null) {
			return;
		}
		Vector3 p = grass.localPosition;
		p.z -= SPEED;
		if (p.z <= -LOOP) {
			p.z += LOOP;
		}
		grass.localPosition = p;
	}
}
