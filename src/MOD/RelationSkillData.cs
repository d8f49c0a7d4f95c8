/*
 * Config sheet for a relation skill, named by its Id, with localized name and description, an icon
 * reference, an alternative skill check and a rule module action cost limit.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class RelationSkillData : BaseSheetData
    {
        public const string FolderName = "Game/RelationSkill";
        /// <summary>
        /// Runtime sprite that ES3 does not save; RelationSprite is the serialized reference.
        /// </summary>
        [ES3NonSerializable]
        public Sprite Icon;
        public int Id;
        [LabelText("名字")]
        public LocalizationRealtionSKillKeyData Name;
        [LabelText("描述")]
        public LocalizationRealtionSKillKeyData Des;
        [LabelText("图标")]
        public TextureResourceReference RelationSprite;
        [LabelText("替代技能配置")]
        public CheckSelectOperationData CheckSelectOperation;
        /// <summary>
        /// Shown only when a check configuration exists.
        /// </summary>
        [LabelText("能否进行补救")]
        [ShowIf("@CheckSelectOperation!=null")]
        public bool CanRemedy;
        [LabelText("规则模组的行动力消耗")]
        public ActionCostLimitData RuleModuleActionCostLimit;
        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }

        public void Fresh()
        {

        }
    }
}
