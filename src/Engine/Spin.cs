using System.Collections.Generic;
using System.Linq;

namespace Engine
{
	/// <summary>
	/// One spin: where the reels stop, what shows, what it won, and the bet it was reckoned on.
	/// </summary>
	public class Spin
	{
		public SpinResult Result = new SpinResult();
		public double BetAmount;
		public SpinOptions SpinOptions = new SpinOptions();

		public double GetCreditsAwarded()
		{
			return Result.Winnings.Select(w => w.Payout.GetScaledPayout(BetAmount, null, w.Multiplier, SpinOptions)).Where(r => r.Name == "Credits").Sum(r => r.Count);
		}
	}

	public class SpinResult
	{
		/// <summary>
		/// Per reel, the layout position shown in the top row.
		/// </summary>
		public List<int> FinalPositions = new List<int>();

		/// <summary>
		/// Per reel, the visible symbols from the top row down, after any mystery reveal.
		/// </summary>
		public List<List<Symbol>> MachineSymbols = new List<List<Symbol>>();

		public List<Winning> Winnings = new List<Winning>();
		public MysteryReveal MysteryReveal = new MysteryReveal();
	}

	/// <summary>
	/// Per reel, the symbol that shows in the middle row once mystery symbols are revealed.
	/// </summary>
	public class MysteryReveal
	{
		public List<Symbol> ActualResults = new List<Symbol>();
	}

	/// <summary>
	/// Options a spin was made with; none are set by the machines here.
	/// </summary>
	public class SpinOptions
	{
	}
}
