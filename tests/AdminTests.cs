/*
 * Drives the admin overlay of a freshly built scene the way a tester would: controls are clicked
 * by their visible label, text goes into the page's single text field, and each test checks both
 * what the overlay draws and the game state a page changes. Toggle buttons are found by their
 * label with the current "(Off)" or "(On)" suffix, so a toggle's state is read from its label.
 * Some actions close the overlay, and a test confirms this by finding the launcher again before
 * reopening a page. PickSymbolsTests builds the scene on the MysteryLine machine instead of
 * Classic.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdminTests : SceneTest
{
	[Fact]
	public void TheLauncherOpensHomeWhoseButtonsOpenTheirPagesBehindTheBlocker()
	{
		Click(Launcher);
		// The blocker object exists only while the overlay is open, and its removal is checked
		// after "X".
		Assert.True(Shows("Admin Page"));
		Assert.NotNull(GameObject.Find("AdminUIBlocker"));
		var pages = new[] { ("Player Data", "Missions"), ("Gameplay", "Gameplay"), ("Experiments", "Experiments"), ("Ads", "Ads"), ("Incentives", "Incentives"),
			("Misc", "Misc"), ("View Logs", "Logs"), ("Scratchers", "Scratchers"), ("Video Recording", "Video Recording"), ("Pick Symbols", "Pick Symbols") };
		foreach ((string button, string title) in pages)
		{
			Click(button);
			// Each page draws a Box carrying its title as its first control, which is how the page
			// that opened is recognised.
			Assert.Equal(("Box", title), EngineHost.Controls[0]);
			Click("Back");
		}

		Click("X");
		Assert.Equal(("Button", Launcher), EngineHost.Controls.Single());
		Assert.Null(GameObject.Find("AdminUIBlocker"));
		// With the large button off, the launcher label changes from the stacked letters to plain
		// "Admin" after the next frame redraws it.
		AdminController.Instance.LargeAdminButton = false;
		EngineHost.Frame();
		Assert.Equal(("Button", "Admin"), EngineHost.Controls.Single());
	}

	[Fact]
	public void TheLogPageListsLogsByItsFiltersAndMailsThemAll()
	{
		// These are logged before the page opens, so the page has to list messages it already
		// received, and both filters start off.
		Debug.LogError("Reel jammed");
		Debug.Log("Spin started");
		Open("View Logs");
		Assert.DoesNotContain("Reel jammed", TextAreas());

		Click("Errors (Off)");
		Assert.Contains("Reel jammed", TextAreas());
		Assert.DoesNotContain("Spin started", TextAreas());
		Click("Logs (Off)");
		Assert.Contains("Spin started", TextAreas());

		TypeText("qa@example.com");
		Click("Email Unity Logs");
		string mail = EngineHost.OpenedUrls.Single();
		// Only one URL is opened, and its body holds every message that passes the filters, each
		// escaped with Util.EscapeURL.
		Assert.StartsWith("mailto:qa@example.com?subject=Error%20Logs&body=", mail);
		Assert.Contains(Util.EscapeURL("Reel jammed"), mail);
		Assert.Contains(Util.EscapeURL("Spin started"), mail);
	}

	[Fact]
	public void TheGameplayPageSetsSeedFreeSpinsBonusSpeedAndTheMachineHud()
	{
		Open("Gameplay");
		// The page's text area includes this tab-separated row for the Classic machine.
		Assert.Contains("Cherry,\t2,\t200,\tCredits,\t3", TextAreas());
		Click("Machine Hud (Off)");
		Assert.True(AdminController.Instance.ShouldShowMachineHUD());
		// Each pass below clicks "Overwrite Seed" with 42 in the field before spinning, so both
		// spins must stop on identical positions.
		TypeText("42");
		var stops = new string[2];
		for (int i = 0; i < 2; i++)
		{
			Click("Overwrite Seed");
			Tap("SpinButton");
			EngineHost.Seconds(3);
			stops[i] = string.Join(",", UnityEngine.Object.FindObjectOfType<SimpleMachineRoot>().LastSpinResult.Spin.Result.FinalPositions);
		}
		Assert.Equal(stops[0], stops[1]);

		foreach (string resource in new[] { "FreeSpin", "Bonus" })
		{
			// Each of these toggles grants one of the resource and closes the overlay, so the loop
			// reopens Gameplay to reach the next toggle.
			Click(resource == "FreeSpin" ? "Free Spins (Off)" : "Bonus (Off)");
			Assert.Equal(1, User.GetResource(resource).Count);
			Assert.True(Shows(Launcher));
			Click(Launcher);
			Click("Gameplay");
		}
		Assert.True(Shows("Free Spins (On)") && Shows("Bonus (On)"));
		Click("Big Win (Off)");
		// Big Win also closes the overlay, and its "(On)" label only shows after the page is
		// reopened.
		Assert.True(Shows(Launcher));
		Open("Gameplay");
		Assert.True(Shows("Big Win (On)"));
		Click("2.5x Game Speed");
		Assert.Equal(2.5f, Time.timeScale);
	}

	[Fact]
	public void TheAdsPageLoadsAndShowsAnAdAndFlipsAThrottle()
	{
		Open("Ads");
		Click("Show Loaded Ad");
		// Showing with nothing loaded must log no exception.
		Assert.DoesNotContain(logs, log => log.Type == LogType.Exception);
		Click("Load CB-AL-FB-AM");
		Click("Show Loaded Ad");
		Assert.Contains(("Interstitial shown: YOUR_ADMOB_INTERSTITIAL_ID_3", LogType.Log), logs);

		Click("PostTournament: READY");
		// The throttle button is the last control drawn, and its label becomes a countdown
		// starting 00:29:5, meaning between 29:50 and 29:59 remain. Clicking the countdown sets it
		// back to READY.
		string waiting = EngineHost.Controls.Last().Text;
		Assert.StartsWith("PostTournament: 00:29:5", waiting);
		Click(waiting);
		Assert.True(Shows("PostTournament: READY"));
	}

	[Fact]
	public void TheIncentivesPageShiftsIncentivesAndLastPlayed()
	{
		Open("Incentives");
		Click("Add noon incentive");
		string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
		// The due time is shown in UTC on today's date; shifting by one hour moves it earlier,
		// from 12:00 to 11:00.
		Assert.Equal("Noon: due " + today + " 12:00 UTC", TextAreas());
		Click("Shift all incentives by 1 hour");
		Assert.Equal("Noon: due " + today + " 11:00 UTC", TextAreas());

		DateTime played = User.Stats.LastPlayed.Value;
		Click("Shift last played by 6 hours");
		// A newly made UserManager, not the shared Instance, must see the shifted time, so the
		// change has to outlast the in-memory user.
		Assert.Equal(played - TimeSpan.FromHours(6), new UserManager().User.Stats.LastPlayed);
	}

	[Fact]
	public void TheMiscPageClearsCachesTogglesTheHudAndReceiptsAndSurvivesAnException()
	{
		string data = Application.persistentDataPath;
		Directory.CreateDirectory(Path.Combine(data, "Cache"));
		File.WriteAllText(Path.Combine(data, "Bundles.bytes"), "{}");
		UserManager.Instance.Save(true);
		Open("Misc");
		Click("Clear Asset Cache");
		Assert.False(Directory.Exists(Path.Combine(data, "Cache")));

		Click("Toggle Download Text HUD (Off)");
		Assert.True(GameObject.Find("BundleTracker").GetComponent<GUIText>().enabled);
		Assert.True(Shows("Toggle Download Text HUD (On)"));
		// The starting flag is read first because the platform object is shared, so the click uses
		// whichever label matches its current state.
		bool badReceipt = PlatformConstants.PurchaseManager.PaymentPlatform.forceBadReceiptDebugFlag;
		Click("Toggle Bad Receipt" + (badReceipt ? " (On)" : " (Off)"));
		Assert.NotEqual(badReceipt, PlatformConstants.PurchaseManager.PaymentPlatform.forceBadReceiptDebugFlag);
		Assert.True(Shows("Toggle Bad Receipt" + (badReceipt ? " (Off)" : " (On)")));

		Click("Throw Exception");
		// The thrown exception reaches the log as an Exception, yet the overlay stays on Misc.
		Assert.Contains(("Exception: Test Exception", LogType.Exception), logs);
		Assert.True(Shows("Misc"));
		Click("CLEAR ALL CACHES AND QUIT");
		Assert.False(File.Exists(Path.Combine(data, "Bundles.bytes")) || File.Exists(Path.Combine(data, "Game.bytes")));
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void ThePlayerDataPageCompletesTheMissionAndSkipsStages()
	{
		Open("Player Data");
		Click("Complete Active Mission");
		// Completing the mission moves the balance to 11000 and makes "Mission 2" the active
		// mission.
		Assert.Equal(11000, User.Credits);
		Assert.Equal("Mission 2", MissionManager.Instance.ActiveMission.Name);

		// Text that is not a number skips nothing and loads no level. Only the two actions that
		// succeed below each reload LobbyLoader.
		TypeText("five");
		Click("Skip to Stage (reloads Lobby)");
		Assert.Equal("AAAAAA", StageStates());
		Assert.Empty(EngineHost.LoadedLevels);
		TypeText("5");
		Click("Skip to Stage (reloads Lobby)");
		Assert.Equal("CCCCAA", StageStates());
		Click("Unlock All Machines (reloads Lobby)");
		Assert.Equal("CCCCCA", StageStates());
		Assert.Equal(new[] { "LobbyLoader", "LobbyLoader" }, EngineHost.LoadedLevels);
	}

	static string StageStates()
	{
		// One letter per stage, the first character of its state's name. For example, "CCCCAA"
		// means six stages, the first four in a state starting with C.
		return string.Concat(StageManager.Instance.Stages.Select(s => StageManager.Instance.GetCurrentState(s).ToString()[0]));
	}
}

public class PickSymbolsTests : SceneTest
{
	/// <summary>
	/// Builds the shared scene on MysteryLine, so Pick Symbols first opens with a single-line
	/// machine present.
	/// </summary>
	public PickSymbolsTests() : base("MysteryLine") { }

	[Fact]
	public void PickSymbolsOpensWithASingleLineMachineAndWithNone()
	{
		Open("Pick Symbols");
		Assert.True(Shows("Pick Symbols"));
		// The machine's object is destroyed while the page is open, and two frames later the page
		// must still draw and log no exception.
		UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<SimpleMachineRoot>().gameObject);
		EngineHost.Frames(2);
		Assert.True(Shows("Pick Symbols"));
		Assert.DoesNotContain(logs, log => log.Type == LogType.Exception);
	}
}
