/*
 * Drives a status pane of seven training gauges. Each frame it reads the horse status and the
 * gains of the option at TrainingSelect.index from TrainingSelectData, then writes rank, current
 * and projected percentages, max flags and arrow values onto the gauge components under the cached
 * child transforms. Speed, stamina, spontaneity, gate, temperament and nature use
 * TrainingSelectStatGadge; distance uses TrainingSelectDistanceGadge, which takes a range and
 * start/end values instead. Awake must have cached the transforms before any gauge property is
 * touched. With runOneByOne set, after a two-second wait the pane starts one gauge tween per
 * second in a fixed order, skipping stat gauges without growth, and each frame copies the distance
 * gauge's finishParamUp.
 */
using UnityEngine;
using System.Collections;

public class TrainingPaneStatus : MonoBehaviour
{
	/// <summary>
	/// Holds the one-by-one sequence back until more than two seconds have accumulated in time; it
	/// is cleared once and never set again.
	/// </summary>
	private bool firstPass = true;
	/// <summary>
	/// Both references are overwritten in Start from the scene object named "trainingSelect", so
	/// inspector values do not survive.
	/// </summary>
	public TrainingSelectData data;
	public TrainingSelect select;
	/// <summary>
	/// When true, Update also scales the container from the updateForRun tween and runs the timed
	/// gauge sequence.
	/// </summary>
	public bool runOneByOne;

	/// <summary>
	/// Cached in Awake from children under "container"; every property in the var-handler region
	/// reaches its gauge or arrow component through these.
	/// </summary>
	private Transform speedState;
	private Transform staminaState;
	private Transform spontaneityState;
	private Transform natureState;
	private Transform temperamentState;
	private Transform gateState;
	private Transform distanceState;

	/// <summary>
	/// Seconds accumulated by the one-by-one sequence; reset to 0 each time a step fires.
	/// </summary>
	private float time;
	/// <summary>
	/// Key in the gauge order of the next gauge to consider; once it reaches 7 no further tweens
	/// are started.
	/// </summary>
	private int phase;
	/// <summary>
	/// Distance gain of the selected option after clamping to the room left below
	/// calc_max_distance.
	/// </summary>
	private int addDistance;

	/// <summary>
	/// start is good_distance and end is the projected distance after addDistance; both go to the
	/// distance gauge's beginTween.
	/// </summary>
	int start;
	int end;

	/// <summary>
	/// Keyed by parameter name; true when the selected option's gain is at least the room left
	/// before the calc_ maximum, so this training would reach the cap. Recomputed every frame and
	/// read when each tween starts.
	/// </summary>
	private System.Collections.Hashtable firstTimeMax = new System.Collections.Hashtable();
	/// <summary>
	/// Created by updateForRun; while it has not ended its value drives the container scale.
	/// </summary>
	private GachaTween t;
	/// <summary>
	/// Copied every frame from the distance gauge by receiveFinishParamUp and exposed through
	/// finishParamUp.
	/// </summary>
	private bool _finishLevelUp;

	void Awake()
	{
		speedState = transform.FindChild("container/speed");
		staminaState = transform.FindChild("container/stamina");
		spontaneityState = transform.FindChild("container/spontaneity");
		natureState = transform.FindChild("container/nature");
		temperamentState = transform.FindChild("container/temperament");
		gateState = transform.FindChild("container/gate");
		distanceState = transform.FindChild("container/distance");


		// Seeds every key with false so a (bool) cast of any lookup succeeds even before
		// checkFirstTimeMax has written that key.
		firstTimeMax["speed"] = false;
		firstTimeMax["stamina"] = false;
		firstTimeMax["spontaneity"] = false;
		firstTimeMax["nature"] = false;
		firstTimeMax["temperament"] = false;
		firstTimeMax["gate"] = false;
		firstTimeMax["distance"] = false;
	}

	// Use this for initialization
	void Start()
	{
		// Start runs after Awake, so the gauges exist before these links are made; until
		// data.status is set the Update gauge block is skipped.
		data = GameObject.Find("trainingSelect").GetComponent<TrainingSelectData>();
		select = GameObject.Find("trainingSelect").GetComponent<TrainingSelect>();
	}

