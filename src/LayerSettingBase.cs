/*
 * Shared base for the setting layers: it resolves the SceneSetting holding every chosen color,
 * registers the up and bottom anchors with ResolutionSupport, spawns selector prefabs under the
 * bottom anchor, and repaints the horse from scene. Subclasses call init first in Start, since the
 * other members read scene or the anchors, and call end on destroy to unregister the same anchors.
 * selectColor stores a pick according to phase, then changeHorseColor pushes all stored values to
 * the horse.
 */
using UnityEngine;

public class LayerSettingBase : LayerBase
{
	public enum PHASE
	{
		//--------------------------
		// ここから下は馬装具編集用
		//--------------------------
		MENKO, 
		SHADOWROLL, 
		BANDAGE, 

		//--------------------------
		// ここから下はドレス編集用
		//--------------------------
		DRESS_DESIGN, 
		DRESS_BODY, 
		DRESS_HANDLE, 
	}

	public PHASE phase;

	protected GameObject panelAnchorUp;
	protected GameObject panelAnchorBottom;
	protected GameObject commentObj;
	protected Comment comment;
	protected SceneSetting scene;

	/// <summary>
	/// Anchors are found by exact child name, so the layer prefab must contain Anchor(Up) and
	/// Anchor(Bottom) before this runs.
	/// </summary>
	protected void init()
	{
		scene = getScene().GetComponent<SceneSetting>();

		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
		panelAnchorBottom = transform.FindChild("Anchor(Bottom)").gameObject;

		ResolutionSupport.entryAnchorUp(panelAnchorUp);
		ResolutionSupport.entryAnchorBottom(panelAnchorBottom);
	}

	protected void end()
	{
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
		ResolutionSupport.clearAnchorBottom(panelAnchorBottom);
	}

	protected GameObject loadDressSelect()
	{
		// The instance is parented to the bottom anchor at unit scale and z -1; its name keeps the
		// (Clone) suffix that subclasses search for when they remove it.
		GameObject o = (GameObject)Instantiate(Resources.Load("prefabs/layers/layerSetting/parts/SettingDressSelect"));
		o.transform.parent = panelAnchorBottom.transform;
		o.transform.localScale = new Vector3(1f, 1f, 1f);
		o.transform.localPosition = new Vector3(0f, 0f, -1f);
		return o;
	}

	protected GameObject loadColorSelect()
	{
		GameObject o = (GameObject)Instantiate(Resources.Load("prefabs/layers/layerSetting/parts/SettingColorSelect"));
		o.transform.parent = panelAnchorBottom.transform;
		o.transform.localScale = new Vector3(1f, 1f, 1f);
		o.transform.localPosition = new Vector3(0f, 0f, -1f);
		return o;
	}

	public void selectColor(int colorNo)
	{
		switch (phase) {
		case PHASE.DRESS_DESIGN:	scene.DressDesign = colorNo;		break;
		case PHASE.DRESS_BODY:		scene.DressColor = colorNo;			break;
		case PHASE.DRESS_HANDLE:	scene.DressPatternColor = colorNo;	break;
		case PHASE.MENKO:			scene.MenkoColor = colorNo;			break;
		case PHASE.SHADOWROLL:		scene.ShadowRollColor = colorNo;	break;
		case PHASE.BANDAGE:			scene.BandageColor = colorNo;		break;
		}

		// A design pick also resets body and pattern colors to that design's preset, e.g. design 3
		// gives DressColor 6 and DressPatternColor 5; a design outside 1 to 6 leaves both
		// unchanged.
		if (phase == PHASE.DRESS_DESIGN) {
			switch (scene.DressDesign) {
			case 1: scene.DressColor = 1; scene.DressPatternColor = 3; break;
			case 2: scene.DressColor = 2; scene.DressPatternColor = 3; break;
			case 3: scene.DressColor = 6; scene.DressPatternColor = 5; break;
			case 4: scene.DressColor = 4; scene.DressPatternColor = 5; break;
			case 5: scene.DressColor = 7; scene.DressPatternColor = 8; break;
			case 6: scene.DressColor = 3; scene.DressPatternColor = 5; break;
			}
		}

		changeHorseColor();
	}

	protected void changeHorseColor()
	{
		// Every color and white-spot value is read from scene, not just the one changed, so this
		// also serves after a bulk load such as a server fetch.
		scene.horseScript.setMaterialRaceHiMenkoWithShadowRoll(scene.MenkoColor, scene.ShadowRollColor);
		scene.horseScript.setMaterialRaceHiMenkoWithShadowRoll2(scene.MenkoColor, scene.ShadowRollColor);
		scene.horseScript.setMaterialRaceHiBodyWithBandage(scene.BodyColor, scene.BandageColor, scene.MenkoColor);
		scene.horseScript.setMaterialRaceHiBodyWithBandage2(scene.BodyColor, scene.BandageColor, scene.MenkoColor);
		scene.horseScript.setMaterialRaceHiDressDesignWithDressPattern(scene.DressDesign, scene.DressPatternColor);
		scene.horseScript.setMaterialRaceHiHelmetWithDressColor(0x0004, scene.DressColor);
		scene.horseScript.setMaterialRaceHiMark(scene.whiteSpotHead, scene.whiteSpotFrontRight, scene.whiteSpotFrontLeft,
			scene.whiteSpotBackRight, scene.whiteSpotBackLeft);
		scene.horseScript.setMaterialRaceHiMark2(scene.whiteSpotHead, scene.whiteSpotFrontRight, scene.whiteSpotFrontLeft,
			scene.whiteSpotBackRight, scene.whiteSpotBackLeft);
	}

}
