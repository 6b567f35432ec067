using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes dialogs from their prefabs and shows the queued ones one at a time.
/// </summary>
public class DialogManager
{
	private readonly List<DialogView> m_queue = new List<DialogView>();
	private DialogView m_current;

	/// <summary>
	/// A copy of the prefab at path + name, hidden until it is shown.
	/// </summary>
	public T CreateDialog<T>(string name, string path) where T : DialogView
	{
		var dialog = Object.Instantiate(Resources.Load<GameObject>(path + name));
		dialog.SetActive(false);
		return dialog.GetComponent<T>();
	}

	/// <summary>
	/// Shows the dialog once those before it have closed; one put first goes ahead of those waiting.
	/// </summary>
	public void Queue(DialogView dialog, bool first)
	{
		m_queue.Insert(first ? 0 : m_queue.Count, dialog);
		ShowNext();
	}

	private void ShowNext()
	{
		if (m_current != null || m_queue.Count == 0)
		{
			return;
		}
		m_current = m_queue[0];
		m_queue.RemoveAt(0);
		m_current.OnDialogClosed += () =>
		{
			m_current = null;
			ShowNext();
		};
		m_current.gameObject.SetActive(true);
	}
}
