using UnityEngine;

/// <summary>
/// Horses of the gacha scenes: naked horse bodies in horses[], placed at positions ({x, z} rows) when
/// those are set, and a glow copy that rides as a child of horses[glowChildIndex]. The horses go with
/// this component.
/// </summary>
public class GachaHorses : MonoBehaviour
{
	private const string BODY_PATH = "prefabs/horses/horseBody";
	private const string REFERENCE_PATH = "HorseSkeleton2/Reference";

	public GameObject[] horses;
	public GameObject horseGlow;
	private float[,] _positions;
	private int _glowChildIndex;

	void Awake()
	{
		horseGlow = (GameObject)Instantiate(Resources.Load(BODY_PATH));
		horseGlow.name = "horseGlow";
	}

	void OnDestroy()
	{
		Destroy(horseGlow);
		foreach (GameObject horse in horses)
		{
			Destroy(horse);
		}
	}

	/// <summary>
	/// Body with no texture set; index names it.
	/// </summary>
	public GameObject createDummyHorse(int index)
	{
		GameObject horse = (GameObject)Instantiate(Resources.Load(BODY_PATH));
		horse.name = "horse" + index;
		return horse;
	}

	/// <summary>
	/// Body textured with the hair colour and the head and leg white spots (front right, front left,
	/// back right, back left).
	/// </summary>
	public GameObject createHorse(int index, int hairColour, int headSpot, int legFR, int legFL, int legBR, int legBL)
	{
		GameObject horse = createDummyHorse(index);
		HorseBase horseBase = HorseBase.setHorse(new HorseBase.STATUS(), horse, "HorseBase");
		horseBase.setMaterialNakedBody(hairColour);
		horseBase.setMaterialNakedMark(headSpot, legFR, legFL, legBR, legBL);
		return horse;
	}

	public void activateHorseBody(GameObject horse, bool flag)
	{
		horse.transform.Find(REFERENCE_PATH).GetComponent<SkinnedMeshRenderer>().enabled = flag;
	}

	public void activateMainHorseBody(bool flag)
	{
		activateHorseBody(horses[0], flag);
	}

	public void activateGlowHorse(bool flag)
	{
		activateHorseBody(horseGlow, flag);
	}

	public void destroyGlowHorse()
	{
		Destroy(horseGlow);
	}

	public float[,] positions
	{
		get { return _positions; }
		set
		{
			_positions = value;
			for (int i = 0; i < horses.Length && i < value.GetLength(0); i++)
			{
				horses[i].transform.position = new Vector3(value[i, 0], 0f, value[i, 1]);
			}
		}
	}

	public int glowChildIndex
	{
		get { return _glowChildIndex; }
		set
		{
			_glowChildIndex = value;
			horseGlow.transform.parent = horses[value].transform;
			horseGlow.transform.localPosition = Vector3.zero;
			horseGlow.transform.localRotation = Quaternion.identity;
		}
	}

	public Color glowChildColour
	{
		set { horseGlow.transform.Find(REFERENCE_PATH).GetComponent<SkinnedMeshRenderer>().material.color = value; }
	}
}
