/*
 * Lists surface material kinds, numbered zero to six in order.
 */
using UnityEngine;

public enum surfaceMaterial {concrete, wood, grass, metal, dirt, water, gravel}
