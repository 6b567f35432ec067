using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls out the config's SymbolCallout symbol before a win shows: its audio, and an effect on each symbol.
/// </summary>
public class SymbolCallOutComponent : MonoBehaviour
{
	public string CallOutAudio;
	public GameObject VFXPrefab;

	private readonly List<GameObject> m_vfxs = new List<GameObject>();

	public void PlaySymbolCallOutAudio()
	{
		SlotsAudioManager.Instance.PlaySound(CallOutAudio);
	}

	public void TrySpawnVFX(SimpleMachineView view, List<SimpleSymbol> symbols)
	{
		if (VFXPrefab == null)
		{
			return;
		}
		foreach (SimpleSymbol symbol in symbols)
		{
			GameObject vfx = Util.InstantiateOnParent(VFXPrefab, symbol.transform.parent);
			vfx.transform.position = symbol.transform.position;
			m_vfxs.Add(vfx);
		}
	}

	public void DestroyVFXs()
	{
		foreach (GameObject vfx in m_vfxs)
		{
			Destroy(vfx);
		}
		m_vfxs.Clear();
	}
}
