/*
 * Holds an ordered list of transform nodes for this unit.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class MOD_Extend_Way : MOD_Extend_BaseUnit
{
    public List<Transform> Nodes = new List<Transform>();
}
