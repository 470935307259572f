using UnityEngine;

/// <summary>
/// A weapon lying on the ground; currentId is its weapon id.
/// </summary>
public class droppedItem : MonoBehaviour
{
    public int currentId;
}
