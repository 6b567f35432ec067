namespace Engine
{
	/// <summary>
	/// One kind of symbol on the reels. Type is "Wild", "Scatter" or a plain kind.
	/// </summary>
	public class Symbol
	{
		public string Name { get; set; }
		public string Type { get; set; }
		public string ArtAsset { get; set; }

		public bool IsWild()
		{
			return Type == "Wild";
		}
	}

	/// <summary>
	/// One entry of a reel strip: the symbol, and for a tall symbol its piece count and which piece this is.
	/// </summary>
	public class WeightedSymbol
	{
		public Symbol Symbol { get; set; }
		public int TotalPieces { get; set; } = 1;
		public int SubPiecePosition { get; set; } = 1;
	}

	/// <summary>
	/// A symbol in the visible window: x is the reel, y the row.
	/// </summary>
	public class SymbolWithPosition
	{
		public Symbol Symbol;
		public int x;
		public int y;
	}
}
