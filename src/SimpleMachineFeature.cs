using UnityEngine;

/// <summary>
/// A part of a machine that its root drives: the machine views and the feature views.
/// </summary>
public class SimpleMachineFeature : MonoBehaviour
{
	public SimpleMachineRoot Root;
}
