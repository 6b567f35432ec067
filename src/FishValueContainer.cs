/*
 * Holds references to a sliced sprite and its text mesh.
 */
using UnityEngine;

public class FishValueContainer : MonoBehaviour
{
    public tk2dSlicedSprite Container;
    public tk2dTextMesh Value;
}
