using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[Collection("game")]
public class PurchaseTests
{
	readonly GameFixture game;

	public PurchaseTests(GameFixture game)
	{
		this.game = game;
	}

	/// <summary>Starts a new device on the starting farm with the SNS icon and the social banner, on the farm screen.</summary>
	GameServer.Device Farm(string device)
	{
		game.Launch(device);
		GameServer.Device d = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Meadow");
		d.Farm["facebook_invite"] = "1";
		d.Farm["banner"] = JsonNode.Parse("[{\"banner_id\": \"1\", \"title_name\": \"Friends\", \"url\": \"social/index\", \"asset_name\": \"banner001\", \"end_date\": \"\"}]");
		Player.Command("send layerTitle pushButtonStart");
		return d;
	}

	/// <summary>The requests the server received since the count given.</summary>
	List<string> ReceivedSince(int count)
	{
		return game.Server.Received.GetRange(count, game.Server.Received.Count - count);
	}

	[Fact]
	public void StorePurchase()
	{
		GameServer.Device d = Farm("store");
		Player.Command("send layerFarmMenu pushButtonShop");
		string purchase = "send layerWebView callbackIframe {\"__FIND_PATH__\":\"./\",\"__GAME_OBJECT_NAME__\":\"inapp\",\"__FUNCTION_NAME__\":\"purchase\",\"__VALUES__\":{\"lc\":\"1\",\"pdid\":\"medal_10\"}}";
		int before = game.Server.Received.Count;
		Player.Command(purchase);
		Assert.Contains("billing/request", ReceivedSince(before));
		Assert.DoesNotContain("billing/complete", ReceivedSince(before));
		Assert.Equal("10", (string)d.Farm["medal"]);

		// The store answers paid only for the test's own call: the order is closed once, the medals granted, the page reloaded.
		inAppPurchaseManager.Instance.setPaid(true);
		before = game.Server.Received.Count;
		Player.Command(purchase);
		Assert.Single(ReceivedSince(before).FindAll(p => p == "billing/complete"));
		Assert.Equal("20", (string)d.Farm["medal"]);
		Assert.Equal("0", (string)d.Farm["orders"]["1"]["closed"]);
		Assert.Equal("1", (string)d.Farm["orders"]["2"]["closed"]);
		Assert.Equal("$.reload();", webView.getWebViewObject().js);
	}

	[Fact]
	public void FacebookInvite()
	{
		GameServer.Device d = Farm("facebook");
		Prime31.FacebookAndroid.signIn("1001", "2001", "2002");
		int before = game.Server.Received.Count;
		Player.Command("send layerFarmMenu pushButtonSns");
		Assert.Contains("invite/getfacebookinvitenum", ReceivedSince(before));

		Player.Command("tap Button(FacebookInvite)");
		Assert.Contains("invite/savefacebookinvite", ReceivedSince(before));
		Assert.Equal("2", (string)d.Farm["facebook_invite_num"]);
		Player.Command("send layerSns pushButtonClose");
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
	}

	[Fact]
	public void GashPurchase()
	{
		GameServer.Device d = Farm("gash");
		int before = game.Server.Received.Count;
		Player.Command("send layerFarmMenu pushFarmGash");
		Assert.DoesNotContain("gash/complete", ReceivedSince(before));

		// Paid only for the test's own call: the payment's reply goes to gash/complete, which grants its points as medals.
		global::GashPurchase.paidReply = "{\"state\":\"1\",\"tpid\":\"T1\",\"code\":\"0\",\"region\":\"TW\",\"token\":\"t\",\"amount\":\"150\",\"point\":\"50\"}";
		try {
			Player.Command("send layerFarmMenu pushFarmGash");
		} finally {
			global::GashPurchase.paidReply = null;
		}
		Assert.Contains("gash/complete", ReceivedSince(before));
		Assert.Equal("60", (string)d.Farm["medal"]);
	}

	[Fact]
	public void TwitterShare()
	{
		GameServer.Device d = Farm("twitter");
		Player.Command("send FarmBanner(Clone) pushButtonBanner");
		Assert.Contains("socialnetwork/inivitationcode", game.Server.Received);
		Player.Command("tap buttonTwitter");
		Assert.Null(GameObject.Find("confirmationPanel"));

		// Signed in only by the test's own call: the post is confirmed, socialnetwork/index rewards it and the panel shows.
		TwitterAndroid.signedIn = true;
		try {
			Player.Command("tap buttonTwitter");
			Player.Command("send confirmationPanel pushButtonOK");
		} finally {
			TwitterAndroid.signedIn = false;
		}
		Assert.Contains("socialnetwork/index", game.Server.Received);
		Assert.NotNull(GameObject.Find("socialNetworkingUI/socialNetworkingAfterPostMessage(Clone)"));
	}
}
