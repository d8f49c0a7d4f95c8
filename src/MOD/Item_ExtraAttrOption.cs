/*
 * Item effect that triggers one damage-attribute interaction from source on target for each listed
 * attribute. It describes each attribute as a tagged line of text.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MOD
{
    /// <summary>
    /// 添加额外属性碰撞效果
    /// </summary>
    [LabelText("附加属性碰撞效果")]
    public class Item_ExtraAttrOption : ItemBaseOption
    {
        [LabelText("附加属性")] public List<EDamageAttr> ExtraAttr = new List<EDamageAttr>();
        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            // If any argument or the attribute list is null, nothing is triggered.
            if(item == null || source == null || target == null || ExtraAttr == null)
            {
                return;
            }

            for (int i = 0; i < ExtraAttr.Count; i++)
            {
                // Each attribute is triggered as its own interaction, awaited in order, so the
                // list [A, A] triggers A twice.
                await BattleHelper.TriggerDamageAttrInteractionEffect(source, target, new DamageAttrInteractionInfoElement()
                {
                    InteractionType = EInteractionType.DamageAttr,
                    DamageAttr = ExtraAttr[i],
                });
            }
        }

        public override string GetOptionLocalization()
        {
            string showDes = "";
            for (int i = 0; i < ExtraAttr.Count; i++)
            {
                EDamageAttr typeIndex = ExtraAttr[i];
                string tag = string.Format(Singleton <LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"), BattleHelper.GetLocalization(typeIndex).GetValue());
                string typeDes = BattleHelper.GetDesc(typeIndex).GetValue();

                // Attributes whose description text is empty are left out. A newline separates
                // each entry from any entry that follows it.
                if (!string.IsNullOrEmpty(typeDes))
                {
                    showDes += tag + typeDes;
                    if (i < ExtraAttr.Count - 1)
                    {
                        showDes += "\n";
                    }
                }
            }
            return showDes;
        }
    }

}
