using System.Collections.Generic;
using System.Linq;

namespace Engine
{
	/// <summary>
	/// Makes spins for the current machine with one seeded random shared by every machine.
	/// </summary>
	public class SlotLogic
	{
		private static System.Random s_random = new System.Random();

		public SlotLogic(SlotConfig config)
		{
			CurrentMachine = config is SingleLineSlotConfig ? new SingleLineSlotMachine(config) : new SlotMachine(config);
		}

		public ISlotMachine CurrentMachine { get; private set; }

		public static void OverwriteSeed(double seed)
		{
			s_random = new System.Random((int)seed);
		}

		/// <summary>
		/// Whether the user holds the bet that a spin takes from its resource.
		/// </summary>
		public bool CanPayBet(User user)
		{
			string betResource = CurrentMachine.GetBetResourceName();
			return user.GetResource(betResource).Count >= BetCost(betResource, user);
		}

		private static double BetCost(string betResource, User user)
		{
			return betResource == "FreeSpin" ? 1 : user.BetAmount;
		}

		/// <summary>
		/// Pays the bet (one FreeSpin, or the bet in Credits), stops each reel at random, reveals mystery
		/// symbols, adds the wins to the user and counts the spin.
		/// </summary>
		public Spin Spin(User user)
		{
			SlotConfig config = CurrentMachine.Config;
			string betResource = CurrentMachine.GetBetResourceName();
			user.UpdateResource(new Resource { Name = betResource, Count = -BetCost(betResource, user) });

			var spin = new Spin { BetAmount = user.BetAmount };
			SpinResult result = spin.Result;
			for (int reel = 0; reel < config.ReelCount; reel++)
			{
				List<WeightedSymbol> strip = config.Layout[reel];
				int stop = s_random.Next(strip.Count);
				result.FinalPositions.Add(stop);
				result.MachineSymbols.Add(Enumerable.Range(0, config.VisibleSymbolsPerReel).Select(row => strip[(stop + row) % strip.Count].Symbol).ToList());
			}

			var singleLine = config as SingleLineSlotConfig;
			if (singleLine != null && singleLine.MysterySymbolConfigs != null && singleLine.MysterySymbolConfigs.Count > 0)
			{
				MysterySymbolConfig mystery = singleLine.MysterySymbolConfigs[0];
				int middle = config.VisibleSymbolsPerReel / 2;
				foreach (List<Symbol> reel in result.MachineSymbols)
				{
					if (reel[middle].Name == mystery.Symbol)
					{
						string substitute = mystery.Substitutes[s_random.Next(mystery.Substitutes.Count)];
						reel[middle] = config.Symbols.First(s => s.Name == substitute);
					}
					result.MysteryReveal.ActualResults.Add(reel[middle]);
				}
			}

			Evaluate(config, result);
			foreach (Winning win in result.Winnings)
			{
				user.UpdateResource(win.Payout.GetScaledPayout(spin.BetAmount, user, win.Multiplier, spin.SpinOptions));
			}
			user.Stats.SpinCount++;
			user.UpdateResource(new Resource { Name = config.Name + "_SpinCount", Count = 1 });
			return spin;
		}

		/// <summary>
		/// Each payline pays its best line win, counted from the left with wilds standing in, or its best
		/// unordered win; each scatter symbol pays its best payout for the count showing anywhere.
		/// </summary>
		private static void Evaluate(SlotConfig config, SpinResult result)
		{
			foreach (Payline payline in config.Paylines)
			{
				List<SymbolWithPosition> line = payline.Mask.Select((rows, x) => new SymbolWithPosition { Symbol = result.MachineSymbols[x][rows.IndexOf(true)], x = x, y = rows.IndexOf(true) }).ToList();
				Winning best = null;
				foreach (Payout payout in config.Payouts.Where(p => !IsScatter(config, p)))
				{
					List<SymbolWithPosition> matched = payout is UnorderedLinePayout
						? line.Where(s => s.Symbol.Name == payout.Key).ToList()
						: line.TakeWhile(s => s.Symbol.Name == payout.Key || s.Symbol.IsWild()).Take(payout.Count).ToList();
					if (matched.Count >= payout.Count && (best == null || payout.Amount > best.Payout.Amount))
					{
						best = new WinningLine { Payout = payout, Payline = payline, Symbols = matched };
					}
				}
				if (best != null)
				{
					result.Winnings.Add(best);
				}
			}

			var visible = result.MachineSymbols.SelectMany((reel, x) => reel.Select((symbol, y) => new SymbolWithPosition { Symbol = symbol, x = x, y = y })).ToList();
			foreach (IGrouping<string, Payout> scatter in config.Payouts.Where(p => IsScatter(config, p)).GroupBy(p => p.Key))
			{
				List<SymbolWithPosition> shown = visible.Where(s => s.Symbol.Name == scatter.Key).ToList();
				Payout payout = scatter.Where(p => shown.Count >= p.Count).OrderByDescending(p => p.Amount).FirstOrDefault();
				if (payout != null)
				{
					result.Winnings.Add(new WinningScatter { Payout = payout, Symbols = shown });
				}
			}
		}

		private static bool IsScatter(SlotConfig config, Payout payout)
		{
			return config.Symbols.First(s => s.Name == payout.Key).Type == "Scatter";
		}
	}
}
