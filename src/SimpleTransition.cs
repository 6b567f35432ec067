using UnityEngine;

/// <summary>
/// A transition effect of a machine, found on the root by its object's name.
/// </summary>
public class SimpleTransition : MonoBehaviour
{
}
