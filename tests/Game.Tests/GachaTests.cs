using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[Collection("game")]
public class GachaTests
{
	readonly GameFixture game;

	public GachaTests(GameFixture game)
	{
		this.game = game;
	}

	/// <summary>Starts the game on a device the server holds a farm for, and returns the farm.</summary>
	GameServer.Device StartFarm(string device)
	{
		game.Launch(device);
		GameServer.Device d = game.Server.AddFarm(PluginManager.Instance.getUIID(), "farm");
		Player.Command("send layerTitle pushButtonStart");
		return d;
	}

	/// <summary>What the open page calls through the web view's bridge.</summary>
	static void Page(string function, string values)
	{
		Player.Command("send layerWebView callbackIframe " + Bridge(function, values));
	}

	static string Bridge(string function, string values)
	{
		return "{\"__FIND_PATH__\":\"./\",\"__GAME_OBJECT_NAME__\":\"layerWebView\",\"__FUNCTION_NAME__\":\"" + function + "\",\"__VALUES__\":" + values + "}";
	}

	/// <summary>The page's call, as `send` makes it, with frames run only until the scene it pushes has loaded.</summary>
	void Call(string function, string values, string scene)
	{
		GameObject.Find("layerWebView").SendMessage("callbackIframe", Bridge(function, values));
		for (int i = 0; i < 300 && (game.TopScene() != scene || SceneManager.Instance.hasLayerNowLoading()); i++) {
			Player.Frames(1);
		}
	}

	/// <summary>Runs frames until the scene on top is the web view again; the frames it took.</summary>
	int FramesUntilWebView(int most)
	{
		int frames = 0;
		while (game.TopScene() != "sceneWebView(Clone)" && frames < most) {
			Player.Frames(1);
			frames++;
		}
		return frames;
	}

	const string TwoHorses = "{\"status\":[{\"hair_color\":3,\"head_whitespot\":1,\"leg_whitespot_fl\":1,\"leg_whitespot_fr\":0,\"leg_whitespot_bl\":2,\"leg_whitespot_br\":0,\"horse_rank\":45},"
		+ "{\"hair_color\":5,\"head_whitespot\":0,\"leg_whitespot_fl\":0,\"leg_whitespot_fr\":0,\"leg_whitespot_bl\":0,\"leg_whitespot_br\":0,\"horse_rank\":12}],\"price_type\":1}";

	[Fact]
	public void GachaDraw()
	{
		StartFarm("gacha");
		Player.Command("send layerFarmMenu pushButtonHorse");
		int sent = game.Server.Received.Count;
		// The page's call, with frames run only until the draw shows: its glow goes at the result.
		Call("callGachaEffect", TwoHorses, "SceneGachaReceipt(Clone)");
		// The drawn horses' coats and white spots (head, then legs fr, fl, br, bl) are loaded as the status gives them;
		// the lead horse's rank (45) makes its glow gold.
		List<string> loaded = game.Server.Received.GetRange(sent, game.Server.Received.Count - sent);
		Assert.Contains("resource/horse_body_03", loaded);
		Assert.Contains("resource/horse_mark_10102", loaded);
		Assert.Contains("resource/horse_body_05", loaded);
		Assert.Equal(Color.yellow, GameObject.Find("horse1/horseGlow/HorseSkeleton2/Reference").GetComponent<SkinnedMeshRenderer>().material.color);
		// The lead horse runs in, the result shows, the screen fades to white, and the draw returns to the page.
		Assert.InRange(FramesUntilWebView(400), 150, 399);
		Assert.Equal("toggleDisplay();", GameObject.Find("WebViewObject").GetComponent<WebViewObject>().js);
	}

	[Fact]
	public void GachaDrawDirect()
	{
		StartFarm("gacha-direct");
		PreviewLabs.PlayerPrefs.SetInt("GACHA_FLAG_DIRECT", 1);
		Player.Command("send layerFarmMenu pushButtonHorse");
		Page("callGachaEffect", TwoHorses);
		Assert.Equal("sceneWebView(Clone)", game.TopScene());
	}

	[Fact]
	public void HorseFusion()
	{
		StartFarm("fusion");
		Player.Command("send layerFarmMenu pushButtonMenu");
		Player.Command("send FarmSubMenu(Clone) pushButtonHorseMix");
		Call("callFusionEffect", TwoHorses.Replace("]", ",{\"hair_color\":1,\"horse_rank\":20}]"), "SceneGachaMerge(Clone)");
		Assert.Equal("SceneGachaMerge(Clone)", game.TopScene());
		// Each other horse runs into the first in turn, then the screen fades to white and the fusion returns to the page.
		Assert.InRange(FramesUntilWebView(400), 60, 399);
		Assert.Equal("toggleDisplay();", GameObject.Find("WebViewObject").GetComponent<WebViewObject>().js);
	}

	[Fact]
	public void HallOfFame()
	{
		GameServer.Device device = StartFarm("halloffame");
		// The retired horse of the run's farm file, with its record and races.
		JsonNode retired = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "farms", "halloffame.json")))["horse"][4];
		device.Farm["horse"].AsArray().Add(retired.DeepClone());
		Player.Command("send layerFarmMenu pushButtonMenu");
		Player.Command("send FarmSubMenu(Clone) pushButtonLobi");
		Page("callHallOfFame", "{\"horse_id\":\"1005\"}");
		Assert.Equal("SceneHallOfFame(Clone)", game.TopScene());
		Assert.Equal("Champion", GameObject.Find("Label (horse_name)").GetComponent<UILabel>().text);
		Assert.Equal("1600-2400", GameObject.Find("Label (distance)").GetComponent<UILabel>().text);
		Assert.Equal("FarmStatusRankAA", GameObject.Find("Sprite (speedRank)").GetComponent<UISprite>().spriteName);
		Assert.Equal(new[] { "Spring Cup", "Autumn Stakes" }, UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Where(l => l.name == "Label (race)").Select(l => l.text));
		Player.Command("send layerHallOfFame exitSceneHandler");
		Assert.Equal("sceneWebView(Clone)", game.TopScene());
	}
}
