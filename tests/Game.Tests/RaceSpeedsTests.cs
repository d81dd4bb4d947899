using System.Collections;
using Xunit;

// Each runner's speed profile, as RaceHorses sets it up (RaceSpeeds over the RaceUtility tables).
[Collection("game")]
public class RaceSpeedsTests
{
	const int DISTANCE = 2000;

	static RaceSpeeds Runner(int stat, int goodDistance, int seed)
	{
		OneRaceHorseData horse = new OneRaceHorseData {
			speed = stat, stamina = stat, accelerate = stat, spirit = stat, temperament = stat, gate = stat, distance = 300,
			fr = stat, stalker = stat, sotp = stat, offer = stat, running_style = 1, mentality = 5, tired = 100,
			weight = 480, old_weight = 480, best_weight = 480, good_distance = goodDistance,
		};
		OneRaceRaceData race = new OneRaceRaceData { distance = DISTANCE, racetrack_id = 1, race_type = 1 };
		MyRand.getInstance().setSeed(seed);
		RaceSpeeds speeds = new RaceSpeeds();
		speeds.initialize(0, race, horse);
		return speeds;
	}

	// The second the runner passes the post, applying each (second, speed per frame) entry as RaceHorse.setNextSpeed does.
	static float Finish(RaceSpeeds speeds)
	{
		ArrayList list = speeds.speedArrayList;
		float speed = 0f, covered = 0f;
		for (int second = 0, next = 0; second < 1000; second++) {
			if (next < list.Count && ((SpeedArrayStruct)list[next]).index == second) {
				speed = ((SpeedArrayStruct)list[next++]).speed;
			}
			covered += speed * 30f;
			if (covered >= DISTANCE) {
				return second + 1 - (covered - DISTANCE) / (speed * 30f);
			}
		}
		return float.MaxValue;
	}

	[Fact]
	public void BetterStatsAndDistanceFitFinishFirst()
	{
		for (int seed = 1; seed <= 20; seed++) {
			Assert.True(Finish(Runner(900, 7, seed)) < Finish(Runner(300, 7, seed)));
			// good_distance 7 is 2000 m, the race's length; 0 is 1000 m.
			Assert.True(Finish(Runner(600, 7, seed)) < Finish(Runner(600, 0, seed)));
		}
	}
}
