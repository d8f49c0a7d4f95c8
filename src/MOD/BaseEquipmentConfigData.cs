/*
 * Configuration for equippable items, edited through Odin inspector attributes. Each of the two
 * toggles is paired with a localization key that is shown only while the toggle is true, followed
 * by item info, attribute and skill change lists and a defense block. The Easy Save serializer
 * stores all eight fields, including any key hidden while its toggle is off.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
	/// <summary>
	/// 装备类配置数据基类 包含装备和饰品
	/// </summary>
	[Serializable]
	public class BaseEquipmentConfigData
	{
        [GUIColor(0.7f, 1f, 0.7f, 1f)]
        [LabelText("是否需要弹出确认穿戴")]
        [HorizontalGroup("确认穿戴")]
        public bool ShowConfirmEquipPopup = false;

        [LabelText("确认穿戴描述")]
        [HorizontalGroup("确认穿戴")]
        [ShowIf("@ShowConfirmEquipPopup")]
        public LocalizationItemKeyData ConfirmEquipDesc;

        [LabelText("物品信息")] public List<ItemConfigInfoData> InfoDatas;

        [GUIColor(0.7f, 1f, 0.7f, 1f)]
        [LabelText("是否启用信息覆盖")]
        [HorizontalGroup("信息覆盖")]
        public bool EnableOverrideDesc = false;

        [LabelText("覆盖描述")]
        [HorizontalGroup("信息覆盖")]
        [ShowIf("@EnableOverrideDesc")]
        public LocalizationItemKeyData OverrideDesc;

        [GUIColor(0.7f, 1f, 0.7f, 1f)]
        [LabelText("属性")]
        public List<ChangeAttrData> Arrts;
        [LabelText("技能")]
        public List<ChangeSkillData> Skills;
        [LabelText("物防魔防")]
        public DefenseData Def;
	}
}
