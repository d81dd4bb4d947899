using UnityEngine;

/// <summary>
/// Data of the training menu, on "trainingSelect": the horse's status and, for each menu entry (row,
/// TrainingSelect.index: the training items of Define, turf to pool, then random) and stat (column 0 speed,
/// 1 stamina, 2 spontaneity, 3 distance, 4 gate, 5 temperament, 6 nature), the gain and its arrow code (0 none
/// to 3 red). attenuationFlag selects the attenuated gains (half), which a horse past its peak gets.
/// </summary>
public class TrainingSelectData : MonoBehaviour
{
	public HorseBase.STATUS status;
	public int[,] arrowArray;
	public bool attenuationFlag;

	// The random entry's training is only known once the server has chosen it.
	private int[,] paramArray = {
		{ 20, 0, 0, 10, 0, 0, 0 },
		{ 0, 20, 0, 0, 0, 0, 10 },
		{ 10, 0, 20, 0, 0, 0, 0 },
		{ 0, 20, 10, 0, 0, 0, 0 },
		{ 0, 0, 0, 0, 30, 0, 0 },
		{ 0, 10, 0, 0, 0, 20, 0 },
		{ 0, 0, 0, 0, 0, 0, 0 },
	};

	void Awake()
	{
		arrowArray = new int[paramArray.GetLength(0), paramArray.GetLength(1)];
		for (int i = 0; i < paramArray.GetLength(0); i++) {
			for (int j = 0; j < paramArray.GetLength(1); j++) {
				arrowArray[i, j] = (paramArray[i, j] + 9) / 10;
			}
		}
	}

	public int getParamArray(int index, int param, bool attenuation)
	{
		return paramArray[index, param] / (attenuation ? 2 : 1);
	}
}
