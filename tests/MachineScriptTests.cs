/*
 * Runs machine scripts on a Classic scene that has one secondary view added during setup. A free
 * spin costs no credits and lowers the count, and ShowFreeSpinUIScript then passes the state and
 * count to the views. SetAllMachinesInactiveScript deactivates every view once its wait is over.
 * WildBurstFeatureSetupScript gives each view a wild-burst feature tied to the root's transition.
 */
using UnityEngine;
using Xunit;

public class MachineScriptTests
{
	public MachineScriptTests() { EngineHost.Reset(); }

	[Fact]
	public void WhileTheUserHoldsFreeSpinsASpinCostsOneAndTheSecondaryMachinesShowWhatIsLeft()
	{
		GenericMachine secondary = null;
		var root = SlotScene.Start("Classic", go => secondary = SlotScene.AddSecondary(go));
		User user = UserManager.Instance.User;
		user.SetResource("FreeSpin", 3);
		SlotScene.Tap("SpinButton");
		EngineHost.Seconds(3);
		Assert.Equal(2, user.GetResource("FreeSpin").Count);
		// Only the award is added to the starting 10000, so no bet was charged.
		Assert.Equal(10000 + root.LastSpinResult.Spin.GetCreditsAwarded(), user.Credits);

		root.gameObject.AddComponent<ShowFreeSpinUIScript>();
		EngineHost.Frame();
		Assert.Equal("freespin", root.ButtonStateOverride);
		Assert.Equal("2", secondary.FreespinCountText.text);
	}

	[Fact]
	public void SetAllMachinesInactiveScriptDeactivatesEveryMachineViewAfterItsWait()
	{
		GenericMachine secondary = null;
		var root = SlotScene.Start("Classic", go => secondary = SlotScene.AddSecondary(go));
		var script = root.gameObject.AddComponent<SetAllMachinesInactiveScript>();
		script.Root = root;
		script.WaitSeconds = 1;
		EngineHost.Seconds(0.9f);
		Assert.True(secondary.gameObject.activeSelf);

		// At 1.1 s in total the wait of 1 s has passed. The views are inactive, but the last
		// assert shows they still exist.
		EngineHost.Seconds(0.2f);
		Assert.False(root.MainMachineView.gameObject.activeSelf);
		Assert.False(secondary.gameObject.activeSelf);
		Assert.True(root.MainMachineView && secondary);
	}

	[Fact]
	public void WildBurstSetupGivesEachMachineAWildBurstViewWithTheRootsTransition()
	{
		GenericMachine secondary = null;
		SimpleTransition burst = null;
		var root = SlotScene.Start("Classic", go =>
		{
			secondary = SlotScene.AddSecondary(go);
			// The setup script and the "WildBurst" child are both added before the first frame, so
			// both views are configured when the root starts.
			go.AddComponent<WildBurstFeatureSetupScript>();
			burst = GenericMachineRoot.AddChild(go, "WildBurst").AddComponent<SimpleTransition>();
		});
		foreach (SimpleMachineView view in new[] { root.MainMachineView, secondary })
		{
			var feature = view.GetComponent<WildBurstFeatureView>();
			Assert.Same(burst, feature.BurstTransition);
			Assert.Equal(0, feature.SpawnInterval);
		}
	}
}
