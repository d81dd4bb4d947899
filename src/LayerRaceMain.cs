/*
 * Root layer of a race that owns the OneRaceData shared by its child layers and swaps those layers
 * by phase. Each changePhase call can pop the current child, then pushes the prefab for the
 * requested phase and sets that prefab's layerRaceMain back-reference. Children such as the
 * information layer use this reference to read race data and to request the next phase.
 */
using UnityEngine;

public class LayerRaceMain : LayerBase
{
	public enum PHASE
	{
		DATA_GET,
		INFORMATION,
		RACE,
		RESULT
	}

	/// <summary>
	/// Set through setOneRaceData or the property. Children read it through getOneRaceData, so it
	/// must be set before the information layer starts.
	/// </summary>
	private OneRaceData _oneRaceData;

	private OneRaceHorseData _oneRaceHorseData;

	public string classUp = "0";

	public string statusOpen = "0";

	public OneRaceData oneRaceData
	{
		get
		{
			return this._oneRaceData;
		}
		set
		{
			this._oneRaceData = value;
		}
	}

	public OneRaceHorseData oneRaceHorseData
	{
		get
		{
			return this._oneRaceHorseData;
		}
		set
		{
			this._oneRaceHorseData = value;
		}
	}

	private void Start()
	{
		// Starts with the data-get layer, and pins the camera zoom to 25 for the start, current
		// and end values.
		changePhaseDataGetPhase(false);
		SuperCamera component = GameObject.Find("Camera(3D)").GetComponent<SuperCamera>();
		component.zoom = 25f;
		component.startZoom = 25f;
		component.endZoom = 25f;
		int level = 0;
		// A stored quality of 0 maps to level 0, 1 to 1 and 2 to 5. Any other value falls back to
		// 0.
		int @int = PreviewLabs.PlayerPrefs.GetInt("QUALITY_LV", 0);
		if (@int != 0)
		{
			if (@int == 1)
			{
				level = 1;
			}
			else if (@int == 2)
			{
				level = 5;
			}
		}
		else
		{
			level = 0;
		}
		UtilityFunction.changeQuality(level);
	}

	private void Update()
	{
	}

	public void setOneRaceData(OneRaceData data)
	{
		this._oneRaceData = data;
	}

	public OneRaceData getOneRaceData()
	{
		return this._oneRaceData;
	}

	public void changePhaseDataGetPhase(bool popLayer = false)
	{
		this.changePhase(LayerRaceMain.PHASE.DATA_GET, popLayer);
	}

	public void changePhaseInformationPhase(bool popLayer = false)
	{
		this.changePhase(LayerRaceMain.PHASE.INFORMATION, popLayer);
	}

	public void changePhaseRacePhase(bool popLayer = false)
	{
		this.changePhase(LayerRaceMain.PHASE.RACE, popLayer);
	}

	public void changePhaseResultPhase(bool popLayer = false)
	{
		this.changePhase(LayerRaceMain.PHASE.RESULT, popLayer);
	}

	private void changePhase(LayerRaceMain.PHASE phase, bool popLayer = false)
	{
		// Popping first replaces the current child instead of stacking the new layer on top of it.
		if (popLayer)
		{
			base.popLayer();
		}
		GameObject gameObject = null;
		switch (phase)
		{
		case LayerRaceMain.PHASE.DATA_GET:
			gameObject = base.pushLayer("layerRace/layerRaceGetData", true, 0f);
			break;
		case LayerRaceMain.PHASE.INFORMATION:
			gameObject = base.pushLayer("layerRace/layerRaceInformation", true, 0f);
			break;
		case LayerRaceMain.PHASE.RACE:
			gameObject = base.pushLayer("layerRace/layerRaceRace", true, 0f);
			break;
		case LayerRaceMain.PHASE.RESULT:
			gameObject = base.pushLayer("layerRace/layerRaceResult", true, 0f);
			break;
		}
		// The back-reference is set only when a layer was pushed. The prefab is expected to carry
		// a LayerRaceBase component.
		if (gameObject)
		{
			LayerRaceBase component = gameObject.GetComponent<LayerRaceBase>();
			component.layerRaceMain = this;
		}
	}
}