	// Update is called once per frame
	void Update()
	{
		// The gauge block waits for loaded status data; the one-by-one sequence below runs
		// regardless of this check.
		if (data != null && data.status != null && select != null)
		{
			// Turns a pending destroyReadyFlag into destroyOkFlag and clears the request, so it is
			// answered only once.
			if (select.destroyReadyFlag == true)
			{
				select.destroyReadyFlag = false;
				select.destroyOkFlag = true;
			}

			#region Speed
			// Speed takes its rank table from getRareSpeedArray and passes 700 to getRarePercent,
			// where the other stat gauges copy a rank list and pass 1000.
			int[] stateSpeed = HorseStatusDefine.getRareSpeedArray();
			speedStateRank = HorseStatusDefine.getRareId(stateSpeed, data.status.calc_speed);
			// getRarePercent is called with -1 here for the current percent, and below with the
			// clamped projected total for the growth percent.
			speedCurrentPercent = HorseStatusDefine.getRarePercent(stateSpeed, 700, data.status.calc_speed, -1);
			// Column 0 of getParamArray is speed; the projected total is clamped to
			// calc_max_speed, e.g. calc_speed 650, gain 80, max 700 gives 700.
			int speedAddCnt = data.status.calc_speed + data.getParamArray(select.index, 0, data.attenuationFlag);
			// With the same numbers the room is 50 and the gain 80, so speed is flagged as
			// reaching its max with this training.
			checkFirstTimeMax("speed", data.getParamArray(select.index, 0, data.attenuationFlag), data.status.calc_max_speed - data.status.calc_speed);
			if (speedAddCnt > data.status.calc_max_speed)
			{
				speedAddCnt = data.status.calc_max_speed;
			}
			speedGrowthPercent = HorseStatusDefine.getRarePercent(stateSpeed, 700, data.status.calc_speed, speedAddCnt);
			// At the cap the growth percent equals the current percent, so no growth segment
			// shows.
			if (data.status.calc_speed == data.status.calc_max_speed)
			{
				speedGrowthPercent = speedCurrentPercent;
			}
			// checkIfMaxed compares the plain speed and max_speed fields, not the calc_ ones, and
			// only when max_now_diff_speed is 0.
			checkIfMaxed(speedStateScript, data.status.max_now_diff_speed, data.status.speed, data.status.max_speed);
			// A maxed or declining gauge shows arrow 0; otherwise both arrow type and texture take
			// the option's arrowArray value.
			if (speedStateScript.max || speedStateScript.maxDecline)
			{
				speedStateArrow = 0;
				speedStateArrowTexture = 0;
			}
			else
			{
				speedStateArrow = getArrowInteger("speed");
				speedStateArrowTexture = getArrowInteger("speed");
			}
			#endregion

			#region Stamina
			// STAMINA_RANK is copied into a fresh int[] for the rank helpers each frame; stamina
			// otherwise follows the speed steps with column 1 and 1000 in place of 700.
			int[] stateStamina = new int[HorseStatusDefine.STAMINA_RANK.Count];
			HorseStatusDefine.STAMINA_RANK.CopyTo(stateStamina, 0);
			staminaStateRank = HorseStatusDefine.getRareId(stateStamina, data.status.calc_stamina);
			staminaCurrentPercent = HorseStatusDefine.getRarePercent(stateStamina, 1000, data.status.calc_stamina, -1);
			int staminaAddCnt = data.status.calc_stamina + data.getParamArray(select.index, 1, data.attenuationFlag);
			checkFirstTimeMax("stamina", data.getParamArray(select.index, 1, data.attenuationFlag), data.status.calc_max_stamina - data.status.calc_stamina);
			if (staminaAddCnt > data.status.calc_max_stamina)
			{
				staminaAddCnt = data.status.calc_max_stamina;
			}
			staminaGrowthPercent = HorseStatusDefine.getRarePercent(stateStamina, 1000, data.status.calc_stamina, staminaAddCnt);
			if (data.status.calc_stamina == data.status.calc_max_stamina)
			{
				staminaGrowthPercent = staminaCurrentPercent;
			}
			checkIfMaxed(staminaStateScript, data.status.max_now_diff_stamina, data.status.stamina, data.status.max_stamina);
			if (staminaStateScript.max || staminaStateScript.maxDecline)
			{
				staminaStateArrow = 0;
				staminaStateArrowTexture = 0;
			}
			else
			{
				staminaStateArrow = getArrowInteger("stamina");
				staminaStateArrowTexture = getArrowInteger("stamina");
			}
			#endregion

			#region Spontaneity
			// Spontaneity runs on the accelerate fields and column 2, with the same clamp, cap and
			// arrow rules as speed.
			int[] stateSpont = new int[HorseStatusDefine.ACCELERATE_RANK.Count];
			HorseStatusDefine.ACCELERATE_RANK.CopyTo(stateSpont, 0);
			spontaneityStateRank = HorseStatusDefine.getRareId(stateSpont, data.status.calc_accelerate);
			spontaneityCurrentPercent = HorseStatusDefine.getRarePercent(stateSpont, 1000, data.status.calc_accelerate, -1);
			int spontAddCnt = data.status.calc_accelerate + data.getParamArray(select.index, 2, data.attenuationFlag);
			checkFirstTimeMax("spontaneity", data.getParamArray(select.index, 2, data.attenuationFlag), data.status.calc_max_accelerate - data.status.calc_accelerate);
			if (spontAddCnt > data.status.calc_max_accelerate)
			{
				spontAddCnt = data.status.calc_max_accelerate;
			}
			spontaneityGrowthPercent = HorseStatusDefine.getRarePercent(stateSpont, 1000, data.status.calc_accelerate, spontAddCnt);
			if (data.status.calc_accelerate == data.status.calc_max_accelerate)
			{
				spontaneityGrowthPercent = spontaneityCurrentPercent;
			}
			checkIfMaxed(spontaneityStateScript, data.status.max_now_diff_accelerate, data.status.accelerate, data.status.max_accelerate);
			if (spontaneityStateScript.max || spontaneityStateScript.maxDecline)
			{
				spontaneityStateArrow = 0;
				spontaneityStateArrowTexture = 0;
			}
			else
			{
				spontaneityStateArrow = getArrowInteger("spontaneity");
				spontaneityStateArrowTexture = getArrowInteger("spontaneity");
			}
			#endregion

			#region Distance
			// distanceLeft is the room below calc_max_distance; the gain is clamped to it, e.g.
			// left 100 and raw gain 150 give addDistance 100.
			int distanceLeft = data.status.calc_max_distance - data.status.calc_distance;
			addDistance = data.getParamArray(select.index, 3, data.attenuationFlag);
			if (addDistance >= distanceLeft)
			{
				addDistance = distanceLeft;
			}
			// min is floored at 1000 and current and max capped at 3600 before they reach the
			// gauge or the max test.
			int min = data.status.good_distance;
			int current = HorseStatusDefine.getDistance(data.status.calc_distance, data.status.good_distance, false);
			// The gauge span grows by twice the clamped gain, e.g. addDistance 100 gives gain 200.
			int gain = addDistance * 2;
			int max = data.status.max_distance;
			int valDistance = data.status.distance;
			int valDistanceDeclineMax = distanceLeft;

			if (min <= 1000)
			{
				min = 1000;
			}
			if (current >= 3600)
			{
				current = 3600;
			}
			if (max >= 3600)
			{
				max = 3600;
			}
			// When current plus gain reaches 3600, max becomes the room left below 3600, e.g.
			// current 3500 and gain 200 give max 100.
			if (current + gain >= 3600)
			{
				max = 3600 - current;
			}

			// peakOverFlag is true only when peakOverFlg equals 1.
			bool peakOverFlag = true;
			if (data.status.peakOverFlg == 1)
			{
				peakOverFlag = true;
			}
			else
			{
				peakOverFlag = false;
			}

			// end converts calc_distance plus the clamped gain through getDistance against
			// good_distance.
			start = data.status.good_distance;
			end = HorseStatusDefine.getDistance(data.status.calc_distance + addDistance, data.status.good_distance, false);

			checkFirstTimeMax("distance", data.getParamArray(select.index, 3, data.attenuationFlag), data.status.calc_max_distance - data.status.calc_distance);
			// Only with no room left are the max and maxDecline flags worked out; with peakOverFlg
			// set, gain is zeroed so no growth span is drawn. With room left, max is cleared and
			// maxDecline keeps its previous value.
			if (valDistanceDeclineMax == 0)
			{
				if (valDistance + gain >= max)
				{
					distanceGadgeScript.max = true;
				}
				else
				{
					distanceGadgeScript.max = false;
				}
				if (peakOverFlag == true)
				{
					gain = 0;
					distanceGadgeScript.maxDecline = true;
				}
				else
				{
					distanceGadgeScript.maxDecline = false;
				}
			}
			else
			{
				distanceGadgeScript.max = false;
			}

			// setRange receives the floored min, the capped current, the uncapped current distance
			// and that distance plus gain.
			int distanceGain = HorseStatusDefine.getDistance(data.status.calc_distance, data.status.good_distance, false);
			if (select.destroyOkFlag == true)
			{
				distanceGadgeScript.setRange(
					min,
					current,
					distanceGain,
					distanceGain + gain);
			}
			else
			{
				distanceGadgeScript.setRange(
					min,
					current,
					distanceGain,
					distanceGain + gain);
			}

			// Distance arrows follow the same rule as the stat gauges, using arrowArray column 3.
			if (distanceGadgeScript.max || distanceGadgeScript.maxDecline)
			{
				distanceStateArrow = 0;
				distanceStateArrowTexture = 0;
			}
			else
			{
				distanceStateArrow = getArrowInteger("distance");
				distanceStateArrowTexture = getArrowInteger("distance");
			}
			#endregion

			#region Gate
			// Gate uses GATE_RANK, column 4 and the gate fields, with the same steps as stamina.
			int[] stateGate = new int[HorseStatusDefine.GATE_RANK.Count];
			HorseStatusDefine.GATE_RANK.CopyTo(stateGate, 0);
			gateStateRank = HorseStatusDefine.getRareId(stateGate, data.status.calc_gate);
			gateCurrentPercent = HorseStatusDefine.getRarePercent(stateGate, 1000, data.status.calc_gate, -1);
			int gateAddCnt = data.status.calc_gate + data.getParamArray(select.index, 4, data.attenuationFlag);
			checkFirstTimeMax("gate", data.getParamArray(select.index, 4, data.attenuationFlag), data.status.calc_max_gate - data.status.calc_gate);
			if (gateAddCnt > data.status.calc_max_gate)
			{
				gateAddCnt = data.status.calc_max_gate;
			}
			gateGrowthPercent = HorseStatusDefine.getRarePercent(stateGate, 1000, data.status.calc_gate, gateAddCnt);
			if (data.status.calc_gate == data.status.calc_max_gate)
			{
				gateGrowthPercent = gateCurrentPercent;
			}
			checkIfMaxed(gateStateScript, data.status.max_now_diff_gate, data.status.gate, data.status.max_gate);
			if (gateStateScript.max || gateStateScript.maxDecline)
			{
				gateStateArrow = 0;
				gateStateArrowTexture = 0;
			}
			else
			{
				gateStateArrow = getArrowInteger("gate");
				gateStateArrowTexture = getArrowInteger("gate");
			}
			#endregion

			#region Temperament
			// Temperament uses TEMPERAMENT_RANK, column 5 and the temperament fields.
			int[] statetemper = new int[HorseStatusDefine.TEMPERAMENT_RANK.Count];
			HorseStatusDefine.TEMPERAMENT_RANK.CopyTo(statetemper, 0);
			temperamentStateRank = HorseStatusDefine.getRareId(statetemper, data.status.calc_temperament);
			temperamentCurrentPercent = HorseStatusDefine.getRarePercent(statetemper, 1000, data.status.calc_temperament, -1);
			int tempAddCnt = data.status.calc_temperament + data.getParamArray(select.index, 5, data.attenuationFlag);
			checkFirstTimeMax("temperament", data.getParamArray(select.index, 5, data.attenuationFlag), data.status.calc_max_temperament - data.status.calc_temperament);
			if (tempAddCnt > data.status.calc_max_temperament)
			{
				tempAddCnt = data.status.calc_max_temperament;
			}
			temperamentGrowthPercent = HorseStatusDefine.getRarePercent(statetemper, 1000, data.status.calc_temperament, tempAddCnt);
			if (data.status.calc_temperament == data.status.calc_max_temperament)
			{
				temperamentGrowthPercent = temperamentCurrentPercent;
			}
			checkIfMaxed(temperamentStateScript, data.status.max_now_diff_temperament, data.status.temperament, data.status.max_temperament);
			if (temperamentStateScript.max || temperamentStateScript.maxDecline)
			{
				temperamentStateArrow = 0;
				temperamentStateArrowTexture = 0;
			}
			else
			{
				temperamentStateArrow = getArrowInteger("temperament");
				temperamentStateArrowTexture = getArrowInteger("temperament");
			}
			#endregion

			#region Nature
			// Nature runs on the spirit fields, SPIRIT_RANK and column 6.
			int[] stateNature = new int[HorseStatusDefine.SPIRIT_RANK.Count];
			HorseStatusDefine.SPIRIT_RANK.CopyTo(stateNature, 0);
			natureStateRank = HorseStatusDefine.getRareId(stateNature, data.status.calc_spirit);
			natureCurrentPercent = HorseStatusDefine.getRarePercent(stateNature, 1000, data.status.calc_spirit, -1);
			int natuAddCnt = data.status.calc_spirit + data.getParamArray(select.index, 6, data.attenuationFlag);
			checkFirstTimeMax("nature", data.getParamArray(select.index, 6, data.attenuationFlag), data.status.calc_max_spirit - data.status.calc_spirit);
			if (natuAddCnt > data.status.calc_max_spirit)
			{
				natuAddCnt = data.status.calc_max_spirit;
			}
			natureGrowthPercent = HorseStatusDefine.getRarePercent(stateNature, 1000, data.status.calc_spirit, natuAddCnt);
			if (data.status.calc_spirit == data.status.calc_max_spirit)
			{
				natureGrowthPercent = natureCurrentPercent;
			}
			checkIfMaxed(natureStateScript, data.status.max_now_diff_spirit, data.status.spirit, data.status.max_spirit);
			if (natureStateScript.max || natureStateScript.maxDecline)
			{
				natureStateArrow = 0;
				natureStateArrowTexture = 0;
			}
			else
			{
				natureStateArrow = getArrowInteger("nature");
				natureStateArrowTexture = getArrowInteger("nature");
			}
			#endregion
		}

		if (runOneByOne)
		{
			time += Time.deltaTime;

			// While the updateForRun tween runs, the pane is pinned at world origin and the
			// container scaled uniformly by the tween value.
			if (t != null && t.ended == false)
			{
				gameObject.transform.position = new Vector3(0, 0, 0);
				gameObject.transform.FindChild("container").localScale = new Vector3(t.value, t.value, t.value);
			}

			// During the first pass the method returns early, so receiveFinishParamUp is skipped
			// on those frames too.
			if (firstPass == true)
			{
				if (time > 2)
				{
					firstPass = false;
				}
				return;
			}
				// A step fires once more than one second has accumulated, then time restarts from
				// 0.
				if (phase < 7)
			{
				if (time > 1)
				{
					time = 0;

					// Keys 0 to 6 give the order speed, stamina, spontaneity, nature, temperament,
					// gate, distance; checkString lines up with the first six keys.
					System.Collections.Hashtable ht = new System.Collections.Hashtable();
					ht[0] = speedStateScript;
					ht[1] = staminaStateScript;
					ht[2] = spontaneityStateScript;
					ht[3] = natureStateScript;
					ht[4] = temperamentStateScript;
					ht[5] = gateStateScript;
					ht[6] = distanceGadgeScript;

					string[] checkString = new string[6] { 
						"speed", 
						"stamina", 
						"spontaneity", 
						"nature", 
						"temperament", 
						"gate" };

					// Scanning from phase, a stat gauge whose growthPercent is not above
					// currentPercent is passed over in the same step; the first one with growth
					// tweens and phase moves past it. Distance is key 6 and always tweens, so at
					// most seven steps end the sequence. E.g. with no growth on speed or stamina,
					// the first step tweens spontaneity and sets phase to 3.
					for (int i = phase; i < ht.Count; i++)
					{
						if (ht[i] == distanceGadgeScript)
						{
							// End-of-tween flags: maxOnEnd from firstTimeMax, maxOnEndDecline from
							// peakOverFlg, maxOnEndDeclineMax from checkMaxParam.
							distanceGadgeScript.maxOnEnd = (bool)firstTimeMax["distance"];
							distanceGadgeScript.maxOnEndDecline = (data.status.peakOverFlg == 1) ? true : false;
							distanceGadgeScript.maxOnEndDeclineMax = checkMaxParam("distance");
							// beginTween's first argument is true only when the before and after
							// distance params differ.
							if (data.status.after_distance_param != data.status.before_distance_param)
							{
								distanceGadgeScript.beginTween(true, start, end);
							}
							else
							{
								distanceGadgeScript.beginTween(false, start, end);
							}
							phase = i + 1;
							break;
						}
						else
						{
							TrainingSelectStatGadge script = (TrainingSelectStatGadge)ht[i];
							if (script.growthPercent > script.currentPercent)
							{
								script.maxOnEnd = (bool)firstTimeMax[checkString[i]];
								script.maxOnEndDecline = (data.status.peakOverFlg == 1) ? true : false;
								script.maxOnEndDeclineMax = checkMaxParam(checkString[i]);

								script.beginTween();
								phase = i + 1;
								break;
							}
						}
					}
				}
			}
		}

		// Reached on every frame except the early returns of the first pass.
		receiveFinishParamUp();
	}

