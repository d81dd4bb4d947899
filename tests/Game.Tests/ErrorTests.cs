using UnityEngine;
using Xunit;

[Collection("game")]
public class ErrorTests
{
	readonly GameFixture game;

	public ErrorTests(GameFixture game)
	{
		this.game = game;
	}

	/// <summary>Starts the game on a device the server holds a farm for, whose next request is answered with code (none if null); returns the device.</summary>
	GameServer.Device StartFarm(string device, string code)
	{
		game.Launch(device);
		GameServer.Device d = game.Server.AddFarm(PluginManager.Instance.getUIID(), "farm");
		if (code != null) {
			game.Server.AnswerNext(PluginManager.Instance.getUIID(), code);
		}
		Player.Command("send layerTitle pushButtonStart");
		return d;
	}

	[Fact]
	public void Maintenance()
	{
		StartFarm("maintenance", "3");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		// SceneMaintenance's layer opens the web view over it, on the maintenance page.
		Assert.Equal("sceneWebView(Clone)", game.TopScene());
		Assert.EndsWith("/web/maintenance/top", GameObject.Find("WebViewObject").GetComponent<WebViewObject>().url);
	}

	[Fact]
	public void SessionRenewal()
	{
		StartFarm("session", null);
		game.Server.EndSession();
		int sent = game.Server.Received.Count;
		Player.Command("send layerFarmMenu pushButtonCalendarMonth");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Equal(new[] { "farm/get", "session/create", "session/auth", "farm/get" }, game.Server.Received.GetRange(sent, 4));
		Assert.Equal("9", PreviewLabs.PlayerPrefs.GetString("DATE", ""));
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
	}

	[Fact]
	public void SessionRenewalWithoutAFarmGoesToTheTitle()
	{
		GameServer.Device device = StartFarm("session-no-data", null);
		game.Server.EndSession();
		// The device's farm is gone from the server, so the renewed session's auth answers no_data.
		device.Farm = null;
		int sent = game.Server.Received.Count;
		Player.Command("send layerFarmMenu pushButtonCalendarMonth");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Player.Frames(90);
		// The request that met the ended session is not sent again.
		Assert.Equal(new[] { "farm/get", "session/create", "session/auth" }, game.Server.Received.GetRange(sent, game.Server.Received.Count - sent));
		Assert.Equal("SceneTitle(Clone)", game.TopScene());
	}

	[Fact]
	public void AnotherUser()
	{
		StartFarm("another", "6");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Equal("", PreviewLabs.PlayerPrefs.GetString("CNCT_DATA0", "unset"));
		Assert.Equal("", PreviewLabs.PlayerPrefs.GetString("CNCT_DATA1", "unset"));
		Assert.Equal("SceneTitle(Clone)", game.TopScene());
	}

	[Fact]
	public void ThirdFailureGoesToTheTitle()
	{
		StartFarm("strikes", null);
		// The server goes out of reach: the week skip's request fails, and so does each retry.
		ConnectionData.getInstance().setBaseDomain("http://127.0.0.1:1");
		Player.Command("send layerFarmMenu pushButtonCalendarMonth");
		// The week's question, then the retry dialog three times.
		for (int i = 0; i < 4; i++) {
			Player.Command("send CommonDialog(Clone) pushButtonOK");
		}
		Assert.Equal("", PreviewLabs.PlayerPrefs.GetString("CNCT_DATA0", "unset"));
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Null(GameObject.Find("CommonDialog(Clone)"));
		Assert.Equal("SceneTitle(Clone)", game.TopScene());
	}

	[Fact]
	public void LoadingTimeout()
	{
		StartFarm("loading", null);
		SceneManager.Instance.nowLoadingStart();
		Player.Frames(36000);
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.False(SceneManager.Instance.hasLayerNowLoading());
		Assert.Equal("SceneTitle(Clone)", game.TopScene());
	}
}
