/*
 * Answers questions about a secretary window's progress from stepArray, a list of boxed ints
 * indexed by the STEP values. MAIN holds a mission count compared with MISSION_LV_MAX, and
 * TRAINING holds a lower mark. The comment list and the menu size come from the gap between the
 * two. Until stepArray is set, isSecretaryMissionIcon and getStep return defaults and
 * getTrainingRewardText returns null, but getTrainingMenuCount throws.
 */
using UnityEngine;
using System.Collections;

public class FarmSecretaryManager
{
	public enum STEP
	{
		MAIN,		// メイン画面
		REWARD,		// 前回の褒章記録
		TRAINING,	// 調教選択
	}
	private static int MISSION_LV_MAX = 4;

	public ArrayList stepArray;
	/// <summary>
	/// Read from Localiz.str when the manager is constructed; indices up to MAIN - 1 are used, so
	/// MAIN must not exceed these four entries.
	/// </summary>
	private string[] trainingComment = {
		Localiz.str[308],
		Localiz.str[309],
		Localiz.str[310],
		Localiz.str[311],
	};

	public FarmSecretaryManager()
	{
	}

	// 調教パート 未実施の任務があるか
	public bool isSecretaryMissionIcon()
	{
		bool flg = false;
		if(stepArray != null)
		{
			int missionCount = (int)stepArray[(int)FarmSecretaryManager.STEP.MAIN];
			if( missionCount < MISSION_LV_MAX )
			{
				flg = true;
			}
		}

		return flg;
	}
	
	// 未実施 / 実施済みの任務コメントを取得する
	public string[] getTrainingRewardText()
	{
		string[] ret = null;

		if( (stepArray != null) && ((int)stepArray[(int)FarmSecretaryManager.STEP.MAIN] > (int)stepArray[(int)FarmSecretaryManager.STEP.TRAINING]) )
		{
			ArrayList enableComment = new ArrayList();

			// With TRAINING 1 and MAIN 3, this returns the comments at indices 1 and 2.
			for ( int i = (int)stepArray[(int)FarmSecretaryManager.STEP.TRAINING] ; i < (int)stepArray[(int)FarmSecretaryManager.STEP.MAIN] ; i++ )
			{
				enableComment.Add(trainingComment[i]);
			}
			ret = (string[])enableComment.ToArray(typeof(string));
		}
		
		return ret;
	}

	// 調教メニューの項目数
	public int getTrainingMenuCount()
	{
		int count = 2;

		count += (int)stepArray[(int)FarmSecretaryManager.STEP.TRAINING];

		// The result is 2 plus the larger of the two values; for example, TRAINING 1 and MAIN 3
		// gives 5.
		if((int)stepArray[(int)FarmSecretaryManager.STEP.MAIN] > (int)stepArray[(int)FarmSecretaryManager.STEP.TRAINING])
		{
			count = 2 + (int)stepArray[(int)FarmSecretaryManager.STEP.MAIN];
		}

		return count;
	}

	// 秘書Window内全てのステップ取得
	public int getStep(FarmSecretaryManager.STEP step=FarmSecretaryManager.STEP.MAIN)
	{
		int val = 0;
		if(stepArray != null)
		{
			val = (int)stepArray[(int)step];
		}
		return val;
	}
}
