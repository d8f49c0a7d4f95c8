/*
 * Serializable holder of the selected and editor module keys plus story modules.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HallModuleData
{
    public string SelectModuleKey;
    public string EditorModuleKey;
    public List<StoryModuleData> StoryModules;
}
