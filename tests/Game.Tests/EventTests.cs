using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[Collection("game")]
public class EventTests
{
	readonly GameFixture game;

	public EventTests(GameFixture game)
	{
		this.game = game;
	}

	/// <summary>A new device on the farm screen, its farm changed first by the given keys (JSON).</summary>
	GameServer.Device Farm(string device, string keys)
	{
		game.Launch(device);
		GameServer.Device d = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Meadow");
		foreach (var p in JsonNode.Parse(keys).AsObject()) {
			d.Farm[p.Key] = p.Value.DeepClone();
		}
		Player.Command("send layerTitle pushButtonStart");
		return d;
	}

	/// <summary>The week skip, asked first in the broodmare's breeding month.</summary>
	static void Skip()
	{
		Player.Command("send layerFarmMenu pushButtonCalendarMonth");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
	}

	/// <summary>A skip whose event opens the given dialog, then "OK" on it and on the dialog that follows.</summary>
	GameServer.Device SkipAndAccept(string device, string keys, string dialog)
	{
		GameServer.Device d = Farm(device, keys);
		Skip();
		Player.Command("send " + dialog + " pushButtonOK");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		return d;
	}

	/// <summary>The shortage path's end: the medal shop's page in the web view.</summary>
	void AssertPaymentPage()
	{
		Assert.Equal("sceneWebView(Clone)", game.TopScene());
		Assert.Equal("payment/index", DataManager.Instance.webView.page);
	}

	const string Extension = "\"schedule\": {\"9\": [21]}, \"extension_lv\": \"0\", \"home_extension\": {\"type\": \"TYPE\", \"shell\": \"3000\", \"medal\": \"50\", \"year\": \"1\", \"max\": \"4\", \"cancel_max\": \"2\", \"max2\": \"2\", \"cancel_max2\": \"1\"}";

	[Fact]
	public void TrophyAward()
	{
		GameServer.Device d = Farm("trophy", "{\"schedule\": {\"9\": [18]}, \"trophy\": {\"id\": \"301\", \"name\": \"Cup\", \"type\": \"1\", \"lv\": \"2\", \"medal\": \"5\", \"system_comment\": \"\", \"reward_comment\": \"\"}}");
		Skip();
		Assert.NotNull(GameObject.Find("CommonDialogTrophy(Clone)"));
		Player.Command("send CommonDialogTrophy(Clone) pushButtonOK");
		Assert.Equal("farm/trophyfinish", game.Server.Received[^2]);
		Assert.Null(d.Farm["trophy"]);
		Assert.Equal("15", (string)d.Farm["medal"]);
		Assert.Equal("15", PreviewLabs.PlayerPrefs.GetString("MEDAL", ""));
	}

	[Fact]
	public void FarmExtension()
	{
		GameServer.Device d = Farm("extension", "{" + Extension.Replace("TYPE", "1") + "}");
		Skip();
		Player.Command("send CommonDialogExtension(Clone) pushButtonOK");
		Assert.Equal("7000", (string)d.Farm["money"]);
		Assert.Equal("1", (string)d.Farm["extension_lv"]);
		Player.Command("send CommonDialogExtension(Clone) pushButtonOK");
		Assert.Null(GameObject.Find("CommonDialogExtension(Clone)"));
		Assert.Equal("farm/get", game.Server.Received[^1]);
		Assert.Equal("7000", PreviewLabs.PlayerPrefs.GetString("MONEY", ""));
	}

	[Fact]
	public void FarmExtensionMedalsShort()
	{
		// The stable's extension is paid in medals: 50 asked, 10 owned.
		GameServer.Device d = SkipAndAccept("extension-short", "{" + Extension.Replace("TYPE", "2") + "}", "CommonDialogExtension(Clone)");
		AssertPaymentPage();
		Assert.Equal("10", (string)d.Farm["medal"]);
		Assert.Equal("0", (string)d.Farm["extension_lv"]);
	}

	[Fact]
	public void ActionPointRecoveryByItem()
	{
		// No action points and no action-point item: the skip offers to buy one for 3 medals.
		GameServer.Device d = SkipAndAccept("action-points", "{\"action_point\": \"0\"}", "CommonDialogItemUse(Clone)");
		Assert.Equal("7", (string)d.Farm["medal"]);
		Assert.Equal("9", (string)d.Farm["date"]);
		Assert.Equal("4", (string)d.Farm["action_point"]);
		Assert.Equal("9", PreviewLabs.PlayerPrefs.GetString("DATE", ""));
	}

	[Fact]
	public void ActionPointRecoveryByItemMedalsShort()
	{
		GameServer.Device d = SkipAndAccept("action-points-short", "{\"action_point\": \"0\", \"medal\": \"1\"}", "CommonDialogItemUse(Clone)");
		AssertPaymentPage();
		Assert.Equal("1", (string)d.Farm["medal"]);
		Assert.Equal("8", (string)d.Farm["date"]);
	}

	[Fact]
	public void SecretaryReward()
	{
		// Level 1 rewarded at main step 0: the comments of the levels passed, then the reward items, one dialog each.
		GameServer.Device d = Farm("secretary", "{\"secretary_mission_reward\": \"1\"}");
		Assert.NotNull(GameObject.Find("CommonDialogSecretaryMission(Clone)"));
		for (int i = 0; i < 8 && !GameObject.Find("CommonDialogQuest(Clone)"); i++) {
			Player.Command("tap CommonComment(Clone)");
		}
		Assert.Contains("farm/receivesecretaryreward", game.Server.Received);
		Assert.Equal("-1", (string)d.Farm["secretary_mission_reward"]);
		for (int i = 0; i < 4; i++) {
			Player.Command("send CommonDialogQuest(Clone) pushButtonOK");
		}
		Assert.Null(GameObject.Find("CommonDialogSecretaryMission(Clone)"));
		Assert.Equal("farm/get", game.Server.Received[^1]);
	}

	[Fact]
	public void OverseaRaceInvitation()
	{
		// Date 20 is in July, a month of overseas races.
		Farm("oversea", "{\"date\": \"19\", \"schedule\": {\"20\": [24]}, \"oversea_race\": {\"horse_id\": \"1002\", \"race_id\": \"30100\", \"race_count\": \"0\"}}");
		Player.Command("send layerFarmMenu pushButtonCalendarMonth");
		Assert.Contains("farm/getoversearaceinfo", game.Server.Received);
		Assert.NotNull(GameObject.Find("DialogOverseaChallenge"));
		for (int i = 0; i < 5 && GameObject.Find("DialogOverseaChallenge"); i++) {
			Player.Command("tap CommonComment(Clone)");
		}
		Assert.Null(GameObject.Find("DialogOverseaChallenge"));
		Assert.Equal("farm/get", game.Server.Received[^1]);
	}
}
