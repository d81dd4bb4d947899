using UnityEngine;

/// <summary>
/// Layer of the training scene ("layerTraining").
/// </summary>
public class LayerTraining : LayerBase
{
	/// <summary>
	/// 課題終了: pops the training scene and enables the scene below it (the farm), which then gets
	/// SceneActivated.
	/// </summary>
	public void destroyTrainingScene()
	{
		SceneManager.Instance.changeScenePopWithEnable();
	}
}
