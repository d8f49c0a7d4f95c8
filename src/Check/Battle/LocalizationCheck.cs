/*
 * Branch check that compares the current language name with a configured name. It also supplies
 * the editor's dropdown of names to pick from.
 */
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using System.Collections.Generic;

namespace Check.Battle
{
    [LabelText("语言类型检测")]
    public class LocalizationCheck : BaseBranchCheck
    {
        [LabelText("语言类型")]
        [ValueDropdown("GetAllLanguageType")]
        public string LanguageType;

        /// <summary>
        /// Feeds the LanguageType dropdown: the handler's live list while playing with a handler
        /// present, and a fixed fallback list otherwise.
        /// </summary>
        public List<string> GetAllLanguageType()
        {
            if (UnityEngine.Application.isPlaying && Singleton<LocalizationHandler>.HasInstance)
                return Singleton<LocalizationHandler>.Instance.LanguageTypes;
            return new List<string>() {
                "Chinese", "English", "TraditionalChinese", "日本語-Harulen", "한국어-User Developed", "Português-Vontaro", 
            };
        }

        /// <summary>
        /// An unset language or a missing localization handler always fails.
        /// </summary>
        public override bool IsReach(MOD_Entity_BaseUnit element)
        {
            //空值返回
            if (string.IsNullOrEmpty(LanguageType) || !Singleton<LocalizationHandler>.HasInstance)
            {
                return false;
            }
            //比对语言类型
            if (Singleton<LocalizationHandler>.Instance.CurrentLanguage == LanguageType)
            {
                return true;
            }
            return false;
        }
    }
}
