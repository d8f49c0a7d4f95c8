/*
 * Plain holder pairing a target object and tip name with a callback that receives a GameObject.
 */
using System;
using UnityEngine;

public class SceneTipData
{
    public GameObject TarTipObj;
    public string TipName;

    public Action<GameObject> CallBack;
}
