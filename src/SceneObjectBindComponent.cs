/*
 * Holds inspector-filled scene object and data node lists. On Start it takes the controller at the
 * ArtRoot/Yog path if found, and otherwise leaves it null.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class SceneObjectBindComponent : MOD_MonoBehaviour
{
    public List<GameObject> SceneList = new List<GameObject>();
    public List<MOD_Data_Node> NodeList = new List<MOD_Data_Node>();
    public YogSwitchCardStateController YogController = null;

    private void Start()
    {
        if (GameObject.Find("ArtRoot/Yog") != null)
        {
            YogController = GameObject.Find("ArtRoot/Yog").GetComponent<YogSwitchCardStateController>();
        }
    }
}
