using UnityEngine;

/// <summary>
/// A dialog shown by the DialogManager; closing it removes it and tells whoever listens.
/// </summary>
public class DialogView : MonoBehaviour
{
	public event System.Action OnDialogClosed;

	public void Close()
	{
		Destroy(gameObject);
		if (OnDialogClosed != null)
		{
			OnDialogClosed();
		}
	}
}
