using System.Text.Json.Nodes;
using Xunit;

[Collection("game")]
public class OnlineRaceTests
{
	readonly GameFixture game;

	public OnlineRaceTests(GameFixture game)
	{
		this.game = game;
	}

	/// <summary>A new device with a farm whose online race is open.</summary>
	GameServer.Device Farm(string name)
	{
		game.Launch(name);
		GameServer.Device device = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Online");
		device.Farm["online_open_flg"] = "1";
		return device;
	}

	/// <summary>The farm, then its race button: the lobby.</summary>
	static void Lobby()
	{
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("send layerFarmMenu pushButtonRace");
	}

	const string entry = "send layerWebView callbackIframe {\"__VALUES__\":{\"page\":\"top\",\"phase\":\"change_phase_stand\",\"open_id\":\"101\",\"race_unique_id\":\"1\",\"online_race_type\":\"0\"}}";

	[Fact]
	public void EnterOnlineRace()
	{
		GameServer.Device device = Farm("onlinerace");
		Lobby();
		Assert.Equal("onlinerace2/landing", DataManager.Instance.webView.page);

		// The lobby's page enters race 101: the race is run unseen and its result sent; the lobby comes back with the message.
		Player.Command(entry);
		Assert.Equal("onlinerace/top?messageId=1", DataManager.Instance.webView.page);
		Assert.Equal("sceneWebView(Clone)", game.TopScene());
		Assert.Single(device.OnlineResults);
		JsonObject result = device.OnlineResults["onlinerace/101"];
		Assert.Equal(12, result.Count);
		Assert.Contains(result, runner => (string)runner.Value["mine_flag"] == "1" && (string)runner.Value["horse_id"] == "1002");
		Assert.Equal("4", (string)device.Farm["action_point"]);

		// The same race again: already entered (3), the code's message 4; the server keeps its one result.
		int sent = game.Server.Received.FindAll(p => p == "onlinerace/raceresult").Count;
		Player.Command(entry);
		Assert.Equal("onlinerace/top?messageId=4", DataManager.Instance.webView.page);
		Assert.Equal(sent + 1, game.Server.Received.FindAll(p => p == "onlinerace/raceresult").Count);
		Assert.Single(device.OnlineResults);
		Assert.Equal("4", (string)device.Farm["action_point"]);
	}

	[Fact]
	public void EnterOnlineRaceWithoutActionPoints()
	{
		GameServer.Device device = Farm("onlinerace-nopoints");
		device.Farm["action_point"] = "0";
		Lobby();
		Player.Command(entry);
		// Action points short (2): the code's message 3, and no result held.
		Assert.Equal("onlinerace/top?messageId=3", DataManager.Instance.webView.page);
		Assert.Empty(device.OnlineResults);
	}

	[Fact]
	public void WatchOnlineRace()
	{
		Farm("onlinerace-watch");
		Lobby();
		// A race not entered: its information page, then the race, its board and the result page, then the lobby again.
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{\"page\":\"watch_race_top\",\"phase\":\"info\",\"open_id\":\"102\",\"race_unique_id\":\"2\",\"online_race_type\":\"0\"}}");
		Assert.Equal("onlinerace/information", DataManager.Instance.webView.page);
		// Its paddock walks the race's runners.
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{\"phase\":1}}");
		Assert.NotNull(UnityEngine.GameObject.Find("paddock").GetComponent<PaddockManager>().horses[11]);
		Player.Command("send layerPaddock(Clone) pushButtonBack");
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{\"phase\":3}}");
		Player.Frames(300);
		Player.Command("send horses skipButtonTouchHandler");
		Player.Frames(150);
		Player.Command("send horses beginResultBoard");
		Player.Command("send resultBoardAnchorCommon(Clone) pushDisplay");
		Player.Command("send resultBoardAnchorCommon(Clone) pushDisplay");
		Assert.Equal("onlinerace/raceresultboard", DataManager.Instance.webView.page);
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{}}");
		Assert.Equal("onlinerace/top?messageId=0", DataManager.Instance.webView.page);
		Assert.Equal("sceneWebView(Clone)", game.TopScene());
	}
}
