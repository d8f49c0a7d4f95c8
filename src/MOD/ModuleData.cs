/*
 * Maps each string key to a list of string entries, shown in the inspector as the module list.
 */
using Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace MOD
{
    public class ModuleData
    {
        [LabelText("模组列表")]
        public Dictionary<string, List<string>> ModuleMaps = new Dictionary<string, List<string>>();
    }
}
