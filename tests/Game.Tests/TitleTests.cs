/*
 * Starts the title with and without a farm on the server, and with no server reachable, checking
 * the requests sent and the scene that follows.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("game")]
public class TitleTests
{
	readonly GameFixture game;

	public TitleTests(GameFixture game)
	{
		this.game = game;
	}

	[Fact]
	public void StartGame()
	{
		game.Launch("start");
		Assert.Equal("SceneTitle(Clone)", game.TopScene());
		// A device the server holds no farm for is sent to the take-over scene after its session.
		int sent = game.Server.Received.Count;
		Player.Command("send layerTitle pushButtonStart");
		Player.Frames(60);
		// The list's preload line is downloaded before the session.
		Assert.Equal(new[] { "init/appversioncheck", "init/getassetbundlelist", "resource/commonItemAtlas.unity3d", "session/create", "session/auth" }, game.Server.Received.GetRange(sent, 5));
		Assert.Equal("SceneTakeOver(Clone)", game.TopScene());

		// The same device, once the server holds its farm, goes to the farm.
		game.Server.AddFarm(PluginManager.Instance.getUIID(), "farm");
		game.Launch("start");
		Player.Command("send layerTitle pushButtonStart");
		Player.Frames(60);
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
	}

	[Fact]
	public void StartWithNoServerEndsInTheErrorDialog()
	{
		game.Launch("offline");
		// Restored in finally to the fixture's server, since later tests in the shared collection
		// read the same variable.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1");
		try {
			Player.Command("send layerTitle pushButtonStart");
			Player.Frames(30);
		} finally {
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", game.Server.Url);
		}
		Assert.NotNull(GameObject.Find("CommonDialog(Clone)"));
		Assert.Equal("SceneTitle(Clone)", game.TopScene());
	}
}
