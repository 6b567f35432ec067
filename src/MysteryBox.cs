/*
 * A mystery box UI item; Gray tints both box sprites and its label to opaque half-gray.
 */
using UnityEngine;


public class MysteryBox : tk2dUIItem
{
    public GameObject Box;
    public tk2dSprite Locked;
    public tk2dSprite Unlocked;
    public tk2dTextMesh Text;

    static readonly Color GRAY = new Color(0.5f, 0.5f, 0.5f, 1f);
        
    public void Gray()
    {
        Locked.color = GRAY;
        Unlocked.color = GRAY;
        Text.color = GRAY;
    }
}
