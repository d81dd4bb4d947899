/*
 * Drives the farm home screen. It loads the farm or stable scene model and places horse models and
 * their icons from the server's horse list. The player can swipe a strip of icons or open a status
 * panel for one horse. Each refresh goes out through sendNextWeek and comes back in
 * recvInformation, which saves values to prefs, updates the menu, rebuilds horses through
 * recvInformationHorse and queues at most one event. Every frame, Update runs queued events,
 * handles swipe or status input, and steps changeHomeModelManager, a frame-by-frame fade that
 * swaps farm and stable when the selected horse belongs to the other place.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

/**
	ファーム・厩舎・ステータスレイヤー
*/
public class LayerFarmStableStatus : LayerBase
{
	/// <summary>
	/// Name prefix of each icon in the horse strip. The slot index follows as two digits, as in
	/// FarmHorseIcon05, and pushButtonIcon and commandPanelSelect both depend on that form.
	/// </summary>
	public	static	string	HORSE_ICON						= "FarmHorseIcon";

	/// <summary>
	/// Farm standing spots for broodmares, indexed [farmLv - 1, placeIndex, column]. Columns 0 to 2
	/// are the local position, 3 the Y rotation, and 4 and 5 the camera pitch and yaw that
	/// cameraMoveFarm turns toward when this mare is selected. Level n has n filled rows.
	/// </summary>
	private float[,,] farmMotherPos = new float[4,4,7] {
		{
			{ 3.0f, -4.5f, -16.0f, 320.0f, 15.0f, 197.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
		},
		{
			{ 4.5f, -4.5f, -14.0f, 300.0f, 18.0f, 185.0f, 0.0f },
			{ 3.5f, -4.3f, -18.5f, 330.0f, 17.0f, 187.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
		},
		{
			{ 6.0f, -4.5f, -11.5f, 300.0f, 24.0f, 180.0f, 0.0f },
			{ 5.0f, -4.5f, -15.0f, 330.0f, 23.0f, 183.0f, 0.0f },
			{ 3.5f, -4.45f, -18.0f, 300.0f, 22.0f, 185.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
		},
		{
			{ 15.7f, -4.9f, -7.3f, 302.0f, 21.0f, 187.0f, 0.0f },
			{ 12.3f, -4.8f, -7.3f, 14.8f, 21.0f, 189.0f, 0.0f },
			{ 12.2f, -4.5f, -13.9f, 50.8f, 19.0f, 192.0f, 0.0f },
			{ 6.1f, -4.7f, -10.8f, 349.9f, 18.0f, 196.0f, 0.0f }
		},
	};
	/// <summary>
	/// Stable level 1 to 4 from the server. stableLv - 1 indexes stableCamPos, stableCamRot,
	/// stableRaceRot and stableLvIndex, so the value must stay in that range.
	/// </summary>
	public	int		stableLv						= 1;
	/// <summary>
	/// Number of racehorses placed in the last horse rebuild; passed to the icon panel and to a
	/// newly created status panel.
	/// </summary>
	private	int		stableCountNow					= 0;
	/// <summary>
	/// Stable capacity as sent by the server. The default of 2 holds until the first reply arrives.
	/// </summary>
	private	int		stableCountMax					= 2;
	/// <summary>
	/// Farm level 1 to 4. farmLv - 1 indexes every farm table, and farmLv * 1 and farmLv * 3 are
	/// the broodmare and STATE.BEFORE caps shown on the icon panel.
	/// </summary>
	public	int		farmLv							= 1;
	public	const	int	LEVEL_FARM_MAX				= 4;			// 牧場レベルの最大値
	public	const	int	LEVEL_STABLE_MAX			= 4;			// 厩舎レベルの最大値
	/// <summary>
	/// Per-kind caps applied in recvInformationHorse; extra horses of a kind are logged and
	/// dropped. Together the three caps allow 24 horses, which fits the 32 slots of horseData.
	/// </summary>
	public	const	int	HORSE_BREEDING_MAX			= 4;			// 馬数の最大値：繁殖馬
	public	const	int	HORSE_FARM_MAX				= 12;			// 馬数の最大値：育成馬
	public	const	int	HORSE_STABLE_MAX			= 8;			// 馬数の最大値：厩舎
	/// <summary>
	/// Standing spots for STATE.BEFORE horses, laid out like farmMotherPos: [farmLv - 1,
	/// placeIndex, column], with position, Y rotation, and camera pitch and yaw in columns 0 to 5.
	/// Rows beyond a level's farmLv * 3 cap hold zero or near-zero values.
	/// </summary>
	private float[,,] farmChildrenPos = new float[4,12,7] {
		{
			{ -2.5f, -4.3f, -16.0f, 70.0f, 14.0f, 200.0f, 0.0f },	// 右側
			{ -3.5f, -4.5f, -13.0f, 50.0f, 15.0f, 203.0f, 0.0f },
			{ -8.0f, -4.1f, -15.0f, 10.0f, 14.0f, 205.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
		},
		{
			{ -2.5f, -4.3f, -16.0f, 70.0f, 17.0f, 193.0f, 0.0f },	// 右側
			{ -2.5f, -4.5f, -10.0f, 50.0f, 18.0f, 196.0f, 0.0f },
			{ -11.0f, -3.4f, -22.0f, 10.0f, 16.0f, 200.0f, 0.0f },
			{ -8.0f, -4.3f, -14.0f, 40.0f, 18.0f, 203.0f, 0.0f },
			{ -15.0f, -3.6f, -19.0f, 80.0f, 16.0f, 205.0f, 0.0f },
			{ -10.0f, -4.5f, -11.0f, 0.0f, 17.0f, 208.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f },
		},
		{
			{ -2.5f, -4.3f, -16.0f, 70.0f, 23.0f, 190.0f, 0.0f },	// 右側
			{ -2.5f, -4.5f, -10.0f, 50.0f, 24.0f, 193.0f, 0.0f },
			{ -11.0f, -3.5f, -22.0f, 10.0f, 22.0f, 196.0f, 0.0f },
			{ -8.0f, -4.3f, -14.0f, 40.0f, 23.0f, 199.0f, 0.0f },
			{ -15.0f, -3.6f, -19.0f, 80.0f, 22.0f, 206.0f, 0.0f },
			{ -10.0f, -4.5f, -11.0f, 0.0f, 23.0f, 210.0f, 0.0f },
			{ -13.0f, -4.2f, -10.5f, 40.0f, 23.0f, 214.0f, 0.0f },
			{ -18.5f, -3.8f, -11.0f, 100.0f, 22.0f, 217.0f, 0.0f },
			{ -9.0f, -4.5f, -5.0f, 50.0f, 24.0f, 220.0f, 0.0f },
			{ 0.0f, 0.1f, 0.0f, 0.0f, 0.0f, 200.0f, 0.0f },
			{ 0.0f, 0.6f, 0.0f, 0.0f, 0.0f, 184.0f, 0.0f },
			{ 0.0f, 0.8f, 0.0f, 0.0f, 0.0f, 218.0f, 0.0f },
		},
		{
			{ 6.5f, -4.8f, -0.4f, 53.1f, 22.0f, 197.0f, 0.0f },	// 右側
			{ 1.5f, -4.6f, -9.1f, 11.3f, 18.0f, 200.0f, 0.0f },
			{ 2.9f, -4.7f, -2.6f, 87.6f, 19.0f, 203.0f, 0.0f },
			{ -6.3f, -4.3f, -13.2f, 7.3f, 18.0f, 205.0f, 0.0f },
			{ -2.3f, -4.5f, -5.3f, 48.1f, 15.0f, 207.0f, 0.0f },
			{ 2.6f, -4.7f, 0.8f, 9.1f, 21.0f, 209.0f, 0.0f },
			{ -2.3f, -4.4f, -0.9f, 46.0f, 19.0f, 210.0f, 0.0f },
			{ -7.8f, -4.4f, -1.4f, 121.0f, 17.0f, 212.0f, 0.0f },
			{ -0.7f, -4.4f, 2.4f, 65.5f, 20.0f, 213.0f, 0.0f },
			{ -14.6f, -4.0f, -0.1f, 95.6f, 17.0f, 214.0f, 0.0f },
			{ -2.2f, -4.5f, 4.8f, 104.2f, 23.0f, 217.0f, 0.0f },
			{ -9.8f, -4.3f, 5.0f, 70.6f, 19.0f, 219.0f, 0.0f }	// 左側
		},
	};
	/// <summary>
	/// Camera pose used while a broodmare's status panel is open, indexed [farmLv - 1, placeIndex,
	/// column]. Columns 0 to 2 are the camera's local position and 3 to 5 its Euler angles;
	/// horseStatusUpdate applies them.
	/// </summary>
	private float[,,] farmMotherStatusCamPos = new float[4,4,6] {
		{
			{ 2.62f, -3.3f, -12.3f, 354.7f, 180.5f, 0.0f},			
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
		},
		{
			{ 3.17f, -2.6f, -10.1f, 12.0f, 167.0f, 0.0f},
			{ 3.6f, -2.6f, -14.7f, 11.0f, 187.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
		},
		{
			{ 4.2f, -2.8f, -7.2f, 8.0f, 161.0f, 0.0f},
			{ 4.1f, -2.6f, -10.8f, 12.0f, 170.0f, 0.0f},
			{ 2.3f, -2.9f, -13.6f, 6.0f, 170.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
		},
		{
			{ 13.8f, -3.0f, -3.6f, 13.5f, 157.7f, 0.0f},
			{ 14.0f, -3.0f, -3.4f, 12.4f, 206.1f, 0.0f},
			{ 14.6f, -3.0f, -10.6f, 5.8f, 213.3f, 0.0f},
			{ 7.0f, -3.1f, -6.6f, 6.8f, 193.0f, 0.0f},
		},
	};
	/// <summary>
	/// Status-panel camera poses for STATE.BEFORE horses, in the same layout as
	/// farmMotherStatusCamPos. horseStatusUpdate adds 5 degrees of X rotation when the horse uses
	/// the horseBabyHi model.
	/// </summary>
	private float[,,] farmChildrenStatusCamPos = new float[4,12,6] {
		{
			{ -0.08f, -2.8f, -12.7f, 3.2f, 212.0f, 0.0f },
			{ -1.71f, -3.25f, -9.17f, -4.5f, 200.0f, 0.0f },
			{ -5.83f, -2.82f, -11.9f, -4.0f, 220.0f, -2.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
		},
		{
			{ -0.21f, -2.6f, -12.9f, 5.0f, 212.0f, 0.0f},
			{ -0.91f, -2.7f, -6.5f, 10.0f, 200.0f, 0.0f},
			{ -9.30f, -1.86f, -18.8f, 5.0f, 210.0f, 0.0f},
			{ -6.50f, -2.6f, -10.4f, 7.0f, 200.0f, 0.0f},
			{ -13.2f, -1.8f, -15.5f, 7.0f, 200.0f, 0.0f },
			{ -8.8f, -2.8f, -7.2f, 7.0f, 200.0f, 0.0f },
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
		},
		{
			{ 0.0f, -2.9f, -12.5f, 5.0f, 212.0f, 0.0f},
			{ -0.75f, -2.67f, -6.3f, 10.0f, 200.0f, 0.0f},
			{ -9.2f, -1.9f, -18.5f, 5.0f, 210.0f, 0.0f},
			{ -6.5f, -2.7f, -10.2f, 7.0f, 200.0f, 0.0f},
			{ -13.2f, -1.9f, -15.3f, 7.0f, 200.0f, 0.0f },
			{ -8.7f, -2.9f, -7.1f, 7.0f, 200.0f, 0.0f },
			{ -11.7f, -2.3f, -7.0f, 11.0f, 195.0f, 0.0f },	// 右側
			{ -15.0f, -2.0f, -9.3f, 7.0f, 237.0f, 0.0f },	// 右側
			{ -7.0f, -2.7f, -1.5f, 7.0f, 209.0f, 0.0f },	// 右側
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
			{ 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f},
		},
		{
			{ 7.8f, -3.0f, 3.6f, 11.9f, 192.3f, 0.0f },
			{ 0.8f, -2.4f, -5.0f, 17.6f, 168.7f, 0.0f },
			{ 6.0f, -2.5f, -0.4f, 15.6f, 225.3f, 0.0f },
			{ -4.1f, -2.9f, -9.4f, 2.8f, 211.1f, 0.0f },
			{ 0.1f, -3.2f, -2.1f, 359.0f, 215.9f, 0.0f },
			{ 5.3f, -2.7f, 4.0f, 12.8f, 226.4f, 0.0f },
			{ -1.3f, -2.1f, 2.6f, 18.8f, 188.4f, 0.0f },
			{ -3.8f, -2.0f, -0.7f, 20.1f, 251.9f, 0.0f },
			{ 1.4f, -1.9f, 6.2f, 20.5f, 201.3f, 0.0f },
			{ -10.7f, -2.2f, 1.4f, 9.8f, 241.6f, 0.0f },
			{ 1.7f, -2.9f, 5.9f, 7.7f, 249.0f, 0.0f },
			{ -6.4f, -2.4f, 7.1f, 11.5f, 234.3f, 0.0f },
		},
	};

	/// <summary>
	/// Stall Z positions by placeIndex 0 to 7. horseStatusUpdate puts the status camera at (0, 1.4,
	/// Z) for the selected racehorse. Places 0 to 3 mirror places 7 to 4, matching the two rows of
	/// stableRacePos.
	/// </summary>
	private float[] stableHorsePosZ					= new float[8] {
		1.8f, -2.1f, -6.0f, -9.9f, -9.9f, -6.0f, -2.1f, 1.8f
	};
	/// <summary>
	/// Yaw of the horse at each stall. The status camera turns to (yaw + 180) % 360, so place 2 at
	/// 270 gives 90 and place 5 at 90 gives 270.
	/// </summary>
	private float[] stableHorseRotY					= new float[8] {
		270.0f, 270.0f, 270.0f, 270.0f, 90.0f, 90.0f, 90.0f, 90.0f
	};

	// 0=X座標】1=Y座標、2=Z座標、3=ZOOM値
	private float[,] stableCamPos					= new float[4,4] {
		{ 0.0f, 1.0f, -3.2f, 70.0f },
		{ 0.0f, 1.5f, 0.0f, 70.0f },
		{ 0.0f, 2.5f, 5.0f, 60.0f },
		{ 0.0f, 2.8f, 8.0f, 65.0f },
	};
	// 0=回転X、1=回転Y、2=回転Z
	private float[,] stableCamRot					= new float[4,3] {
		{ 8.0f, 180.0f, 0.0f },
		{ 14.0f, 180.0f, 0.0f },
		{ 18.0f, 180.0f, 0.0f },
		{ 22.0f, 180.0f, 0.0f }
	};

	// 0=X座標】1=Y座標、2=Z座標、3=回転
	private float[,] stableRacePos					= new float[8,4] {
		{ 2.9f, 0.0f, 1.8f, 270.0f },
		{ 2.9f, 0.0f, -2.1f, 270.0f },
		{ 2.9f, 0.0f, -6.0f, 270.0f },
		{ 2.9f, 0.0f, -9.9f, 270.0f },
		{ -2.9f, 0.0f, -9.9f, 90.0f },
		{ -2.9f, 0.0f, -6.0f, 90.0f },
		{ -2.9f, 0.0f, -2.1f, 90.0f },
		{ -2.9f, 0.0f, 1.8f, 90.0f },
	};
	// 0=回転X、1=回転Y、2=回転Z
	private float[,,] stableRaceRot					= new float[4,8,3] {
		{ { 0.0f, 0.0f, 0.0f }, { 0.0f, 0.0f, 0.0f }, { 0.0f, 0.0f, 0.0f }, { 10.0f, 178.0f, 0.0f }, { 10.0f, 182.0f, 0.0f }, { 0.0f, 0.0f, 0.0f }, { 0.0f, 0.0f, 0.0f }, { 0.0f, 0.0f, 0.0f } },
		{ { 0.0f, 0.0f, 0.0f }, { 0.0f, 0.0f, 0.0f }, { 10.0f, 174.0f, 0.0f }, { 8.0f, 177.0f, 0.0f }, { 8.0f, 183.0f, 0.0f }, { 10.0f, 186.0f, 0.0f }, { 0.0f, 0.0f, 0.0f }, { 0.0f, 0.0f, 0.0f } },
		{ { 0.0f, 0.0f, 0.0f }, { 16.0f, 176.0f, 0.0f }, { 15.0f, 177.0f, 0.0f }, { 14.0f, 178.0f, 0.0f }, { 14.0f, 182.0f, 0.0f }, { 15.0f, 183.0f, 0.0f }, { 16.0f, 184.0f, 0.0f }, { 0.0f, 0.0f, 0.0f } },
		{ { 21.0f, 175.0f, 0.0f }, { 20.0f, 176.0f, 0.0f }, { 19.0f, 177.0f, 0.0f }, { 18.0f, 178.0f, 0.0f }, { 18.0f, 182.0f, 0.0f }, { 19.0f, 183.0f, 0.0f }, { 20.0f, 184.0f, 0.0f }, { 21.0f, 185.0f, 0.0f } },
	};
	/// <summary>
	/// First stall placeIndex for each stable level: level 1 starts at 3, level 2 at 2, level 3 at
	/// 1 and level 4 at 0. Racehorses then take consecutive places, so level 1 fills places 3 and 4
	/// and level 4 fills all of 0 to 7. Those are exactly the entries with non-zero angles in the
	/// matching stableRaceRot row.
	/// </summary>
	private int[] stableLvIndex						= new int[4] { 3, 2, 1, 0 };

	/// <summary>
	/// Farm overview camera per farm level. Columns 0 to 2 are the local position and 3 the zoom;
	/// farmCamRot holds the matching Euler angles.
	/// </summary>
	private float[,] farmCamPos						= new float[4,4] { { 3.0f, -3.0f, -4.0f, 80.0f }, { 1.0f, -3.0f, -2.0f, 90.0f }, { 1.0f, -2.0f, -1.0f, 100.0f }, { 9.5f, -3.0f, 11.0f, 100.0f} };
	/// <summary>
	/// Default farm pitch and yaw. cameraMoveFarm also falls back to these when nothing is selected
	/// or the selection is a racehorse.
	/// </summary>
	private float[,] farmCamRot						= new float[4,3] { { 9.0f, 200.0f, 0.0f }, { 10.0f, 190.0f, 0.0f }, { 16.0f, 195.0f, 0.0f }, { 23.0f, 177.0f, 0.0f } };

	/// <summary>
	/// Object named farm under World. It holds the farm model, the stable model and every horse
	/// model, and OnDestroy destroys it.
	/// </summary>
	private	GameObject		world					= null;
	private	GameObject		camera3D				= null;
	private	GameObject		panelAnchorUp			= null;
	private	GameObject		panelAnchorBottom		= null;
	private	GameObject		panelHorseIcon			= null;
	private	GameObject		panelHorseStatus		= null;
	private	GameObject		panelBanner				= null;
	private	GameObject		parentMenuUp			= null;
	/// <summary>
	/// The farm and stable models both stay under world. Switching place toggles them with
	/// SetActive instead of reloading them.
	/// </summary>
	private	GameObject		farmModel				= null;
	private	GameObject		stableModel				= null;
	private	LayerFarmMenu	farmMenu				= null;
	/// <summary>
	/// Fade plane that exists only while changeHomeModelManager is between its idle steps; it is
	/// destroyed at step 7 or step 17.
	/// </summary>
	private	GameObject		fadePlane				= null;
	/// <summary>
	/// Horses by slot index. recvInformationHorse fills slots 0 to panelCommandHorseCount - 1 in
	/// this order: broodmares, then STATE.BEFORE horses, then racehorses.
	/// </summary>
	public	HorseBase[]		horseData				= null;
	/// <summary>
	/// Season last applied by changeSeasonFarmModel, 0 to 3. A value of -1 makes the next call
	/// reload the textures.
	/// </summary>
	private	int				farmSeasonId			= -1;
	private	Tutorial		tutorial				= null;
	private	GameObject		tutorialObj				= null;
	/// <summary>
	/// Looping calendar highlight. It starts when a refresh leaves restActionCount at 0, and stops
	/// when a request advances weeks or before it is restarted.
	/// </summary>
	private EffectManager.Item	calenderEffectItem		= null;
	/// <summary>
	/// Which model the view shows. It is set when changeHomeModelManager starts a fade and is read
	/// by setHorseActive, sceneActivated and horseStatusUpdate.
	/// </summary>
	private	PLACE			place					= PLACE.FARM;
	/// <summary>
	/// Fade state. 0 is farm idle, 1 to 7 fade to the stable, 10 is stable idle, and 11 to 17 fade
	/// back. Update runs events only at 0 or 10.
	/// </summary>
	public	int				modelChangeStep			= 0;
	/// <summary>
	/// While true, changeHomeModelManager does nothing in its idle steps and leaving status mode
	/// keeps the camera where it is. raceWinCommentStart sets it and raceWinCommentEnd clears it.
	/// </summary>
	public	bool			modelChangeLock			= false;
	private FarmHorseIconPanel	horseIconPanel		= null;
	private	GameObject		friendRaceSprite		= null;
	private	GameObject		friendRaceLabel			= null;

	/// <summary>
	/// True while a single horse's status panel is open instead of the icon strip.
	/// </summary>
	private	bool			statusMode				= false;
	/// <summary>
	/// True from a touch that began inside the strip band until that touch is released.
	/// </summary>
	private	bool			swipeFlag				= false;
	/// <summary>
	/// Where the current swipe began and where it is now. pushButtonIcon treats a horizontal gap
	/// under 4 between them as a tap.
	/// </summary>
	private	Vector2			swipeStartPos			= new Vector2();
	private	Vector2			swipeLastPos			= new Vector2();
	/// <summary>
	/// Strip X position when the swipe began; the drag offset is added to it.
	/// </summary>
	private	float			PanelCcommnadPosX		= 0.0f;
	/// <summary>
	/// Number of horses loaded by the last recvInformationHorse. It bounds the selection, the
	/// strip's scroll range and the searches in getHorseIndex and cameraMoveStable.
	/// </summary>
	private	int				panelCommandHorseCount	= 0;
	/// <summary>
	/// Selected slot, or -1 for none. Update passes it to changeHomeModelManager every frame.
	/// </summary>
	private	int				targetHorseindex		= -1;
	/// <summary>
	/// Frames left during which icon taps are ignored. Start and sceneActivated set it to 10 and
	/// Update counts it down.
	/// </summary>
	private	int				panelCommandTouchIgnoreTime	= 0;
	/// <summary>
	/// Touch X for the last PANEL_COMMAND_OLD_POS_COUNT frames, oldest first. A frame without a
	/// drag records 0.
	/// </summary>
	private	float[]			panelCommandOldPosX		= new float[PANEL_COMMAND_OLD_POS_COUNT];
	/// <summary>
	/// Fling speed measured on release; commandPanelAutoMove spends it.
	/// </summary>
	private	float			panelCommandThrowSpeed	= 0.0f;

	public	FarmEventManager	eventManager		= null;
	/// <summary>
	/// Data for the horse comment in progress, kept so the comment's callbacks can read its key, id
	/// and face.
	/// </summary>
	public	Hashtable			eventHorseComment	= null;
	private FarmSecretaryManager	secretaryManager	= null;

	/// <summary>
	/// Set when the quit dialog is confirmed. Update changes scene once goTitleCount passes 2.
	/// </summary>
	private bool				goTitleFlag			= false;
	private int					goTitleCount		= 0;

	private GameObject			fadeInPlane			= null;
	/// <summary>
	/// Frames left in the fade-in from black. Alpha is fadeInTime / FADE_IN_TIME_MAX.
	/// </summary>
	private int					fadeInTime			= FADE_IN_TIME_MAX;
	/// <summary>
	/// Frames until the banner scroll component is enabled again after a refresh.
	/// </summary>
	private int					bannerEnableTime	= 0;

	// 定数
	private	const	float	HORSE_PANEL_MOVE_SPEED				= 48.0f;
	/// <summary>
	/// Width of one icon slot in the strip. Slot i is centred when the strip's X is -160 * i.
	/// </summary>
	private const	float	PANEL_COMMAND_DISTANCE				= 160.0f;
	private	const	int		FADE_IN_TIME_MAX					= 15;
	/// <summary>
	/// Length of the touch history, so a fling is measured across three frame gaps.
	/// </summary>
	private	const	int		PANEL_COMMAND_OLD_POS_COUNT			= 4;

	/// <summary>
	/// Caches scene objects and creates the event and secretary managers. It also puts an opaque
	/// black plane in front of the layer, which Update fades out over FADE_IN_TIME_MAX frames.
	/// </summary>
	void Awake()
	{
		// Both levels start at 1 so the level - 1 indexes stay valid until Start reads the saved
		// values.
		stableLv = 1;
		farmLv = 1;

		camera3D				= GameObject.Find("Camera(3D)");
		panelAnchorUp			= transform.FindChild("Panel(Farm)/Anchor(Up)").gameObject;
		panelAnchorBottom		= transform.FindChild("Panel(Farm)/Anchor(Bottom)").gameObject;
		panelHorseIcon			= panelAnchorBottom.transform.FindChild("Panel(HorseIcon)").gameObject;
		panelBanner				= panelAnchorBottom.transform.FindChild("Banner").gameObject;
		// The menu's top anchor; info icons from recvInformation are attached here.
		parentMenuUp			= transform.Find("layerFarmMenu/Anchor(Up)").gameObject;
		horseIconPanel			= panelHorseIcon.GetComponent<FarmHorseIconPanel>();

		swipeStartPos.x			= 0;
		swipeStartPos.y			= 0;
		swipeLastPos.x			= 0;
		swipeLastPos.y			= 0;

		// The event manager gets the layer and both anchors so the events it runs can attach UI to
		// them.
		eventManager = new FarmEventManager();
		eventManager.layer			= gameObject;
		eventManager.layerUp		= panelAnchorUp;
		eventManager.layerBottom	= panelAnchorBottom;

		secretaryManager = new FarmSecretaryManager();

		GameObject obj	= transform.Find("layerFarmMenu").gameObject;
		farmMenu		= obj.GetComponent<LayerFarmMenu>();

		// The plane is a child at z 30 in the layer's space and starts fully opaque black.
		fadeInPlane		= (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonFadePlane"));
		fadeInPlane.transform.parent			= gameObject.transform;
		fadeInPlane.transform.localPosition		= new Vector3(0.0f, 0.0f, 30.0f);
		fadeInPlane.transform.localScale		= new Vector3(1.0f, 1.0f, 1.0f);
		GameObject obj2	= fadeInPlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
		NGUISupport.changeSpriteColor(obj2, new Color(0.0f, 0.0f, 0.0f, 1.0f));
		fadeInTime		= FADE_IN_TIME_MAX;
	}

	// Use this for initialization
	void Start ()
	{
		// Restores the values saved by the last recvInformation so the menu and models show them
		// before the server answers. A parse failure is logged and leaves every later value in
		// this block unchanged.
		try
		{
			int		dd	= int.Parse(PreviewLabs.PlayerPrefs.GetString("DATE", "8"));
			DataManager.Instance.calender.setDate(dd);
			farmMenu.setFarmMedal(PreviewLabs.PlayerPrefs.GetString("MEDAL", "0"));
			farmMenu.setFarmShell(PreviewLabs.PlayerPrefs.GetString("MONEY", "0"));
			farmMenu.setFarmCpNow(int.Parse(PreviewLabs.PlayerPrefs.GetString("CP_NOW", "0")));
			farmMenu.setFarmCpMaxWithTime(int.Parse(PreviewLabs.PlayerPrefs.GetString("CP_MAX", "48")), 0, 0);
			farmLv			= int.Parse(PreviewLabs.PlayerPrefs.GetString("FARM_LV", "1"));
			stableLv		= int.Parse(PreviewLabs.PlayerPrefs.GetString("STABLE_LV", "1"));
		}
		catch (System.Exception e)
		{
			UtilityFunction.debugLog(e.ToString());
		}
		farmMenu.setFarmYear(DataManager.Instance.calender.year);
		farmMenu.setFarmMonth(DataManager.Instance.calender.month);

		// Requests the current state without advancing any weeks; recvInformation handles the
		// reply.
		sendNextWeek();
		defaultSetting();

		ResolutionSupport.entryAnchorUp(panelAnchorUp);
		ResolutionSupport.entryAnchorBottom(panelAnchorBottom);

		// Starts the farm music only if it is neither playing nor already queued as the next
		// track.
		if ((SoundManager.getNowBgm() != SoundManager.BGM.FARM) && (SoundManager.getNextBgm() != SoundManager.BGM.FARM))
			SoundManager.playBgm(SoundManager.BGM.FARM, 1.0f, false);

		// 32 slots, enough for the 24 horses the per-kind caps allow.
		horseData				= new HorseBase[32];

		// Reuses the World and farm objects when the scene already has them, and creates them
		// otherwise.
		GameObject obj = GameObject.Find("World");
		if (obj == null)
		{
			obj				= new GameObject();
			obj.name		= "World";
		}
		Transform obj2 = obj.transform.FindChild("farm");
		if (obj2 == null)
		{
			world			= new GameObject();
			world.name		= "farm";
			world.transform.parent = obj.transform;
		}
		else
		{
			world = obj2.gameObject;
		}
		// The farm lightmap uses the same name as the farm prefab. The stable model is loaded too
		// but stays hidden until a fade switches to it.
		string farmFileName = loadFarmModel();
		LightmapSupport.changeLightmap(farmFileName, 2);
		loadStableModel();
		stableModel.SetActive(false);

		// Places the overview camera for the current farm level. For example, farmLv 2 gives
		// position (1, -3, -2), zoom 90 and angles (10, 190, 0).
		int farmIdx = farmLv - 1;
		camera3D.transform.localPosition = new Vector3(farmCamPos[farmIdx,0], farmCamPos[farmIdx,1], farmCamPos[farmIdx,2]);
		camera3D.transform.localEulerAngles = new Vector3(farmCamRot[farmIdx,0], farmCamRot[farmIdx,1], farmCamRot[farmIdx,2]);
		camera3D.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		SuperCamera	superCamera3D			= camera3D.GetComponent<SuperCamera>();
		superCamera3D.zoom					= farmCamPos[farmIdx,3];
		superCamera3D.startZoom				= farmCamPos[farmIdx,3];
		superCamera3D.endZoom				= farmCamPos[farmIdx,3];

		superCamera3D.stillCamera();

		// Ignores icon taps for the first 10 frames.
		panelCommandTouchIgnoreTime = 10;
	}
	
	// Update is called once per frame
	void	Update () 
	{
		// Events and home refreshes run only when nothing is loading and no farm/stable fade is in
		// progress. Handling either one returns at once, so that frame skips input, the fade
		// machine and all timers.
		if (!SceneManager.Instance.hasLayerNowLoading())
		{
			if ((modelChangeStep == 0) || (modelChangeStep == 10))
			{
				bool	hitEvent	= eventManager.executeEvent();
				if (hitEvent)
				{
					return;
				}
				// homeUpdateFlag is the deferred refresh request used by callbacks. It is cleared
				// before sending, so each setting of the flag sends one request.
				if (DataManager.Instance.appInfo.homeUpdateFlag)
				{
					DataManager.Instance.appInfo.homeUpdateFlag = false;
					sendNextWeek();
					return;
				}
			}
		}
		// Strip input is ignored while a submenu, tutorial guard, fade, connection or global touch
		// guard is active. Status mode is updated regardless.
		if (statusMode == false)
		{
			if ((farmMenu.flagSubMenu == false) && (isTtouchGuard() == false) && (Fade.isFade() == false) && (LayerConnection.isConnecting() == false) && (DataManager.Instance.touchGuardCount == 0))
			{
				horseCommandSwipe();
			}
		}
		else
		{
			horseStatusUpdate();
		}
		// Steps the fade state machine every frame. In its idle steps it also eases the camera
		// toward the selected horse.
		if (targetHorseindex >= 0)
		{
			changeHomeModelManager(targetHorseindex);
		}

		// ゲーム終了にするフラグが立っていないかチェックする
		if (goTitleFlag == true)
		{
			// The scene change happens on the third frame after the quit is confirmed;
			// goTitleCallBack has already started the loading display.
			goTitleCount++;
			if (goTitleCount > 2)
			{
				goTitleFlag	= false;
				SceneManager.Instance.changeScenePopWithPush("SceneTitle", true, true);
				SceneManager.Instance.nowLoadingEnd();
			}
		}
		if (panelCommandTouchIgnoreTime > 0)
		{
			panelCommandTouchIgnoreTime--;
		}

		// Fades the plane from opaque to clear. With FADE_IN_TIME_MAX 15, the first frame sets
		// alpha to 14/15 and the fifteenth destroys the plane.
		if (fadeInPlane != null)
		{
			if (fadeInTime > 0)
			{
				fadeInTime--;
				if (fadeInTime == 0)
				{
					Destroy(fadeInPlane);
					fadeInPlane	= null;
				}
				else
				{
					GameObject obj	= fadeInPlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
					NGUISupport.changeSpriteColor(obj, new Color(0.0f, 0.0f, 0.0f, (float)fadeInTime / (float)FADE_IN_TIME_MAX));
				}
			}
		}

		// Enables banner scrolling again five frames after recvInformation disabled it. If the
		// component is missing, the timer is set to 1 to try again next frame.
		if (bannerEnableTime > 0)
		{
			bannerEnableTime--;
			if (bannerEnableTime == 0)
			{
				UIScrollComponent uIBanner	= panelBanner.GetComponent<UIScrollComponent>();
				if (uIBanner != null)
				{
					uIBanner.enabled	= true;
				}
				else
				{
					bannerEnableTime	= 1;
				}
			}
		}
	}

	/// <summary>
	/// Stops effects and removes the fade-in plane, the anchor registrations and the world object
	/// that holds all models.
	/// </summary>
	void	OnDestroy()
	{
		friendRaceLabel		= null;
		friendRaceSprite	= null;

		EffectManager.Instance.allStopEffect();
		if (fadeInPlane != null)
		{
			Destroy(fadeInPlane);
			fadeInPlane	= null;
		}
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
		ResolutionSupport.clearAnchorBottom(panelAnchorBottom);
		Destroy(world);
		world		= null;
	}
	
	void	OnApplicationPause(bool pause)
	{
	}

	/// <summary>
	/// Resets the camera zoom to 60 and applies the saved quality level. Stored values 0, 1 and 2
	/// map to 1, 4 and 5; any other value maps to 0.
	/// </summary>
	private void	defaultSetting()
	{
		SuperCamera superCamera3D = camera3D.GetComponent<SuperCamera>();
		superCamera3D.zoom			= 60;
		superCamera3D.startZoom		= 60;
		superCamera3D.endZoom		= 60;

		int		quolity			= 0;

		int		value			= PreviewLabs.PlayerPrefs.GetInt("QUALITY_LV", 0);
		switch (value)
		{
		case	0:
			quolity				= 1;
			break;
		case	1:
			quolity				= 4;
			break;
		case	2:
			quolity				= 5;
			break;
		}
		UtilityFunction.changeQuality(quolity);
	}
	
	/// <summary>
	/// Restores the layer when its scene returns to the top. It reloads the models that
	/// sceneInterrupted destroyed, builds the farm view at modelChangeStep 0 or the stable view at
	/// any other step, sends a new refresh and creates a new fade-in plane.
	/// </summary>
	public	void	sceneActivated()
	{
		// Environment sounds stop, and the music matching place starts if it is not already
		// playing.
		SoundManager.stopEnvAll(1.0f);
		if (place == PLACE.FARM)
		{
			if (SoundManager.getNowBgm() != SoundManager.BGM.FARM)
				SoundManager.playBgm(SoundManager.BGM.FARM, 1.0f, false);
		}
		else
		{
			if (SoundManager.getNowBgm() != SoundManager.BGM.STABLE)
				SoundManager.playBgm(SoundManager.BGM.STABLE, 1.0f, false);
		}

		eventManager.clearEventFlag();
		sendNextWeek();
		defaultSetting();
		camera3D.GetComponent<Camera>().enabled	= true;
		loadFarmModel();
		loadStableModel();
		if (modelChangeStep == 0)
		{
			stableModel.SetActive(false);
			string fileName = getFarmModelName(farmLv);
			LightmapSupport.changeLightmap(fileName, 2);
			int farmIdx = farmLv - 1;
			camera3D.transform.localPosition = new Vector3(farmCamPos[farmIdx,0], farmCamPos[farmIdx,1], farmCamPos[farmIdx,2]);
			camera3D.transform.localEulerAngles = new Vector3(farmCamRot[farmIdx,0], farmCamRot[farmIdx,1], farmCamRot[farmIdx,2]);
			camera3D.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			SuperCamera superCamera3D		= camera3D.GetComponent<SuperCamera>();
			superCamera3D.zoom				= farmCamPos[farmIdx,3];
			superCamera3D.startZoom			= farmCamPos[farmIdx,3];
			superCamera3D.endZoom			= farmCamPos[farmIdx,3];

			superCamera3D.stillCamera();
		}
		else
		{
			// Any non-zero step shows the stable, placed by stable level. For example, stableLv 3
			// puts the camera at (0, 2.5, 5) with zoom 60 and pitch 18.
			farmModel.SetActive(false);
			LightmapSupport.changeLightmap("Kyusha", 4);
			int stableIdx = stableLv - 1;
			camera3D.transform.localPosition = new Vector3(stableCamPos[stableIdx,0], stableCamPos[stableIdx,1], stableCamPos[stableIdx,2]);
			camera3D.transform.localEulerAngles = new Vector3(stableCamRot[stableIdx,0], stableCamRot[stableIdx,1], stableCamRot[stableIdx,2]);
			camera3D.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			SuperCamera superCamera3D		= camera3D.GetComponent<SuperCamera>();
			superCamera3D.zoom				= stableCamPos[stableIdx,3];
			superCamera3D.startZoom			= stableCamPos[stableIdx,3];
			superCamera3D.endZoom			= stableCamPos[stableIdx,3];

			superCamera3D.stillCamera();
		}
		// Reapplying the current mode restores strip or panel visibility, horse visibility and the
		// back button sprite.
		changeStatusMode(statusMode);
		panelCommandTouchIgnoreTime = 10;

		farmMenu.sceneActivated();

		// Each status panel that currently exists also receives sceneActivated through
		// SendMessage.
		Transform trnst	= panelAnchorBottom.transform.FindChild("FarmStatusFarm");
		if (trnst != null)
		{
			trnst.gameObject.SendMessage("sceneActivated");
		}
		trnst			= panelAnchorBottom.transform.FindChild("FarmStatusStable");
		if (trnst != null)
		{
			trnst.gameObject.SendMessage("sceneActivated");
		}
		trnst			= panelAnchorBottom.transform.FindChild("FarmStatusBreeding");
		if (trnst != null)
		{
			trnst.gameObject.SendMessage("sceneActivated");
		}

		// Each return gets a new fade-in from black, as in Awake.
		fadeInPlane		= (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonFadePlane"));
		fadeInPlane.transform.parent			= gameObject.transform;
		fadeInPlane.transform.localPosition		= new Vector3(0.0f, 0.0f, 30.0f);
		fadeInPlane.transform.localScale		= new Vector3(1.0f, 1.0f, 1.0f);
		GameObject obj2	= fadeInPlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
		NGUISupport.changeSpriteColor(obj2, new Color(0.0f, 0.0f, 0.0f, 1.0f));
		fadeInTime		= FADE_IN_TIME_MAX;
	}

	/// <summary>
	/// Tears down what sceneActivated rebuilds: effects, the fade-in plane, info icons, banner
	/// clones, both models, lightmaps, the status panel, and the numbered horse models and icons
	/// for slots 0 to 31.
	/// </summary>
	public	void	sceneInterrupted()
	{
		EffectManager.Instance.allStopEffect();
		if (fadeInPlane != null)
		{
			Destroy(fadeInPlane);
			fadeInPlane	= null;
		}

		// クエストアイコンの削除
		farmMenu.clearEventIcon();

		// バナーの削除
		panelBanner.SetActive(true);
		// The banner panel was activated just before this, because GetComponentsInChildren skips
		// inactive children by default; it is hidden again after the clones are destroyed.
		Transform[]	transforms	= panelBanner.transform.GetComponentsInChildren<Transform>();
		foreach (Transform trans in transforms)
		{
			if (trans.gameObject.name.CompareTo("FarmBanner(Clone)") == 0)
			{
				Destroy(trans.gameObject);
			}
		}
		panelBanner.SetActive(false);

		// A model is destroyed only if it is still found under world.
		Transform trnst		= world.transform.FindChild("farmModel");
		if (trnst != null)
		{
			Destroy(farmModel);
		}
		trnst				= world.transform.FindChild("stableModel");
		if (trnst != null)
		{
			Destroy(stableModel);
		}
		LightmapSupport.clearLightmap();

		if (panelHorseStatus != null)
		{
			Destroy(panelHorseStatus);
			panelHorseStatus	= null;
		}

		// Each slot's model is named after its prefab clone plus the two-digit slot number. The
		// baby name is looked up only when no adult is found.
		for (int ii = 0;ii < 32;ii++)
		{
			trnst = world.transform.FindChild("horseAdultHi(Clone)" + ii.ToString("D2"));
			if (trnst != null)
			{
				Destroy(trnst.gameObject);
			}
			else
			{
				trnst = world.transform.FindChild("horseBabyHi(Clone)" + ii.ToString("D2"));
				if (trnst != null)
				{
					Destroy(trnst.gameObject);
				}
			}
			// The icon is removed for every one of the 32 slots, whether or not a model was found.
			horseIconPanel.delIcon(ii);
		}
	}

	/// <summary>
	/// Opens status for the tapped icon. The tap is ignored during the post-activation frames and
	/// when the touch moved 4 or more units sideways, so a swipe that ends on an icon does not
	/// select it. The slot comes from the parent's name, so FarmHorseIcon07 gives 7, and the strip
	/// scrolls to it before status mode starts.
	/// </summary>
	public	void	pushButtonIcon(GameObject obj)
	{
		if ((panelCommandTouchIgnoreTime == 0) && (Mathf.Abs(swipeLastPos.x - swipeStartPos.x) < 4.0f))
		{
			SoundManager.playSe(SoundManager.SE.OK);
			string	number	= obj.transform.parent.name.Substring(HORSE_ICON.Length, 2);
			targetHorseindex	= int.Parse(number);
			commandPanelMoveIndex(targetHorseindex);
			changeStatusMode(true);
		}
	}

	/// <summary>
	/// In status mode it returns to the strip and requests a refresh. Otherwise it asks whether to
	/// quit to the title, and the answer goes to goTitleCallBack.
	/// </summary>
	public	void	pushButtonBack()
	{
		if (statusMode)
		{
			changeStatusMode(false);
			sendNextWeek();
		}
		else
		{
			Dialog.start(gameObject, -200, Dialog.STYLE.OK_NG, Localiz.str[279], "goTitleCallBack", null);
		}
	}

	/// <summary>
	/// Switches between the strip and the status view. Entering hides the strip and banners.
	/// Leaving destroys the status panel and, unless modelChangeLock is set, snaps the camera to
	/// the selected horse through cameraMoveFarm or cameraMoveStable, or to the farm overview when
	/// there is no selection.
	/// </summary>
	public	void	changeStatusMode(bool flag)
	{
		statusMode					= flag;
		if (tutorial != null)
		{
			tutorial.statusMode		= flag;
		}

		panelHorseIcon.SetActive(!flag);
		panelBanner.SetActive(!flag);
		if ((panelHorseStatus != null) && (flag == false))
		{
			Destroy(panelHorseStatus);
			panelHorseStatus	= null;
		}
		// Which horses are visible depends on place, so visibility is reapplied on every mode
		// change.
		setHorseActive();

		for (int ii = 0;ii < horseData.Length;ii++)
		{
			if (horseData[ii] != null)
			{
				horseData[ii].setStatusMode(flag);
			}
		}

		if ((flag == false) && (modelChangeLock == false))
		{
			if ((panelCommandHorseCount > 0) && (targetHorseindex >= 0))
			{
				if (horseData[targetHorseindex].Status.State != (int)HorseBase.STATE.RACEHORSE)
				{
					cameraMoveFarm(true);
				}
				else
				{
					cameraMoveStable(true);
				}
			}
			else
			{
				// With no horses or no selection, the camera takes the farm overview pose for the
				// current level.
				int farmIdx						= farmLv - 1;
				camera3D.transform.localPosition = new Vector3(farmCamPos[farmIdx,0], farmCamPos[farmIdx,1], farmCamPos[farmIdx,2]);
				camera3D.transform.localEulerAngles = new Vector3(farmCamRot[farmIdx,0], farmCamRot[farmIdx,1], farmCamRot[farmIdx,2]);
				SuperCamera superCamera3D		= camera3D.GetComponent<SuperCamera>();
				superCamera3D.zoom				= farmCamPos[farmIdx,3];
				superCamera3D.startZoom			= farmCamPos[farmIdx,3];
				superCamera3D.endZoom			= farmCamPos[farmIdx,3];
			}
		}

		// The back button shows the title sprite in strip mode and the home sprite in status mode.
		string	spriteName	= "FarmMenuButtonTitle";
		if (flag == true)
		{
			spriteName	= "FarmMenuButtonHome";
		}
		GameObject	buttonObj	= farmMenu.transform.FindChild("Anchor(Bottom)/Button(Back)/Background").gameObject;
		NGUISupport.changeSpriteImage(buttonObj, spriteName);
	}

	/// <summary>
	/// Requests a refresh on the next eligible Update instead of sending one now.
	/// </summary>
	public	void	setSendNextWeekFlag()
	{
		DataManager.Instance.appInfo.homeUpdateFlag	= true;
	}

	/**
	 * 次節へ送る
	 */
	public	void		sendNextWeek(int weekCount = 0)
	{
		// Sends the farm request and advances weekCount weeks; 0 only reloads. With it go the
		// tutorial step, the ids of loaded horses whose strokeFlag is set, and a date of the
		// current date plus weekCount * 4. For example, 2 weeks from date 100 sends 108.
		int		tutorialStep	= Tutorial.STEP_NONE;
		if (tutorial != null)
		{
			tutorialStep	= tutorial.step;
		}

		ArrayList identify = new ArrayList();
		for (int ii = 0;ii < panelCommandHorseCount;ii++)
		{
			if (horseData[ii].Status.strokeFlag == true)
			{
				identify.Add(horseData[ii].Status.Id);
			}
		}
		int		cpNow	= farmMenu.getFarmCpNow();
		// weekCount is capped at the current action points when both are positive; asking for 5
		// with 3 points sends 3. With 0 points the count is sent as given.
		if ((weekCount > 0) && (cpNow > 0) && (weekCount > cpNow))
		{
			weekCount		= cpNow;
		}
		// Advancing weeks removes the calendar highlight; recvInformationHorse may start it again.
		if ((weekCount > 0) && (calenderEffectItem != null))
		{
			calenderEffectItem.stopEffect();
			calenderEffectItem = null;
		}
		HttpConnectionFarm	scriptFarm	= new HttpConnectionFarm();
		scriptFarm.initSendData(weekCount, tutorialStep, identify, DataManager.Instance.calender.date + (weekCount * 4));
		HttpConnection.CallBack callback = new HttpConnection.CallBack(recvInformation);
		LayerConnection.ConnectionStart(scriptFarm, callback);
	}

	/// <summary>
	/// Handles each farm reply. It saves the values to prefs for the next start, updates the menu,
	/// reloads the farm model if the level changed and rebuilds the horses. It then refreshes info
	/// icons and banners, sets up the tutorial, and finally queues at most one event from the
	/// reply.
	/// </summary>
	private void	recvInformation(HttpConnectionScriptBase	script)
	{
		HttpConnectionFarm	scriptFarm	= (HttpConnectionFarm)script;
		if (scriptFarm != null)
		{
			PreviewLabs.PlayerPrefs.SetString("DATE", scriptFarm.date);
			PreviewLabs.PlayerPrefs.SetString("NAME", scriptFarm.name);
			PreviewLabs.PlayerPrefs.SetString("MEDAL", scriptFarm.medal);
			PreviewLabs.PlayerPrefs.SetString("MONEY", scriptFarm.money);
			PreviewLabs.PlayerPrefs.SetString("CP_NOW", "" + scriptFarm.action_point);
			PreviewLabs.PlayerPrefs.SetString("CP_MAX", "" + scriptFarm.max_action_point);
			PreviewLabs.PlayerPrefs.SetString("FARM_LV", "" + scriptFarm.farmLv);
			PreviewLabs.PlayerPrefs.SetString("STABLE_LV", "" + scriptFarm.stableLv);
			PreviewLabs.PlayerPrefs.Flush();

			// The old month is kept before setDate so the month label is redrawn only when the
			// month actually changes.
			int monthOld							= DataManager.Instance.calender.month;
			DataManager.Instance.calender.setDate(int.Parse(scriptFarm.date));
			farmMenu.setFarmMedal(scriptFarm.medal);
			farmMenu.setFarmShell(scriptFarm.money);
			farmMenu.setFarmCpNow(scriptFarm.action_point);
			farmMenu.setFarmCpMaxWithTime(scriptFarm.max_action_point, scriptFarm.action_point_rest_recovery_second, scriptFarm.action_point_one_recovery_second);
			farmMenu.setFarmYear(DataManager.Instance.calender.year);
			if (monthOld != DataManager.Instance.calender.month)
			{
				farmMenu.setFarmMonth(DataManager.Instance.calender.month);
			}
			// The navigation text is replaced only by a non-empty string that differs from the one
			// shown.
			if ((scriptFarm.info.CompareTo(string.Empty) != 0) && (scriptFarm.info.CompareTo(farmMenu.getNaviString()) != 0))
			{
				farmMenu.setNaviString(scriptFarm.info);
			}
			farmMenu.setOnlineRaceInfo(scriptFarm.onlineRaceInfo);
			farmMenu.setOnlineRaceFlag(scriptFarm.onlineOpenFlag);
			// Only a change of farm level reloads the farm model and its lightmap. Stable level
			// changes only alter which table rows are used.
			int					farmLvOld				= farmLv;
			farmLv										= int.Parse(scriptFarm.farmLv);
			stableLv									= int.Parse(scriptFarm.stableLv);
			stableCountMax								= scriptFarm.stableCountMax;
			if (farmLvOld != farmLv)
			{
				string		fileName					= loadFarmModel();
				LightmapSupport.changeLightmap(fileName, 2);
			}

			// Horses are rebuilt before the tutorial setup below, which reads horseData[0].
			recvInformationHorse(scriptFarm);
			secretaryManager.stepArray					= scriptFarm.secretaryMissionArray;
			DataManager.Instance.training.secretaryComment
														= secretaryManager.getTrainingRewardText();
			DataManager.Instance.training.menuCount		= secretaryManager.getTrainingMenuCount();

			// Old info icons are always cleared; new ones are added only once the tutorial is
			// complete.
			farmMenu.clearInfoIcon(parentMenuUp);

			// チュートリアル実行中はinfo登録を行わない
			if (scriptFarm.tutorialStep >= Tutorial.STEP_MAX)
			{
				// At most one INFORMATION icon is added, and it goes first. The later loop adds
				// the other types in reply order.
				for (int ii = 0; ii < scriptFarm.infoIconArray.Count; ii++)
				{
					Hashtable	ht	= scriptFarm.infoIconArray[ii] as Hashtable;
					FarmEventIconManager.ICON_TYPE	iconType	= (FarmEventIconManager.ICON_TYPE)(int.Parse(ht["id"] as string));
					if (iconType == FarmEventIconManager.ICON_TYPE.INFORMATION)
					{
						farmMenu.entryInfoIcon(ht, parentMenuUp);
						break;
					}
				}

				// 秘書ミッション受取が完了している場合は、Infoからの指示にかかわらずアイコンを生成して表示する
				if (secretaryManager.isSecretaryMissionIcon())
				{
					// This icon is built locally, with the main secretary step as its count.
					Hashtable	ht2						= new Hashtable();
					ht2["id"]							= string.Empty + (int)FarmEventIconManager.ICON_TYPE.SECRETARY_MISSION;
					ht2["quest_type"]					= "0";
					ht2["quest_state"]					= "0";
					ht2["news_count"]					= string.Empty + secretaryManager.getStep(FarmSecretaryManager.STEP.MAIN);
					ht2["image_name"]					= string.Empty;
					farmMenu.entryInfoIcon(ht2, parentMenuUp);
				}

				// イベント情報通知アイコンを生成して表示する
				if ((scriptFarm.tutorialStep >= Tutorial.STEP_MAX) && (scriptFarm.eventNoticeCount != 0))
				{
					Hashtable	ht3						= new Hashtable();
					ht3["id"]							= string.Empty + (int)FarmEventIconManager.ICON_TYPE.NEWSPAPER;
					ht3["news_count"]					= string.Empty + scriptFarm.eventNoticeCount;
					ht3["url"]							= scriptFarm.eventNoticeUrl;
					ht3["size"]							= (int)InfoManager.IMAGE_SIZE.ICON_BIG;
					ht3["date"]							= string.Empty;
					ht3["image_name"]					= scriptFarm.eventNoticeImage;
					farmMenu.entryInfoIcon(ht3, parentMenuUp);
				}

				// infoIconを表示する
				for (int ii = 0; ii < scriptFarm.infoIconArray.Count; ii++)
				{
					Hashtable	ht	= scriptFarm.infoIconArray[ii] as Hashtable;
					FarmEventIconManager.ICON_TYPE	iconType	= (FarmEventIconManager.ICON_TYPE)(int.Parse(ht["id"] as string));
					if (iconType != FarmEventIconManager.ICON_TYPE.INFORMATION)
					{
						farmMenu.entryInfoIcon(ht, parentMenuUp);
					}
				}

				// アクティブでないiconを消す
				farmMenu.overClearIcon(parentMenuUp);
			}

			// Trophy and SNS icons stay disabled while the tutorial runs.
			if (scriptFarm.tutorialStep < Tutorial.STEP_MAX)
			{
				farmMenu.changeEnableTrophyAndSnsIcon(false);
			}
			else
			{
				farmMenu.changeEnableTrophyAndSnsIcon(true);
			}

			// SNS通知情報
			UnityEngine.Debug.Log("SNS=" + scriptFarm.facebookInviteOpenFlag);
			// Only a flag of exactly 1 shows the SNS icon.
			if (scriptFarm.facebookInviteOpenFlag == 1)
			{
				farmMenu.activeSnsIcon(true);
			}
			else
			{
				farmMenu.activeSnsIcon(false);
			}

			hideFriendRaceNotify();
			if (scriptFarm.friendRaceCount > 0)
			{
				showFriendRaceNotify(scriptFarm.friendRaceCount);
			}

			// バナー情報を更新
			Transform[]	transforms	= panelBanner.transform.GetComponentsInChildren<Transform>();
			foreach (Transform trans in transforms)
			{
				if (trans.gameObject.name.CompareTo("FarmBanner(Clone)") == 0)
				{
					trans.gameObject.SendMessage("setDelayDestroy");
				}
			}
			UIScrollComponent uIBanner	= panelBanner.GetComponent<UIScrollComponent>();
			if (uIBanner != null)
			{
				uIBanner.enabled	= false;
				bannerEnableTime	= 5;
			}
			// New banners are added only in strip mode, and only from the last tutorial step
			// onward.
			if ((statusMode == false) && (scriptFarm.tutorialStep >= Tutorial.STEP_MAX - 1))
				recvInformationBanner(scriptFarm);

			// チュートリアル
			if (scriptFarm.tutorialStep < Tutorial.STEP_MAX)
			{
				// The tutorial object is created once and then reused, and an existing
				// Tutorial(Clone) in the scene is adopted. If the server step calls for a reset,
				// resetFlag is set and the rest of this reply, including the event queue, is
				// skipped.
				if (tutorial == null)
				{
					tutorialObj = GameObject.Find("Tutorial(Clone)");
					if (tutorialObj == null)
					{
						tutorialObj				= (GameObject)Instantiate(Resources.Load("prefabs/Common/Tutorial"));
						tutorialObj.transform.parent	= null;
					}
					tutorial					= tutorialObj.GetComponent<Tutorial>();
					tutorial.farm				= transform;
					tutorial.anchorUp			= transform.Find("layerFarmMenu/Anchor(Up)").gameObject;
					tutorial.anchorBottom		= panelAnchorBottom;
					tutorial.questManager		= farmMenu.farmEventIconManager;
					tutorial.horseIconPanel		= panelHorseIcon;
					// horseData[0] must hold a horse here, because the tutorial takes its age and
					// sex from it.
					tutorial.horseAge			= horseData[0].Status.Age;
					tutorial.horseSex			= horseData[0].Status.Sex;
					if (Tutorial.checkTutorialReset(scriptFarm.tutorialStep))
					{
						tutorial.resetFlag		= true;
						return;
					}
					else
					{
						tutorial.step			= scriptFarm.tutorialStep;
					}
				}
				// Before the training race step, the navigation text is fixed to a tutorial
				// string.
				if (scriptFarm.tutorialStep < Tutorial.STEP_TRAINING_RACE)
				{
					farmMenu.setNaviString(Localiz.str[280]);
				}
			}
			DataManager.Instance.farmInfo.tutorialAllLoad	= scriptFarm.tutorialAllLoad;

			// An open status panel is refreshed with the updated data for its horse.
			if ((statusMode == true) && (targetHorseindex >= 0) && (panelHorseStatus != null))
			{
				FarmStatusBase horseStatus		= panelHorseStatus.GetComponent<FarmStatusBase>();
				horseStatus.setStatus(horseData[targetHorseindex]);
			}
			// Season textures are reapplied only in farm idle; otherwise changeHomeModelFarm
			// applies them when the farm is shown again.
			if (modelChangeStep == 0)
			{
				changeSeasonFarmModel();
			}

			int		modelChangeIndex	= -1;
			if (scriptFarm.infoStablingArray.Count > 0)
			{
				modelChangeIndex		= int.Parse(scriptFarm.infoStablingArray[0].ToString());
			}
			// The events form a priority chain, and only the first matching condition is queued
			// per reply. For example, a login bonus is not queued while a GO_TITLE event is
			// present.
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.GO_TITLE))
			{
				eventManager.pushGoTitle();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.GO_WEB_VIEW))
			{
				eventManager.pushGoWebView();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.LOGIN_BONUS) && (DataManager.Instance.appInfo.appleCheckFlag == false))
			{
				// The login bonus is queued only while appleCheckFlag is false.
				eventManager.pushGoginBonus();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.LOGIN_INFO) && DataManager.Instance.appInfo.informationFlag)
			{
				// Login info is queued only while informationFlag is set.
				eventManager.pushGoLoginInfo();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.WEEK_EVENT_HORSE_MOTHER_SALE))
			{
				eventManager.pushHorseMotherSale();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.WEEK_EVENT_HORSE_CHILD_SALE))
			{
				eventManager.pushHorseChildSale();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.WEEK_EVENT_HORSE_RACE_RETIRE))
			{
				eventManager.pushHorseRaceRetire();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.HOME_EXTENTION))
			{
				eventManager.pushErrorHomeExtension();
			}
			else
			if (scriptFarm.secretaryMissionRewardLv != -1)
			{
				// A reward level other than -1 queues the secretary reward with that level and the
				// main step read from the secretary manager.
				int	newStep		= scriptFarm.secretaryMissionRewardLv;
				int	oldStep		= secretaryManager.getStep(FarmSecretaryManager.STEP.MAIN);
				eventManager.pushSecretaryReward(newStep, oldStep);
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.ONLINE_RACE_OPEN))
			{
				eventManager.pushGoOnlineRaceOpen();
			}
			else
			if (scriptFarm.inStableMessageIndex != -1)
			{
				eventManager.pushInStableMessage(scriptFarm.inStableMessageIndex);
			}
			else
			if (scriptFarm.breedingMessageIndex != -1)
			{
				UnityEngine.Debug.Log("aaaaaaaaaaaaaa");
				eventManager.pushBreedingMessage(scriptFarm.breedingMessageIndex);
			}
			else
			if (scriptFarm.horseComment != null)
			{
				UnityEngine.Debug.Log("aaaaaaaaaaaaaa");
				eventManager.pushHorseComment(scriptFarm.horseComment);
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.ERROR_CP_USE_ITEM))
			{
				eventManager.pushErrorAPUseItem();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.ERROR_CP_BUY_ITEM))
			{
				eventManager.pushErrorAPBuyItem();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.HORSE_TRAINING_REFRESH))
			{
				eventManager.pushGoHorseTrainingRefresh();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.GO_RACE_OFFLINE))
			{
				eventManager.pushGoRaceOffline(scriptFarm.selectedRaceId);
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.HORSE_RECOVER))
			{
				eventManager.pushGoHorseRecover();
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.HORSE_REFRESH))
			{
				eventManager.pushGoHorseRefresh(-1);
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.OVERSEA_RACE))
			{
				// An oversea race event is queued only in a month RaceAllManager accepts.
				// Otherwise nothing from the chain is queued for this reply.
				int		month			= DataManager.Instance.calender.month;
				if (RaceAllManager.isOverseaRaceMonth(month))
				{
					eventManager.pushOverseaRace();
				}
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.GO_BORN))
			{
				UnityEngine.Debug.Log("aaaaaaaaaaaaaa");
				eventManager.pushGoBorn();
			}
			else
			if (scriptFarm.goHorseStatusIndex != -1)
			{
				UnityEngine.Debug.Log("aaaaaaaaaaaaaa");
				eventManager.pushGoHorse(scriptFarm.goHorseStatusIndex);
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.TROPHY))
			{
				// Trophy events are queued only after the tutorial is complete.
				if (scriptFarm.tutorialStep >= Tutorial.STEP_MAX)
				{
					eventManager.pushTrophy();
				}
			}
			else
			if (scriptFarm.isEvent((int)FarmEventManager.EVENT_ID.RACE_VICTORY))
			{
				eventManager.pushRaceVictory();
			}
		}
	}

	/// <summary>
	/// Rebuilds the horse slots from the reply. Three passes order the horses as broodmares, then
	/// STATE.BEFORE horses, then racehorses, each kind capped. Slot i keeps its model if id, state,
	/// model name and horse name all match; otherwise the model and icon are replaced. New models
	/// are placed from the level tables, pending actions are counted, the selection is clamped,
	/// leftover slots are cleared, and the calendar highlight starts when nothing needs action.
	/// </summary>
	private void recvInformationHorse(HttpConnectionFarm	scriptFarm)
	{
		ArrayList	farmArray	= new ArrayList();
		int			areaCount;
		int		ii;
		int		motherCount		= 0;
		for (ii = 0;ii < scriptFarm.horse.Count;ii++)
		{
			Hashtable	ht = scriptFarm.horse[ii] as Hashtable;
			// Broodmares beyond HORSE_BREEDING_MAX are logged and skipped; horses of any other
			// state are never added.
			if (int.Parse(ht["state"] as string) == (int)HorseBase.STATE.BROODMARE)
			{
				if (motherCount < HORSE_BREEDING_MAX)
				{
					farmArray.Add(ht);
					motherCount++;
				}
				else
				{
					UtilityFunction.debugLog("[ERROR] LayerFarmStableStatus.cs recv breeding horse over");
				}
			}
		}
		int		childrenCount	= 0;
		for (ii = 0;ii < scriptFarm.horse.Count;ii++)
		{
			Hashtable	ht = scriptFarm.horse[ii] as Hashtable;
			if (int.Parse(ht["state"] as string) == (int)HorseBase.STATE.BEFORE)
			{
				if (childrenCount < HORSE_FARM_MAX)
				{
					farmArray.Add(ht);
					childrenCount++;
				}
				else
				{
					UtilityFunction.debugLog("[ERROR] LayerFarmStableStatus.cs recv farm horse over");
				}
			}
		}
		int		stableCount	= 0;
		for (ii = 0;ii < scriptFarm.horse.Count;ii++)
		{
			Hashtable	ht = scriptFarm.horse[ii] as Hashtable;
			if (int.Parse(ht["state"] as string) == (int)HorseBase.STATE.RACEHORSE)
			{
				if (stableCount < HORSE_STABLE_MAX)
				{
					farmArray.Add(ht);
					stableCount++;
				}
				else
				{
					UtilityFunction.debugLog("[ERROR] LayerFarmStableStatus.cs recv race horse over");
				}
			}
		}

		// Counters reset before placement. motherIndex and childrenIndex count farm spots, and
		// placeIndex starts at the first stall for the stable level, so stableLv 2 starts at place
		// 2.
		panelCommandHorseCount	= 0;
		int			motherIndex	= 0;
		int			childrenIndex	= 0;
		int			placeIndex	= stableLvIndex[stableLv - 1];
		DataManager.Instance.appInfo.restActionCount	= 0;
		stableCountNow			= 0;
		// Once one slot is replaced, every later slot is replaced too. Their models, icons and
		// placeIndex values are then created afresh in the new order.
		bool		boolXXX		= false;
		for (areaCount = 0;areaCount < farmArray.Count;areaCount++)
		{
			Hashtable	ht = farmArray[areaCount] as Hashtable;
			int		state		= int.Parse(ht["state"] as string);
			bool			refreshObject	= true;
			// Models are found by prefab clone name plus the two-digit slot number, adult first
			// and then baby.
			string			findObjectName	= "horseAdultHi(Clone)" + areaCount.ToString("D2");
			Transform		trnstFind		= world.transform.FindChild(findObjectName);
			if (trnstFind == null)
			{
				findObjectName	= "horseBabyHi(Clone)" + areaCount.ToString("D2");
				trnstFind		= world.transform.FindChild(findObjectName);
			}
			if (trnstFind != null)
			{
				// The model name depends on state, age and the reply's date, so a horse that grows
				// into a different model gets rebuilt.
				string		newModel	= UtilityProject.getHorseModelName(state, int.Parse(ht["age"] as string), int.Parse(scriptFarm.date));
				if ((horseData[areaCount].Status.Id == int.Parse(ht["horse_id"] as string)) &&
					(horseData[areaCount].Status.State == (int)state) && 
					(newModel.CompareTo(horseData[areaCount].modelName) == 0) &&
					(horseData[areaCount].Status.Name == (ht["name"] as string)) &&
					(boolXXX == false))
				{
					refreshObject	= false;
				}
				else
				{
					Destroy(trnstFind.gameObject);
					horseIconPanel.delIcon(areaCount);
					boolXXX			= true;
				}
			}
			if (refreshObject == true)
			{
				string		parentName		= string.Empty;
				// STATE.BEFORE horses and broodmares go under HorseFarm, and racehorses under
				// HorseStable.
				switch (state)
				{
				case	(int)HorseBase.STATE.BEFORE:
					{
						parentName	= "HorseFarm";
					}
					break;
				case	(int)HorseBase.STATE.RACEHORSE:
					{
						parentName	= "HorseStable";
					}
					break;
				case	(int)HorseBase.STATE.BROODMARE:
					{
						parentName	= "HorseFarm";
					}
					break;
				}


				string		modelName		= UtilityProject.getHorseModelName(state, int.Parse(ht["age"] as string), int.Parse(scriptFarm.date));
				HorseBase	horse			= HorseBase.createHorse(ht, world.transform, parentName, modelName);
				if (horse != null)
				{
					horseData[areaCount]		= horse;
					// This slot suffix is how sceneInterrupted and later refreshes find the model.
					horse.HorseObject.name		+= areaCount.ToString("D2");
					horse.changeLayer(8);
					horse.HorseObject.transform.localScale	= new Vector3(1.0f, 1.0f, 1.0f);
					if (state != (int)HorseBase.STATE.RACEHORSE)
					{
						// Farm horses take the next spot of their kind for the current farm level.
						// For example, the second broodmare on a level 3 farm uses
						// farmMotherPos[2,1]: position (5, -4.5, -15) and yaw 330.
						int		farmLvIndex				= farmLv - 1;
						if (state == (int)HorseBase.STATE.BROODMARE)
						{
							horse.HorseObject.transform.localPosition	= new Vector3(farmMotherPos[farmLvIndex,motherIndex,0], farmMotherPos[farmLvIndex,motherIndex,1], farmMotherPos[farmLvIndex,motherIndex,2]);
							horse.HorseObject.transform.eulerAngles		= new Vector3(0.0f, farmMotherPos[farmLvIndex,motherIndex,3], 0.0f);
							horse.Status.placeIndex						= motherIndex;
							motherIndex++;
						}
						else
						{
							horse.HorseObject.transform.localPosition	= new Vector3(farmChildrenPos[farmLvIndex,childrenIndex,0], farmChildrenPos[farmLvIndex,childrenIndex,1], farmChildrenPos[farmLvIndex,childrenIndex,2]);
							horse.HorseObject.transform.eulerAngles		= new Vector3(0.0f, farmChildrenPos[farmLvIndex,childrenIndex,3], 0.0f);
							horse.Status.placeIndex						= childrenIndex;
							childrenIndex++;
						}
					}
					else
					{
						// Racehorses take consecutive stalls from the level's first place. Their
						// yaw is randomised within 5 degrees of the stall's value, so a 270 stall
						// gives 265 to 275.
						horse.HorseObject.transform.localPosition	= new Vector3(stableRacePos[placeIndex,0], stableRacePos[placeIndex,1], stableRacePos[placeIndex,2]);
						float		dir				= (float)stableRacePos[placeIndex,3] - 5.0f;
						dir						= dir + Random.Range(0.0f, 10.0f);
						horse.HorseObject.transform.eulerAngles		= new Vector3(0.0f, dir, 0.0f);
						horse.Status.placeIndex						= placeIndex;
						placeIndex++;
						stableCountNow++;
					}
				}
				horseIconPanel.addIcon(areaCount);
			}
			else
			{
				// A kept model keeps its placeIndex while its status is replaced. The spot
				// counters still advance, so any horse placed after it takes the following spot.
				int			oldPlaceIndex	= horseData[areaCount].Status.placeIndex;
				HorseBase.STATUS		s		= HorseBase.getStatus(ht);
				s.placeIndex				= oldPlaceIndex;
				horseData[areaCount].Status	= s;

				if (state == (int)HorseBase.STATE.RACEHORSE)
				{
					// Kept racehorses get their animation mode set to match the current status
					// mode.
					horseData[areaCount].changeAnimeMode(statusMode);
				}

				if (state != (int)HorseBase.STATE.RACEHORSE)
				{
					if( state == (int)HorseBase.STATE.BROODMARE)
					{
						motherIndex++;
					}
					else
					{
						childrenIndex++;
					}
				}
				else
				{
					placeIndex++;
					stableCountNow++;
				}
			}
			horseIconPanel.setStatus(areaCount, horseData[areaCount].Status);
			HorseBase.STATUS	status	= horseData[areaCount].Status;
			// restActionCount counts pending actions. A racehorse with restCount 0 adds one if
			// TrainingFlag is 0 and one more if it may join a race. A broodmare in its breeding
			// month adds one, and so does a STATE.BEFORE horse whose age has reached its stable
			// age.
			if ((state == (int)HorseBase.STATE.RACEHORSE) && (status.restCount == 0))
			{
				if (status.TrainingFlag == 0)
				{
					DataManager.Instance.appInfo.restActionCount	+= 1;
				}
				if (status.RaceJoinFlag == ((int)HttpConnectionFarmGetHorseInfo.RACE_JOIN_FLAG.POSSIBLE))
				{
					DataManager.Instance.appInfo.restActionCount	+= 1;
				}
			}
			if ((state == (int)HorseBase.STATE.BROODMARE) && (horseData[areaCount].checkBreedingMonth() == true))
			{
				DataManager.Instance.appInfo.restActionCount += 1;
			}
			if ((state == (int)HorseBase.STATE.BEFORE) && (status.Age >= UtilityFunction.getDateToAge(status.stableDate)))
			{
				DataManager.Instance.appInfo.restActionCount += 1;
			}

			panelCommandHorseCount++;
		}
		// When no horses are left while the stable is showing, the farm is switched in directly.
		if ((panelCommandHorseCount == 0) && (modelChangeStep == 10))
		{
			changeHomeModelFarm();
		}
		// Clamps the selection to the new count. Slot 7 with 5 horses becomes 4; with no horses it
		// becomes -1; and -1 becomes 0 once a horse exists.
		if (targetHorseindex > (areaCount - 1))
		{
			targetHorseindex		= areaCount - 1;
		}
		if (targetHorseindex >= panelCommandHorseCount)
		{
			targetHorseindex		= panelCommandHorseCount - 1;
		}
		if ((targetHorseindex < 0) && (panelCommandHorseCount >= 1))
		{
			targetHorseindex		= 0;
		}
		setHorseActive();

		// Sends current and maximum counts per kind: broodmares against farmLv, STATE.BEFORE
		// horses against farmLv * 3, racehorses against the server's stable maximum, plus the
		// server's level limits.
		horseIconPanel.setCount(farmLv, stableLv,
								motherIndex, farmLv * 1,
								childrenIndex, farmLv * 3,
								stableCountNow, stableCountMax,
								scriptFarm.farmLvLimit, scriptFarm.stableLvLimit);

		// areaCount continues from the loaded count, so every slot after it up to 31 loses its
		// model and icon.
		for (;areaCount < horseData.Length;areaCount++)
		{
			string		findObjectName	= "horseAdultHi(Clone)" + areaCount.ToString("D2");
			Transform	trnstFind		= world.transform.FindChild(findObjectName);
			if (trnstFind != null)
			{
				Destroy(trnstFind.gameObject);
			}
			findObjectName	= "horseBabyHi(Clone)" + areaCount.ToString("D2");
			trnstFind		= world.transform.FindChild(findObjectName);
			if (trnstFind != null)
			{
				Destroy(trnstFind.gameObject);
			}
			horseIconPanel.delIcon(areaCount);
		}
		horseIconPanel.setHorseCountWindowPosition();

		// After the tutorial, zero pending actions starts a looping wave effect on the calendar,
		// replacing any earlier one.
		if (scriptFarm.tutorialStep >= Tutorial.STEP_MAX)
		{
			if (DataManager.Instance.appInfo.restActionCount == 0)
			{
				if (calenderEffectItem != null)
				{
					calenderEffectItem.stopEffect();
					calenderEffectItem = null;
				}
				Vector3	wavePos					= new Vector3(265, 255, -10);
				Vector3	scale					= new Vector3(7.0625f, 5.3125f, 1.0f);
				Vector3	brightnessScale			= new Vector3(21.1875f, 15.9375f, 1.0f);
				calenderEffectItem = EffectManager.Instance.startEffect(EffectManager.TYPE.WAVE, wavePos, scale, brightnessScale, 0.5f, transform.FindChild("layerFarmMenu/Anchor(Up)/Calendar"), EffectManager.MODE.LOOP);
			}
		}
	}

	/// <summary>
	/// Creates one banner per entry, 640 units apart, in the scroll object if there is one and on
	/// the panel otherwise. The first banner drops its left arrow and the last its right arrow, so
	/// a single banner has neither. The slideshow component is added only once.
	/// </summary>
	private void recvInformationBanner(HttpConnectionFarm scriptFarm)
	{
		for (int ii = 0;ii < scriptFarm.banner.Count;ii++)
		{
			GameObject	bannerPrefab		= (GameObject)Instantiate(Resources.Load("prefabs/layers/layerFarm/parts/FarmBanner"));
			Transform	scrollTransform		= panelBanner.transform.Find("scrollObject");
			if (scrollTransform != null)
			{
				bannerPrefab.transform.parent					= scrollTransform.transform;
			}
			else
			{
				bannerPrefab.transform.parent					= panelBanner.transform;
			}
			bannerPrefab.transform.localPosition			= new Vector3(640 * ii, 0, 0);
			bannerPrefab.transform.localScale				= new Vector3(1.0f, 1.0f, 1.0f);
			FarmBanner		farmBanner						= bannerPrefab.GetComponent<FarmBanner>();
			Hashtable		newsData						= scriptFarm.banner[ii] as Hashtable;
			farmBanner.setBunnerInfo(newsData);

			if (ii == 0)
			{
				GameObject	arrowL	= bannerPrefab.transform.Find("Sprite (FarmBannerArrowL)").gameObject;
				Destroy(arrowL);
			}
			if (ii == scriptFarm.banner.Count - 1)
			{
				GameObject	arrowR	= bannerPrefab.transform.Find("Sprite (FarmBannerArrowR)").gameObject;
				Destroy(arrowR);
			}
		}
		if (panelBanner.GetComponent<UISlideShowComponent>() == null)
		{
			panelBanner.AddComponent<UISlideShowComponent>();
		}
	}

	/**
	 * ゲーム終了確認
	 */
	public void goTitleCallBack(Dialog.BUTTON type)
	{
		// Confirming clears events, starts the loading display and lets Update change scene on the
		// third frame.
		if (type == Dialog.BUTTON.OK )
		{
			eventManager.clearEventFlag();
			goTitleFlag		= true;
			goTitleCount	= 0;
			SceneManager.Instance.nowLoadingStart();
		}
	}

	/**
	 * レースオフライン
	 */
	public	void	goRaceOffline()
	{
		// Clears events, stops the music, disables the current scene and pushes the race scene on
		// top.
		eventManager.clearEventFlag();
		SoundManager.stopBgm(1.0f);
		SceneManager.Instance.disable();
		SceneManager.Instance.push("SceneRaceMain");
	}

	/**
	 * オンラインレースチュートリアル終了
	 */
	public	void	sendOnlineRaceTutolialFinish()
	{
		// Reports the online race tutorial as finished. The reply requests a refresh through
		// homeUpdateFlag.
		HttpConnectionFarmOnlineRaceTutorialFinish scriptDialog = new HttpConnectionFarmOnlineRaceTutorialFinish();
		scriptDialog.initSendData();
		HttpConnection.CallBack callback			= new HttpConnection.CallBack(sendOnlineRaceTutolialFinishCallBack);
		LayerConnection.ConnectionStart(scriptDialog, callback);
	}
	
	public	void	sendOnlineRaceTutolialFinishCallBack(HttpConnectionScriptBase script)
	{
		setSendNextWeekFlag();
	}

	public	void	clearEventFlag()
	{
		eventManager.clearEventFlag();
	}

	private void goRecoverActionPoint(string str)
	{
		// Fetches info for item 100010 and shows the item-use dialog. Choosing OK sends a refresh
		// that advances by the menu's week count.
		HttpConnectionFarmGetItemInfo    script		= new HttpConnectionFarmGetItemInfo();
		script.initSendData(100010);
		HttpConnection.CallBack			callback	= new HttpConnection.CallBack(recvGetItemInfo);
		LayerConnection.ConnectionStart(script, callback);
	}
	
	private	void	recvGetItemInfo(HttpConnectionScriptBase script)
	{
		HttpConnectionFarmGetItemInfo	scriptGetItem	= (HttpConnectionFarmGetItemInfo)script;
		DialogItemUse.start(gameObject, -300, scriptGetItem.itemInfo, -1, 0, null, "callBackUseItem");
	}
	
	private	void	callBackUseItem(DialogItemUse.BUTTON type)
	{
		if (type == DialogItemUse.BUTTON.OK)
		{
			sendNextWeek(farmMenu.getNextWeekCount());
		}
	}

	////////////////////////
	// ステータスレイヤー //
	private void	goInStabelMessage(int horseId)
	{
		// Selects the horse with horseId, scrolls the strip only if the selection changed, opens
		// its status and shows a fixed message. Closing the message requests a refresh.
		int		oldIndex	= targetHorseindex;
		targetHorseindex	= getHorseIndex(horseId);
		if (oldIndex != targetHorseindex)
		{
			commandPanelMoveIndex(targetHorseindex);
		}
		changeStatusMode(true);

		string[]	talkString	= { Localiz.str[281] };
		GameObject	comment		= Comment.start(panelAnchorUp, -150, talkString, "common_message_face_1_0", true);
		comment.transform.localPosition		= new Vector3(0.0f, 707.0f, -150.0f);
		Comment scriptComment   = comment.GetComponent<Comment>();
		scriptComment.setCallBack(gameObject, "callBackEventMessage");
	}
	/// <summary>
	/// Same flow as goInStabelMessage, with a different message and face.
	/// </summary>
	private	void	goBreedingMessage(int horseId)
	{
		int		oldIndex	= targetHorseindex;
		targetHorseindex	= getHorseIndex(horseId);
		if (oldIndex != targetHorseindex)
		{
			commandPanelMoveIndex(targetHorseindex);
		}
		changeStatusMode(true);

		string[]	talkString	= { Localiz.str[282] };
		GameObject	comment		= Comment.start(panelAnchorUp, -150, talkString, "common_message_face_2_0", true);
		comment.transform.localPosition		= new Vector3(0.0f, 707.0f, -150.0f);
		Comment scriptComment   = comment.GetComponent<Comment>();
		scriptComment.setCallBack(gameObject, "callBackEventMessage");
	}
	/// <summary>
	/// Reads the horse id, kind and same-list from argData by HERFDATA index; the rest flag is read
	/// only when argData has four or more entries. A horse id of -1 is logged and ignored.
	/// Otherwise the horse is selected and a training-refresh dialog opens with its status.
	/// </summary>
	private	void	goHorseTrainingRefresh(ArrayList	argData)
	{
		int				horseId		= (int)argData[(int)HERFDATA.HORSE_ID];
		int				kind		= (int)argData[(int)HERFDATA.KIND];
		ArrayList		same		= (ArrayList)argData[(int)HERFDATA.SAME];
		bool			rest		= false;
		if (argData.Count >= 4)
		{
			rest		= (bool)argData[(int)HERFDATA.REST];
		}

		if (horseId == -1)
		{
			UtilityFunction.debugLog("LayerFarmStableStatus::goHorseTrainingRefresh horseId = " + horseId);
			return;
		}

		int				oldIndex	= targetHorseindex;
		targetHorseindex			= getHorseIndex(horseId);
		if (oldIndex != targetHorseindex)
		{
			commandPanelMoveIndex(targetHorseindex);
		}
		changeStatusMode(true);

		HorseBase.STATUS		status		= horseData[targetHorseindex].Status;
		DialogRecover.start(DialogRecover.MODE.TRAINING_REFRESH, gameObject, -150, horseId, kind, same,
							status, rest);
	}
	/// <summary>
	/// The recover dialog follows the same selection steps, without the -1 check and with rest
	/// always false.
	/// </summary>
	private	void	goHorseRecover(ArrayList	argData)
	{
		int				horseId		= (int)argData[(int)HERFDATA.HORSE_ID];
		int				kind		= (int)argData[(int)HERFDATA.KIND];
		ArrayList		same		= (ArrayList)argData[(int)HERFDATA.SAME];

		int				oldIndex	= targetHorseindex;
		targetHorseindex			= getHorseIndex(horseId);
		if (oldIndex != targetHorseindex)
		{
			commandPanelMoveIndex(targetHorseindex);
		}
		changeStatusMode(true);

		HorseBase.STATUS		status		= horseData[targetHorseindex].Status;
		DialogRecover.start(DialogRecover.MODE.RECOVER, gameObject, -150, horseId, kind, same,
							status, false);
	}
	/// <summary>
	/// The refresh dialog also passes the EXTEND entry. It is read before the -1 check, so argData
	/// must hold it in every case.
	/// </summary>
	private	void	goHorseRefresh(ArrayList	argData)
	{
		int				horseId		= (int)argData[(int)HERFDATA.HORSE_ID];
		int				kind		= (int)argData[(int)HERFDATA.KIND];
		ArrayList		same		= (ArrayList)argData[(int)HERFDATA.SAME];
		bool			rest		= false;
		if (argData.Count >= 4)
		{
			rest		= (bool)argData[(int)HERFDATA.REST];
		}
		int				value		= (int)argData[(int)HERFDATA.EXTEND];

		if (horseId == -1)
		{
			UtilityFunction.debugLog("LayerFarmStableStatus::goHorseRefresh horseId = " + horseId);
			return;
		}

		int				oldIndex	= targetHorseindex;
		targetHorseindex			= getHorseIndex(horseId);
		if (oldIndex != targetHorseindex)
		{
			commandPanelMoveIndex(targetHorseindex);
		}
		changeStatusMode(true);

		HorseBase.STATUS		status		= horseData[targetHorseindex].Status;
		DialogRecover.start(DialogRecover.MODE.REFRESH, gameObject, -150, horseId, kind, same,
							status, rest, value);
	}
	/// <summary>
	/// An unknown horseId leaves everything unchanged. Otherwise an open status panel is refreshed
	/// at once and a home refresh is requested for the next Update.
	/// </summary>
	public	void	goSelectHorse(int horseId)
	{
		int				oldIndex	= targetHorseindex;
		int				newIndex	= getHorseIndex(horseId);
		if (newIndex == -1)
		{
			return;
		}
		targetHorseindex			= newIndex;
		if (oldIndex != targetHorseindex)
		{
			commandPanelMoveIndex(targetHorseindex);
		}
		changeStatusMode(true);

		if (panelHorseStatus != null)
		{
			FarmStatusBase horseStatus		= panelHorseStatus.GetComponent<FarmStatusBase>();
			horseStatus.setStatus(horseData[targetHorseindex]);
		}

		DataManager.Instance.appInfo.homeUpdateFlag	= true;
	}

	/// <summary>
	/// Shows a horse's comment and sets what closing it does. Key no_race sends a flag request;
	/// retire leads to retirement for a racehorse or to the sell dialog for any other horse; any
	/// other key sets no callback. ht is kept in eventHorseComment for those callbacks.
	/// </summary>
	private	void	goHorseComment(Hashtable	ht)
	{
		eventHorseComment			= ht;
		string		key				= (string)ht["key"];
		int			horseId			= int.Parse((string)ht["id"]);
		string		facePath		= (string)ht["face"];
		string		comment			= (string)ht["comment"];

		int			oldIndex		= targetHorseindex;
		targetHorseindex			= getHorseIndex(horseId);
		if (oldIndex != targetHorseindex)
		{
			commandPanelMoveIndex(targetHorseindex);
		}
		changeStatusMode(true);

		string[]	talkString	= { comment };
		GameObject	commentObj	= Comment.start(panelAnchorUp, -150, talkString, facePath, true);
		commentObj.transform.localPosition	= new Vector3(0.0f, 707.0f, -150.0f);
		Comment		scriptComment	= commentObj.GetComponent<Comment>();
		if (key == "no_race")
		{
			scriptComment.setCallBack(gameObject, "callBackHorseComment");
		}
		if (key == "retire")
		{
			HorseBase	horseBase	= horseData[targetHorseindex];
			if (horseBase.Status.State == (int)HorseBase.STATE.RACEHORSE)
			{
				scriptComment.setCallBack(gameObject, "callBackHorseCommentRetire");
			}
			else
			{
				scriptComment.setCallBack(gameObject, "callBackHorseCommentSell");
			}
		}
	}
	/// <summary>
	/// Posts the comment key and horse id, and the reply requests a refresh. eventHorseComment is
	/// cleared right after sending.
	/// </summary>
	private void	callBackHorseComment()
	{
		string			key				= (string)eventHorseComment["key"];
		int				horseId			= int.Parse((string)eventHorseComment["id"]);
		HttpConnectionFarmHorseCommentSetFlag					script					= new HttpConnectionFarmHorseCommentSetFlag();
		script.initSendData(key, horseId);
		HttpConnection.CallBack		callback				= new HttpConnection.CallBack(recvHorseComment);
		LayerConnection.ConnectionStart(script, callback);
		eventHorseComment	= null;
	}

	/// <summary>
	/// For a female horse, asks the server whether she can enter as a broodmare;
	/// recvCheckEnterBroodmare handles the reply.
	/// </summary>
	private void	callBackHorseCommentRetire()
	{
		HorseBase		horse	= horseData[targetHorseindex];
		if (horse.Status.Sex == Define.HORSE_GENDER_MALE)
		{
			if (horse.Status.G1Win > 0)
			{
			}
		}
		else if (horse.Status.Sex == Define.HORSE_GENDER_FEMALE)
		{
			HttpConnectionCheckEnterBroodmare	script;
			script					= new HttpConnectionCheckEnterBroodmare();
			script.initSendData();
			HttpConnection.CallBack		callback				= new HttpConnection.CallBack(recvCheckEnterBroodmare);
			LayerConnection.ConnectionStart(script, callback);
		}
	}
	/// <summary>
	/// Opens the sell dialog on the status panel when one is open, then drops the stored comment.
	/// </summary>
	private	void	callBackHorseCommentSell()
	{
		if (panelHorseStatus != null)
		{
			FarmStatusBase	statusBase	= panelHorseStatus.GetComponent<FarmStatusBase>();
			statusBase.sellDialog();
		}
		eventHorseComment	= null;
	}

	/// <summary>
	/// Return code 2 shows a comment, using the face from the stored horse comment, and asks for
	/// confirmation. Any other code goes straight to the sell dialog. eventHorseComment must still
	/// be set when this runs.
	/// </summary>
	private void	recvCheckEnterBroodmare(HttpConnectionScriptBase script)
	{
		HttpConnectionCheckEnterBroodmare script2 = (HttpConnectionCheckEnterBroodmare)script;
		HorseBase	horse	= horseData[targetHorseindex];

		if (script2.returnCode == 2)
		{
			string[]	talkString	= { "[00FF00]" + horse.Status.Name + Localiz.str[283] };
			string		facePath	= (string)eventHorseComment["face"];
			GameObject	commentObj	= Comment.start(panelAnchorUp, -150, talkString, facePath, true);
			commentObj.transform.localPosition	= new Vector3(0.0f, 707.0f, -150.0f);
			Dialog.start(gameObject, -200, Dialog.STYLE.OK_NG, Localiz.str[284], "callBackEnterBroodmare", null);
		}
		else
		{
			callBackHorseCommentSell();
		}
	}
	/// <summary>
	/// OK registers the selected horse as a broodmare and refreshes on reply. Any other choice
	/// opens the sell dialog.
	/// </summary>
	void	callBackEnterBroodmare(DialogItemUse.BUTTON type)
	{
		HorseBase		horse	= horseData[targetHorseindex];
		if (type == DialogItemUse.BUTTON.OK)
		{
			HttpConnectionEnterBroodmare	script					= new HttpConnectionEnterBroodmare();
			script.initSendData(horse.Status.Id);
			HttpConnection.CallBack		callback				= new HttpConnection.CallBack(recvEnterBroodmare);
			LayerConnection.ConnectionStart(script, callback);
		}
		else
		{
			callBackHorseCommentSell();
		}
	}
	private void	recvEnterBroodmare(HttpConnectionScriptBase script)
	{
		callBackEventMessage();
	}
	private void	recvHorseComment(HttpConnectionScriptBase script)
	{
		callBackEventMessage();
	}
	/// <summary>
	/// Requests a refresh on the next Update.
	/// </summary>
	private void	callBackEventMessage()
	{
		DataManager.Instance.appInfo.homeUpdateFlag			= true;
	}

	/// <summary>
	/// Strip touch handling, run once per frame. A touch starts a swipe only inside the band 324
	/// &lt; y &lt; 464 of the bottom-anchored position. While held, the strip follows the finger's
	/// X offset. On release the fling speed is the X change across the recorded history. With no
	/// swipe and no touch, the strip glides and snaps and the centred icon is selected.
	/// </summary>
	private void	horseCommandSwipe()
	{
		Vector2		touchPos	= new Vector2(0.0f, 0.0f);
		float		oldRecode	= 0.0f;
		if (swipeFlag == false)
		{
			if ((ResolutionSupport.checkTouch() == true) && (SceneManager.Instance.hasLayerNowLoading() == false))
			{
				touchPos			= ResolutionSupport.getTouchPosBottom();
				const	float		NO_TOUCH_TOP		= 324.0f;
				const	float		NO_TOUCH_BOTTOM		= 464.0f;
				if ((NO_TOUCH_TOP < touchPos.y) && (touchPos.y < NO_TOUCH_BOTTOM))
				{
					swipeFlag			= true;
					swipeStartPos		= touchPos;
					swipeLastPos		= touchPos;
					PanelCcommnadPosX	= panelHorseIcon.transform.localPosition.x;
				}
			}
			else
			{
				commandPanelAutoMove();
				commandPanelSelect();
			}
		}
		else
		{
			if (ResolutionSupport.checkTouch() == true)
			{
				touchPos	= ResolutionSupport.getTouchPosBottom();
				swipeLastPos	= touchPos;
				Vector2		dir				= new Vector2(swipeLastPos.x - swipeStartPos.x, swipeLastPos.y - swipeStartPos.y);
				// The strip follows the drag; starting at X -160 and dragging 50 left puts it at
				// -210.
				float		ctrlX			= PanelCcommnadPosX + dir.x;
				panelHorseIcon.transform.localPosition	= new Vector3(ctrlX, 0.0f, 0.0f);
				oldRecode	= touchPos.x;
			}
			else
			{
				swipeFlag		= false;
				// A 0 in the oldest entry, as left by frames without a drag, means the drag was
				// too short to measure, so no fling is set.
				if (panelCommandOldPosX[0] != 0.0f)
				{
					// For example, touches at 100, 130, 170 and 220 give a speed of 120.
					panelCommandThrowSpeed			= panelCommandOldPosX[PANEL_COMMAND_OLD_POS_COUNT - 1] - panelCommandOldPosX[0];
				}
			}
		}
		// The history shifts by one every frame, including frames without a touch.
		for (int ii = 0;ii < PANEL_COMMAND_OLD_POS_COUNT - 1;ii++)
		{
			panelCommandOldPosX[ii]			= panelCommandOldPosX[ii + 1];
		}
		panelCommandOldPosX[PANEL_COMMAND_OLD_POS_COUNT - 1]
										= oldRecode;
	}

	/// <summary>
	/// Ends a swipe without measuring a fling.
	/// </summary>
	public void	cancelSwipe()
	{
		swipeFlag	= false;
	}

	/// <summary>
	/// Moves the strip one frame toward rest. A fling moves it by speed / 10 and reduces the speed
	/// by the larger of 12 and |speed| / 10 until it reaches 0, so 300 moves 30, then 27, then
	/// 24.3. Without a fling, a strip right of 0 is pulled back by up to 48, one past the last slot
	/// is pushed right by 48, and in between it snaps to the nearer slot by up to 6 per frame.
	/// </summary>
	private void	commandPanelAutoMove()
	{
		float		distance		= PANEL_COMMAND_DISTANCE;
		Vector3		pos				= panelHorseIcon.transform.localPosition;
		// C# gives the remainder the dividend's sign, so for the usual negative X modNum lies in
		// (-160, 0]; -330 gives -10.
		float		modNum			= pos.x % distance;
		float		setNum			= 0.0f;

		if (panelCommandThrowSpeed != 0.0f)
		{
			pos.x					= pos.x + (panelCommandThrowSpeed / 10.0f);
			panelHorseIcon.transform.localPosition	= pos;
			float		power		= 12.0f;
			if ((Mathf.Abs(panelCommandThrowSpeed) / 10.0f) > power)
			{
				power				= Mathf.Abs(panelCommandThrowSpeed) / 10.0f;
			}
			if (Mathf.Abs(panelCommandThrowSpeed) > power)
			{
				if (panelCommandThrowSpeed > 0)
				{
					panelCommandThrowSpeed	-= power; 
				}
				else
				{
					panelCommandThrowSpeed	+= power; 
				}
			}
			else
			{
				panelCommandThrowSpeed	= 0.0f;
			}
		}
		else if ((modNum < -1.0f) || (1.0f < modNum) || (0.0f < pos.x))
		{
			modNum					= Mathf.Abs(modNum);
			if (0 < pos.x)
			{
				if (HORSE_PANEL_MOVE_SPEED < pos.x)
				{
					setNum			= -HORSE_PANEL_MOVE_SPEED;
				}
				else
				{
					setNum			= -pos.x;
				}
			}
			else if ((panelCommandHorseCount - 1) * distance < -pos.x)
			{
				if ((panelCommandHorseCount - 1) * distance - pos.x > -HORSE_PANEL_MOVE_SPEED)
				{
					setNum		= HORSE_PANEL_MOVE_SPEED;
				}
				else if (panelCommandHorseCount > 0)
				{
					setNum		= ((panelCommandHorseCount - 1) * distance) + pos.x;
				}
				else
				{
					setNum		= modNum;
				}
			}
			else
			{
				// Within half a slot the strip moves right, toward zero, to the nearer slot; past
				// half it moves left. So -330 moves +6 to -324 and then +4 to -320, while -450
				// moves -6 a frame until it reaches -480.
				if (modNum < (distance / 2.0f))
				{
					if (HORSE_PANEL_MOVE_SPEED / 8.0f < modNum)
					{
						setNum	= HORSE_PANEL_MOVE_SPEED / 8.0f;
					}
					else
					{
						setNum	= modNum;
					}
				}
				else
				{
					if (HORSE_PANEL_MOVE_SPEED / 8.0f < distance - modNum)
					{
						setNum	= -(HORSE_PANEL_MOVE_SPEED / 8.0f);
					}
					else
					{
						setNum	= -(distance - modNum);
					}
				}
			}
			pos.x				= pos.x + setNum;
			panelHorseIcon.transform.localPosition	= pos;
		}
	}
	/// <summary>
	/// Selects the slot whose icon is centred and highlights it. An index is computed only when X
	/// is within 1 of a slot position: X = -320 gives (int)(-318 / 160 - 0.2) = -2, so slot 2,
	/// clamped to the loaded range. Between slots targetHorseindex becomes -1. The chosen icon is
	/// brightened, raised to y -50 and scaled to 1.25; the others are dimmed at y -70 and scale 1,
	/// each through a 0.05 s tween.
	/// </summary>
	public	void	commandPanelSelect()
	{
		float		distance		= PANEL_COMMAND_DISTANCE;
		Vector3		pos				= panelHorseIcon.transform.localPosition;
		float		modNum			= pos.x % distance;
		int			getIndex		= -1;
		if (panelCommandHorseCount > 0)
		{
			if ((-1.0f <= modNum) && (modNum <= 1.0f))
			{
				getIndex			= (int)(((pos.x + 2) / distance) - 0.2f) * -1;
				if (panelCommandHorseCount - 1 < getIndex)
				{
					getIndex		= panelCommandHorseCount - 1;
				}
				if (getIndex < 0)
				{
					getIndex		= 0;
				}
				else if (getIndex >= panelCommandHorseCount - 1)
				{
					getIndex		= panelCommandHorseCount - 1;
				}
			}
			targetHorseindex		= getIndex;
		}
		for (int ii = 0;ii < panelCommandHorseCount;ii++)
		{
			string		findName		= HORSE_ICON + ii.ToString("D2");
			GameObject	icon			= panelHorseIcon.transform.FindChild(findName).gameObject;
			Color		color			= new Color(0.5f, 0.5f, 0.5f, 1.0f);
			Vector3		iconPosition	= icon.transform.localPosition;
			iconPosition.y				= -70;
			Vector3		iconScale		= icon.transform.localScale;
			iconScale.x					= iconScale.y	= 1.0f;
			if (ii == getIndex)
			{
				color					= new Color(1.0f, 1.0f, 1.0f, 1.0f);
				iconPosition.y			= -50;
				iconScale.x				= iconScale.y	= 1.25f;
			}
			GameObject	buttonObj		= icon.transform.FindChild("Button/Background").gameObject;
			NGUISupport.changeSpriteColor(buttonObj, color);
			GameObject	horseObj		= icon.transform.FindChild("Sprite (iconHorse)").gameObject;
			NGUISupport.changeSpriteColor(horseObj, color);

			TweenPosition.Begin(icon, 0.05f, iconPosition);
			TweenScale.Begin(icon, 0.05f, iconScale);
		}
	}
	/// <summary>
	/// Jumps the strip so the given slot is centred: X = -160 * index, so 3 gives -480.
	/// </summary>
	private void commandPanelMoveIndex(int index)
	{
		float		distance		= PANEL_COMMAND_DISTANCE;
		Vector3		pos				= panelHorseIcon.transform.localPosition;
		pos.x					= -distance * index;
		panelHorseIcon.transform.localPosition	= pos;
	}

	/**
	 * 外部から home_lv が変更された時に再読み込みさせる
	 */
	public	void	changeHomeModelManager(int index, bool forceSwitch = false)
	{
		// Advances one step per call; Update calls it every frame. When locked and idle it does
		// nothing unless forceSwitch is set, but a fade already under way always runs to the end.
		if ((modelChangeLock == true) && (forceSwitch == false))
		{
			if ((modelChangeStep == 0) || (modelChangeStep == 10))
			{
				return;
			}
		}
		switch  (modelChangeStep)
		{
		// Farm idle. A racehorse target or forceSwitch starts the fade to the stable, with a
		// transparent plane and place set to STABLE. Otherwise, outside status mode, the camera
		// eases toward the horse, and the farm music is queued if needed.
		case 0:
			{
				if ((forceSwitch == true) || (horseData[index].Status.State == (int)HorseBase.STATE.RACEHORSE))
				{
					modelChangeStep		= 1;
					place				= PLACE.STABLE;
					fadePlane		= (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonFadePlane"));
					fadePlane.transform.parent			= gameObject.transform;
					fadePlane.transform.localPosition	= new Vector3(0.0f, 0.0f, 30.0f);
					fadePlane.transform.localScale		= new Vector3(1.0f, 1.0f, 1.0f);
					GameObject obj	= fadePlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
					NGUISupport.changeSpriteColor(obj, new Color(0.0f, 0.0f, 0.0f, 0.0f));
				}
				else
				{
					if (statusMode == false)
					{
						cameraMoveFarm();
					}
					if ((SoundManager.getNowBgm() != SoundManager.BGM.FARM) && (SoundManager.getNextBgm() != SoundManager.BGM.FARM))
						SoundManager.nextBgm(SoundManager.BGM.FARM, 0.5f);
				}
			}
			break;
		// Steps 1 to 3 each set the plane's alpha for one frame before the swap.
		case 1:
		case 2:
		case 3:
			{
				GameObject obj	= fadePlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
				float alpha = 0.0f;
				switch (modelChangeStep)
				{
				case	1:
					alpha	= 3.0f;
					break;
				case	2:
					alpha	= 6.0f;
					break;
				case	3:
					alpha	= 1.0f;
					break;
				}
				NGUISupport.changeSpriteColor(obj, new Color(0.0f, 0.0f, 0.0f, alpha));
				modelChangeStep ++;
			}
			break;
		// The models swap at step 4 behind the plane, and steps 5 to 7 remove the plane. A
		// farm-to-stable switch takes eight calls, counting the one at step 0.
		case 4:
			changeHomeModelStable();
			modelChangeStep ++;
			break;
		case 5:
		case 6:
			{
				GameObject obj	= fadePlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
				float alpha = 0.0f;
				switch (modelChangeStep)
				{
				case	5:
					alpha	= 6.0f;
					break;
				case	6:
					alpha	= 3.0f;
					break;
				}
				NGUISupport.changeSpriteColor(obj, new Color(0.0f, 0.0f, 0.0f, alpha));
			}
			modelChangeStep ++;
			break;
		case 7:
			Destroy(fadePlane);
			fadePlane	= null;
			modelChangeStep	= 10;
			break;
		// Stable idle mirrors step 0. A non-racehorse target or forceSwitch fades back to the farm
		// through steps 11 to 17.
		case 10:
			{
				if ((forceSwitch == true) || (horseData[index].Status.State != (int)HorseBase.STATE.RACEHORSE))
				{
					modelChangeStep		= 11;
					place				= PLACE.FARM;
					fadePlane		= (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonFadePlane"));
					fadePlane.transform.parent			= gameObject.transform;
					fadePlane.transform.localPosition	= new Vector3(0.0f, 0.0f, 30.0f);
					fadePlane.transform.localScale		= new Vector3(1.0f, 1.0f, 1.0f);
					GameObject obj	= fadePlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
					NGUISupport.changeSpriteColor(obj, new Color(0.0f, 0.0f, 0.0f, 0.0f));
				}
				else
				{
					if (statusMode == false)
					{
						cameraMoveStable();
					}
					if ((SoundManager.getNowBgm() != SoundManager.BGM.STABLE) && (SoundManager.getNextBgm() != SoundManager.BGM.STABLE))
						SoundManager.nextBgm(SoundManager.BGM.STABLE, 0.5f);
				}
			}
			break;
		case 11:
		case 12:
		case 13:
			{
				GameObject obj	= fadePlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
				float alpha = 0.0f;
				switch (modelChangeStep)
				{
				case	11:
					alpha	= 3.0f;
					break;
				case	12:
					alpha	= 6.0f;
					break;
				case	13:
					alpha	= 1.0f;
					break;
				}
				NGUISupport.changeSpriteColor(obj, new Color(0.0f, 0.0f, 0.0f, alpha));
				modelChangeStep ++;
			}
			break;
		case 14:
			changeHomeModelFarm();
			modelChangeStep ++;
			break;
		case 15:
		case 16:
			{
				GameObject obj	= fadePlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
				float alpha = 0.0f;
				switch (modelChangeStep)
				{
				case	15:
					alpha	= 6.0f;
					break;
				case	16:
					alpha	= 3.0f;
					break;
				}
				NGUISupport.changeSpriteColor(obj, new Color(0.0f, 0.0f, 0.0f, alpha));
			}
			modelChangeStep ++;
			break;
		case 17:
			Destroy(fadePlane);
			fadePlane	= null;
			modelChangeStep	= 0;
			break;
		}
		// The tutorial receives the current step after every call.
		if (tutorial != null)
		{
			tutorial.modelChangeStep	= modelChangeStep;
		}
	}

	/// <summary>
	/// Shows the farm model, refreshes its season textures and lightmap, and outside status mode
	/// snaps the camera to the farm view for the selected horse.
	/// </summary>
	private void	changeHomeModelFarm()
	{
		farmModel.SetActive(true);
		stableModel.SetActive(false);
		changeSeasonFarmModel();

		string fileName = getFarmModelName(farmLv);
		LightmapSupport.changeLightmap(fileName, 2);
		if (statusMode == false)
		{
			camera3D.transform.localEulerAngles = new Vector3(15.0f, 207.0f, 0.0f);
			cameraMoveFarm(true);
		}
		setHorseActive();
	}
	
	/// <summary>
	/// Shows the stable model with its lightmap and, outside status mode, snaps the camera to the
	/// selected racehorse's stall.
	/// </summary>
	private void	changeHomeModelStable()
	{
		farmModel.SetActive(false);
		stableModel.SetActive(true);
		LightmapSupport.changeLightmap("Kyusha", 4);
		if (statusMode == false)
		{
			cameraMoveStable(true);
		}
		setHorseActive();
	}

	/// <summary>
	/// Places the camera at the farm level's position and zoom and turns it toward the selected
	/// horse. A broodmare or STATE.BEFORE horse uses columns 4 and 5 of its spot; otherwise the
	/// farm defaults apply. With skip the angles are set at once. Without it, each axis moves a
	/// tenth of the gap per call, at least 0.05 for pitch and 0.1 for yaw, so yaw 180 heading for
	/// 200 goes to 182, then 183.8.
	/// </summary>
	private void	cameraMoveFarm(bool skip = false)
	{
		int			farmLvIdx	= farmLv - 1;
		HorseBase	horse		= null;
		if (targetHorseindex >= 0)
		{
			horse		= horseData[targetHorseindex];
		}
		Vector3		eulerAngle	= camera3D.transform.localEulerAngles;
		float		toAngleX	= farmCamRot[farmLvIdx,0];
		float		toAngleY	= farmCamRot[farmLvIdx,1];
		if (horse != null)
		{
			if (horse.Status.State == (int)HorseBase.STATE.BROODMARE)
			{
				toAngleX		= farmMotherPos[farmLvIdx,horse.Status.placeIndex,4];
				toAngleY		= farmMotherPos[farmLvIdx,horse.Status.placeIndex,5];
			}
			else if (horse.Status.State == (int)HorseBase.STATE.BEFORE)
			{
				toAngleX		= farmChildrenPos[farmLvIdx,horse.Status.placeIndex,4];
				toAngleY		= farmChildrenPos[farmLvIdx,horse.Status.placeIndex,5];
			}
		}
		if (skip == false)
		{
			if (Mathf.Abs(eulerAngle.x - toAngleX) > 0.05f)
			{
				float	speed	= Mathf.Abs(eulerAngle.x - toAngleX) / 10.0f;
				if (speed < 0.05f)
				{
					speed		= 0.05f;
				}
				if (eulerAngle.x > toAngleX)
				{
					eulerAngle.x	= eulerAngle.x - speed;
				}
				else
				{
					eulerAngle.x	= eulerAngle.x + speed;
				}
			}
		}
		else
		{
			eulerAngle.x	= toAngleX;
		}

		if (skip == false)
		{
			if (Mathf.Abs(eulerAngle.y - toAngleY) > 0.1f)
			{
				float	speed	= Mathf.Abs(eulerAngle.y - toAngleY) / 10.0f;
				if (speed < 0.1f)
				{
					speed		= 0.1f;
				}
				if (eulerAngle.y > toAngleY)
				{
					eulerAngle.y	= eulerAngle.y - speed;
				}
				else
				{
					eulerAngle.y	= eulerAngle.y + speed;
				}
			}
		}
		else
		{
			eulerAngle.y	= toAngleY;
		}

		camera3D.transform.localPosition = new Vector3(farmCamPos[farmLvIdx,0], farmCamPos[farmLvIdx,1], farmCamPos[farmLvIdx,2]);
		camera3D.transform.localEulerAngles = eulerAngle;
		SuperCamera	superCamera3D		= camera3D.GetComponent<SuperCamera>();
		superCamera3D.zoom				= farmCamPos[farmLvIdx,3];
		superCamera3D.startZoom			= farmCamPos[farmLvIdx,3];
		superCamera3D.endZoom			= farmCamPos[farmLvIdx,3];
	}

	/// <summary>
	/// The stall is the level's first place plus the number of racehorses before the target in slot
	/// order; stable level 2 with the second racehorse gives place 3 and angles (8, 177). If the
	/// selection is not a racehorse, the camera is left alone. Angles ease as in cameraMoveFarm;
	/// position and zoom come from the stable level.
	/// </summary>
	private void	cameraMoveStable(bool skip = false)
	{
		int			stableLvIdx	= stableLv - 1;
		int			placeIndex	= stableLvIndex[stableLvIdx];
		bool		findTarget	= false;
		for (int ii = 0;ii < panelCommandHorseCount;ii++)
		{
			if (horseData[ii] != null)
			{
				if (horseData[ii].Status.State == (int)HorseBase.STATE.RACEHORSE)
				{
					if (ii == targetHorseindex)
					{
						findTarget	= true;
						break;
					}
					else
					{
						placeIndex ++;
					}
				}
			}
		}
		if (findTarget == false)
		{
			return;
		}

		Vector3		eulerAngle	= camera3D.transform.localEulerAngles;
		float		toAngleX	= stableRaceRot[stableLvIdx,placeIndex,0];
		if (skip == false)
		{
			if (Mathf.Abs(eulerAngle.x - toAngleX) > 0.05f)
			{
				float	speed	= Mathf.Abs(eulerAngle.x - toAngleX) / 10.0f;
				if (speed < 0.05f)
				{
					speed		= 0.05f;
				}
				if (eulerAngle.x > toAngleX)
				{
					eulerAngle.x	= eulerAngle.x - speed;
				}
				else
				{
					eulerAngle.x	= eulerAngle.x + speed;
				}
			}
		}
		else
		{
			eulerAngle.x	= toAngleX;
		}
		
		float		toAngleY	= stableRaceRot[stableLvIdx,placeIndex,1];
		if (skip == false)
		{
			if (Mathf.Abs(eulerAngle.y - toAngleY) > 0.1f)
			{
				float	speed	= Mathf.Abs(eulerAngle.y - toAngleY) / 10.0f;
				if (speed < 0.1f)
				{
					speed		= 0.1f;
				}
				if (eulerAngle.y > toAngleY)
				{
					eulerAngle.y	= eulerAngle.y - speed;
				}
				else
				{
					eulerAngle.y	= eulerAngle.y + speed;
				}
			}
		}
		else
		{
			eulerAngle.y	= toAngleY;
		}

		camera3D.transform.localPosition = new Vector3(stableCamPos[stableLvIdx,0], stableCamPos[stableLvIdx,1], stableCamPos[stableLvIdx,2]);
		camera3D.transform.localEulerAngles = new Vector3(eulerAngle.x, eulerAngle.y, 0.0f);
		SuperCamera	superCamera3D		= camera3D.GetComponent<SuperCamera>();
		superCamera3D.zoom				= stableCamPos[stableLvIdx,3];
		superCamera3D.startZoom			= stableCamPos[stableLvIdx,3];
		superCamera3D.endZoom			= stableCamPos[stableLvIdx,3];
	}

	/// <summary>
	/// Runs every frame in status mode, and with no selection it leaves status mode. It keeps one
	/// panel whose prefab matches the horse's state, wiring its swipe and stroke callbacks when
	/// created, and reloads it when it shows a different horse. The camera is posed from the status
	/// tables only when place matches the horse's kind, and the arrows hide at the first and last
	/// slots.
	/// </summary>
	private void	horseStatusUpdate()
	{
		if (targetHorseindex == -1)
		{
			pushButtonBack();
			return;
		}
		string		statusName	= string.Empty;
		switch (horseData[targetHorseindex].Status.State)
		{
		default:
		case	(int)HorseBase.STATE.BEFORE:
			statusName			= "FarmStatusFarm";
			break;
		case	(int)HorseBase.STATE.RACEHORSE:
			statusName			= "FarmStatusStable";
			break;
		case	(int)HorseBase.STATE.BROODMARE:
			statusName			= "FarmStatusBreeding";
			break;
		}

		// The panel's object name is its prefab name, so a change of state is detected by
		// comparing names.
		if ((panelHorseStatus != null) && (panelHorseStatus.name.CompareTo(statusName) != 0))
		{
			Destroy(panelHorseStatus);
			panelHorseStatus	= null;
		}
		if (panelHorseStatus == null)
		{
			GameObject	workObj	= (GameObject)Instantiate(Resources.Load("prefabs/layers/layerFarm/parts/" + statusName));
			workObj.transform.parent							= panelAnchorBottom.transform;
			workObj.transform.localPosition						= new Vector3(0.0f, 0.0f, 0.0f);
			workObj.transform.localEulerAngles					= new Vector3(0.0f, 0.0f, 0.0f);
			workObj.transform.localScale						= new Vector3(1.0f, 1.0f, 1.0f);
			workObj.name										= statusName;
			panelHorseStatus			= workObj;

			Gesture		gesture		= workObj.GetComponent<Gesture>();
			// Swipes count only between y 470 and 830; left and right swipes call pushStatusArrowL
			// and pushStatusArrowR.
			gesture.touchLimmitUp									= 470.0f;
			gesture.touchLimmitBottom								= 830.0f;
			gesture.entryGestureLeft(gameObject, "pushStatusArrowL");
			gesture.entryGestureRight(gameObject, "pushStatusArrowR");

			Stroke stroke				= workObj.GetComponent<Stroke>();
			stroke.cbTarget				= gameObject;
			stroke.cbFuncName			= "strokeCallBackFunc";
			
			FarmStatusBase horseStatus	= panelHorseStatus.GetComponent<FarmStatusBase>();
			horseStatus.panelAnchorUp	= panelAnchorUp;
			horseStatus.panelAnchorBottom	= panelAnchorBottom;
			horseStatus.panelAnchorCenter= gameObject;
			horseStatus.setStatus(horseData[targetHorseindex]);

			// hackコード：広馬場位置自動調整用
			horseStatus.stableCountNow	= stableCountNow;
			horseStatus.stableCountMax	= stableCountMax;
		}
		// hackコード：情報差し替え特定不可バグ対処用
		FarmStatusBase horseStatus2	= panelHorseStatus.GetComponent<FarmStatusBase>();
		// Reloads the panel when its horse id differs from the selection, as after an arrow step
		// between two horses of the same kind.
		if (horseStatus2.horseInfo.Status.Id != horseData[targetHorseindex].Status.Id)
		{
			horseStatus2.setStatus(horseData[targetHorseindex]);
		}

		// A farm horse's camera is set only while place is FARM and a racehorse's only while place
		// is STABLE; until place matches, the camera keeps its pose.
		if (horseData[targetHorseindex].Status.State != (int)HorseBase.STATE.RACEHORSE)
		{
			if (place == PLACE.FARM)
			{
						int			farmLvIdx	= farmLv - 1;
						switch (horseData[targetHorseindex].Status.State)
						{
						default:
						case	(int)HorseBase.STATE.BEFORE:
							{
								Vector3	cameraPos							= new Vector3(
									farmChildrenStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,0],
										farmChildrenStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,1],
										farmChildrenStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,2]);
								Vector3	cameraEulerAngle					= new Vector3(
									farmChildrenStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,3],
										farmChildrenStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,4],
										farmChildrenStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,5]);
								string	path = UtilityProject.getHorseModelName((int)horseData[targetHorseindex].Status.State,
																				(int)horseData[targetHorseindex].Status.Age,
																				(int)DataManager.Instance.calender.date);
								// Horses drawn with the horseBabyHi model get 5 more degrees of X
								// rotation.
								if (path.CompareTo("horseBabyHi") == 0)
								{
									cameraEulerAngle.x += 5.0f;
								}
								camera3D.transform.localPosition	= cameraPos;
								camera3D.transform.localEulerAngles	= cameraEulerAngle;
							}
							break;
						case	(int)HorseBase.STATE.BROODMARE:
							{
								Vector3	cameraPos							= new Vector3(
									farmMotherStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,0],
										farmMotherStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,1],
										farmMotherStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,2]);
								Vector3	cameraEulerAngle					= new Vector3(
									farmMotherStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,3],
										farmMotherStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,4],
										farmMotherStatusCamPos[farmLvIdx,horseData[targetHorseindex].Status.placeIndex,5]);
								camera3D.transform.localPosition	= cameraPos;
								camera3D.transform.localEulerAngles	= cameraEulerAngle;
							}
							break;
						}
						// Farm status views use zoom 50, while stable ones below use 60.
						SuperCamera	superCamera3D	= camera3D.GetComponent<SuperCamera>();
						superCamera3D.zoom			= 50;
						superCamera3D.startZoom		= 50;
						superCamera3D.endZoom		= 50;
						superCamera3D.stillCamera();
			}
		}
		else 
		{
			if (place == PLACE.STABLE)
			{
				// For example, place 5 puts the camera at (0, 1.4, -6) facing yaw 270.
				Vector3	pos	= new Vector3(0.0f, 1.4f, stableHorsePosZ[horseData[targetHorseindex].Status.placeIndex]);
				camera3D.transform.localPosition	= pos;
				float	dir	= (stableHorseRotY[horseData[targetHorseindex].Status.placeIndex] + 180.0f) % 360.0f;
				camera3D.transform.localEulerAngles	= new Vector3(0.0f, dir, 0.0f);
				
				SuperCamera	superCamera3D	= camera3D.GetComponent<SuperCamera>();
				superCamera3D.zoom			= 60;
				superCamera3D.startZoom		= 60;
				superCamera3D.endZoom		= 60;
				superCamera3D.stillCamera();
			}
		}
		GameObject		arrowL	= panelHorseStatus.transform.FindChild("Sprite (FarmStatusArrowL)").gameObject;
		GameObject		arrowR	= panelHorseStatus.transform.FindChild("Sprite (FarmStatusArrowR)").gameObject;
		if (targetHorseindex == 0)
		{
			arrowL.SetActive(false);
		}
		else
		{
			arrowL.SetActive(true);
		}
		if (targetHorseindex == (panelCommandHorseCount - 1))
		{
			arrowR.SetActive(false);
		}
		else
		{
			arrowR.SetActive(true);
		}
	}
	/// <summary>
	/// Moves the selection one slot left and recentres the strip. The panel swap and, if the
	/// horse's kind differs, the farm/stable fade follow from Update.
	/// </summary>
	public	void	pushStatusArrowL()
	{
		if (SceneManager.Instance.hasLayerNowLoading() == false)
		{
			if ((farmMenu.flagSubMenu == false) && (isTtouchGuard() == false))
			{
				if (targetHorseindex > 0)
				{
					targetHorseindex --;
					commandPanelMoveIndex(targetHorseindex);
				}
			}
		}
	}
	/// <summary>
	/// Mirror of pushStatusArrowL, moving toward the last loaded slot.
	/// </summary>
	public	void	pushStatusArrowR()
	{
		if (SceneManager.Instance.hasLayerNowLoading() == false)
		{
			if ((farmMenu.flagSubMenu == false) && (isTtouchGuard() == false))
			{
				if (targetHorseindex < (panelCommandHorseCount - 1))
				{
					targetHorseindex ++;
					commandPanelMoveIndex(targetHorseindex);
				}
			}
		}
	}
	/// <summary>
	/// In strip mode, a selected racehorse jumps to the nearest non-racehorse on its left, or to
	/// slot 0 if there is none; any other horse jumps to slot 0. For example, slots [mare, BEFORE,
	/// BEFORE, race, race] with slot 4 selected go to 2.
	/// </summary>
	public	void	gestureL()
	{
		if (SceneManager.Instance.hasLayerNowLoading() == false)
		{
			if ((farmMenu.flagSubMenu == false) && (isTtouchGuard() == false))
			{
				if ((statusMode == false) && (targetHorseindex >= 0))
				{
					HorseBase		horse		= horseData[targetHorseindex];
					if (horse.Status.State == (int)HorseBase.STATE.RACEHORSE)
					{
						for (int ii = panelCommandHorseCount - 1;ii >= 0;ii --)
						{
							if (targetHorseindex > 0)
							{
								targetHorseindex --;
							}
							horse		= horseData[targetHorseindex];
							if ((horse.Status.State != (int)HorseBase.STATE.RACEHORSE) || (targetHorseindex == 0))
							{
								break;
							}
						}
					}
					else
					{
						targetHorseindex = 0;
					}
					commandPanelMoveIndex(targetHorseindex);
				}
			}
		}
	}
	/// <summary>
	/// Mirror of gestureL. A non-racehorse jumps right to the first racehorse or to the last slot;
	/// a racehorse jumps to the last slot.
	/// </summary>
	public	void	gestureR()
	{
		if (SceneManager.Instance.hasLayerNowLoading() == false)
		{
			if ((farmMenu.flagSubMenu == false) && (isTtouchGuard() == false))
			{
				if ((statusMode == false) && (targetHorseindex >= 0))
				{
					HorseBase		horse		= horseData[targetHorseindex];
					if (horse.Status.State != (int)HorseBase.STATE.RACEHORSE)
					{
						for (int ii = 0;ii < panelCommandHorseCount - 1;ii ++)
						{
							if (targetHorseindex < panelCommandHorseCount - 1)
							{
								targetHorseindex ++;
							}
							horse		= horseData[targetHorseindex];
							if ((horse.Status.State == (int)HorseBase.STATE.RACEHORSE) || (targetHorseindex == panelCommandHorseCount - 1))
							{
								break;
							}
						}
					}
					else
					{
						targetHorseindex = panelCommandHorseCount - 1;
					}
					commandPanelMoveIndex(targetHorseindex);
				}
			}
		}
	}

	/// <summary>
	/// Swaps the farm model's textures for the calendar month's season: March to May, June to
	/// August, September to November, and December to February each use their own folder. It
	/// returns at once if that season is already applied. House textures go only to houses present
	/// in the model, the sky always uses the Common texture, and the mansion uses the winter
	/// texture in winter and the spring one otherwise.
	/// </summary>
	private	void	changeSeasonFarmModel()
	{
		Texture	art;
		const	string basePath = "models/Farm";
		int		setSeasonId		= -1;
		string	season			= string.Empty;
		switch (DataManager.Instance.calender.month)
		{
		case 3: case 4: case 5:
			season				= "/SP";
			setSeasonId			= 0;
			break;
		case 6: case 7: case 8:
			season				= "/SM";
			setSeasonId			= 1;
			break;
		case 9: case 10: case 11:
			season				= "/AU";
			setSeasonId			= 2;
			break;
		case 1: case 2: case 12:
			season				= "/WI";
			setSeasonId			= 3;
			break;
		}

		if (farmSeasonId == setSeasonId)
		{
			return;
		}
		farmSeasonId		= setSeasonId;

		Transform	rootBlock	= farmModel.transform.FindChild("farm");
		Transform	flowerBlock	= rootBlock.FindChild("flower");
		Transform	groundBlock	= rootBlock.FindChild("ground");
		Transform	bigHouse	= rootBlock.FindChild("house_S");
		Transform	midHouse	= rootBlock.FindChild("house_M");
		Transform	stlHouse	= rootBlock.FindChild("house_L");
		Transform	skyBlock	= rootBlock.FindChild("no_static_1");
		Transform	mountainBlock	= rootBlock.FindChild("no_static_2");
		Transform	treeBlock	= rootBlock.FindChild("no_static_3");
		Transform	sakuOmote	= rootBlock.FindChild("saku");
		Transform	sakuUra		= rootBlock.FindChild("saku_ura");
		Transform	mansion		= rootBlock.FindChild("mansion");
		art = Resources.Load(basePath + season + "/rt_farm_flower") as Texture;
		flowerBlock.renderer.materials[0].SetTexture("_MainTex", art);
		art = Resources.Load(basePath + season + "/rt_farm_grass") as Texture;
		groundBlock.renderer.materials[0].SetTexture("_MainTex", art);
		art = Resources.Load(basePath + season + "/rt_farm_road") as Texture;
		groundBlock.renderer.materials[1].SetTexture("_MainTex", art);
		art = Resources.Load(basePath + season + "/rt_farm_soil") as Texture;
		groundBlock.renderer.materials[2].SetTexture("_MainTex", art);
		art = Resources.Load(basePath + season + "/rt_farm_kiwa") as Texture;
		groundBlock.renderer.materials[3].SetTexture("_MainTex", art);
		if (bigHouse != null)
		{
			art = Resources.Load(basePath + season + "/rt_farm_house_S") as Texture;
			bigHouse.renderer.materials[0].SetTexture("_MainTex", art);
		}
		if (midHouse != null)
		{
			art = Resources.Load(basePath + season + "/rt_farm_house_M") as Texture;
			midHouse.renderer.materials[0].SetTexture("_MainTex", art);
		}
		if (stlHouse != null)
		{
			art = Resources.Load(basePath + season + "/rt_farm_house_L") as Texture;
			stlHouse.renderer.materials[0].SetTexture("_MainTex", art);
		}
		art = Resources.Load(basePath + "/Common" + "/rt_farm_sky") as Texture;
		skyBlock.renderer.materials[0].SetTexture("_MainTex", art);
		art = Resources.Load(basePath + season + "/rt_farm_mountain01") as Texture;
		mountainBlock.renderer.materials[0].SetTexture("_MainTex", art);
		art = Resources.Load(basePath + season + "/rt_farm_tree") as Texture;
		treeBlock.renderer.materials[0].SetTexture("_MainTex", art);
		art = Resources.Load(basePath + season + "/rt_farm_tesuri") as Texture;
		sakuOmote.renderer.materials[0].SetTexture("_MainTex", art);
		art = Resources.Load(basePath + season + "/rt_farm_tesuri") as Texture;
		sakuUra.renderer.materials[0].SetTexture("_MainTex", art);
		if (mansion != null)
		{
			string	maJirushi	= season;
			if (setSeasonId != 3)
			{
				maJirushi	= "/SP";
			}
			art = Resources.Load(basePath + maJirushi + "/rt_farm_mansion") as Texture;
			mansion.renderer.materials[0].SetTexture("_MainTex", art);
		}
	}

	/// <summary>
	/// Returns the status of a loaded slot, or null outside 0 to panelCommandHorseCount - 1.
	/// </summary>
	public HorseBase.STATUS	getHorseStatus(int index)
	{
		if ((0 <= index) && (index < panelCommandHorseCount))
		{
			return horseData[index].Status;
		}
		return null;
	}

	/// <summary>
	/// Linear search over the loaded slots; returns -1 when the id is not found.
	/// </summary>
	private int	getHorseIndex(int horseId)
	{
		for (int ii = 0;ii < panelCommandHorseCount;ii++)
		{
			if (horseData[ii].Status.Id == horseId)
			{
				return ii;
			}
		}
		return -1;
	}

	/// <summary>
	/// True while the tutorial guards touches or the event manager reports an active event; every
	/// input handler checks it.
	/// </summary>
	public bool	isTtouchGuard()
	{
		bool	flag	= false;
		if (tutorial != null)
		{
			flag		= tutorial.isTouchGuard();
		}
		if (eventManager.getEventFlag())
		{
			flag		= true;
		}
		return flag;
	}

	/// <summary>
	/// Destroys the tutorial object and drops both references, so a later tutorial reply can create
	/// a new one.
	/// </summary>
	public void	destroyTutorial()
	{
		Destroy(tutorialObj);
		tutorialObj		= null;
		tutorial		= null;
	}

	/// <summary>
	/// On the farm only non-racehorses are active, and in the stable only racehorses. Nothing
	/// changes while there is no selection.
	/// </summary>
	private	void	setHorseActive()
	{
		if (targetHorseindex < 0)
		{
			return;
		}
		for (int ii = 0;ii < horseData.Length;ii++)
		{
			if (horseData[ii] != null)
			{
				bool	flag	= false;
				if (place == PLACE.FARM)
				{
					if (horseData[ii].Status.State != (int)HorseBase.STATE.RACEHORSE)
					{
						flag	= true;
					}
				}
				else
				{
					if (horseData[ii].Status.State == (int)HorseBase.STATE.RACEHORSE)
					{
						flag	= true;
					}
				}
				horseData[ii].HorseObject.SetActive(flag);
			}
		}
	}
	/// <summary>
	/// Replaces the farm model with the prefab for farmLv under world, resets farmSeasonId so the
	/// season textures are applied, and returns the prefab name, which is also the lightmap name.
	/// </summary>
	private	string	loadFarmModel()
	{
		if (farmModel != null)
		{
			Destroy(farmModel);
			farmModel = null;
		}
		string fileName = getFarmModelName(farmLv);
		GameObject obj = (GameObject)Instantiate(Resources.Load("prefabs/home/" + fileName));
		obj.transform.parent					= world.transform;
		obj.transform.localPosition			   	= new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localEulerAngles		   	= new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localScale				= new Vector3(1.0f, 1.0f, 1.0f);
		obj.name								= "farmModel";
		farmModel								= obj;
		UtilityFunction.setlayer(obj, 8);

		farmSeasonId					= -1;
		changeSeasonFarmModel();
		return fileName;
	}
	/// <summary>
	/// Creates the stable model under world; callers then hide it or the farm model according to
	/// place.
	/// </summary>
	private	void	loadStableModel()
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("prefabs/home/Kyusha"));
		obj.transform.parent					= world.transform;
		obj.transform.localPosition			   	= new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localEulerAngles		   	= new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localScale				= new Vector3(1.0f, 1.0f, 1.0f);
		obj.name								= "stableModel";
		UtilityFunction.setlayer(obj, 8);
		stableModel								= obj;
	}
	/// <summary>
	/// Stroke gesture on the status panel. The first successful stroke of a racehorse whose
	/// strokeFlag is clear lowers Tired by 0.1, not below 0, sets strokeFlag and redraws the panel.
	/// sendNextWeek later reports stroked horses by id.
	/// </summary>
	public void	strokeCallBackFunc()
	{
		if (SceneManager.Instance.hasLayerNowLoading() == false)
		{
			if ((farmMenu.flagSubMenu == false) && (isTtouchGuard() == false))
			{
				if (statusMode == true)
				{
					HorseBase	horse			= horseData[targetHorseindex];
					bool		returnBool		= horse.stroke();
					if ((returnBool == true) && (horse.Status.strokeFlag == false) && (horse.Status.State == (int)HorseBase.STATE.RACEHORSE))
					{
						horse.Status.Tired	-= 0.1f;
						if (horse.Status.Tired < 0.0f)
						{
							horse.Status.Tired	= 0;
						}

						horse.Status.strokeFlag	= true;
						FarmStatusStable statusStable = panelHorseStatus.GetComponent<FarmStatusStable>();
						statusStable.setStatus(horse);
					}
				}
			}
		}
	}
	/// <summary>
	/// Maps farm levels 1 to 4 to their prefab names; any other level gives an empty string.
	/// </summary>
	private	string	getFarmModelName(int farmLevel)
	{
		string	fileName	= string.Empty;
		switch (farmLevel)
		{
		case	1:
			fileName			= "FarmS";
			break;
		case	2:
			fileName			= "FarmM";
			break;
		case	3:
			fileName			= "FarmL";
			break;
		case	4:
			fileName			= "FarmG";
			break;
		}
		return fileName;
	}

	/// <summary>
	/// Asks for this month's oversea race entry; recvGetOverseaRaceInfo handles the reply.
	/// </summary>
	private void	goOverseaRaceMessage()
	{
		HttpConnectionFarmGetOverseaRaceInfo	script			= new HttpConnectionFarmGetOverseaRaceInfo();
		script.initSendData(DataManager.Instance.calender.month);
		HttpConnection.CallBack		callback				= new HttpConnection.CallBack(recvGetOverseaRaceInfo);
		LayerConnection.ConnectionStart(script, callback);
	}

	/**
	 * サーバから海外レースのエントリー情報を受けとる
	 */
	private	void	recvGetOverseaRaceInfo(HttpConnectionScriptBase script)
	{
		// A zero horse id or race id means there is nothing to show, so only a refresh is
		// requested. A positive horse id selects that horse, opens its status and adds its name to
		// the info; otherwise a localized default name is used. The info is then shown in a new
		// oversea challenge dialog.
		HttpConnectionFarmGetOverseaRaceInfo	scriptInfo	= (HttpConnectionFarmGetOverseaRaceInfo)script;
		int		horseId			= int.Parse((string)scriptInfo.overseaRaceInfo["horse_id"]);
		int		raceId			= int.Parse((string)scriptInfo.overseaRaceInfo["race_id"]);
		if ((horseId == 0) || (raceId == 0))
		{
			setSendNextWeekFlag();
			return;
		}
		UnityEngine.Debug.Log(scriptInfo.overseaRaceInfo["race_id"] + "," + scriptInfo.overseaRaceInfo["race_count"] + "," + horseId);

		string			name			= Localiz.str[724];
		if (horseId > 0)
		{
			int				oldIndex	= targetHorseindex;
			targetHorseindex			= getHorseIndex(horseId);
			if (oldIndex != targetHorseindex)
			{
				commandPanelMoveIndex(targetHorseindex);
			}
			changeStatusMode(true);
			name		= horseData[targetHorseindex].Status.Name;
			scriptInfo.overseaRaceInfo.Add("horse_name", name);
			UnityEngine.Debug.Log(name);
		}
		GameObject			dialog			= new GameObject("DialogOverseaChallenge");
		DialogOverseaChallenge	dialogCommon	= dialog.AddComponent<DialogOverseaChallenge>();
		dialogCommon.Show(panelAnchorUp, scriptInfo.overseaRaceInfo);
	}

	/**
	 * 勝ち名乗りコメント開始
	 */
	private void	raceWinCommentStart()
	{
		// Holds changeHomeModelManager in its idle steps until raceWinCommentEnd runs.
		modelChangeLock	= true;
	}
	/**
	 * 勝ち名乗りコメント終了
	 */
	private void	raceWinCommentEnd()
	{
		modelChangeLock	= false;
	}

	/**
	 * 交配・入厩アラートが出ている馬の番号を返す
	 * 複数ある場合は早いの
	 */
	public	int checkImportantMonth()
	{
		// Scans all 32 slots in order and returns the first broodmare in breeding month or
		// STATE.BEFORE horse whose age equals its stable age, or -1 if there is none. The count in
		// recvInformationHorse uses greater-or-equal for the age test, while this one needs
		// equality.
		int		targetHorse		= -1;

		for (int ii = 0;ii < horseData.Length;ii++)
		{
			if (horseData[ii] != null)
			{
				HorseBase.STATUS		status	= horseData[ii].Status;
				if (status.State == (int)HorseBase.STATE.BROODMARE)
				{
					if (horseData[ii].checkBreedingMonth() == true)
					{
						targetHorse		= ii;
						break;
					}
				}
				else if (status.State == (int)HorseBase.STATE.BEFORE)
				{
					if (status.Age == UtilityFunction.getDateToAge(status.stableDate))
					{
						targetHorse		= ii;
						break;
					}
				}
			}
		}

		return targetHorse;
	}

	private	void	hideFriendRaceNotify()
	{
	}

	private	void	showFriendRaceNotify(int count)
	{
	}

	////////////////////
	// 入厩予定メッセージ処理（入厩予定の馬の番号を引数で受け取る。入厩中の馬のInfoのActionで呼ばれる
	////////////////////
	private void	goInfoStablingMessage(int horseId)
	{
		// Only positive ids select a horse and open its status; any other id does nothing.
		if (horseId > 0)
		{
			int		oldIndex			= targetHorseindex;
			targetHorseindex			= getHorseIndex(horseId);
			if (oldIndex != targetHorseindex)
			{
				commandPanelMoveIndex(targetHorseindex);
			}
			changeStatusMode(true);
		}
	}

	private struct HORSEDATA
	{
		public	int			id;
		public	int			type;
		public	int			color;
		public	string		name;
		public	GameObject	horseObject;
	}

	/// <summary>
	/// Which model the 3D view shows. Only changeHomeModelManager changes it, at the start of a
	/// fade.
	/// </summary>
	public enum PLACE
	{
		FARM	= 0,
		STABLE	= 1,
	}
}
