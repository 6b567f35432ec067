using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The machine's drawn paylines, one object per payline.
/// </summary>
public class SimplePaylines : MonoBehaviour
{
	public List<GameObject> Lines = new List<GameObject>();

	public void HideAllLines()
	{
		foreach (GameObject line in Lines)
		{
			line.SetActive(false);
		}
	}

	public void ShowLine(int index)
	{
		Lines[index].SetActive(true);
	}
}
