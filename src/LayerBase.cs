/*
 * Base for layer objects that sit under a scene object. The layer stack operations are forwarded
 * to the SceneBase component on the transform parent, while focus and unfocus are empty hooks for
 * subclasses.
 */
using UnityEngine;

//---------------------------------------------------------------------------
// すべてのLayerはこのクラスを継承かける
//---------------------------------------------------------------------------
public class LayerBase : MonoBehaviour
{
	public virtual void focus() {}
	public virtual void unfocus() {}

	/// <summary>
	/// Returns null and pushes nothing when there is no parent or the parent has no SceneBase;
	/// popLayer and getPeekLayer likewise do nothing or return null in those cases.
	/// </summary>
	public GameObject pushLayer (string layerName, bool immediate, float waitTime = 0f)
	{
		Transform parent = gameObject.transform.parent;
		if (parent) {
			GameObject parentObject = parent.gameObject;
			if (parentObject) {
				SceneBase sceneComponent = parentObject.GetComponent<SceneBase> ();
				if (sceneComponent) {
					return sceneComponent.pushLayer (layerName, immediate, waitTime);
				}
			}
		}
		return null;
	}

	public void popLayer ()
	{
		Transform parent = gameObject.transform.parent;
		if (parent) {
			GameObject parentObject = parent.gameObject;
			if (parentObject) {
				SceneBase sceneComponent = parentObject.GetComponent<SceneBase> ();
				if (sceneComponent) {
					sceneComponent.popLayer ();
				}
			}
		}
	}

	/// <summary>
	/// Deactivating the parent also takes this layer, as its child, out of the active hierarchy.
	/// </summary>
	public void disableScene ()
	{
		Transform parent = gameObject.transform.parent;
		if (parent) {
			parent.gameObject.SetActive (false);
		}
	}

	public GameObject getPeekLayer ()
	{
		Transform parent = gameObject.transform.parent;

		if (parent) {
			GameObject parentObject = parent.gameObject;
			if (parentObject) {
				SceneBase sceneComponent = parentObject.GetComponent<SceneBase> ();
				if (sceneComponent) {
					return sceneComponent.getPeekLayer ();
				}
			}
		}

		return null;
	}

	public void disableLayer ()
	{
		gameObject.SetActive (false);
	}

	public void enableLayer ()
	{
		gameObject.SetActive (true);
	}

	/// <summary>
	/// Unlike the other helpers, this one does not check for a parent and needs one to return a
	/// value.
	/// </summary>
	public GameObject getScene ()
	{
		return gameObject.transform.parent.gameObject;
	}
}
