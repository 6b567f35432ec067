/*
 * Plays a bonus round end to end on the Classic machine. Before the first frame, the setup
 * registers a bonus host with its text meshes at MachineEventManager.BonusHostPath, together with
 * a pick game prefab. A spin made while the user holds one Bonus must use it up, start the bonus
 * music, and open the pick game. Picking a box dims the other boxes, and after the host closes,
 * the prize appears on the picked box and in the payline text, and it is saved to the user's data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusGameTests
{
	public BonusGameTests() { EngineHost.Reset(); }

	[Fact]
	public void ASpinEndingWithABonusOpensThePickGameAndItsPrizeReachesTheCredits()
	{
		var root = SlotScene.Start("Classic", go =>
		{
			var host = new GameObject("BonusHost");
			var bonus = host.AddComponent<MainMachineEventBonusMachine>();
			bonus.GameContainer = GenericMachineRoot.AddChild(host, "GameContainer");
			bonus.InfoAText = GenericMachineRoot.AddChild(host, "InfoA").AddComponent<tk2dTextMesh>();
			bonus.InfoBText = GenericMachineRoot.AddChild(host, "InfoB").AddComponent<tk2dTextMesh>();
			bonus.WinningText = GenericMachineRoot.AddChild(host, "Winning").AddComponent<tk2dTextMesh>();
			EngineHost.RegisterResource(MachineEventManager.BonusHostPath, host);
			var game = new GameObject("PickGame");
			game.AddComponent<MysteryBoxPickGame>();
			EngineHost.RegisterResource("MachineEvents/MysteryBoxPickGame", game);
		});
		User user = UserManager.Instance.User;
		user.SetResource("Bonus", 1);
		SlotScene.Tap("SpinButton");
		EngineHost.Seconds(2.5f);
		// Reloading replaces the User object, so the local reference is fetched again, and what is
		// checked is the saved state.
		UserManager.Instance.Load();
		user = UserManager.Instance.User;
		Assert.Equal(0, user.GetResource("Bonus").Count);
		Assert.Equal(new[] { "MysteryBoxes_BONUS_MUSIC" }, SlotsAudioManager.Instance.Playing);

		double credits = user.Credits;
		SlotScene.Tap("MysteryBox2");
		MysteryBox[] boxes = Object.FindObjectOfType<MysteryBoxPickGame>().GetComponentsInChildren<MysteryBox>();
		// A box counts as dimmed when its Locked color has red at 0.5; after picking the middle
		// box, the first and third are dimmed.
		Assert.Equal(new[] { true, false, true }, boxes.Select(b => b.Locked.color.r == 0.5f));
		EngineHost.Seconds(2);

		Assert.Null(Object.FindObjectOfType<MainMachineEventBonusMachine>());
		Assert.Empty(SlotsAudioManager.Instance.Playing);
		// The prize is the credit gain formatted without decimals, so it must equal one of the
		// three listed amounts.
		string prize = Util.CreditFormat(user.Credits - credits, false, false, Util.DecimalFormat.NoDecimals);
		Assert.Contains(prize, new[] { "1,000", "2,500", "5,000" });
		Assert.Equal(prize, boxes[1].Text.text);
		Assert.Equal("You won " + prize + " Credits", root.MainMachineView.PaylineText.text);
		UserManager.Instance.Load();
		Assert.Equal(user.Credits, UserManager.Instance.User.Credits);

		SlotScene.Tap("SpinButton");
		// Tapping spin is enough to clear the win text, with no frame needed.
		Assert.Equal("", root.MainMachineView.PaylineText.text);
	}
}
