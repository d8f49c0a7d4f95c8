/*
 * Module record configuration holding only a record key string.
 */
using Sirenix.OdinInspector;
using UnityEngine.Serialization;

[LabelText("模组记录配置")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class MapRecordConfig : MOD_ES3Data
{
    [LabelText("标识数据")]
    public string RecordKey;
}
