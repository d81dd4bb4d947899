using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the small effects (dust behind a running horse, a wave that points at a button): the
/// effect prefab is put under parent at pos and grows from scaleFrom to scaleTo in time seconds,
/// once (PLAY, then it is removed) or again and again until stopEffect (LOOP).
/// </summary>
public class EffectManager : MonoBehaviour {

	public enum TYPE
	{
		DUST,
		WAVE,
	}

	public enum MODE
	{
		PLAY,
		LOOP,
	}

	public class Item
	{
		public GameObject obj;
		public Vector3 scaleFrom;
		public Vector3 scaleTo;
		public float time;
		public float count;
		public MODE mode;

		public void stopEffect()
		{
			_Instance.items.Remove(this);
			Destroy(obj);
		}
	}

	private static EffectManager _Instance;
	private List<Item> items = new List<Item>();

	/// <summary>
	/// Creates a host object on first use, under "Managers" if that object exists.
	/// </summary>
	public static EffectManager Instance {
		get {
			if (_Instance == null) {
				GameObject container = new GameObject();
				container.name = "singleton EffectManager";
				_Instance = container.AddComponent<EffectManager>();
				GameObject o = GameObject.Find("Managers");
				if (o != null) {
					container.transform.parent = o.transform;
				}
				DontDestroyOnLoad(container);
			}
			return _Instance;
		}
	}

	public Item startEffect(TYPE type, Vector3 pos, Vector3 scaleFrom, Vector3 scaleTo, float time, Transform parent, MODE mode)
	{
		Item item = new Item();
		item.obj = (GameObject)Instantiate(Resources.Load("prefabs/effects/" + type.ToString().ToLower()));
		item.obj.transform.parent = parent;
		item.obj.transform.localPosition = pos;
		item.obj.transform.localScale = scaleFrom;
		item.scaleFrom = scaleFrom;
		item.scaleTo = scaleTo;
		item.time = time;
		item.mode = mode;
		items.Add(item);
		return item;
	}

	public void allStopEffect()
	{
		foreach (Item item in items.ToArray()) {
			item.stopEffect();
		}
	}

	void Update()
	{
		foreach (Item item in items.ToArray()) {
			// An effect goes with its parent's screen.
			if (item.obj == null) {
				items.Remove(item);
				continue;
			}
			item.count += Time.deltaTime;
			if (item.count >= item.time) {
				if (item.mode == MODE.PLAY) {
					item.stopEffect();
					continue;
				}
				item.count = 0;
			}
			item.obj.transform.localScale = Vector3.Lerp(item.scaleFrom, item.scaleTo, item.count / item.time);
		}
	}
}
