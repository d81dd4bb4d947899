using UnityEngine;

/// <summary>
/// Data of the training menu, on "trainingSelect": the horse's status and, for each menu entry (row,
/// TrainingSelect.index) and stat (column 0 speed, 1 stamina, 2 spontaneity, 3 distance, 4 gate,
/// 5 temperament, 6 nature), the gain and its arrow code (0 none to 3 red). attenuationFlag selects
/// the attenuated gains.
/// </summary>
public class TrainingSelectData : MonoBehaviour
{
	public HorseBase.STATUS status;
	public int[,] paramArray;
	public int[,] attenuationParamArray;
	public int[,] arrowArray;
	public bool attenuationFlag;

	public int getParamArray(int index, int param, bool attenuation)
	{
		return (attenuation ? attenuationParamArray : paramArray)[index, param];
	}
}
