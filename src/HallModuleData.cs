/*
 * Saved module state: selected and editor module keys, null until set, plus story modules in an
 * initially empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class HallModuleData : MOD_ES3Data
{
    public string SelectModuleKey;

    public string EditorModuleKey;

    public List<StoryModuleData> StoryModules = new List<StoryModuleData>();
}
