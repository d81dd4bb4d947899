using UnityEngine;

/// <summary>
/// Rank badge of a stat gauge. rank is a grade of HorseStatusDefine.RARE_ARRAY (10 D ... 52 SS) and
/// sets the badge sprite; getNextRank steps it one grade up, staying at the top grade.
/// </summary>
public class TrainingGadgeRank : MonoBehaviour
{
	private int _rank;

	public int rank
	{
		get { return _rank; }
		set
		{
			_rank = value;
			NGUISupport.changeSpriteImage(gameObject, UtilityProject.getRankSpriteName(value));
		}
	}

	public int getNextRank()
	{
		int i = HorseStatusDefine.RARE_ARRAY.IndexOf(_rank);
		if (i >= 0 && i < HorseStatusDefine.RARE_ARRAY.Count - 1)
		{
			rank = HorseStatusDefine.RARE_ARRAY[i + 1];
		}
		return _rank;
	}
}
