using UnityEngine;

/// <summary>
/// Data asset for an item; equipable is the weapon it gives.
/// </summary>
[CreateAssetMenu]
public class itemTemplate : ScriptableObject
{
    public weaponTemplate equipable;
}
