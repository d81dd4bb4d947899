using System;
using UnityEngine;
using Xunit;

[Collection("game")]
public class TutorialTests : IDisposable
{
	readonly GameFixture game;

	public TutorialTests(GameFixture game)
	{
		this.game = game;
	}

	// The connection data outlives a start in this process, as it does not on a device.
	public void Dispose()
	{
		ConnectionData.getInstance().setDeviceToken(string.Empty);
	}

	static int Step()
	{
		return GameObject.Find("Tutorial(Clone)").GetComponent<Tutorial>().step;
	}

	static void Commands(params string[] lines)
	{
		foreach (string line in lines) {
			Player.Command(line);
		}
	}

	[Fact]
	public void Tutorial()
	{
		game.Launch("tutorial");
		Commands("send singleton NeighGCMManager OnRegistered token-tutorial", "send layerTitle pushButtonStart",
			"send layerTakeOver pushButtonNew", "tap CommonComment(Clone)", "type Input(FarmName) Tutor", "tap Button(Next)",
			"tap CommonComment(Clone)", "send SettingColorSelect(Clone) pushButtonNext", "send SettingDressSelect(Clone) pushButtonNext",
			"send layerSettingConfirmation(Clone) pushButtonOK");
		GameServer.Device device = game.Server.Find(PluginManager.Instance.getUIID());
		Assert.Equal(1, Step());

		// The farm introduction: its comment, the horse's status (saved as 5), the horse's name, the stable.
		Commands("tap CommonComment(Clone)", "tap CommonComment(Clone)", "tap CommonComment(Clone)", "tap FarmHorseIcon00/Button");
		Assert.Equal("5", (string)device.Farm["tutorial_step"]);
		Commands("tap CommonComment(Clone)", "type BornInput(Clone)/Input Aster", "send BornInput(Clone) pushButtonOK",
			"send CommonDialog(Clone) pushButtonOK", "tap CommonComment(Clone)", "tap CommonComment(Clone)",
			"send FarmStatusFarm pushButtonStable", "send CommonDialog(Clone) pushButtonOK");
		Assert.Equal("Aster", (string)game.Server.Find(device.Id).Farm["horse"][0]["name"]);
		Assert.Equal("101", (string)device.Farm["tutorial_step"]);
		Assert.Equal(104, Step());

		// A restart: the saved 101 is no step to resume from, so the game resets it and goes on from the training's part.
		game.Launch("tutorial");
		Commands("send layerTitle pushButtonStart");
		Assert.Contains("farm/resettutorial", game.Server.Received);
		Assert.Equal("101", (string)device.Farm["tutorial_step"]);
		Assert.Equal(104, Step());

		// The training's part: the training with the menu the tutorial asks for, the refresh dialog on the return, the race page.
		Commands("tap CommonComment(Clone)", "tap CommonComment(Clone)", "tap CommonComment(Clone)", "send FarmStatusStable pushButtonTraining",
			"tap CommonComment(Clone)", "tap CommonComment(Clone)", "send sledSlot changeSlot 1", "send sheetSlot changeSlot 1",
			"send sheetSlot dispatchScrollEventEvent", "send layerTraining pushButtonStartRace", "wait 300", "tap CommonComment(Clone)",
			"send CommonDialogRecoverItem(Clone)1 pushButton", "send CommonDialogItemUse(Clone) pushButtonOK",
			"send CommonDialog(Clone) pushButtonOK", "tap CommonComment(Clone)", "tap CommonComment(Clone)", "send FarmStatusStable pushButtonRun");
		Assert.Contains("training/index", game.Server.Received);
		Assert.Contains("farm/useitem", game.Server.Received);
		Assert.Equal(game.Server.Url + "/neigh/web/race/recommendation?field=5&week=8&horse_id=1&tutorial=1",
			webView.getWebViewObject().url);
		Assert.Equal("sceneWebView(Clone)", game.TopScene());
		Assert.Equal(125, Step());
	}
}
