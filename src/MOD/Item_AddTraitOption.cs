/*
 * Item effect that adds each trait id in Traits to the target, passing IsDefaultSleep through to
 * TraitHelper.AddTrait. It also builds a comma-joined description from the trait names, using the
 * id when a trait has no name text.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;

namespace MOD
{
    [LabelText("增加特质")]
    public class Item_AddTraitOption : ItemBaseOption
    {
        [LabelText("默认沉睡")] public bool IsDefaultSleep = false;
        public NameToIdList Traits = new NameToIdList();

        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            for (int i = 0; i < Traits.Ids.Count; i++)
            {
                // Traits are added in list order, each one awaited before the next.
                await TraitHelper.AddTrait(target, Traits.Ids[i], true,true, IsDefaultSleep);
            }
        }

        public override string GetOptionLocalization()
        {
            string showContent = "";
            List<string> descs = new List<string>();

            var traits = Singleton<ResManager>.Instance.TraitFactory.Traits;

            // A null Traits gives an empty string. Ids with no loaded trait are skipped.
            if (Traits != null)
            {
                for (int i = 0; i < Traits.Ids.Count; i++)
                {

                    var trait = traits.Find(o => o.Id == Traits.Ids[i]);
                    if (trait != null)
                    {
                        string name = trait.Id.ToString();
                        if (!string.IsNullOrEmpty(trait.Localization_Name.InputText))
                        {
                            name = trait.Localization_Name.GetValue();
                        }
                        string desc = Singleton<LocalizationHandler>.Instance.GetGlobalValue("增加") + " " + name;
                        descs.Add(desc);
                    }
                }
            }

            // Entries are joined with commas, with none after the last.
            for (int i = 0; i < descs.Count; i++)
            {
                showContent += descs[i];
                if (i < descs.Count - 1)
                {
                    showContent += ",";
                }
            }

            return showContent;
        }
    }

}
