/*
 * Tests for the game's purchase, piggy bank, ad throttle, incentive, mission, stage and save
 * systems, each run against the same starting user. The constructor resets the engine and points
 * persistence at a new temporary folder before loading the user, so no test reads another test's
 * save. It then clears the heartbeat stats so each test's inflow checks count only its own grants.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Payments;
using Engine;
using UnityEngine;
using Xunit;

public class SystemsTests
{
	readonly User user;

	public SystemsTests()
	{
		// The engine is reset and the data path replaced before Load, otherwise the user would be
		// read from the previous test's folder.
		EngineHost.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		UserManager.Instance.Load();
		user = UserManager.Instance.User;
		StatsManager.Instance.HeartbeatStats.Clear();
	}

	[Theory]
	[InlineData(true, 70000, 0)]
	[InlineData(false, 65000, 5000)]
	public void AVIPPackageGrantsItsCreditsWithTheVIPBonusAndThePiggyBank(bool piggyBankCurrent, double credits, double leftInPiggyBank)
	{
		// VIP points are set before the package is looked up, because the Credits grant value read
		// at 32 already includes the VIP bonus.
		user.SetResource("VIPPoints", 100); // Silver: +10% on credit purchases
		user.MoneyInThePiggyBank = 5000;
		var package = PlatformConstants.PurchaseManager.GetPackagesForPage("VIPPage", 1).Single(p => p.Id == "vip_member");
		Assert.Equal(60000, package.GetGrantValue("Credits"));
		Assert.Equal(50000, package.GetGrantValue("Base_Credits"));

		var banks = PiggyBankManager.Instance.PiggyBanks;
		// An empty piggy bank list during the grant stands for having no current piggy bank, and
		// the real list is put back at 38 so the singleton holds its banks again.
		PiggyBankManager.Instance.PiggyBanks = piggyBankCurrent ? banks : new List<PiggyBank>();
		package.Modules.ForEach(m => { m.Grant(); m.SendStats(); });
		PiggyBankManager.Instance.PiggyBanks = banks;

		// With a current bank, 70000 is the starting balance plus the 55000 purchase inflow plus
		// the 5000 taken from the piggy bank. Without one, the 5000 stays in the bank and the
		// balance is 5000 lower.
		Assert.Equal(credits, user.Credits);
		Assert.Equal(leftInPiggyBank, user.MoneyInThePiggyBank);
		Assert.Equal(55000, StatsManager.Instance.HeartbeatStats["Inflow:purchase"]);
		Assert.Equal(5000, StatsManager.Instance.HeartbeatStats["Inflow:piggybank"]);
		// The granted VIP points are recorded as a generic inflow under the purchase source.
		Assert.Equal(100, user.Stats.GenericInflow["purchase:VIPPoints"]);
	}

	[Theory]
	[InlineData(0, "vip_member")]
	[InlineData(100, "vip_gold,vip_member")]
	public void AStorePageGivesItsValidPackagesByPriority(double vipPoints, string expected)
	{
		// With 100 points vip_gold also becomes valid and is listed ahead of vip_member, which
		// shows the ordering is by priority.
		user.SetResource("VIPPoints", vipPoints);

		var packages = PlatformConstants.PurchaseManager.GetPackagesForPage("VIPPage", 1);

		Assert.Equal(expected, string.Join(",", packages.Select(p => p.Id)));
	}

	[Fact]
	public void ThePaymentPlatformStartsAndTogglesBadReceipts()
	{
		var manager = PlatformConstants.PurchaseManager;
		// Init has to run before DidInit can become true.
		manager.Init();
		Assert.True(manager.PaymentPlatform.DidInit);

		// ToggleBadReceipt flips whatever value the flag holds, so the test compares against the
		// value read before the toggle.
		bool flag = manager.PaymentPlatform.forceBadReceiptDebugFlag;
		manager.ToggleBadReceipt();
		Assert.NotEqual(flag, manager.PaymentPlatform.forceBadReceiptDebugFlag);
	}

	[Fact]
	public void TheSavedUserIsReadBackOnTheNextStart()
	{
		var played = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
		user.UpdateResource(new Resource { Name = "Credits", Count = 500 });
		user.SetResource("FreeSpin", 3);
		user.Dates["AdThrottle_PostTournament"] = played;
		user.Stats.SpinCount = 7;
		user.Stats.LastPlayed = played;
		UserManager.Instance.Save(true);

		// A new UserManager reads back the file that Save(true) wrote in the same data folder,
		// which acts as the next start.
		var loaded = new UserManager().User;

		// 10500 shows that UpdateResource adds the 500 to the starting 10000 credits rather than
		// replacing the balance.
		Assert.Equal(10500, loaded.Credits);
		Assert.Equal(3, loaded.GetResource("FreeSpin").Count);
		Assert.Equal(played, loaded.Dates["AdThrottle_PostTournament"]);
		Assert.Equal(7, loaded.Stats.SpinCount);
		Assert.Equal(played, loaded.Stats.LastPlayed);
	}

	[Theory]
	[InlineData(null, true)]
	[InlineData(10, false)]
	[InlineData(31, true)]
	public void AnAdHookShowsAnInterstitialOnlyWhenItsThrottleIsFree(int? minutesAgo, bool shows)
	{
		var key = user.LastBundleConfig.AdThrottles.Single(t => t.Name == "PostTournament").GetThrottleDateKey();
		// A null value leaves no throttle date at all, and that case shows an ad just as 31
		// minutes does, while 10 minutes is still inside the throttle.
		if (minutesAgo.HasValue)
		{
			user.Dates[key] = DateTime.UtcNow.AddMinutes(-minutesAgo.Value);
		}
		var logs = new List<string>();
		LogCallback log = (message, stackTrace, type) => logs.Add(message);
		// The handler is removed straight after the hook fires, so only messages from this call
		// are collected.
		Application.logMessageReceived += log;
		AdManager.Instance.TriggerAdHook("PostTournament", false);
		Application.logMessageReceived -= log;

		Assert.Equal(shows, logs.Contains("Interstitial shown: YOUR_ADMOB_INTERSTITIAL_ID"));
		// Showing an ad stamps the throttle date with the current time; otherwise the old date
		// stays, 10 minutes back.
		Assert.Equal(shows, (DateTime.UtcNow - user.Dates[key]).TotalMinutes < 1);
	}

	[Fact]
	public void TheAdminShiftMovesTheNoonIncentiveEarlier()
	{
		IncentiveManager.Instance.FlushAndCreateNoonIncentive();
		// Calling it twice and then using Single checks that a flush leaves exactly one noon
		// incentive.
		IncentiveManager.Instance.FlushAndCreateNoonIncentive();
		IncentiveManager.Instance.AdminShift(TimeSpan.FromHours(1));

		// The noon incentive at 12:00 UTC moves to 11:00 after a one-hour shift.
		Assert.Equal(DateTime.UtcNow.Date.AddHours(11), user.Incentives.Single().Due);
		Assert.Contains(DateTime.UtcNow.ToString("yyyy-MM-dd") + " 11:00", IncentiveManager.Instance.BuildStateText());
	}

	[Fact]
	public void CompletingTheActiveMissionGrantsItsRewardAndMovesOn()
	{
		Assert.Equal("Mission 1", MissionManager.Instance.ActiveMission.Name);

		MissionManager.Instance.CompleteActiveMission();

		// The first mission's reward takes the balance from 10000 to 11000.
		Assert.Equal(11000, user.Credits);
		Assert.Equal("Mission 2", MissionManager.Instance.ActiveMission.Name);
	}

	[Fact]
	public void ACompletedStageIsSavedAsCompletedAndTheOthersStayAvailable()
	{
		var stages = StageManager.Instance.Stages;

		StageManager.Instance.CompleteStage(stages[1], true);

		// Reloading the user shows that the completion was saved, and the stage list read before
		// the reload is checked against the reloaded state.
		UserManager.Instance.Load();
		Assert.Equal(new[] { Stage.StageState.Available, Stage.StageState.Completed, Stage.StageState.Available }, stages.Take(3).Select(StageManager.Instance.GetCurrentState));
	}
}
