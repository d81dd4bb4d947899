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

		// The page has entered the horse (the server, after the farm/get of 119) and starts the race; its result saves 200.
		Commands("send layerWebView callbackIframe {\"__FIND_PATH__\":\"./\",\"__GAME_OBJECT_NAME__\":\"layerWebView\",\"__FUNCTION_NAME__\":\"scenePush\",\"__VALUES__\":{\"scene\":\"SceneRaceMain\",\"arg\":\"\"}}",
			"send layerWebView callbackIframe {\"__VALUES__\":{\"phase\":3,\"horse_id\":1,\"indication\":1}}", "send horses skipButtonTouchHandler", "wait 300",
			"send horses skipButtonTouchHandler", "send layerWebView callbackIframe {\"__VALUES__\":{}}");
		Assert.Contains("race/raceresult", game.Server.Received);
		Assert.Equal("200", (string)device.Farm["tutorial_step"]);

		// The first summary page, the week skip into month 4 (saved 300), the sale page, which has sold the farm a broodmare.
		Commands("tap CommonComment(Clone)", "tap CommonComment(Clone)", "tap CommonComment(Clone)", "tap CommonComment(Clone)",
			"tap CommonComment(Clone)", "tap CommonComment(Clone)", "tap CommonComment(Clone)", "tap CommonComment(Clone)",
			"send layerWebView pushButtonClose", "tap CommonComment(Clone)", "send layerFarmMenu pushButtonCalendarMonth",
			"tap CommonComment(Clone)", "tap CommonComment(Clone)", "tap CommonComment(Clone)", "tap CommonComment(Clone)");
		Assert.Equal("300", (string)device.Farm["tutorial_step"]);
		Commands("tap CommonComment(Clone)", "send layerFarmMenu pushButtonShop", "send layerWebView pushButtonClose");
		Assert.Equal("2", (string)device.Farm["horse"][1]["state"]);

		// The gacha page and its draw; then the broodmare's breeding page, the second summary page (saved 328) and the five rewards.
		Commands("tap CommonComment(Clone)", "send layerFarmMenu pushButtonHorse");
		Assert.Equal(game.Server.Url + "/neigh/web/tutorial_gacha/index", webView.getWebViewObject().url);
		Commands("send layerWebView callbackIframe {\"__FIND_PATH__\":\"./\",\"__GAME_OBJECT_NAME__\":\"layerWebView\",\"__FUNCTION_NAME__\":\"callGachaEffect\",\"__VALUES__\":{\"status\":[{\"hair_color\":3,\"head_whitespot\":1,\"leg_whitespot_fl\":1,\"leg_whitespot_fr\":0,\"leg_whitespot_bl\":2,\"leg_whitespot_br\":0,\"horse_rank\":45}],\"price_type\":1}}",
			"wait 200", "send layerWebView pushButtonClose", "tap CommonComment(Clone)", "tap FarmHorseIcon00/Button", "tap CommonComment(Clone)",
			"send FarmStatusBreeding pushButtonCopulation");
		Assert.Equal(game.Server.Url + "/neigh/web/tutorial_breed/index", webView.getWebViewObject().url);
		Commands("send layerWebView pushButtonClose", "tap CommonComment(Clone)", "send layerWebView pushButtonClose", "tap CommonComment(Clone)");
		Assert.Equal("328", (string)device.Farm["tutorial_step"]);
		Commands("send CommonDialogQuest(Clone) pushButtonOK", "send CommonDialogQuest(Clone) pushButtonOK", "send CommonDialogQuest(Clone) pushButtonOK",
			"send CommonDialogQuest(Clone) pushButtonOK", "send CommonDialogQuest(Clone) pushButtonOK", "tap CommonComment(Clone)");

		// Saved 400, then at STEP_MAX the tutorial is over: the farm holds 10000 and its farm/get brings no tutorial.
		Assert.Equal("10000", (string)device.Farm["tutorial_step"]);
		Assert.Equal(global::Tutorial.STEP_NONE, DataManager.Instance.tutorialStep);
		Assert.Null(GameObject.Find("Tutorial(Clone)"));
	}
}
