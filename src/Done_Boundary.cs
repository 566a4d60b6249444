/*
 * Holds the x and z limits that clamp the player ship's local position.
 */
using System;
using UnityEngine;

//玩家移动的最大区域
[Serializable]
public class Done_Boundary
{
    public float xMin, xMax, zMin, zMax;
}
