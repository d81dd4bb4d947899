using System.Collections.Generic;
using UnityEngine;

//---------------------------------------------------------------------------
// すべてのシーンはこのクラスを継承かける: シーンのレイヤースタック
//---------------------------------------------------------------------------
public class SceneBase : MonoBehaviour
{
	/// <summary>
	/// Bottom first. The layers placed in the scene prefab start the stack, pushLayer adds on top.
	/// </summary>
	private List<GameObject> layers = new List<GameObject>();

	protected virtual void Awake()
	{
		foreach (LayerBase layer in GetComponentsInChildren<LayerBase>(true)) {
			if (layer.transform.parent == transform && !layers.Contains(layer.gameObject)) {
				layers.Add(layer.gameObject);
			}
		}
	}

	/// <summary>
	/// Loads prefabs/layers/&lt;layerName&gt; under the scene and puts it on top. The layer below stays
	/// as it is (callers disable it themselves) and only loses the focus. immediate and waitTime are
	/// passed by every caller as true and 0, so the layer always shows at once.
	/// </summary>
	public GameObject pushLayer(string layerName, bool immediate, float waitTime)
	{
		GameObject layer = Instantiate(Resources.Load("prefabs/layers/" + layerName)) as GameObject;
		if (layer) {
			GameObject peek = getPeekLayer();
			if (peek) {
				peek.SendMessage("unfocus", null, SendMessageOptions.DontRequireReceiver);
			}
			layer.transform.parent = transform;
			layer.transform.localPosition = new Vector3(0, 0, 0);
			layer.transform.localScale = new Vector3(1, 1, 1);
			layers.Add(layer);
			layer.SendMessage("focus", null, SendMessageOptions.DontRequireReceiver);
		}
		return layer;
	}

	/// <summary>
	/// Destroys the top layer; the one below is shown again (a layer that pushed another may have
	/// disabled itself) and gets the focus.
	/// </summary>
	public void popLayer()
	{
		if (layers.Count > 0) {
			Destroy(layers[layers.Count - 1]);
			layers.RemoveAt(layers.Count - 1);
			GameObject peek = getPeekLayer();
			if (peek) {
				peek.SetActive(true);
				peek.SendMessage("focus", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public GameObject getPeekLayer()
	{
		if (layers.Count > 0) {
			return layers[layers.Count - 1];
		}
		return null;
	}

	/// <summary>
	/// SceneManager.enable/disable send these to the scene; the layers answer the lower-case names.
	/// </summary>
	void SceneActivated()
	{
		GameObject peek = getPeekLayer();
		if (peek) {
			peek.SendMessage("sceneActivated", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	void SceneInterrupted()
	{
		GameObject peek = getPeekLayer();
		if (peek) {
			peek.SendMessage("sceneInterrupted", null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
