/*
 * Covers the foal's birth: a farm read from farms/born.json is put on the server, and the week
 * skip leads to the birth scene and the foal's name input. One test names the foal and stables it,
 * the other has the name refused. Both read the result from the server's copy of the farm.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[Collection("game")]
public class BornTests
{
	readonly GameFixture game;

	public BornTests(GameFixture game)
	{
		this.game = game;
	}

	/// <summary>A device on the birth run's farm, at the foal's name input after the week skip and the comments.</summary>
	GameServer.Device ToNameInput(string device)
	{
		game.Launch(device);
		GameServer.Device d = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Foaling");
		// The whole farm is replaced by the file before start is pressed, so the game reads the
		// birth run's farm and not AddFarm's starting one.
		d.Farm = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "farms", "born.json"))).AsObject();
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("send layerFarmMenu pushButtonCalendarMonth");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Equal("SceneBorn(Clone)", game.TopScene());
		Player.Command("tap CommonComment(Clone)");
		Player.Command("tap CommonComment(Clone)");
		// The device is returned so the tests can read its farm after the server has changed it.
		return d;
	}

	[Fact]
	public void FoalBirthAndNaming()
	{
		GameServer.Device device = ToNameInput("born");
		Player.Command("type BornInput(Clone)/Input Daybreak");
		Player.Command("send BornInput(Clone) pushButtonOK");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		// The comment naming the foal comes first; the stabling dialog only after it.
		Assert.Null(GameObject.Find("CommonDialogInfoStablingImmediate(Clone)"));
		Player.Command("tap CommonComment(Clone)");
		Player.Command("send CommonDialogInfoStablingImmediate(Clone) pushButtonOK");
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
		// The foal is read as the last horse of the farm's horse array.
		JsonArray horses = device.Farm["horse"].AsArray();
		JsonNode foal = horses[horses.Count - 1];
		Assert.Equal("Daybreak", (string)foal["name"]);
		Assert.Equal("0", (string)foal["state"]);
		Assert.Equal("Broodmare", (string)foal["mother"]);
		// A farm/get comes after the stabling request, so the farm is reloaded once the foal is
		// stabled.
		Assert.True(game.Server.Received.LastIndexOf("farm/get") > game.Server.Received.LastIndexOf("farm/infostablingimmediate"));
	}

	[Fact]
	public void TakenNameRefused()
	{
		GameServer.Device device = ToNameInput("born-taken");
		Player.Command("type BornInput(Clone)/Input Runner");
		Player.Command("send BornInput(Clone) pushButtonOK");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		// The name check is the last request sent: the server refuses "Runner", nothing is sent
		// after it, the foal's name stays empty and the error dialog opens inside the input.
		Assert.Equal("born/ponyname", game.Server.Received[game.Server.Received.Count - 1]);
		JsonArray horses = device.Farm["horse"].AsArray();
		Assert.Equal("", (string)horses[horses.Count - 1]["name"]);
		Assert.NotNull(GameObject.Find("BornInput(Clone)/CommonDialog(Clone)"));
	}
}
