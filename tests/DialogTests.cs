/*
 * Queues dialogs made from the DialogPrefabs/ folder into the shared scene's DialogManager, then
 * follows how each one plays out. The tests cover the tournament results count-up, the VIP offer,
 * member and info dialogs, and purchases. For purchases, bad and good receipts are sent through
 * PurchaseExecutor, and only a good receipt grants the package and adds to the heartbeat inflow
 * stat.
 */
using System.Linq;
using Assets.Payments;
using UnityEngine;
using Xunit;

public class DialogTests : SceneTest
{
	T Queue<T>(string name) where T : DialogView
	{
		var dialog = ui.DialogManager.CreateDialog<T>(name, "DialogPrefabs/");
		ui.DialogManager.Queue(dialog, false);
		return dialog;
	}

	[Fact]
	public void TheTournamentResultsDialogCountsUpThePrizeAndClosesAfterTheAdHook()
	{
		var dialog = Queue<TournamentResultsDialog>("TournamentResultsDialog");
		// The rank passed in starts at zero, so 2 shows as "3rd".
		dialog.Init(2, 5000);
		EngineHost.Frame();
		Assert.Equal("3rd", dialog.RankValue.text);
		Assert.Contains("tournament_win", SlotsAudioManager.Instance.Playing);
		EngineHost.Seconds(0.5f);
		// The prize counts up: it is not final after 0.5 s, and it has reached +5,000 by 1.1 s.
		Assert.NotEqual("+5,000", dialog.PrizeValue.text);
		EngineHost.Seconds(0.6f);
		Assert.Equal("+5,000", dialog.PrizeValue.text);

		// Credits are changed just before closing, so the label must be refreshed on close rather
		// than at open.
		User.SetResource("Credits", 12345);
		Tap("CloseButton");
		Assert.Equal("12,345", ui.CurrentSlotMachineUI.Credits.text);
		Assert.True(User.Dates.ContainsKey("AdThrottle_PostTournament"));
		// Checked with == rather than Assert.Null, because the variable still holds its reference
		// and only the engine's equality reports a destroyed object as null.
		Assert.True(dialog == null);
	}

	[Fact]
	public void TheVIPDialogsShowTheNextTiersOfferAndBuyCloseAndInfoWork()
	{
		var education = Queue<VIPEducationDialog>("VIPEducationDialog");
		education.Init();
		EngineHost.Frame();
		// The offer is for the next tier up, Silver, while the info dialog below shows the user's
		// current tier, Bronze.
		Assert.Equal(new[] { "SILVER VIP!", "+10%", "+10%", "ONLY $4.99", "+50,000" },
			new[] { education.TitleText, education.DailyBonus, education.CreditPurchases, education.Price, education.BonusCredits }.Select(t => t.text));
		Assert.Equal(("SilverCardBg", "Silver_small_icon"), (education.VIPCard.spriteName, education.VIPCardIcon.spriteName));
		Tap("CloseButton");
		Assert.Contains(StatsManager.Instance.Events, e => e.Key == "offerDialogCancel" && (string)e.Value["offerName"] == "VIPEducation");
		Assert.True(education == null);

		var member = Queue<VIPBecomeMemberDialog>("VIPBecomeMemberDialog");
		member.Init();
		EngineHost.Frame();
		Assert.Equal("ONLY $4.99", member.Price.text);
		Tap("InfoButton");
		// Info hides the member dialog rather than destroying it, and closing the info dialog
		// makes it active again.
		Assert.False(member.gameObject.activeSelf);
		Assert.Equal("BRONZE VIP", Object.FindObjectOfType<VIPMemberDialog>().TierText.text);
		Tap("CloseButton");
		Assert.True(member.gameObject.activeSelf);
	}

	[Fact]
	public void APurchaseClosesOnThePlatformsAnswerAndOnlyAGoodPaidOneGrants()
	{
		var platform = PlatformConstants.PurchaseManager.PaymentPlatform;
		platform.forceBadReceiptDebugFlag = false;
		var member = Queue<VIPBecomeMemberDialog>("VIPBecomeMemberDialog");
		member.Init();
		bool closed = false;
		member.OnPurchaseClose = () => closed = true;
		EngineHost.Frame();
		Tap("BuyButton");
		var next = Queue<TournamentResultsDialog>("TournamentResultsDialog");
		// Two frames let the platform's answer arrive and the next queued dialog activate; credits
		// stay at StartingCredits after this purchase.
		EngineHost.Frames(2);
		Assert.True(closed);
		Assert.Null(Object.FindObjectOfType<PurchaseExecutor>());
		Assert.True(next.gameObject.activeSelf);
		Assert.Equal(UserManager.StartingCredits, User.Credits);

		PurchasePackage package = PlatformConstants.PurchaseManager.GetPackagesForPage("VIPPage", 1)[0];
		int succeeded = 0;
		// The stat is cleared first so that the final check counts only the one granted purchase.
		StatsManager.Instance.HeartbeatStats.Remove("Inflow:purchase");
		foreach (bool badReceipt in new[] { true, false })
		{
			platform.forceBadReceiptDebugFlag = badReceipt;
			var executor = ui.DialogManager.CreateDialog<PurchaseExecutor>("PurchaseExecutor", "DialogPrefabs/");
			executor.Init(package, "test", string.Empty, true);
			executor.OnSuccess = () => succeeded++;
			executor.Answer(true);
			EngineHost.Frame();
			Assert.True(executor == null);
		}
		// The flag lives on a shared platform object, so it is turned off again for later tests.
		platform.forceBadReceiptDebugFlag = false;
		Assert.Equal(1, succeeded);
		Assert.Equal(UserManager.StartingCredits + package.GetGrantValue("Credits"), User.Credits);
		Assert.Equal(package.GetGrantValue("VIPPoints"), User.GetResource("VIPPoints").Count);
		Assert.Equal(package.GetGrantValue("Credits"), StatsManager.Instance.HeartbeatStats["Inflow:purchase"]);
	}
}
