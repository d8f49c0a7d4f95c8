/*
 * Holds description templates for one EDataType. CustomElements is a list of lists. Each element
 * either keeps the data's own description or, when UseDataDescription is false, supplies custom
 * localized text through LocData.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    //描述模板数据
    [LabelText("描述模板数据")]
    public class DescriptionTemplateData : BaseSheetData
    {
        public const string FolderName = "Game/DescriptionTemplate";
        
        public int Id;
        [LabelText("模板类型")]
        public EDataType TemplateType;
        [LabelText("自定义模板")]
        public List<List<DescriptionTemplateElement>> CustomElements = new List<List<DescriptionTemplateElement>>();
        
        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
    }

    public class DescriptionTemplateElement : MOD_ES3Data
    {
        [LabelText("使用原有描述")]
        public bool UseDataDescription;

        /// <summary>
        /// The inspector shows this only while UseDataDescription is false, but the value is kept
        /// either way.
        /// </summary>
        [LabelText("自定义描述数据")]
        [ShowIf("@UseDataDescription == false")]
        public LocalizationGlobalKeyData LocData;
    }
}
