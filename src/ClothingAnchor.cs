/*
 * Lists the anchor points where clothing is placed, numbered in declaration order.
 */
using UnityEngine;
public enum ClothingAnchor {h,b,lLeg,llLeg,rLeg,rrLeg,l,ll,r,rr };
