/// <summary>
/// A symbol whose art comes from its reel's symbol art set.
/// </summary>
public class GenericSymbol : SimpleSymbol
{
	public string GetCollection()
	{
		return Reel.SymbolArtSet;
	}

	public void SetOriginalSpriteSymbolVisibility(bool visible)
	{
		SetSymbolActive(visible);
	}
}
