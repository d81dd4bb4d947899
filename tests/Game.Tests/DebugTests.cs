using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class DebugTests
{
	[Fact]
	public void DebugRaceTrack()
	{
		Engine.Reset();
		Player.Boot("DebugTrack");
		// The 2000 m race of debug/horse_data's horses runs frame by frame: its last horse finishes in about 3750 frames.
		Player.Frames(3800);
		RaceHorses race = GameObject.Find("horses").GetComponent<RaceManager>().raceHorses;
		string[] names = ((TextAsset)Resources.Load("debug/horse_data")).text.Split('\n')[0].Trim().Split(',').Skip(1).ToArray();
		Assert.Equal(names, race.horses.Select(h => h.horseName));
		Assert.All(race.horses, h => Assert.True(h.didFinish));
		// The run ends in the order the race was worked out in, each horse with its place.
		Assert.Equal(race.resultRanking, race.ranking);
		Assert.Equal(Enumerable.Range(1, names.Length), race.resultRanking.Select(n => race.horses[n].fastBurnRanking));
	}
}
