using Engine;
using UnityEngine;

/// <summary>
/// A symbol in a reel's visible window: its art is the tk2dSprite and MeshRenderer on its object.
/// </summary>
public class SimpleSymbol : MonoBehaviour
{
	public WeightedSymbol WeightedSymbol;
	public SimpleReelView Reel;
	public int ReelIndex;

	private Color m_tintFrom;
	private Color m_tintTo;
	private float m_tintTime;
	private float m_tintSeconds;
	private bool m_tinting;

	public Symbol Symbol { get { return WeightedSymbol.Symbol; } }

	public string SymbolName { get { return Symbol.Name; } }

	public void SetSymbol(WeightedSymbol symbol)
	{
		WeightedSymbol = symbol;
		GetComponent<tk2dSprite>().SetSprite(symbol.Symbol.ArtAsset);
	}

	// Shows or hides the art; the object stays active
	public void SetSymbolActive(bool active)
	{
		GetComponent<MeshRenderer>().enabled = active;
	}

	// From this piece to the centre of its whole symbol, for a symbol of totalPieces rows
	public float CalculateSymbolOffset(int totalPieces, int subPiecePosition)
	{
		return (2 * subPiecePosition - totalPieces - 1) * Reel.GetSymbolHeight() / 2f;
	}

	// Tints the art to the colour over the seconds, replacing any tint under way
	public void Tint(Color color, float seconds)
	{
		m_tintFrom = GetComponent<tk2dSprite>().color;
		m_tintTo = color;
		m_tintTime = 0f;
		m_tintSeconds = seconds;
		m_tinting = true;
		Update();
	}

	private void Update()
	{
		if (m_tinting)
		{
			m_tintTime += Time.deltaTime;
			m_tinting = m_tintTime < m_tintSeconds;
			GetComponent<tk2dSprite>().color = m_tinting ? Color.Lerp(m_tintFrom, m_tintTo, m_tintTime / m_tintSeconds) : m_tintTo;
		}
	}
}
