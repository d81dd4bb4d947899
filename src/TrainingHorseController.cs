using UnityEngine;

/// <summary>
/// Training horse controller. Only VigorType is used: the whip strength of a run, the same numbers
/// as TrainingRun's TRAINING_VIGOR_* (0 none, 1 and 2 whipped).
/// </summary>
public class TrainingHorseController : MonoBehaviour
{
	public enum VigorType { NORMAL, MUTI_TIRED_1, MUTI_TIRED_2 }
}
