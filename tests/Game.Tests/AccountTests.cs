/*
 * Covers the account flows at start: going back from the take-over choice, restoring a farm
 * through the web page, creating a new farm, checking a farm name before it is sent, and taking
 * over another device's farm by its push token. Each test launches its own named device through
 * the shared fixture, hands the game a push token and presses start. It then drives the screens
 * with Player.Command and checks the top scene, the stored preferences and what the fixture's
 * server recorded for the device.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Every class in the "game" collection shares one GameFixture and its server, and xUnit runs tests
/// of one collection one at a time, so launches never overlap.
/// </summary>
[Collection("game")]
public class AccountTests : IDisposable
{
	readonly GameFixture game;

	public AccountTests(GameFixture game)
	{
		this.game = game;
	}

	/// <summary>Starts the game on a device whose push-notification registration gives that token.</summary>
	string Start(string device, string token)
	{
		game.Launch(device);
		// The token is delivered before start is pressed, so the requests start makes carry it;
		// NewFarmCreation finds it stored as the server device's Token.
		Player.Command("send singleton NeighGCMManager OnRegistered " + token);
		Player.Command("send layerTitle pushButtonStart");
		// The id returned is the key the server stores the device under, used with Server.Find and
		// Server.AddFarm.
		return PluginManager.Instance.getUIID();
	}

	// The connection data outlives a start in this process, as it does not on a device.
	public void Dispose()
	{
		// xUnit calls this after each test; TakeOverByDeviceToken also calls it midway, so its
		// second device starts with no token left over from the first.
		ConnectionData.getInstance().setDeviceToken(string.Empty);
	}

	[Fact]
	public void TakeOverChoice()
	{
		Start("account-choice", "token-choice");
		// A new device with no farm on the server lands on the take-over choice, as
		// NewFarmCreation asserts; Escape goes back from there to the title.
		Player.Command("key Escape");
		Assert.Equal("SceneTitle(Clone)", game.TopScene());
	}

	[Fact]
	public void RestoreByWebPage()
	{
		string id = Start("account-web", "token-web");
		Player.Command("send layerTakeOver pushButtonContinue");
		Assert.Equal("sceneWebView(Clone)", game.TopScene());
		// The page restored the farm on the server and answers through the web view's bridge.
		game.Server.AddFarm(id, "Restored");
		Player.Command("send layerWebView callbackIframe {\"__VALUES__\":{\"data\":{\"connection_result\":\"1\"}}}");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
		Assert.Equal("Restored", PreviewLabs.PlayerPrefs.GetString("NAME", ""));
	}

	[Fact]
	public void NewFarmCreation()
	{
		string id = Start("account-new", "token-new");
		Assert.Equal("SceneTakeOver(Clone)", game.TopScene());
		Player.Command("send layerTakeOver pushButtonNew");
		Player.Command("tap CommonComment(Clone)");
		Player.Command("type Input(FarmName) Aoba");
		Player.Command("tap Button(Next)");
		Player.Command("tap CommonComment(Clone)");
		Player.Command("tap SettingColorSelect(Clone)/Button(Red)");
		Player.Command("send SettingColorSelect(Clone) pushButtonNext");
		Player.Command("tap SettingDressSelect(Clone)/Button(Green)");
		Player.Command("send SettingDressSelect(Clone) pushButtonNext");
		Player.Command("send layerSettingConfirmation(Clone) pushButtonOK");

		Assert.Equal("SceneFarm(Clone)", game.TopScene());
		// A farm made here starts at date 7, where AddFarm's starting farm shows 8 in FarmTests.
		Assert.Equal("7", PreviewLabs.PlayerPrefs.GetString("DATE", ""));
		GameServer.Device device = game.Server.Find(id);
		Assert.Equal("Aoba", (string)device.Farm["name"]);
		// The Red hood and the Green dress are both stored as "3".
		Assert.Equal("3", (string)device.Farm["hood_color"]);
		Assert.Equal("3", (string)device.Farm["uniform_type"]);
		Assert.Equal("token-new", device.Token);
	}

	[Fact]
	public void NameCheckedBeforeItIsSent()
	{
		string id = Start("account-names", "token-names");
		game.Server.AddFarm(Guid.NewGuid().ToString(), "Taken");
		Player.Command("send layerTakeOver pushButtonNew");
		Player.Command("tap CommonComment(Clone)");
		// Requests counted before any name is tried, so the assert below proves the empty name and
		// "A☃" sent nothing.
		int sent = game.Server.Received.Count;
		// An empty name leaves the button off and a character the font lacks is refused here; a name another farm has, by the server.
		Player.Command("tap Button(Next)");
		Player.Command("type Input(FarmName) A\u2603");
		Player.Command("tap Button(Next)");
		Assert.Equal(sent, game.Server.Received.Count);
		// The two backspaces delete the "A☃" typed before, leaving "Taken" alone in the field.
		Player.Command("type Input(FarmName) \b\bTaken");
		Player.Command("tap Button(Next)");
		Player.Command("tap CommonComment(Clone)");
		// The first request after the count is the name check; its refusal keeps the color select
		// closed and leaves the device with no farm.
		Assert.Equal("make/permitname", game.Server.Received[sent]);
		Assert.Null(GameObject.Find("SettingColorSelect(Clone)"));
		Assert.Null(game.Server.Find(id).Farm);
	}

	[Fact]
	public void TakeOverByDeviceToken()
	{
		// The first launch only gets this device's id, so a farm can be added under it before
		// Start relaunches the same device.
		game.Launch("account-old");
		string old = PluginManager.Instance.getUIID();
		GameServer.Device first = game.Server.AddFarm(old, "Hill");
		Start("account-old", "token-old");
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
		Dispose();

		string id = Start("account-second", "token-old");
		Assert.Equal("SceneTakeOver(Clone)", game.TopScene());
		// The second device sends the first device's token, so the server moves the farm "Hill"
		// from the old id to the new one, as the last two asserts show.
		Player.Command("send layerTakeOver pushButtonDeviceToken");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Player.Command("send CommonDialog(Clone) pushButtonOK");

		Assert.Equal("SceneFarm(Clone)", game.TopScene());
		Assert.Equal("Hill", (string)game.Server.Find(id).Farm["name"]);
		Assert.Null(game.Server.Find(old).Farm);
	}
}
