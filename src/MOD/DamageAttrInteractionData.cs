/*
 * Describes an interaction between two configured elements and the effects that follow from it.
 * Each InteractionElementData picks an InteractionType. The inspector shows DamageAttr only for
 * the DamageAttr type, and BuffId and TargetType only for the Buff type. Hidden fields keep their
 * values. Each record is named by its Id and stored under FolderName.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace MOD
{
    //交互数据
    [LabelText("交互数据")]
    public class DamageAttrInteractionData : BaseSheetData
    {
        
        public const string FolderName = "Game/DamageAttrInteraction";
        
        public int Id;
        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }


        [LabelText("配置1")]
        public InteractionElementData Element1 = new InteractionElementData();
        
        [LabelText("配置2")]
        public InteractionElementData Element2 = new InteractionElementData();

        [LabelText("交互效果配置")]
        public List<DamageAttrInteractionBaseOption> Effects = new List<DamageAttrInteractionBaseOption>();

    }


    public class InteractionElementData : MOD_ES3Data
    {
        [LabelText("交互类型")]
        public EInteractionType InteractionType;

        [LabelText("额外伤害属性")]
        [ShowIf("@InteractionType == EInteractionType.DamageAttr")]
        public EDamageAttr DamageAttr;

        /// <summary>
        /// Chosen from the MODHelper.EditorConfigBuffList dropdown.
        /// </summary>
        [LabelText("BuffId")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [ShowIf("@InteractionType == EInteractionType.Buff")]
        public int BuffId;

        /// <summary>
        /// Defaults to Target. None is the enum's zero value, which the field would otherwise hold.
        /// </summary>
        [LabelText("目标类型")]
        [ShowIf("@InteractionType == EInteractionType.Buff")]
        public EInteractTargetType TargetType = EInteractTargetType.Target;

        public enum EInteractTargetType
        {
            None,
            [LabelText("自身")]
            Self,
            [LabelText("目标")]
            Target
        }

    }
}
