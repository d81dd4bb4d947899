/*
 * Covers the horse actions reached from the horse icons: rest with an item, stabling a foal,
 * retiring and selling, and the mating check of a bred broodmare. Each test builds AddFarm's
 * starting farm on the fixture server and edits its JSON before pressing start itself, so the game
 * reads the edited farm. It then drives the status screens and dialogs and checks the horses,
 * items and money in the server's copy of the farm. Horses are looked up by id, so a missing horse
 * shows as null.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[Collection("game")]
public class HorseTests
{
	readonly GameFixture game;

	public HorseTests(GameFixture game)
	{
		this.game = game;
	}

	static JsonObject Horse(GameServer.Device d, string id)
	{
		// Matches on the horse_id string; gives null when no horse has it, which the retire and
		// sell tests use to prove removal.
		return d.Farm["horse"].AsArray().Select(h => h.AsObject()).FirstOrDefault(h => (string)h["horse_id"] == id);
	}

	/// <summary>A new device with the starting farm, changed before the game reads it.</summary>
	GameServer.Device Farm(string device, Action<JsonObject> change)
	{
		game.Launch(device);
		GameServer.Device d = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Meadow");
		// Only the launch happens here; the caller presses start, so any edit made after this
		// call, before start, is read too.
		change(d.Farm);
		return d;
	}

	[Fact]
	public void RecoveryByItem()
	{
		// One item in stock, so the first rest uses it (quantity 1 to 0) and the money stays at
		// 10000.
		GameServer.Device d = Farm("recovery", f => f["items"][1]["quantity"] = "1");
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("tap FarmHorseIcon02/Button");
		Player.Command("send FarmStatusStable pushButtonRest");
		Player.Command("send CommonDialogRecoverItem(Clone)0 pushButton");
		Player.Command("send CommonDialogItemUse(Clone) pushButtonOK");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Equal("10", (string)Horse(d, "1002")["tired"]);
		Assert.Equal("0", (string)d.Farm["items"][1]["quantity"]);
		Assert.Equal("10000", (string)d.Farm["money"]);

		// None left and too few shells: the shortage dialog, and nothing changes.
		d.Farm["money"] = "100";
		Player.Command("send FarmStatusStable pushButtonRest");
		Player.Command("send CommonDialogRecoverItem(Clone)0 pushButton");
		Player.Command("send CommonDialogItemUse(Clone) pushButtonOK");
		Assert.NotNull(GameObject.Find("CommonDialogItemUse(Clone)/CommonDialog(Clone)"));
		Assert.Equal("10", (string)Horse(d, "1002")["tired"]);
		Assert.Equal("100", (string)d.Farm["money"]);
	}

	[Fact]
	public void StablingFoal()
	{
		// Age 72 makes the first horse (1001) a foal that can be stabled.
		GameServer.Device d = Farm("stabling", f => f["horse"][0]["age"] = "72");
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("tap FarmHorseIcon01/Button");
		Player.Command("send FarmStatusFarm pushButtonStable");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		// The stable is full: the comment, then the offer to extend it.
		Assert.Equal("0", (string)Horse(d, "1001")["state"]);
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Equal("extension/stable", DataManager.Instance.webView.page);

		// Relaunching the same device keeps its farm on the server; stable_count 3 makes room, so
		// state becomes 1 with tired reset to 0.
		game.Launch("stabling");
		d.Farm["stable_count"] = "3";
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("tap FarmHorseIcon01/Button");
		Player.Command("send FarmStatusFarm pushButtonStable");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Equal("1", (string)Horse(d, "1001")["state"]);
		Assert.Equal("0", (string)Horse(d, "1001")["tired"]);
		Assert.NotNull(GameObject.Find("FarmStatusStable"));
	}

	[Fact]
	public void RetireRaceHorse()
	{
		GameServer.Device d = Farm("retire", f => { });
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("tap FarmHorseIcon02/Button");
		Player.Command("send FarmStatusStable pushButtonRetire");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Player.Command("tap CommonComment(Clone)");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Player.Command("tap CommonComment(Clone)");
		Assert.Null(Horse(d, "1002"));
		Assert.Null(GameObject.Find("FarmStatusStable"));
		// Resource requests are skipped because asset loads can come after the reload; the last
		// other request is the farm's reload after retirement.
		Assert.Equal("farm/get", game.Server.Received.Last(p => !p.StartsWith("resource/")));
	}

	[Fact]
	public void SellHorse()
	{
		// The mare's retire comment, with no room among the broodmares: she is sold.
		GameServer.Device d = Farm("sell", f => f["horse_comment"] = "[\"retire\",\"common_message_face_1_0\",\"1003\",\"Runner\"]");
		Player.Command("send layerTitle pushButtonStart");
		Assert.Equal("Runner", GameObject.Find("CommonComment(Clone)/Label(Comment)").GetComponent<UILabel>().text);
		Player.Command("tap CommonComment(Clone)");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Null(Horse(d, "1003"));
		// 10000 shells at start plus the sale make 13000, so the mare sells for 3000; the comment
		// list is then emptied to "[]".
		Assert.Equal("13000", (string)d.Farm["money"]);
		Assert.Equal("[]", (string)d.Farm["horse_comment"]);
	}

	[Fact]
	public void MatingCheckOfBredBroodmare()
	{
		// The fourth horse is given a breeding count of 0 and a husband's name, so the mating
		// check has a name to ask for.
		Farm("mating", f => { f["horse"][3]["breeding_count"] = "0"; f["horse"][3]["husband_name"] = "Sire"; });
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("tap FarmHorseIcon00/Button");
		Player.Command("send FarmStatusBreeding pushButtonCopulation");
		// The husband's name is fetched and shown in a comment while the farm scene stays on top.
		Assert.Equal("farm/gethusbandname", game.Server.Received.Last());
		Assert.Equal("Sire", GameObject.Find("CommonComment(Clone)/Label(Comment)").GetComponent<UILabel>().text);
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
	}
}
