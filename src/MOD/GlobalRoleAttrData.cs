/*
 * Holds a global role attribute entry: an Id, an icon, an icon path, a path reference and three
 * localized texts. Easy Save skips Icon but saves IconPath. Editing Icon calls FreshPath, and
 * Fresh calls FreshIcon before FreshPath.
 */
using Battlehub.RTEditor;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class GlobalRoleAttrData : MOD_ES3Data
    {
        public int Id;
        
        [ShowInInspector]
        [ES3NonSerializable]
        [OnValueChanged("FreshPath")]
        public Texture Icon;
        
        [ShowInInspector]
        public string IconPath;
        
        [ShowInInspector]
        public LocalizationBaseRuleDataKeyData Name;
        
        [ShowInInspector]
        public LocalizationBaseRuleDataKeyData Des;
        
        [ShowInInspector]
        public LocalizationBaseRuleDataKeyData ExtraDes;
        
        public void FreshPath()
        {
            
        }
        
        public void FreshIcon()
        {
            
        }

        public void Fresh()
        {
            FreshIcon();
            FreshPath();

        }
        
        /// <summary>
        /// Starts as a new reference; no ReferenceType is set here.
        /// </summary>
        public TextureResourceReference IconPathReference = new TextureResourceReference();

    }
}
