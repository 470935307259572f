using UnityEngine;

/// <summary>
/// Marks where a weapon model's projectiles leave.
/// </summary>
public class firePoint : MonoBehaviour
{
}
