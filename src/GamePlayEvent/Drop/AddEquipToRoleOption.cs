/*
 * Holds a target role, a weapon flag, an index and a NameToIdList of items; inspector attributes
 * lay out the first three in one horizontal row.
 */
#define USE_LANGUAGE_SYSTEM
using System;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using MOD;

namespace GamePlayEvent.Drop
{
    [Serializable,ES3Serializable]
    public class AddEquipToRoleOption : IOptionFunction,IDataInit
    {
        /// <summary>
        /// Defaults to TargetData.Current; [NonSerialized] keeps Unity's serializer off the field
        /// while [OdinSerialize] leaves it to Odin.
        /// </summary>
        [OdinSerialize,HorizontalGroup(LabelWidth = 50)]
        [LabelText("给予"),HideLabel,NonSerialized]
        public TargetData Target_Role = TargetData.Current;

        [OdinSerialize,HorizontalGroup(LabelWidth = 50)]
        [LabelText("装备")]
        public bool IsWeapon;

        [OdinSerialize,HorizontalGroup(LabelWidth = 50)]
        [LabelText("装备序号")]
        public int Index;

        [OdinSerialize]
        public NameToIdList Items;

        #region 参数初始化
        [NonSerialized, OdinSerialize]
        public string _baseKey;
        #endregion
    }
}
