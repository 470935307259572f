using UnityEngine;

/// <summary>
/// Marks a point where a player can spawn.
/// </summary>
public class spawnPos : MonoBehaviour
{
}
