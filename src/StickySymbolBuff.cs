using Engine;

/// <summary>
/// Keeps a symbol stuck on the reels while it lasts.
/// </summary>
public class StickySymbolBuff : Buff
{
	public Symbol StuckSymbol;
}

public class SuperStackSymbolBuff : StickySymbolBuff
{
}

public class SuperSymbolReplaceBuff : StickySymbolBuff
{
}
