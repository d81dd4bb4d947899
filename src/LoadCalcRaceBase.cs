using UnityEngine;

/// <summary>
/// Picks the race-calculation base for a race's text version before RaceSpeeds reads RaceUtility.
/// The project carries one base, the table written in RaceUtility, and every version uses it.
/// </summary>
public class LoadCalcRaceBase
{
	public void getCalcRaceBaseXml(string version)
	{
		Debug.Log("calcRaceBase " + version);
	}
}
