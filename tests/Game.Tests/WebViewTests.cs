/*
 * Checks the in-game web view opened from the sub-menu, the info icons and the banners, and the
 * JavaScript bridge. Farm writes icons and banners into the server's farm before start, so the
 * farm screen builds them from what it receives. The cookie helpers work as a pair: one page
 * reports the neigh_ja session cookie as the native view would, and the next page opened must have
 * been given that same value, showing it is carried between pages.
 */
using System;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[Collection("game")]
public class WebViewTests
{
	readonly GameFixture game;

	public WebViewTests(GameFixture game)
	{
		this.game = game;
	}

	/// <summary>Starts a new device on a farm with these info icons and banners, as farm/get sends them.</summary>
	GameServer.Device Farm(string device, string icons, string banners)
	{
		game.Launch(device);
		GameServer.Device d = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Meadow");
		d.Farm["info_icon_array"] = JsonNode.Parse(icons);
		d.Farm["banner"] = JsonNode.Parse(banners);
		Player.Command("send layerTitle pushButtonStart");
		return d;
	}

	/// <summary>The open page reports the session cookie it was given, as the native web view does, and is closed.</summary>
	static void PageSetsCookieAndCloses(string sid)
	{
		Player.Command("send layerWebView setCookieNotification neigh_ja=" + sid + ";Path=/");
		Player.Command("send webViewButtonClose(Clone) pushButtonClose");
	}

	/// <summary>The page open is this one, and the web view was given the session cookie before it loaded.</summary>
	static void PageHasCookie(string path, string sid)
	{
		WebViewObject page = webView.getWebViewObject();
		Assert.EndsWith(path, page.url);
		// The cookie is kept as JSON, keyed by the cookie's name.
		Assert.Equal(sid, (string)JsonNode.Parse(page.cookie)["neigh_ja"]);
	}

	[Fact]
	public void SubMenuWebShortcuts()
	{
		Farm("submenu", "[]", "[]");
		Player.Command("send layerFarmMenu pushButtonMenu");
		Player.Command("send FarmSubMenu(Clone) pushButtonFriend");
		Assert.Equal("sceneWebView(Clone)", game.TopScene());
		Assert.EndsWith("/web/friend/list", webView.getWebViewObject().url);
		PageSetsCookieAndCloses("sub1");

		Player.Command("send layerFarmMenu pushButtonMenu");
		Player.Command("send FarmSubMenu(Clone) pushButtonHelp");
		PageHasCookie("/web/help/index", "sub1");
	}

	[Fact]
	public void InfoIcons()
	{
		// FarmInfo00 is the first icon sent, id 2, and it opens the news page.
		Farm("icons", "[{\"id\": \"2\", \"news_count\": \"3\"}, {\"id\": \"7\", \"news_count\": \"1\"}]", "[]");
		Player.Command("tap FarmInfo00/Button");
		Assert.EndsWith("/web/news/index?platformid=2", webView.getWebViewObject().url);
		PageSetsCookieAndCloses("icon1");

		Player.Command("tap FarmInfo99/Button");
		PageHasCookie("/web/present/index", "icon1");
	}

	[Fact]
	public void Banners()
	{
		// The relative url opens in the web view under /web/ with the social flag set; the
		// absolute one goes to the browser instead.
		Farm("banners", "[]", "[{\"banner_id\": \"1\", \"title_name\": \"Friends\", \"url\": \"social/index\", \"asset_name\": \"banner001\", \"end_date\": \"\"},"
			+ " {\"banner_id\": \"2\", \"title_name\": \"Site\", \"url\": \"http://example.com/\", \"asset_name\": \"banner002\", \"end_date\": \"\"}]");
		Player.Command("send FarmBanner(Clone) pushButtonBanner");
		Assert.EndsWith("/web/social/index", webView.getWebViewObject().url);
		Assert.True(DataManager.Instance.webView.socialNetworkFlag);
		Player.Command("send webViewButtonClose(Clone) pushButtonClose");

		// The first banner gone, the second opens the browser.
		Player.Command("send FarmBanner(Clone) setDelayDestroy");
		Player.Command("send FarmBanner(Clone) pushButtonBanner");
		Assert.Equal("http://example.com/", Application.openedURL);
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
	}

	[Fact]
	public void InGameWebViewAndBridge()
	{
		Farm("bridge", "[]", "[]");
		Player.Command("send layerFarmMenu pushButtonMenu");
		Player.Command("send FarmSubMenu(Clone) pushButtonItem");
		// The bridge's setTitle arrives URL-encoded; the title label shows it decoded.
		Player.Command("send layerWebView callbackIframe {\"__FIND_PATH__\":\"/\",\"__GAME_OBJECT_NAME__\":\"layerWebView\",\"__FUNCTION_NAME__\":\"setTitle\",\"__VALUES__\":{\"title\":\"My%20items\"}}");
		Assert.Equal("My items", GameObject.Find("Label(TitlShadow)").GetComponent<UILabel>().text);

		// Counted before the close, which must itself send farm/get; the farm scene is then back
		// on top and active, with no status panel open.
		int sent = game.Server.Received.Count;
		Player.Command("send webViewButtonClose(Clone) pushButtonClose");
		Assert.Null(webView.getWebViewObject());
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
		Assert.True(SceneManager.Instance.peek().activeSelf);
		Assert.Null(GameObject.Find("FarmStatusFarm"));
		Assert.Contains("farm/get", game.Server.Received.GetRange(sent, game.Server.Received.Count - sent));
	}
}
