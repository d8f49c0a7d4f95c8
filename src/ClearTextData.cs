/*
 * Saved data holding a list of localization key entries; Odin keeps the class and the list
 * expanded in the inspector.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;



[OnStateUpdate("@$property.State.Expanded = true")]
public class ClearTextData: MOD_ES3Data
{
    [LabelText("内容列表")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<LocalizationKeyData> Datas = new List<LocalizationKeyData>();
}
