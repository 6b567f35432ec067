using UnityEngine;

/// <summary>
/// A symbol's win animation, masked by the reel it plays on; made static, it shows its static object instead.
/// </summary>
public class SymbolAnimation : MonoBehaviour
{
	public GameObject _staticGameObject;
	public int MaskId;

	public void SetMaskIdToReel(int reelIndex)
	{
		MaskId = reelIndex;
	}

	public void MakeStatic()
	{
		enabled = false;
		if (_staticGameObject != null)
		{
			_staticGameObject.SetActive(true);
		}
	}
}
