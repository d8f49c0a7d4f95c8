/*
 * These options open menu panels through their PrefabSingleton instances. Most of them only call
 * Open. The library option first asks SaveManager whether module save data exists, then opens
 * either the save panel or role selection. The player message option is the only one that uses the
 * triggering unit, and it awaits the developer list panel so the event flow waits for that call.
 */
using Cysharp.Threading.Tasks;
using System.Threading.Tasks;

namespace GamePlayEvent
{

    [Sirenix.OdinInspector.LabelText("显示模组选择界面")]
    public class ChooseModuleOption : BaseOption
    {

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UIChooseModulePanel>.Instance.Open(false);
   
        }
    }

    [Sirenix.OdinInspector.LabelText("显示教程选择界面")]
    public class ChooseTutorialOption : BaseOption
    {

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UITutorialContentPanel>.Instance.Open();

        }
    }

    [Sirenix.OdinInspector.LabelText("显示模组选人界面")]
    public class LibraryOption : BaseOption
    {

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // If module save data exists, the player goes to the save panel. Otherwise role
            // selection opens directly.
            if(Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData(false))
            {
                PrefabSingleton<UISavePanel>.Instance.Open(false,true);
            }
            else
            {

                // A missing map content is only logged, and the role selection panel still opens.
                if (BattleHelper.MapContent == null)
                {
                    UnityEngine.Debug.LogError($"GameOptionFunction BattleHelper.MapContent 为空");
                }

                PrefabSingleton<UIRoleSelectPanel>.Instance.Open();
            }


        }
    }

    [Sirenix.OdinInspector.LabelText("显示伙伴界面")]
    public class PartnerOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UIPartnerPanel>.Instance.Open();

        }
    }

    [Sirenix.OdinInspector.LabelText("显示幕间界面")]
    public class OpenInterludePanelOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UIInterludePanel>.Instance.Open();

        }
    }

    [Sirenix.OdinInspector.LabelText("显示创意工坊界面")]
    public class OpenModPanel : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UIMODManagerPanel>.Instance.Open();

        }
    }
    [Sirenix.OdinInspector.LabelText("显示开发者名单界面")]
    public class OpenDevListPanel : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UIDevListPanel>.Instance.Open(false);

        }
    }

    [Sirenix.OdinInspector.LabelText("显示留言界面")]
    public class OpenPlayerLeavingMessage : BaseOption
    {
        /// <summary>
        /// Index and Count are passed unchanged, together with the triggering unit, to
        /// AcitvePlayerMessage.
        /// </summary>
        public int Index;
        public int Count;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Unlike the other options, this call is awaited, so the caller resumes only after the
            // message task finishes.
            await PrefabSingleton<UIDevListPanel>.Instance.AcitvePlayerMessage(Index, Count,element);

        }
    }
}
