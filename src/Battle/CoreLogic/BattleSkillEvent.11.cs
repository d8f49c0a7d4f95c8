/*
 * Temporarily puts an extra role in a battle target's place for as long as one effect plays. The
 * event creates the extra role from CharacterId, hides the target and marks it invincible, then
 * calls SwapExtraRoleAfterAndTarget with the source and the extra role. After that it points any
 * source attack slot that holds the extra role back at the target and plays the effect on the
 * target's animator. When the effect task completes, it destroys the extra role, runs the slot
 * scan again and clears both marks.
 */
using System;
using MOD;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class RemoveBattleRoleOption : BattleSkillBaseOption
        {
            //角色Id
            public int CharacterId;
            //特效
            public PrefabResoureReference FxReference;
            //时长
            public float Duration;
            //替换节点
            public ERolePointType PointType = ERolePointType.Body;
        }

        // 以额外角色替换目标角色，特效播完后恢复
        private void RemoveBattleRoleEvent(BattleSkillBaseOption optionBase)
        {
            var option = optionBase as RemoveBattleRoleOption;

            var roleData = _context.Battle.RoleController.CreateExtraRole(option.CharacterId);
            var sourceHold = _context.Source as BattleRole;
            var targetHold = _context.Target as BattleRole;
            if (roleData == null || sourceHold == null || targetHold == null) return;
            targetHold.OwnerMgr.Invisible = true;
            // The invincible type added here is removed only in the continuation, so the target
            // stays hidden and invincible for the whole effect lifetime.
            targetHold.OwnerMgr.InvincibleEmuns.Add(EInvincibleType.RbRemoveBattleRoleOnly);
            _context.Battle.RoleController.SwapExtraRoleAfterAndTarget(_context.Source, roleData);

            int i;
            BattleRole anyOne;
            // Only the first slot whose Id equals the extra role's data id is reset to the target;
            // any later match is left alone.
            for (i = 0; i < sourceHold.RoleComponent.AttackRoles.Length; i++)
            {
                anyOne = sourceHold.RoleComponent.AttackRoles[i];
                if (anyOne.Id == roleData.data.id)
                {
                    sourceHold.RoleComponent.AttackRoles[i] = targetHold;
                    break;
                }
            }

            var fxReference = option.FxReference;
            // A path that is already set is kept; only an empty OwnerGetter under the Auto setting
            // is filled, with the extra role's avatar point path for PointType (Body by default).
            if (string.IsNullOrEmpty(fxReference.OwnerGetter) && option.FxReference.ResourceSettingType == EResourceSettingType.Auto)
            {
                fxReference.OwnerGetter = roleData.GetPresenter().Model.ActorModel.AvatarAnimator.GetPointInfoPath(option.PointType);
            }

            //播放特效
            var (effectWatcher, ts) = EffectPlayUtils.PlayEffectSingleWithLiftTime(fxReference, targetHold.ActorModel.AvatarAnimator,
                    option.LiveRangeSetting, option.Duration);
            //特效播完再撤场
            ts.ContinueWithWhenAll(() =>
            {
                // The continuation reuses the captured i and anyOne locals and the sourceHold and
                // targetHold references taken at the start of the event.
                _context.Battle.RoleController.DestroyExtraRole(roleData);

                // Any slot still holding the destroyed extra role is given back to the target.
                for (i = 0; i < sourceHold.RoleComponent.AttackRoles.Length; i++)
                {
                    anyOne = sourceHold.RoleComponent.AttackRoles[i];
                    if (anyOne.Id == roleData.data.id)
                    {
                        sourceHold.RoleComponent.AttackRoles[i] = targetHold;
                        break;
                    }
                }
                // Undoes the two marks set before the swap, after the extra role has been
                // destroyed and the slots restored.
                targetHold.OwnerMgr.Invisible = false;
                targetHold.OwnerMgr.InvincibleEmuns.Remove(EInvincibleType.RbRemoveBattleRoleOnly);
            });
        }
    }
}
