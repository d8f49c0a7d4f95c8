/*
 * Pairs a resource path with its loaded Unity object.
 */
using UnityEngine;

public class PoolResData
{
    public string Path;

    public Object Res;
}
