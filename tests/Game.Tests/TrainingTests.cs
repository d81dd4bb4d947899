/*
 * Opens the training scene for a stabled horse and checks, through the server's farm, what a
 * training run changes and what a tired horse gets instead.
 */
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[Collection("game")]
public class TrainingTests
{
	readonly GameFixture game;

	public TrainingTests(GameFixture game)
	{
		this.game = game;
	}

	JsonObject StableHorse(string device)
	{
		game.Launch(device);
		GameServer.Device d = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Meadow");
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("tap FarmHorseIcon02/Button");
		Player.Command("send FarmStatusStable pushButtonTraining");
		Assert.Equal("sceneTraining(Clone)", game.TopScene());
		// The second horse of the server's own farm data, returned live: the test's writes reach
		// the server, and its asserts see what training saved.
		return d.Farm["horse"][1].AsObject();
	}

	[Fact]
	public void TrainingAStabledHorse()
	{
		JsonObject horse = StableHorse("training");
		// The first menu entry (turf) raises speed and distance.
		Player.Command("send layerTraining pushButtonStartRace");
		Assert.True(GameObject.Find("trainingHorse1").GetComponent<RaceHorse>().distanceTravelled > 0);
		// 300 frames let the run finish and the game return to the farm.
		Player.Frames(300);
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
		Assert.Equal("540", (string)horse["speed"]);
		Assert.Equal("1810", (string)horse["calc_distance"]);
		Assert.Equal("500", (string)horse["stamina"]);
		Assert.Equal("40", (string)horse["tired"]);
		Assert.Equal("1", (string)horse["training_flg"]);
		// Resource downloads are skipped, so the last real request is the farm's refresh.
		Assert.Equal("farm/get", game.Server.Received.FindLast(p => !p.StartsWith("resource/")));
	}

	[Fact]
	public void TrainingATiredHorseOffersTheItem()
	{
		JsonObject horse = StableHorse("training-tired");
		// Raised before the start, so the training is refused: the item dialog opens, no runner is
		// made, and speed stays at 520.
		horse["tired"] = "95";
		Player.Command("send layerTraining pushButtonStartRace");
		Assert.NotNull(GameObject.Find("layerTraining/CommonDialogItemUse(Clone)"));
		Assert.Null(GameObject.Find("trainingHorse1"));
		Assert.Equal("520", (string)horse["speed"]);
		Assert.Equal("sceneTraining(Clone)", game.TopScene());
	}
}
