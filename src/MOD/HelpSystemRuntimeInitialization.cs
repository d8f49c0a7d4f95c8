/*
 * Defines the help system's data: a help entry with a localized title and a list of sub-pages.
 * Each sub-page has localized text and Chinese and English pictures. Only the picture paths are
 * saved, because the Texture fields are excluded from serialization. HelpSystemData.Fresh walks
 * every sub-page so each one reloads its textures from the stored paths after the data has been
 * loaded.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class CommonLocalizationData : MOD_ES3Data
    {
        public string Key;
        public LocalizationGlobalKeyData Value = new LocalizationGlobalKeyData();
    }
    
    /// <summary>
    /// 帮助系统数据
    /// </summary>
    public class HelpSystemData : BaseSheetData
    {
        public const string FolderName = "Game/HelpSystemData";

        [LabelText("标题")]
        public LocalizationHelpSystemKeyData Title = new LocalizationHelpSystemKeyData();

        [LabelText("子目录")]
        public List<HelpSystemSubData> SubDatas = new List<HelpSystemSubData>();

        public int Id;
        
        /// <summary>
        /// The numeric Id becomes the config name, so two entries with the same Id map to the same
        /// name inside FolderName.
        /// </summary>
        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }

        /// <summary>
        /// Call after loading so the non-serialized icon textures of every sub-page are rebuilt. An
        /// empty SubDatas list does nothing.
        /// </summary>
        public void Fresh()
        {
            foreach (var sub in SubDatas)
            {
                sub.Fresh();
            }
        }
    }

    /// <summary>
    /// 帮助系统二级界面数据
    /// </summary>
    public class HelpSystemSubData : MOD_ES3Data
    {
        [LabelText("描述")]
        public LocalizationHelpSystemKeyData Des = new LocalizationHelpSystemKeyData();

        /// <summary>
        /// Not saved by ES3. IconPath_CN is what persists, and FreshIcon turns that path back into
        /// this texture.
        /// </summary>
        [ES3NonSerializable]
        [OnValueChanged("FreshPath")]
        public Texture Icon_CN;
        public string IconPath_CN;
        
        [ES3NonSerializable]
        [OnValueChanged("FreshPath")]
        public Texture Icon_EN;
        public string IconPath_EN;
        
        [LabelText("是否有图")]
        public bool IsPicAvailable = true;

        public void Fresh()
        {
            FreshIcon();
            FreshPath();
        }

        /// <summary>
        /// Each language is handled on its own. A null or empty path leaves that icon field as it
        /// is, so a texture already assigned is kept rather than cleared.
        /// </summary>
        public void FreshIcon()
        {
            if (!string.IsNullOrEmpty(IconPath_CN))
            {
                var sp = GameHelper.LoadRes<Texture>(IconPath_CN);
                Icon_CN = sp;
            }

            if (!string.IsNullOrEmpty(IconPath_EN))
            {
                var sp = GameHelper.LoadRes<Texture>(IconPath_EN);
                Icon_EN = sp;
            }

        }

        public void FreshPath()
        {
        }
    }
    
}
