using UnityEngine;

/// <summary>
/// The download text HUD: the host puts it with a GUIText on the "BundleTracker" object.
/// </summary>
public class BundleTracker : MonoBehaviour
{
}
