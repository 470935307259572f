/*
 * Holds the templates that clothingManager looks up by clothing ID.
 */
using UnityEngine;

public class clothingDictionary : MonoBehaviour
{
    [SerializeField]
    public clothingTemplate[] dictionary;

}
