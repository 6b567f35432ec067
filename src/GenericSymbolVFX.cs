using UnityEngine;

/// <summary>
/// The win animation of a symbol without one of its own: it shows the symbol's art.
/// </summary>
public class GenericSymbolVFX : MonoBehaviour
{
	public void SetSymbolSprite(string collection, string artAsset)
	{
		GetComponentInChildren<tk2dSprite>().SetSprite(artAsset);
	}
}
