/*
 * Spins the MysteryLine machine on a seed whose middle row holds Mystery symbols, with and without
 * a registered MysteryLine_MysteryReel prefab. With the prefab, a temporary reel is still spinning
 * at 2.5 s and is gone by 14.5 s, and the shown row becomes Bar, Bar, Bar. Without it, the row
 * keeps Mystery. In both cases the spin result holds Bar three times and pays a single Bar win.
 */
using System.Linq;
using Engine;
using UnityEngine;
using Xunit;

public class MysteryRevealTests
{
	public MysteryRevealTests() { EngineHost.Reset(); }

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AMysterySymbolInTheMiddleRowIsRevealedOnATemporaryReel(bool withMysteryReel)
	{
		var root = SlotScene.Start("MysteryLine", go =>
		{
			if (withMysteryReel)
			{
				var reel = new GameObject("MysteryReel");
				reel.AddComponent<SimpleReelView>();
				EngineHost.RegisterResource("MysteryLine_MysteryReel", reel);
			}
		});
		SlotLogic.OverwriteSeed(14); // the middle row lands Mystery, Bar, Mystery, revealed as Bar, Bar, Bar
		SlotScene.Tap("SpinButton");
		EngineHost.Seconds(2.5f);
		Assert.Equal(withMysteryReel, root.GetComponentsInChildren<SimpleReelView>().Any(r => r.IsSpinning));

		EngineHost.Seconds(12);
		Assert.Equal(3, root.GetComponentsInChildren<SimpleReelView>().Length);
		Assert.Equal(withMysteryReel ? "Bar,Bar,Bar" : "Mystery,Bar,Mystery", string.Join(",", root.MainMachineView.Reels.Select(r => r.GetSymbolAtIndex(1).SymbolName)));
		Assert.Equal("Bar,Bar,Bar", string.Join(",", root.LastSpinResult.Spin.Result.MachineSymbols.Select(r => r[1].Name)));
		Assert.Equal("Bar", root.LastSpinResult.Spin.Result.Winnings.Single().Payout.Key);
	}
}
