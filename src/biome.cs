/*
 * Lists biome kinds, numbered from zero in declaration order.
 */
using UnityEngine;
public enum biome { winter, beach, river, alpine }
