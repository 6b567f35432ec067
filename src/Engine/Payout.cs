using System.Collections.Generic;

namespace Engine
{
	/// <summary>
	/// Pays when Count of the Key symbol line up from the left of a payline (wilds stand in), or, for a
	/// scatter symbol, when Count of them show anywhere.
	/// </summary>
	public class Payout
	{
		public string Key { get; set; }
		public int Count { get; set; }
		public double Amount { get; set; }
		public string RewardType { get; set; } = "Credits";
		public bool FixedPayout { get; set; }

		/// <summary>
		/// Amount of RewardType, times the bet and the multiplier unless the payout is fixed.
		/// </summary>
		public Resource GetScaledPayout(double bet, User user, double multiplier = 1, SpinOptions options = null)
		{
			return new Resource { Name = RewardType, Count = FixedPayout ? Amount : Amount * bet * multiplier };
		}
	}

	/// <summary>
	/// Pays when Count of the Key symbol show anywhere on a payline, in any order.
	/// </summary>
	public class UnorderedLinePayout : Payout
	{
	}

	public class Winning
	{
		public Payout Payout;
		public double Multiplier = 1;
	}

	public class WinningLine : Winning
	{
		public Payline Payline;
		public List<SymbolWithPosition> Symbols;
	}

	public class WinningScatter : Winning
	{
		public List<SymbolWithPosition> Symbols;
	}
}
