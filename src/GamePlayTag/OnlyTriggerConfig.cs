/*
 * Responds when a unit touches this unit's trigger area, and never offers a menu option.
 * TagAreaTrigger filters the event by whether the hero or an NPC caused it, then checks
 * CheckCreatOption on this unit. It then runs TagRun on either this unit or the incoming unit.
 * TagRun closes any open option panel, then runs Trigger_Opt between base.TagRun and TagOver.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace GamePlayTag
{
    [LabelText("区域碰撞响应")]
    public class OnlyTriggerConfig :BaseTagConfig
    {
        [LabelText("区域触发类型")]
        [TabGroup("基础", false, 0)]
        public EAreaTriggerType AreaTriggerType;
        
        /// <summary>
        /// When true, the options run on the unit that entered the area instead of on the unit that
        /// owns this tag. CheckCreatOption is still checked against the owner.
        /// </summary>
        [LabelText("使用传入的单位")]
        [TabGroup("基础", false, 0)]
        public bool IsUseImportElement;

        [LabelText("触发配置")]
        [TabGroup("基础", false, 0)]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BaseOption> Trigger_Opt = new List<BaseOption>();
        
        public OnlyTriggerConfig()
        {
            IsNoAwakeOpen = true;
            AreaTriggerType = EAreaTriggerType.Hero;
        }

        public async Task TagAreaTrigger(bool isHero, MOD_Entity_BaseUnit self, MOD_Entity_BaseUnit target)
        {
            // None and Hero react only to the hero, and Npc reacts only to non-hero units. Any
            // other enum value lets both through.
            switch (AreaTriggerType)
            {
                case EAreaTriggerType.None:
                case EAreaTriggerType.Hero:
                {
                    if (!isHero)
                    {
                        return;
                    }

                    break;
                }
                case EAreaTriggerType.Npc:
                {
                    if (isHero)
                    {
                        return;
                    }

                    break;
                }
            }

            if (CheckCreatOption(self))
            {
                if (!IsUseImportElement)
                {
                    await TagRun(self);
                }
                else
                {
                    await TagRun(target);
                }
            }
        }

        /// <summary>
        /// Always returns null, so no menu entry appears. IsCloseEnter is cleared on every call.
        /// </summary>
        public override OperationViewData.OptionViewData GetOption(MOD_Entity_BaseUnit element)
        {
            IsCloseEnter = false;
            return null;
        }

        public override async Task TagRun(MOD_Entity_BaseUnit element)
        {
            // Hides the current element's action tip and closes an open option panel before the
            // area effect runs.
            if (PrefabSingleton<UIOptionOperationPanel>.Instance.IsOpen)
            {
                if (Singleton<OptionOperationPresenter>.Instance.Element != null)
                {
                    Singleton<OptionOperationPresenter>.Instance.Element.ShowActionTip(false);
                }
                Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
            }

            // When the game option flow is marked broken, the method returns before base.TagRun,
            // so neither the options nor TagOver run.
            if (BattleHelper.GameOptionIsBreak)
            {
                return;
            }
            await base.TagRun(element);
            await BattleHelper.TriggerOpts(Trigger_Opt, element);
            await TagOver(element);
        }

        public override EMapTag GetTagType()
        {
            return EMapTag.OnlyTrigger;
        }
    }
}
