/*
 * Holds one path cell's height, 2D position and added flag, serializable for the editor.
 */
using System;
using UnityEngine;

[Serializable]
public struct TerrainPathCell
{
    public float heightAtCell;
    public Vector2 position;
    public bool isAdded;    
}
