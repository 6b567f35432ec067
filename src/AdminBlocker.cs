using System;
using UnityEngine;

/// <summary>
/// Owns at most one screen-sized collider while an admin page is open. A null Blocker means none
/// exists.
/// </summary>
public class AdminBlocker
{
    /// <summary>
    /// Blocker Game Object Name
    /// </summary>
    private const String BLOCKER = "AdminUIBlocker";

    /// <summary>
    /// Box Collider component for Blocker Object, null indicates inactive blocker.
    /// </summary>
    private BoxCollider Blocker;

    public AdminBlocker()
    {
        this.Blocker = null;
    }

    public void Show()
    {
        if (Blocker == null)
        {
            Blocker = new GameObject(BLOCKER).AddComponent<BoxCollider>();
            // Sized from the screen in pixels at creation. A later resize takes effect only after
            // Hide and Show.
            Blocker.size = new Vector3(Screen.width, Screen.height, 1);
            Blocker.transform.position = new Vector3(0, 0, 2);
        }
    }

    public void Hide()
    {
        if (Blocker != null)
        {
            // The reference is cleared after destroying it so the next Show builds a new collider.
            GameObject.Destroy(Blocker.gameObject);
            Blocker = null;
        }
    }
}
