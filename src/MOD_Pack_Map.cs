/*
 * Map pack settings: a big-map key and sub-map keys, both hidden in the inspector, and a module
 * map move power that defaults to 5.
 */
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

public class MOD_Pack_Map: MOD_ES3Data
{
    [LabelText("大地图key"), ShowIf("@false")]
    public string BigMapKey;
    [ LabelText("子地图Key值配置"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.MapKeys"),ShowIf("@false")]
    public List<string> MapKeys=new List<string>();
    [LabelText("模组地图行动力")]
    public int MovePower = 5;
}
