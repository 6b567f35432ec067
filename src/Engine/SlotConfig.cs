using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Engine
{
	/// <summary>
	/// A machine's rules, read from Resources/Machines/&lt;name&gt;.json: symbols, reel strips (by symbol
	/// name), paylines (one row per reel), payouts, win messages and payline colours.
	/// </summary>
	public class SlotConfig
	{
		public string Name { get; set; }
		public int VisibleSymbolsPerReel { get; set; }
		public List<Symbol> Symbols { get; set; }
		public List<List<string>> Reels { get; set; }
		public List<List<int>> Lines { get; set; }
		public List<Payout> Payouts { get; set; }
		public List<UnorderedLinePayout> UnorderedPayouts { get; set; }
		public List<WinMessageConfig> WinMessages { get; set; }
		public List<List<float>> PaylineColorValues { get; set; }
		public string SymbolCallout { get; set; }
		public float SymbolCalloutDelay { get; set; }
		public List<string> SuperSymbols { get; set; }

		[JsonIgnore]
		public List<List<WeightedSymbol>> Layout { get; private set; }

		[JsonIgnore]
		public List<Payline> Paylines { get; private set; }

		[JsonIgnore]
		public int ReelCount { get { return Layout.Count; } }

		/// <summary>
		/// A config with MysterySymbolConfigs is a single-line one.
		/// </summary>
		public static SlotConfig Load(string machineName)
		{
			JObject json = JObject.Parse(Resources.Load<TextAsset>("Machines/" + machineName).text);
			return (SlotConfig)json.ToObject(json["MysterySymbolConfigs"] != null ? typeof(SingleLineSlotConfig) : typeof(SlotConfig));
		}

		[OnDeserialized]
		private void Build(StreamingContext context)
		{
			Layout = Reels.Select(reel => reel.Select(name => new WeightedSymbol { Symbol = Symbols.First(s => s.Name == name) }).ToList()).ToList();
			Paylines = Lines.Select((rows, index) =>
			{
				var mask = new MachineMask();
				mask.AddRange(rows.Select(row => new ReelMask(Enumerable.Range(0, VisibleSymbolsPerReel).Select(r => r == row))));
				return new Payline { Index = index, Mask = mask, BucketIndex = index, MaxBucketIndex = Lines.Count };
			}).ToList();
			if (UnorderedPayouts != null)
			{
				Payouts.AddRange(UnorderedPayouts);
			}
		}
	}

	/// <summary>
	/// A machine that pays on the middle row alone; a mystery symbol there is revealed as one of its substitutes.
	/// </summary>
	public class SingleLineSlotConfig : SlotConfig
	{
		public List<MysterySymbolConfig> MysterySymbolConfigs { get; set; }
	}

	public class MysterySymbolConfig
	{
		public string Symbol { get; set; }
		public List<string> Substitutes { get; set; }
	}

	/// <summary>
	/// Messages for a win whose ratio to the bet is at least Minimum and below Maximum.
	/// </summary>
	public class WinMessageConfig
	{
		public double Minimum { get; set; }
		public double Maximum { get; set; }
		public List<string> Messages { get; set; }
	}

	public class Payline
	{
		public int Index;
		public MachineMask Mask;
		public int BucketIndex;
		public int MaxBucketIndex;
	}

	/// <summary>
	/// Per reel, per visible row, whether the cell is set.
	/// </summary>
	public class MachineMask : List<ReelMask>
	{
	}

	public class ReelMask : List<bool>
	{
		public ReelMask()
		{
		}

		public ReelMask(IEnumerable<bool> rows) : base(rows)
		{
		}
	}
}