	//checks whether the given parameter has reached its maximum
	bool checkMaxParam(string str)
	{
		// Compares the plain fields, not the calc_ ones; spontaneity maps to accelerate and nature
		// to spirit, and any other name falls through to false.
		if (str == "speed")
		{
			if (data.status.speed == data.status.max_speed)
			{
				return true;
			}
		}
		else if (str == "stamina")
		{
			if (data.status.stamina == data.status.max_stamina)
			{
				return true;
			}
		}
		else if (str == "spontaneity")
		{
			if (data.status.accelerate == data.status.max_accelerate)
			{
				return true;
			}
		}
		else if (str == "nature")
		{
			if (data.status.spirit == data.status.max_spirit)
			{
				return true;
			}
		}
		else if (str == "temperament")
		{
			if (data.status.temperament == data.status.max_temperament)
			{
				return true;
			}
		}
		else if (str == "gate")
		{
			if (data.status.gate == data.status.max_gate)
			{
				return true;
			}
		}
		else if (str == "distance")
		{
			if(data.status.distance == data.status.max_distance)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// max is set only when nowDiff is 0 and param equals max_param; maxDecline is updated from
	/// peakOverFlg only in that case, so with a nonzero nowDiff it keeps its earlier value.
	/// </summary>
	void checkIfMaxed(TrainingSelectStatGadge script, int nowDiff, float param, float max_param)
	{
		if (nowDiff == 0)
		{
			if (param == max_param)
			{
				script.max = true;
			}
			else
			{
				script.max = false;
			}
			if (data.status.peakOverFlg == 1)
			{
				script.maxDecline = true;
			}
			else
			{
				script.maxDecline = false;
			}
		}
		else
		{
			script.max = false;
		}
	}

	/// <summary>
	/// Stores and returns true when there is room left and the gain covers it, e.g. room 30 and
	/// gain 30 give true, while room 0 gives false for any gain.
	/// </summary>
	bool checkFirstTimeMax(
		string objName, 
		int growthParam, 
		int growthLeftToMax)
	{
		if (growthLeftToMax > 0)
		{
			if (growthParam >= growthLeftToMax)
			{
				firstTimeMax[objName] = true;
			}
			else
			{
				firstTimeMax[objName] = false;
			}
		}
		else
		{
			firstTimeMax[objName] = false;
		}

		return (bool)firstTimeMax[objName];
	}

	/// <summary>
	/// Maps a name to the same arrowArray column that Update uses with getParamArray for that stat;
	/// an unknown name gives 0.
	/// </summary>
	int getArrowInteger(string itemName)
	{
		int arrowInt = 0;
		switch (itemName)
		{
			case "speed":
				arrowInt = data.arrowArray[select.index, 0];
				break;
			case "stamina":
				arrowInt = data.arrowArray[select.index, 1];
				break;
			case "spontaneity":
				arrowInt = data.arrowArray[select.index, 2];
				break;
			case "temperament":
				arrowInt = data.arrowArray[select.index, 5];
				break;
			case "nature":
				arrowInt = data.arrowArray[select.index, 6];
				break;
			case "gate":
				arrowInt = data.arrowArray[select.index, 4];
				break;
			case "distance":
				arrowInt = data.arrowArray[select.index, 3];
				break;
		}

		return arrowInt;
	}

	
	#region var-handler
	/// <summary>
	/// Each property looks up its component on every access; setters write straight through to the
	/// gauge or to the TrainingArrowEffect on its "arrow" child.
	/// </summary>
	public TrainingSelectStatGadge speedStateScript
	{
		get { return speedState.GetComponent<TrainingSelectStatGadge>(); }
	}

	/// <summary>
	/// Write-only: Update sets ranks, and nothing in this class reads them back.
	/// </summary>
	public int speedStateRank
	{
		set { speedState.GetComponent<TrainingSelectStatGadge>().rank = value; }
	}
	public int speedStateArrow
	{
		get { return speedState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType; }
		set { speedState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value; }
	}
	public int speedStateArrowTexture
	{
		get { return speedState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture; }
		set { speedState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value; }
	}
	public float speedCurrentPercent
	{
		get { return speedState.GetComponent<TrainingSelectStatGadge>().currentPercent; }
		set { speedState.GetComponent<TrainingSelectStatGadge>().currentPercent = value; }
	}
	public float speedGrowthPercent
	{
		get { return speedState.GetComponent<TrainingSelectStatGadge>().growthPercent; }
		set { speedState.GetComponent<TrainingSelectStatGadge>().growthPercent = value; }
	}

	public TrainingSelectStatGadge staminaStateScript
	{
		get { return staminaState.GetComponent<TrainingSelectStatGadge>(); }
	}

	public int staminaStateRank
	{
		set { staminaState.GetComponent<TrainingSelectStatGadge>().rank = value; }
	}
	public int staminaStateArrow
	{
		set { staminaState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value; }
	}
	public int staminaStateArrowTexture
	{
		set { staminaState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value; }
	}
	public float staminaCurrentPercent
	{
		get { return staminaState.GetComponent<TrainingSelectStatGadge>().currentPercent; }
		set { staminaState.GetComponent<TrainingSelectStatGadge>().currentPercent = value; }
	}
	public float staminaGrowthPercent
	{
		get { return staminaState.GetComponent<TrainingSelectStatGadge>().growthPercent; }
		set { staminaState.GetComponent<TrainingSelectStatGadge>().growthPercent = value; }
	}

	public TrainingSelectStatGadge spontaneityStateScript
	{
		get { return spontaneityState.GetComponent<TrainingSelectStatGadge>(); }
	}

	public int spontaneityStateRank
	{
		set { spontaneityState.GetComponent<TrainingSelectStatGadge>().rank = value; }
	}
	public int spontaneityStateArrow
	{
		set { spontaneityState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value; }
	}
	public int spontaneityStateArrowTexture
	{
		set { spontaneityState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value; }
	}
	public float spontaneityCurrentPercent
	{
		get { return spontaneityState.GetComponent<TrainingSelectStatGadge>().currentPercent; }
		set { spontaneityState.GetComponent<TrainingSelectStatGadge>().currentPercent = value; }
	}
	public float spontaneityGrowthPercent
	{
		get { return spontaneityState.GetComponent<TrainingSelectStatGadge>().growthPercent; }
		set { spontaneityState.GetComponent<TrainingSelectStatGadge>().growthPercent = value; }
	}


	public TrainingSelectStatGadge natureStateScript
	{
		get { return natureState.GetComponent<TrainingSelectStatGadge>(); }
	}

	public int natureStateRank
	{
		set { natureState.GetComponent<TrainingSelectStatGadge>().rank = value; }
	}
	public int natureStateArrow
	{
		set { natureState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value; }
	}
	public int natureStateArrowTexture
	{
		set { natureState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value; }
	}
	public float natureCurrentPercent
	{
		get { return natureState.GetComponent<TrainingSelectStatGadge>().currentPercent; }
		set { natureState.GetComponent<TrainingSelectStatGadge>().currentPercent = value; }
	}
	public float natureGrowthPercent
	{
		get { return natureState.GetComponent<TrainingSelectStatGadge>().growthPercent; }
		set { natureState.GetComponent<TrainingSelectStatGadge>().growthPercent = value; }
	}


	public TrainingSelectStatGadge temperamentStateScript
	{
		get { return temperamentState.GetComponent<TrainingSelectStatGadge>(); }
	}

	public int temperamentStateRank
	{
		set { temperamentState.GetComponent<TrainingSelectStatGadge>().rank = value; }
	}
	public int temperamentStateArrow
	{
		set { temperamentState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value; }
	}
	public int temperamentStateArrowTexture
	{
		set { temperamentState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value; }
	}
	public float temperamentCurrentPercent
	{
		get { return temperamentState.GetComponent<TrainingSelectStatGadge>().currentPercent; }
		set { temperamentState.GetComponent<TrainingSelectStatGadge>().currentPercent = value; }
	}
	public float temperamentGrowthPercent
	{
		get { return temperamentState.GetComponent<TrainingSelectStatGadge>().growthPercent; }
		set { temperamentState.GetComponent<TrainingSelectStatGadge>().growthPercent = value; }
	}


	public TrainingSelectStatGadge gateStateScript
	{
		get { return gateState.GetComponent<TrainingSelectStatGadge>(); }
	}

	public int gateStateRank
	{
		set { gateState.GetComponent<TrainingSelectStatGadge>().rank = value; }
	}
	public int gateStateArrow
	{
		set { gateState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value; }
	}
	public int gateStateArrowTexture
	{
		set { gateState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value; }
	}
	public float gateCurrentPercent
	{
		get { return gateState.GetComponent<TrainingSelectStatGadge>().currentPercent; }
		set { gateState.GetComponent<TrainingSelectStatGadge>().currentPercent = value; }
	}
	public float gateGrowthPercent
	{
		get { return gateState.GetComponent<TrainingSelectStatGadge>().growthPercent; }
		set { gateState.GetComponent<TrainingSelectStatGadge>().growthPercent = value; }
	}

	public TrainingSelectDistanceGadge distanceGadgeScript
	{
		get { return distanceState.GetComponent<TrainingSelectDistanceGadge>(); }
	}

	public int distanceStateArrow
	{
		set { distanceState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value; }
	}
	public int distanceStateArrowTexture
	{
		set { distanceState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value; }
	}

	/// <summary>
	/// Reflects the distance gauge's finishParamUp as of the last receiveFinishParamUp call.
	/// </summary>
	public bool finishParamUp
	{
		get { return _finishLevelUp; }
	}

	void receiveFinishParamUp()
	{
		_finishLevelUp = distanceGadgeScript.finishParamUp;
	}
	#endregion

	#region run
	/// <summary>
	/// Detaches the pane, puts the container at local (0, 100, 0) with zero scale, anchors the pane
	/// to the bottom through UIAnchor and creates the tween that Update applies as container scale.
	/// Each call adds new components.
	/// </summary>
	public void updateForRun()
	{
		transform.parent = null;
		Transform container = transform.FindChild("container");
		container.transform.position = new Vector3(0, 0, 0);
		container.transform.localPosition = new Vector3(0, 100, 0);
		container.transform.localScale = new Vector3(0, 0, 0);
		this.gameObject.AddComponent<UIAnchor>().side = UIAnchor.Side.Bottom;
		t = this.gameObject.AddComponent<GachaTween>();
		t.tween(20, 0.0f, 1.0f, 1);
	}

	#endregion



}
