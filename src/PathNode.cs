/*
 * Safe-path waypoint: path distance, safe lane, and whether something was placed on it.
 */
using UnityEngine;

public class PathNode {

    public float distance;
    public int lane;
    public bool occupied;
}
