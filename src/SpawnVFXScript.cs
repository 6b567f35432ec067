using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The effects of a win animation; more copies of the first one can be spawned beside it.
/// </summary>
public class SpawnVFXScript : MonoBehaviour
{
	public List<GameObject> Effects = new List<GameObject>();

	public void SpawnEffectAt(Vector3 localPosition)
	{
		GameObject effect = Util.InstantiateOnParent(Effects[0], Effects[0].transform.parent);
		effect.transform.localPosition = localPosition;
		Effects.Add(effect);
	}
}
