/*
 * Lists the slots clothing can occupy, numbered zero to three.
 */
using UnityEngine;

public enum clothingSlot { head, body, pants, boots }
