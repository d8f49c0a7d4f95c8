/*
 * Serializable group of localization rows belonging to one module key and folder mode.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class ModuleLocalizationData : MOD_ES3Data
{
    [ReadOnly]
    public string ModuleKey;
    
    public EModFolderMode FolderModel;
    public List<LocalizationSheet> SheetDatas = new List<LocalizationSheet>();
}
