using UnityEngine;

/// <summary>
/// Small array and hierarchy helpers.
/// </summary>
public static class Radical
{
	/// <summary>
	/// The index of the item in the array, or -1 when absent.
	/// </summary>
	public static int IndexOf<T>(T[] array, T item)
	{
		return System.Array.IndexOf(array, item);
	}

	/// <summary>
	/// Puts the child under the parent, keeping its local position.
	/// </summary>
	public static void SetParent(GameObject child, GameObject parent)
	{
		child.transform.SetParent(parent.transform, false);
	}
}
