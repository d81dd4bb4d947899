using UnityEngine;

/// <summary>
/// MonoBehaviour base of the moving 3D objects: x, y, z are the object's world position and
/// rotationX its world x angle, read and written straight through the transform.
/// </summary>
public class SuperGameObject : MonoBehaviour
{
	public float x
	{
		get { return transform.position.x; }
		set { Vector3 p = transform.position; p.x = value; transform.position = p; }
	}

	public float y
	{
		get { return transform.position.y; }
		set { Vector3 p = transform.position; p.y = value; transform.position = p; }
	}

	public float z
	{
		get { return transform.position.z; }
		set { Vector3 p = transform.position; p.z = value; transform.position = p; }
	}

	public float rotationX
	{
		get { return transform.eulerAngles.x; }
		set { Vector3 r = transform.eulerAngles; r.x = value; transform.eulerAngles = r; }
	}

	public void moveBy(float dx, float dy, float dz)
	{
		transform.position = transform.position + new Vector3(dx, dy, dz);
	}

	public void rotateTo(float rx, float ry, float rz)
	{
		transform.eulerAngles = new Vector3(rx, ry, rz);
	}
}
