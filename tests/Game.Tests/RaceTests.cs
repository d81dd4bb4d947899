using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[Collection("game")]
public class RaceTests
{
	readonly GameFixture game;

	public RaceTests(GameFixture game)
	{
		this.game = game;
	}

	[Fact]
	public void OfflineRace()
	{
		game.Launch("race");
		GameServer.Device device = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Racing");
		// The race day is next week; one race horse is entered.
		device.Farm["schedule"] = new JsonObject { ["9"] = new JsonArray(3) };
		foreach (JsonNode h in device.Farm["horse"].AsArray()) {
			if ((string)h["horse_id"] == "1003") h["race_join_flg"] = "0";
		}
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("send layerFarmMenu pushButtonCalendarMonth");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Player.Command("tap CommonComment(Clone)");
		Assert.Equal("sceneWebView(Clone)", game.TopScene());

		// The title page starts the race; skip runs it to the finish, the finish button goes to the result page.
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{\"phase\":3,\"horse_id\":1002,\"indication\":1}}");
		// The screen stays awake through the race; Tokyo's turf spreads the field over its last 525 m.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(525, GameObject.Find("horses").GetComponent<RaceManager>().spreadDistance);
		Player.Command("send horses skipButtonTouchHandler");
		Player.Frames(300);
		RaceHorse mine = GameObject.Find("horses").GetComponent<RaceManager>().raceHorses.playerRaceHorse;
		// fastBurnRanking counts from 1 while the server's ranking counts from 0, so a first place
		// (1) becomes 0 here and is compared as 0 below and in the prize.
		int finished = mine.fastBurnRanking - 1;
		Player.Command("send horses skipButtonTouchHandler");
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{}}");

		Assert.Equal("SceneFarm(Clone)", game.TopScene());
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
		// Comparing the last positions of the two paths shows the farm was fetched again after the
		// result was sent.
		Assert.True(game.Server.Received.LastIndexOf("farm/get") > game.Server.Received.LastIndexOf("race/raceresult"));
		List<int> rankings = new List<int>();
		foreach (KeyValuePair<string, JsonNode> runner in device.RaceResult) {
			rankings.Add(int.Parse((string)runner.Value["ranking"]));
			if ((string)runner.Value["mine_flag"] == "1") {
				Assert.Equal("1002", (string)runner.Value["horse_id"]);
				Assert.Equal(finished, int.Parse((string)runner.Value["ranking"]));
			}
		}
		rankings.Sort();
		// Twelve runners, each holding one zero-based place exactly once; a duplicate or a gap in
		// the server's result fails this check.
		Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, rankings);
		JsonNode racer = device.Farm["horse"][1];
		Assert.Equal("1", (string)racer["race_count"]);
		// The expected money is 10000 plus the prize RaceAllManager gives for 1000 at the player's
		// zero-based place.
		Assert.Equal(10000 + RaceAllManager.getRankingPrizeMoney(1000, finished), int.Parse((string)device.Farm["money"]));
	}

	[Fact]
	public void OfflineRaceWhoseTrackFailsToLoad()
	{
		game.Launch("race-no-track");
		GameServer.Device device = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Racing");
		device.Farm["schedule"] = new JsonObject { ["9"] = new JsonArray(3) };
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("send layerFarmMenu pushButtonCalendarMonth");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Player.Command("tap CommonComment(Clone)");

		// The first race's track is refused (a server on a free port, not started); the second race loads its own.
		string resources = ConnectionData.getInstance().getResourceBaseDomein();
		ConnectionData.getInstance().setResourceBaseDomein(new GameServer.Server(0).Url + "/");
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{\"phase\":3,\"horse_id\":1002,\"indication\":1}}");
		// The domain is restored right after the first race starts, so only that race's track
		// request fails, and the race with horse 1003 loads from the usual resource domain.
		ConnectionData.getInstance().setResourceBaseDomein(resources);
		Player.Command("send horses skipButtonTouchHandler");
		Player.Command("send horses skipButtonTouchHandler");
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{}}");
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{\"phase\":3,\"horse_id\":1003,\"indication\":1}}");
		Player.Command("send horses skipButtonTouchHandler");
		Player.Command("send horses skipButtonTouchHandler");
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{}}");

		Assert.Equal("SceneFarm(Clone)", game.TopScene());
	}
}
