using UnityEngine;

/// <summary>
/// Particle effect of the gacha scenes: Start makes the effect named by type, and each frame keeps
/// it at position. It goes with this component.
/// </summary>
public class GachaParticleEffect : MonoBehaviour
{
	public enum Type { AURA }

	public int type;
	public Vector3 position;
	private GameObject effect;

	void Start()
	{
		string name = ((Type)type).ToString().ToLower();
		effect = (GameObject)Instantiate(Resources.Load("prefabs/effects/" + name + "/" + name));
	}

	void Update()
	{
		effect.transform.position = position;
	}

	void OnDestroy()
	{
		Destroy(effect);
	}
}
