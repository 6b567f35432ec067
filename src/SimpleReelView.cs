using System;
using System.Collections;
using System.Collections.Generic;
using Engine;
using UnityEngine;

/// <summary>
/// One reel: its layout and one symbol per visible row, from the top row down. Position p shows layout entry p
/// in the top row. Spinning moves the symbols down, so the top row shows the entry before, at the speed in
/// symbols per second; after StopAt the reel stops once it reaches that position.
/// </summary>
public class SimpleReelView : MonoBehaviour
{
	public Transform SymbolHolder;
	public string SymbolArtSet;
	public List<SimpleSymbol> Symbols = new List<SimpleSymbol>();
	public float SymbolWidth = 1f;
	public float SymbolHeight = 1f;

	public event Action<SimpleReelView> OnReelStopped;

	private List<WeightedSymbol> m_layout;
	private int m_position;
	private int m_stopPosition = -1;
	private float m_speed;
	private float m_travel;
	private float m_speedFrom;
	private float m_speedTo;
	private float m_scaleTime;
	private float m_scaleSeconds;

	public bool IsSpinning { get; private set; }

	public void Init(List<WeightedSymbol> layout, int visibleSymbols, int reelIndex, SlotConfig config, int sortOrder)
	{
		m_layout = layout;
		SymbolHolder = GenericMachineRoot.AddChild(gameObject, "Symbols").transform;
		for (int row = 0; row < visibleSymbols; row++)
		{
			GameObject symbol = GenericMachineRoot.AddChild(SymbolHolder.gameObject, "Symbol" + (row + 1));
			symbol.transform.localPosition = new Vector3(0, -row * SymbolHeight);
			symbol.AddComponent<MeshRenderer>().sortingOrder = sortOrder;
			symbol.AddComponent<tk2dSprite>();
			var view = symbol.AddComponent<GenericSymbol>();
			view.Reel = this;
			view.ReelIndex = reelIndex;
			Symbols.Add(view);
		}
		SetPosition(0);
	}

	public void SetPosition(int position)
	{
		m_position = position;
		for (int row = 0; row < Symbols.Count; row++)
		{
			Symbols[row].SetSymbol(m_layout[(position + row) % m_layout.Count]);
		}
	}

	public void Spin(float speed)
	{
		foreach (SimpleSymbol symbol in Symbols)
		{
			symbol.Tint(Color.white, 0f);
		}
		m_speed = speed;
		m_scaleSeconds = 0f;
		m_stopPosition = -1;
		IsSpinning = true;
	}

	// Changes the speed to scale times the current one, evenly over the seconds
	public void ScaleSpeedSmooth(float scale, float seconds)
	{
		m_speedFrom = m_speed;
		m_speedTo = m_speed * scale;
		m_scaleTime = 0f;
		m_scaleSeconds = seconds;
	}

	public void StopAt(int position)
	{
		m_stopPosition = position;
	}

	private void Update()
	{
		if (!IsSpinning)
		{
			return;
		}
		if (m_scaleTime < m_scaleSeconds)
		{
			m_scaleTime += Time.deltaTime;
			m_speed = m_speedFrom + (m_speedTo - m_speedFrom) * Math.Min(1f, m_scaleTime / m_scaleSeconds);
		}
		for (m_travel += m_speed * Time.deltaTime; m_travel >= 1f; m_travel--)
		{
			SetPosition((m_position + m_layout.Count - 1) % m_layout.Count);
			if (m_position == m_stopPosition)
			{
				IsSpinning = false;
				m_travel = 0f;
				if (OnReelStopped != null)
				{
					OnReelStopped(this);
				}
				return;
			}
		}
	}

	// Moves the symbols through the curve's offsets, in symbol heights, one a frame
	public void FollowCurve(float[] curve)
	{
		StartCoroutine(Follow(curve));
	}

	private IEnumerator Follow(float[] curve)
	{
		foreach (float offset in curve)
		{
			SymbolHolder.localPosition = new Vector3(0, offset * SymbolHeight);
			yield return null;
		}
	}

	// The symbol in that visible row, or null off the window
	public SimpleSymbol GetSymbolAtIndex(int index)
	{
		return index >= 0 && index < Symbols.Count ? Symbols[index] : null;
	}

	public void SetSymbolAtIndex(int index, Symbol symbol)
	{
		Symbols[index].SetSymbol(new WeightedSymbol { Symbol = symbol });
	}

	public void SetAllVisibleSymbolsActive(bool active)
	{
		foreach (SimpleSymbol symbol in Symbols)
		{
			symbol.SetSymbolActive(active);
		}
	}

	public float GetSymbolWidth()
	{
		return SymbolWidth;
	}

	public float GetSymbolHeight()
	{
		return SymbolHeight;
	}
}
