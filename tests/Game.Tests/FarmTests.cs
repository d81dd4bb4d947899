/*
 * Covers the farm screen. Tests check what start stores from the server's farm and what a week
 * skip changes, and that a decimal from the server is read the same under a comma-decimal culture.
 * One test checks that a double tap on the skip's dialog sends a single week. Every test builds
 * its farm with AddFarm on the shared fixture server.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

[Collection("game")]
public class FarmTests
{
	readonly GameFixture game;

	public FarmTests(GameFixture game)
	{
		this.game = game;
	}

	[Fact]
	public void FarmScreen()
	{
		game.Launch("farm");
		GameServer.Device device = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Meadow");
		Player.Command("send layerTitle pushButtonStart");
		Assert.Equal("SceneFarm(Clone)", game.TopScene());
		Assert.Equal("Meadow", PreviewLabs.PlayerPrefs.GetString("NAME", ""));
		Assert.Equal((string)device.Farm["money"], PreviewLabs.PlayerPrefs.GetString("MONEY", ""));
		// AddFarm's starting farm is at date 8; one skip moves it to 9 and leaves the server's
		// farm with 4 action points.
		Assert.Equal("8", PreviewLabs.PlayerPrefs.GetString("DATE", ""));

		// The broodmare's breeding month makes the skip ask first; "yes" sends the week.
		Player.Command("send layerFarmMenu pushButtonCalendarMonth");
		Player.Command("send CommonDialog(Clone) pushButtonOK");
		Assert.Equal("9", PreviewLabs.PlayerPrefs.GetString("DATE", ""));
		Assert.Equal("4", (string)device.Farm["action_point"]);

		Player.Command("send layerFarmMenu pushButtonBack");
		// FarmHorseIcon02 opens the stable horse's status once the menu is closed.
		Player.Command("tap FarmHorseIcon02/Button");
		Assert.NotNull(GameObject.Find("FarmStatusStable"));
	}

	[Fact]
	public void HorseStatusInACommaDecimalLocale()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The process culture is changed and put back in finally, so a failing assert cannot leave
		// later tests running under de-DE.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			game.Launch("farm-locale");
			// "12.5" would misparse under de-DE's comma decimals; read with invariant rules it
			// gives 12.5, and the label shows 12.
			game.Server.AddFarm(PluginManager.Instance.getUIID(), "Meadow").Farm["horse"][1]["tired"] = "12.5";
			Player.Command("send layerTitle pushButtonStart");
			Player.Command("tap FarmHorseIcon02/Button");
			// The server's decimals are read with a dot whatever the device's locale: 12.5% tired.
			Assert.Equal("12", GameObject.Find("Label(FatigureCount)").GetComponent<UILabel>().text);
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void WeekSkipAnswersATapOnce()
	{
		game.Launch("farm-double-tap");
		GameServer.Device device = game.Server.AddFarm(PluginManager.Instance.getUIID(), "Meadow");
		Player.Command("send layerTitle pushButtonStart");
		Player.Command("send layerFarmMenu pushButtonCalendarMonth");
		// A second tap while the dialog closes is not answered again.
		Dialog dialog = GameObject.Find("CommonDialog(Clone)").GetComponent<Dialog>();
		// Both calls go straight to the dialog before any frame runs, unlike Player.Command; 90
		// frames then let it finish, and date 9 rather than 10 shows one week was sent.
		dialog.pushButtonOK();
		dialog.pushButtonOK();
		Player.Frames(90);
		Assert.Equal("9", PreviewLabs.PlayerPrefs.GetString("DATE", ""));
		Assert.Equal("4", (string)device.Farm["action_point"]);
	}
}
