/*
 * Holds a global skill entry: an Id, an icon, an icon path, a localized name and description, an
 * EIdBelongsTo value and an icon reference. Easy Save skips Icon, and editing it in the inspector
 * calls Fresh.
 */
using Battlehub.RTEditor;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    //全局技能表
    public class GlobalSkillData : MOD_ES3Data
    {
        [ShowInInspector]
        public int Id;
        [ShowInInspector]
        [OnValueChanged("Fresh")]
        [ES3NonSerializable]
        public Texture Icon;
        
        [ShowInInspector]
        public string IconPath;

        [ShowInInspector]
        public LocalizationBaseRuleDataKeyData Name;
        
        [ShowInInspector]
        public LocalizationBaseRuleDataKeyData Des;
        
        [ShowInInspector]
        public EIdBelongsTo EIdBelongsTo;
        
        public void Fresh()
        {

        }
        
        public TextureResourceReference IconPathReference = new TextureResourceReference();
    }
}
