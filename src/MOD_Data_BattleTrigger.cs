using System;
using System.Collections.Generic;
using MOD;
using UnityEngine;
#if UNITY_EDITOR
using Sirenix.OdinInspector;
using UnityEditor;
using Object = System.Object;
#endif
/// <summary>
/// 战斗开始结束触发器，基础数据
/// </summary>
public class MOD_Data_BattleTrigger : MOD_MonoBehaviour
{
    public List<BattleTriggerData> EventDatas = new List<BattleTriggerData>();
}
