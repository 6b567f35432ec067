// Stand-in for the 2D Toolkit plug-in (not 2D Toolkit): text meshes and sprites keep their text,
// colour and sprite name, and a tk2dUIItem raises OnClick when the host taps it.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public Color color = Color.white;

	public void Commit() { }
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName;

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnClick;

	/// <summary>The host's tap.</summary>
	public void SimulateClick()
	{
		if (OnClick != null)
		{
			OnClick();
		}
	}
}
