/*
 * Adds an enemy to the current wave of a running battle, up to AddCount times per option instance.
 * Run first reuses an enemy from AllEnemies that has CharacterId and is not in CurWaveEnemies. If
 * there is none, it spawns one through the active room, hides its map model and flags it as
 * temporary. It then looks for a dead enemy in the current wave to replace. That enemy is removed
 * from the wave, its HUD is hidden and its death animation is played. The new role is then
 * inserted at the dead enemy's position.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
namespace GamePlayEvent.Battle
{
    [LabelText("战斗中添加敌人")]
    [HelpLink("https://mod-guide.example/events#lqNOM")]
    public class AddRoleInBattle : BaseOption
    {
        [LabelText("角色标识")]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        public int CharacterId;
        [LabelText("使用相同角色的位置")]
        public bool BindSameIdCharacter;
        [LabelText("添加数量")]
        public int AddCount;
        /// <summary>
        /// Counts successful role lookups across every Run of this same option object; it is never
        /// reset here.
        /// </summary>
        private int _curCount;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (BattleHelper.IsInBattle == false)
            {
                return;
            }
            // Example: with AddCount 2, the third Run returns here. With AddCount 0, the first Run
            // already returns.
            if (_curCount==AddCount)
            {
                return;
            }
            Game.BattleNpcRole role = null;
            bool isTempRole = false;
            //检索战斗中是否有其它同id且从未出现的角色 如果有则直接激活
            for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
            {
                Game.BattleNpcRole battleNpcRole = BattleHelper.FightContent.AllEnemies[i];
                // There is no break here, so when several unseen enemies share the id, the last
                // one in AllEnemies order is chosen.
                if (!BattleHelper.FightContent.CurWaveEnemies.Contains(battleNpcRole) && battleNpcRole.Data.ConfigId == CharacterId)
                {
                    role = battleNpcRole;
                }
            }
            //如果未曾出现角色中无符合要求的角色,则新建一个临时角色
            if(role==null)
            {
                Game.BattleNpcRole newRole = null;
                // The callback is the only way the spawned role comes back. If it is never
                // invoked, newRole stays null and nothing is added.
                await BattleHelper.WorldContent.CurrentActiveRoom.AddBattleNpc(CharacterId, delegate(Game.BattleNpcRole o ) {
                    newRole = o;
                }, "", false);
                if (newRole != null)
                {
                    role = newRole;
                    // The model is hidden until AddRoleToCurrentWaveEnemies places it. isTempRole
                    // passes on that the role was spawned rather than reused.
                    await role.Model.MapModel.SetActive(false);
                    isTempRole = true;
                }
            }
            
            //确认为有效角色
            if (role!=null)
            {
                // This is counted before a slot is searched for, so a run that later logs the
                // error below still uses up one of AddCount.
                _curCount++;
                Game.BattleNpcRole waitingToReplaced = null;
                //检索符合要求被替换下场的角色
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    // Only dead enemies can be replaced. With BindSameIdCharacter, the dead enemy
                    // must also have CharacterId; otherwise the first dead enemy in wave order is
                    // taken.
                    if (BattleHelper.FightContent.CurWaveEnemies[i].IsDeath)
                    {
                        if (BindSameIdCharacter)
                        {
                            if (BattleHelper.FightContent.CurWaveEnemies[i].Data.ConfigId != CharacterId)
                            {
                                continue;
                            }
                            else
                            {
                                waitingToReplaced = BattleHelper.FightContent.CurWaveEnemies[i];
                                break;
                            }
                        }
                        else
                        {
                            waitingToReplaced = BattleHelper.FightContent.CurWaveEnemies[i];
                            break;
                        }
                    }
                }
                //如果具备被替换的角色
                if (waitingToReplaced!=null)
                {
                    // The position is read before Remove so the new role takes the same slot.
                    int pos = waitingToReplaced.PositionInBattle;
                    BattleHelper.FightContent.CurWaveEnemies.Remove(waitingToReplaced);
                    if(waitingToReplaced.Model.Hud!=null)
                    {
                        waitingToReplaced.Model.Hud.gameObject.SetActive(false);
                    }
                    // The death animation is awaited before the insert, so the replaced model
                    // finishes leaving before the new role appears.
                    await waitingToReplaced.Model.PlayDeathModelAnim();
                    await BattleHelper.FightContent.AddRoleToCurrentWaveEnemies(role, pos, isTempRole);
                }
                else
                {
                    Debug.LogError("[Error]未找到可插入的位置");
                }
            }
        }
    }
}
