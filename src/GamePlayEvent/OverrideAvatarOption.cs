/*
 * Sets or clears an avatar override on the RoleData of a target unit, then raises TeamChange with
 * that role. IsRemove takes priority and clears the reference. Otherwise the override is stored
 * only when OverrideAvatar has a non-empty key. The event is raised whenever RoleData exists, even
 * if nothing was changed.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
namespace GamePlayEvent
{
    [LabelText("角色修改默认头像")]
    [HelpLink("https://mod-guide.example/events#xBZUV")]
    public class OverrideAvatarOption : BaseOption
    {
        public TargetData Target = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc,
        };
        [LabelText("头像配置")]
        public TextureResourceReference OverrideAvatar = new TextureResourceReference()
        {
            ReferenceType =  ETextureReferenceType.HeadIcon
        };
        [LabelText("关闭头像")]
        public bool IsRemove;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (Target != null)
            {
                MOD_Entity_BaseUnit target = Target.GetTarget(element);
                // The target must resolve and carry a Role; otherwise the run ends without raising
                // an event.
                if (target != null && target.Role != null)
                {
                    RoleData data = target.Role.GetRoleData();
                    if (data != null)
                    {
                        if (IsRemove)
                        {
                            // This clears the override, so nothing overrides the default avatar
                            // any more.
                            data.OverrideAvatarReference = null;
                        }
                        else if(OverrideAvatar!=null && string.IsNullOrEmpty(OverrideAvatar.Key)==false)
                        {
                            data.OverrideAvatarReference = GameHelper.Clone(OverrideAvatar);
                        }
                        // The event carries data.Role, so listeners get the role rather than the
                        // RoleData.
                        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.TeamChange, new System.Object[] { data.Role });
                    }
                }
            }
        }
    }
}
