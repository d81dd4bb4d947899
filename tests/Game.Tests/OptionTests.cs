/*
 * Drives the options screen, the asset bundle reload, the dress and harness scenes, the title's
 * information page and the support widget through Player.Command. Each test then checks the scene
 * on top, the requests the fixture's server received, PlayerPrefs and the server's copy of the
 * farm. Farm registers a farm for the launched device's UIID before pressing start, so the title
 * goes straight to that farm, and OpenOptions and PagePushes carry on from there. A count of
 * Received taken before an action lets GetRange check, in order, only the requests that action
 * made.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("game")]
public class OptionTests
{
	readonly GameFixture game;

	public OptionTests(GameFixture game)
	{
		this.game = game;
	}

	/// <summary>A new device on its farm.</summary>
	GameServer.Device Farm(string device)
	{
		game.Launch(device);
		GameServer.Device d = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Meadow");
		Player.Command("send layerTitle pushButtonStart");
		return d;
	}

	/// <summary>A new device on a farm, with its options open from the farm's sub-menu.</summary>
	GameServer.Device OpenOptions(string device)
	{
		GameServer.Device d = Farm(device);
		Player.Command("send layerFarmMenu pushButtonMenu");
		Player.Command("send FarmSubMenu(Clone) pushButtonOption");
		return d;
	}

	/// <summary>The owner page pushes this scene through the web view's bridge.</summary>
	static void PagePushes(string scene)
	{
		// The shop button opens the web view first, so the bridge call below has a layerWebView to
		// reach; the scenePush message then acts as the page's own script asking for the scene.
		Player.Command("send layerFarmMenu pushButtonShop");
		Player.Command("send layerWebView callbackIframe {\"__FIND_PATH__\":\"./\",\"__GAME_OBJECT_NAME__\":\"layerWebView\",\"__FUNCTION_NAME__\":\"scenePush\",\"__VALUES__\":{\"scene\":\"" + scene + "\",\"arg\":\"\"}}");
	}

	[Fact]
	public void Options()
	{
		GameServer.Device d = OpenOptions("options");
		Assert.Equal("SceneOption(Clone)", game.TopScene());
		Assert.Contains("farm/optionread", game.Server.Received);
		Assert.Equal(SoundManager.BGM.FARM, SoundManager.getNowBgm());

		// Each tap turns one setting from its default: BGM off, which stops the farm music; the
		// higher quality level; and push notices, the last also written to the server's farm.
		Player.Command("tap Sound/Button(Bgm)");
		Player.Command("tap 3DQuality/Button(QualityHeight)");
		Player.Command("tap push/Button(Push)");
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_BGM", 0));
		Assert.Equal(SoundManager.BGM.NONE, SoundManager.getNowBgm());
		Assert.Equal(2, PreviewLabs.PlayerPrefs.GetInt("QUALITY_LV", 0));
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("PUSH_NOTIFICATION", 0));
		Assert.Equal("1", (string)d.Farm["push_notification"]);

		Player.Command("send layerOption pushButtonClose");
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
	}

	[Fact]
	public void AssetBundleDownload()
	{
		OpenOptions("reload");
		// Counted before the tap, so the three requests checked are the list and its two lines,
		// fetched once the dialog is confirmed.
		int sent = game.Server.Received.Count;
		Player.Command("tap Button(ChacheLoad)");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		// Every line of the list is loaded, then the code's dialog tells it is done.
		Assert.Equal(new[] { "init/getassetbundlelist", "resource/commonItemAtlas.unity3d", "resource/CommonEventAtlas.unity3d" }, game.Server.Received.GetRange(sent, 3));
		Assert.NotNull(GameObject.Find("CommonDialog(Clone)"));
		Assert.Null(GameObject.Find("layerTitlePreLoadWindow(Clone)"));
	}

	[Fact]
	public void ChangeDressAndHarness()
	{
		GameServer.Device d = Farm("dress");
		PagePushes("SceneChangeDress");
		Assert.Equal("SceneChangeDress(Clone)", game.TopScene());
		// Green, then three Next presses through the scene's steps; the server ends holding
		// uniform_type 3, and the owner information page opens.
		Player.Command("tap SettingDressSelect(Clone)/Button(Green)");
		Player.Command("send layerSettingChangeDress pushButtonNext");
		Player.Command("send layerSettingChangeDress pushButtonNext");
		Player.Command("send layerSettingChangeDress pushButtonNext");
		Assert.Equal("3", (string)d.Farm["uniform_type"]);
		Assert.EndsWith("/web/status/ownerinformation", webView.getWebViewObject().url);

		// The next visit reads the new dress back.
		Player.Command("send webViewButtonClose(Clone) pushButtonClose");
		PagePushes("SceneChangeDress");
		Assert.Equal(3, SceneManager.Instance.peek().GetComponent<SceneSetting>().DressDesign);

		// The harness change reads the harness, sends it back and returns to the farm.
		d.Farm["hood_color"] = "2";
		Player.Command("send layerSettingChangeDress pushButtonReturn");
		Player.Command("send webViewButtonClose(Clone) pushButtonClose");
		PagePushes("SceneChangeHarness");
		Assert.Equal(2, SceneManager.Instance.peek().GetComponent<SceneSetting>().MenkoColor);
		// Cleared on the server again; the 2 found there after the three Next presses is what the
		// scene sent back.
		d.Farm["hood_color"] = "0";
		Player.Command("send layerSettingChangeHarness pushButtonNext");
		Player.Command("send layerSettingChangeHarness pushButtonNext");
		Player.Command("send layerSettingChangeHarness pushButtonNext");
		Assert.Equal("2", (string)d.Farm["hood_color"]);
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
	}

	[Fact]
	public void TitleInformationPage()
	{
		game.Launch("information");
		Player.Command("send layerTitle pushButtonInformation");
		Assert.Equal("sceneWebView(Clone)", game.TopScene());
		Assert.EndsWith("/web/info_title/index?platformid=2&ver=1.2.7", webView.getWebViewObject().url);
	}

	[Fact]
	public void SupportWidget()
	{
		Farm("support");
		Player.Command("send layerFarmMenu pushButtonBack");
		// Back from the farm asks for confirmation; its OK leads to the title, where the support
		// widget button is.
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Player.Command("send layerTitle pushButtonSupportWidget");
		Assert.Equal("SceneSupportWidget(Clone)", game.TopScene());

		Player.Command("send layerSupportWidget OnPushButtonInquiryPageOpen");
		// The inquiry link carries the device's stored INVITE_ID.
		Assert.EndsWith("/web/help_title/contact?id=48&inviteid=" + PreviewLabs.PlayerPrefs.GetString("INVITE_ID", "") + "&platformid=2&ver=1.2.7", webView.getWebViewObject().url);
		Player.Command("send webViewButtonClose(Clone) pushButtonClose");

		// The cache is cleaned and every line of the list downloaded again.
		Player.Command("send layerSupportWidget OnPushButtonCacheRepair");
		// Counted after the repair button but before its dialog's OK, so the four requests are the
		// ones the confirmation starts; cache.txt then lists each bundle downloaded.
		int sent = game.Server.Received.Count;
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Equal(new[] { "init/appversioncheck", "init/getassetbundlelist", "resource/commonItemAtlas.unity3d", "resource/CommonEventAtlas.unity3d" }, game.Server.Received.GetRange(sent, 4));
		Assert.Equal(new[] { "commonItemAtlas.unity3d", "CommonEventAtlas.unity3d" }, File.ReadAllLines(Path.Combine(Application.persistentDataPath, "AssetBundle", "cache.txt")));
		Player.Command("send CommonDialog(Clone) pushButtonOK");

		Player.Command("send layerSupportWidget OnPushButtonClose");
		Assert.Equal("SceneTitle(Clone)", game.TopScene());
	}
}
