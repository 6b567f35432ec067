using UnityEngine;

/// <summary>
/// The view of a bonus game.
/// </summary>
public class BonusView : MonoBehaviour
{
}
