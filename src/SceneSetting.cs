using UnityEngine;

/// <summary>
/// Scene of the first farm setup. The setting layers read and write the new farm here: its name,
/// the inviter's id and the colours (numbers of the texture sets, 0 meaning none), which
/// LayerSettingConfirmation sends to make/createfarm.
/// </summary>
public class SceneSetting : SceneBase
{
	public string FarmName = string.Empty;
	public string InvitId = string.Empty;

	public int BodyColor = 1;
	public int MenkoColor;
	public int ShadowRollColor;
	public int BandageColor;
	// Design 1 with its own default colours (see LayerSettingBase.selectColor).
	public int DressDesign = 1;
	public int DressColor = 1;
	public int DressPatternColor = 3;

	public int whiteSpotHead;
	public int whiteSpotFrontRight;
	public int whiteSpotFrontLeft;
	public int whiteSpotBackRight;
	public int whiteSpotBackLeft;

	// The preview horse of the scene.
	public HorseBase horseScript;
	public GameObject camera3D;

	protected override void Awake()
	{
		base.Awake();
		// The 3D camera belongs to the start scene, not to this prefab.
		camera3D = GameObject.Find("Camera(3D)");
	}
}
