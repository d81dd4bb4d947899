using UnityEngine;

/// <summary>
/// Scene of the training. FarmStatusStable hands it the horse to train, Tutorial marks the
/// tutorial run.
/// </summary>
public class SceneTraining : SceneBase
{
	private HorseBase.STATUS myHorseStatus;
	private bool tutorialFlag;

	public void setMyHorseId(HorseBase.STATUS status)
	{
		myHorseStatus = status;
	}

	public void setTutorialFlag(bool flag)
	{
		tutorialFlag = flag;
	}

	public HorseBase.STATUS getMyHorseStatus()
	{
		return myHorseStatus;
	}
}
