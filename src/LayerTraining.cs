using UnityEngine;
using System.Collections;

/// <summary>
/// Layer of the training scene ("layerTraining"): the menu ("Anchor(Up)/trainingSelect") for the horse of
/// SceneTraining, the run button ("ButtonStartRace") that sends training/index, the run of the 3D course
/// (TrainingRun) with the gains on the status pane and the panel of ranks (TrainingInformation), and the way back
/// to the farm once the gains have been shown. A horse too tired to train is offered the item of the reply.
/// </summary>
public class LayerTraining : LayerBase
{
	private HorseBase.STATUS status;
	private TrainingSelect select;
	private TrainingSelectData data;
	private TrainingPaneStatus paneStatus;
	private TrainingRun trainingRun;
	private bool sendFlag;

	void Start()
	{
		status = getScene().GetComponent<SceneTraining>().getMyHorseStatus();
		Transform anchor = transform.FindChild("Anchor(Up)");
		select = anchor.FindChild("trainingSelect").GetComponent<TrainingSelect>();
		data = select.GetComponent<TrainingSelectData>();
		data.attenuationFlag = status.peakOverFlg == 1;
		data.status = status;
		UIPickerVertical sled, yoke, sheet;
		select.getSlot(out sled, out yoke, out sheet);
		sled.segments = Mathf.Min(DataManager.Instance.training.menuCount, data.arrowArray.GetLength(0));
		yoke.segments = Define.TRAINING_ORDER_NUM;
		sheet.segments = Define.TRAINING_RUN_MULTI + 1;
		paneStatus = anchor.FindChild("statusWindow").GetComponent<TrainingPaneStatus>();
	}

	void Update()
	{
		// The run ends once the pane has shown the last gain (distance's).
		if (trainingRun != null && paneStatus.finishParamUp) {
			trainingRun.SendMessage("destroyScene");
		}
	}

	/// <summary>
	/// The menu entry (sled) is the training item, the sheet whether a partner runs along, the yoke how hard.
	/// </summary>
	public void pushButtonStartRace()
	{
		if (!sendFlag) {
			sendFlag = true;
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			UIPickerVertical sled, yoke, sheet;
			select.getSlot(out sled, out yoke, out sheet);
			HttpConnectionScriptSendTrainingData script = new HttpConnectionScriptSendTrainingData();
			script.initSendData(select.index, sheet.value, yoke.value, status.Id);
			LayerConnection.ConnectionStart(script, recvTraining);
		}
	}

	void recvTraining(HttpConnectionScriptBase baseScript)
	{
		HttpConnectionScriptSendTrainingData script = (HttpConnectionScriptSendTrainingData)baseScript;
		if (script.trainingFlag == 2) {
			sendFlag = false;
			DialogItemUse.start(gameObject, -300.0f, script.itemInfo, status.Id, 0, status, "callBackItemUse");
			return;
		}
		UIPickerVertical sled, yoke, sheet;
		select.getSlot(out sled, out yoke, out sheet);
		int item = select.index;
		int vigor = yoke.value;
		int withFriend = sheet.value;
		status.before_distance_param = int.Parse(script.beforeDistanceParam);
		status.after_distance_param = int.Parse(script.afterDistanceParam);

		// The menu and the title bar go; the course, the horses and the pane's gains take their place.
		select.destroyReadyFlag = true;
		Destroy(transform.FindChild("Anchor(Up)/TitleBar").gameObject);
		trainingRun = ((GameObject)Instantiate(Resources.Load("prefabs/training/trainingRun"))).GetComponent<TrainingRun>();
		trainingRun.setPlayerHarnessInfo(script.playerUniformType, script.playerUniformColor, script.playerUniformPatternColor, script.playerUniformHelmetColor, script.playerHoodColor, script.playerShadowrollColor, script.playerBandageColor);
		trainingRun.setOpponentHarnessInfo(script.opponentUniformType, script.opponentUniformColor, script.opponentUniformPatternColor, script.opponentUniformHelmetColor, script.opponentHoodColor, script.opponentShadowrollColor, script.opponentBandageColor, script.opponentHairColor, script.opponentHeadWhitespot, script.opponentLegWhitespotFL, script.opponentLegWhitespotFR, script.opponentLegWhitespotBL, script.opponentLegWhitespotBR);
		trainingRun.readyTraining(item, status.Mentality, vigor, withFriend, data);
		trainingRun.beginTraining(item, status.Mentality, vigor, withFriend, data);

		Hashtable before = rankTable(
			HorseStatusDefine.getRareId(HorseStatusDefine.getRareSpeedArray(), status.calc_speed),
			HorseStatusDefine.getRareId(rankArray(HorseStatusDefine.STAMINA_RANK), status.calc_stamina),
			HorseStatusDefine.getRareId(rankArray(HorseStatusDefine.ACCELERATE_RANK), status.calc_accelerate),
			HorseStatusDefine.getRareId(rankArray(HorseStatusDefine.SPIRIT_RANK), status.calc_spirit),
			HorseStatusDefine.getRareId(rankArray(HorseStatusDefine.TEMPERAMENT_RANK), status.calc_temperament),
			HorseStatusDefine.getRareId(rankArray(HorseStatusDefine.GATE_RANK), status.calc_gate),
			status.before_distance_param);
		Hashtable upArrow = rankTable(data.arrowArray[item, 0], data.arrowArray[item, 1], data.arrowArray[item, 2], data.arrowArray[item, 6], data.arrowArray[item, 5], data.arrowArray[item, 4], 0);
		upArrow["distance"] = "" + data.arrowArray[item, 3];
		Hashtable after = rankTable(script.afterSpeedRankId, script.afterStaminaRankId, script.afterAccelerateRankId, script.afterSpiritRankId, script.afterTemperamentRankId, script.afterGateRankId, status.after_distance_param);
		trainingRun.createTrainingInformation(item, vigor, withFriend, after, data.arrowArray, 0, 0, 0, 0, 0, 0);
		gameObject.AddComponent<TrainingInformation>().setDefaultHorseParam(before, upArrow, after);
	}

	// The keys TrainingInformation reads; distance as the distance the value gives.
	Hashtable rankTable(int speed, int stamina, int explosiveness, int nature, int temperament, int gate, int distance)
	{
		Hashtable table = new Hashtable();
		table["speed"] = "" + speed;
		table["stamina"] = "" + stamina;
		table["explosiveness"] = "" + explosiveness;
		table["nature"] = "" + nature;
		table["temperament"] = "" + temperament;
		table["gate"] = "" + gate;
		table["distance"] = HorseStatusDefine.getDistance(distance, status.good_distance) + "m";
		return table;
	}

	int[] rankArray(System.Collections.ObjectModel.ReadOnlyCollection<int> rank)
	{
		int[] array = new int[rank.Count];
		rank.CopyTo(array, 0);
		return array;
	}

	// Once the item has been used (its fatigue taken off), the training is sent again.
	void callBackItemUse(DialogItemUse.BUTTON type)
	{
		if (type == DialogItemUse.BUTTON.OK) {
			pushButtonStartRace();
		}
	}

	/// <summary>
	/// 課題終了: removes the course and pops the training scene, enabling the scene below it (the farm), which then
	/// gets SceneActivated and asks the server for the farm again.
	/// </summary>
	public void destroyTrainingScene()
	{
		if (trainingRun != null) {
			Destroy(trainingRun.gameObject);
		}
		SceneManager.Instance.changeScenePopWithEnable();
	}
}
