using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Game
{
	public partial class BattleFightContent
	{
		/// <summary>
		/// This is the largest number of roles allowed on one side.
		/// </summary>
		public static int MAX_ONE_SIDE_ROLE_COUNT = 4;
		public static string SEARCH_BODY_TRAIT_TRIGGER_RECORD_KEY = "SEARCH_BODY_TRAIT_TRIGGER";
		public static string HEAL_TRAIT_TRIGGER_RECORD_KEY = "HEAL_TRAIT_TRIGGER";
		public static string SCARE_TRAIT_TRIGGER_RECORD_KEY = "SCARE_TRAIT_TRIGGER";
		public static string CHARM_TRAIT_TRIGGER_RECORD_KEY = "CHARM_TRAIT_TRIGGER";

		public List<BattleRole> AllAllies = new List<BattleRole>();
		public List<BattleRole> Allies = new List<BattleRole>();
		public List<BattleNpcRole> AllEnemies = new List<BattleNpcRole>();
		public List<BattleNpcRole> CurWaveEnemies = new List<BattleNpcRole>();
		public List<BattleRole> EscapeAllies = new List<BattleRole>();
		public List<BattleNpcRole> EscapeEnemies = new List<BattleNpcRole>();
		
		public List<BattleNpcRole> TmpEnemies = new List<BattleNpcRole>();
		
		public List<BattleRole> AllGrabbedRoles = new List<BattleRole>();
		public List<BattleRemovedRole> AllRemovedRoles = new List<BattleRemovedRole>();
		
		public bool IsLookEnemey = true;

		public List<BattleEnemyItemRecord> EnemyEquipItemList = new List<BattleEnemyItemRecord>();
        public List<BattleEnemyItemRecord> EnemyBagItemList = new List<BattleEnemyItemRecord>();
        public List<BattleEnemyItemRecord> EnemyTokenList = new List<BattleEnemyItemRecord>();
        public List<MOD_Dynamic_Item> ThrownWeapons = new List<MOD_Dynamic_Item>();
        public Dictionary<BattleRole, List<int>> ThrownBrokenWeaponDisassembleItems = new Dictionary<BattleRole, List<int>>();
        public Dictionary<BattleRole, int> ThrownBrokenWeaponDisassembleParts = new Dictionary<BattleRole, int>();
        public Dictionary<int, string> BattleAIStrategyKeyTable = new Dictionary<int, string>();
        public Dictionary<BattleRole, int> ImmuDeathTable = new Dictionary<BattleRole, int>();

        public List<int> NewSkillRecords = new List<int>();
        public List<int> CheckedNewSkillRecords = new List<int>();
        public Dictionary<BattleRole, int> ActiveBehaviorRewardOrPunishDice = new Dictionary<BattleRole, int>();
        public Dictionary<BattleRole, int> DefenceBehaviorRewardOrPunishDice = new Dictionary<BattleRole, int>();
        public Dictionary<BattleRole, List<int>> RemoveItemsOnBattleEnd = new Dictionary<BattleRole, List<int>>();
        public Dictionary<BattleRole, BattleTmpModelRecord> TmpCreateShowModels = new Dictionary<BattleRole, BattleTmpModelRecord>();
        public Dictionary<int, BattleTmpModelRecord> TmpObserverModels = new Dictionary<int, BattleTmpModelRecord>();


        /// <summary>
        /// Escaped roles are cleared too, since they can still carry HUD elements from the fight.
        /// Roles without a model or HUD are skipped.
        /// </summary>
        public void ClearAllRoleHUDOnBattleFinish()
		{
			if (AllAllies != null)
			{
				for (int i = 0; i < AllAllies.Count; i++)
				{
					BattleRole ally = AllAllies[i];
					if (ally.Model != null && ally.Model.Hud != null)
					{
						ally.Model.Hud.ClearElementOnBattleFinish();
					}
				}
			}
			
			if (EscapeAllies != null)
			{
				for (int i = 0; i < EscapeAllies.Count; i++)
				{
					BattleRole ally = EscapeAllies[i];
					if (ally.Model != null && ally.Model.Hud != null)
					{
						ally.Model.Hud.ClearElementOnBattleFinish();
					}
				}
			}

			if (AllEnemies != null)
			{
				for (int i = 0; i < AllEnemies.Count; i++)
				{
					BattleNpcRole enemy = AllEnemies[i];
					if (enemy.Model != null && enemy.Model.Hud != null)
					{
						enemy.Model.Hud.ClearElementOnBattleFinish();
					}
				}
			}
			
			if (EscapeEnemies != null)
			{
				for (int i = 0; i < EscapeEnemies.Count; i++)
				{
					BattleNpcRole enemy = EscapeEnemies[i];
					if (enemy.Model != null && enemy.Model.Hud != null)
					{
						enemy.Model.Hud.ClearElementOnBattleFinish();
					}
				}
			}
		}

#if OTHER_VERSION // another version's OnBattleFinish (GameLogic.Core, WeaponInstance, DeleteSongRecord); no callers
		/// <summary>
		/// Runs as async void, so callers cannot await it and an exception after the first await is
		/// not returned to them. Both role lists are reset before the temporary models are
		/// restored, then life states are settled, then song records are dropped.
		/// </summary>
		public async void OnBattleFinish(bool isRestart, FightCreateInfo createInfo, bool enableBattleEnhance)
		{
			if (BattleHelper.FightContent != null)
			{
				if (BattleHelper.FightContent.AllEnemies != null)
				{
					for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
					{
						BattleNpcRole battleRole = BattleHelper.FightContent.AllEnemies[i];
						if (battleRole.Data != null)
						{
							if (battleRole.Data.WeaponInstance != null)
							{
								// A weapon that is no longer registered with the item module is
								// skipped. Its trigger counts and temporary skills are then left
								// as they are.
								if (GameLogic.Core.ItemModuleApi.GetDynamicItem(battleRole.Data.WeaponInstance.RuntimeID, out MOD_Dynamic_Item weapon))
								{
									weapon.ResetTriggerCountOnBattleEnd();
									weapon.OnPassiveSkillRemoveOnBattleEnd(createInfo);
									weapon.SetPassiveSkillTemporaryOnBattleEnd(false);
									weapon.ClearAllTemporarySkillOnBattleEnd();
								}
							}

							// The first-attack flag is set back to true so that the next fight
							// starts with the role's first attack again.
							battleRole.Data.IsFisrtAttack = true;
							battleRole.Data.ClearBubble();

							battleRole.OnBattleEnd(createInfo);
							// In a hold fight, a fettered role is set back to alive both in data
							// and on its model binding, and the fetter animation is stopped,
							// whatever state the fight left it in.
							if (createInfo.InHold && battleRole.Data.IsFetter == true)
							{
								battleRole.Data.LifeState = ELifeState.Alive; 
								battleRole.Model?.Bind.SetRoleLifeState(ELifeState.Alive);
								battleRole.Model?.Bind.StopFetterSpine();
							}
						}
					}
				}

				if (BattleHelper.FightContent.AllAllies != null)
				{
					for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
					{
						BattleRole battleRole = BattleHelper.FightContent.AllAllies[i];

						if (battleRole.Data != null)
						{
							if (battleRole.Data.WeaponInstance != null)
							{
								if (GameLogic.Core.ItemModuleApi.GetDynamicItem(battleRole.Data.WeaponInstance.RuntimeID, out MOD_Dynamic_Item weapon))
								{
									weapon.ResetTriggerCountOnBattleEnd();
									weapon.OnPassiveSkillRemoveOnBattleEnd(createInfo);
									weapon.SetPassiveSkillTemporaryOnBattleEnd(false);
									weapon.ClearAllTemporarySkillOnBattleEnd();
								}
							}

							battleRole.Data.IsFisrtAttack = true;
							battleRole.Data.ClearBubble();

							battleRole.OnBattleEnd(createInfo);
							if (createInfo.InHold && battleRole.Data.IsFetter == true)
							{
								battleRole.Data.LifeState = ELifeState.Alive;
								battleRole.Model?.Bind.SetRoleLifeState(ELifeState.Alive);
								battleRole.Model?.Bind.StopFetterSpine();
							}
						}
					}
				}

				// Temporary models are restored or uninstalled before life states are rewritten,
				// so the state changes below land on the roles' restored models rather than on the
				// temporary ones.
				await _ClearTmpModelsOnUninstall(isRestart);

				await _UpdateRoleStateOnBattleEnd();

				// The whole-battle song record and the special BGM record are dropped, so the
				// music from this fight does not carry over.
				RecordHelper.DeleteSongRecord(EnumRoom.BattleWholeSong.ToString());
				RecordHelper.DeleteSongRecord(GameConstants.SPECIAL_BGM_KEY);

				if (BattleHelper.FightContent.CreateInfo != null &&
				    BattleHelper.FightContent.CreateInfo.DectiveSkillIds != null)
				{
					string actor = null;
					if (BattleHelper.FightContent.CreateInfo.Enemy != null)
					{
						// Only enemies with data, a detective id, and a detective skill id listed
						// in the fight's config are named as actors. If the config has no enemy,
						// the actor stays null and the record is added anyway.
						List<BattleNpcRole> readyEnemies = BattleHelper.FightContent.AllEnemies.FindAll(e => e.Data != null && e.DetectiveId != null && BattleHelper.FightContent.CreateInfo.DectiveSkillIds.Contains(e.DetectiveSkillId) == true);
						actor = BattleHelper.BuildActorNames(readyEnemies);
					}
					BattleHelper.RecordTmp.AddRecordOnBattleEnd(actor);
				}
			}
            // This runs even when FightContent is null, because it sits outside the guard above.
            if (enableBattleEnhance) BattleHelper.TryAddBattleEnhanceValueIfHasPermission();
        }
#endif

        /// <summary>
        /// Every entry is awaited one at a time, and each dictionary is cleared only after all its
        /// entries are handled. If an uninstall throws, the remaining entries are skipped and the
        /// dictionary is left uncleared.
        /// </summary>
        private async Task _ClearTmpModelsOnUninstall(bool isRestart)
        {
            if (TmpCreateShowModels != null)
            {
                foreach (KeyValuePair<BattleRole, BattleTmpModelRecord> element in TmpCreateShowModels)
                {
                    if (element.Value.RoleEntity != null)
                    {
                        //人型模型需要使用切换前的数据还原
                        if (element.Value.UseCurRole == true)
                        {
                            await element.Value.RoleEntity.UseLastLocationRecord();
                            BattleHelper.MapContent.RefreshBindNpcModel();

                            // On restart, the battle role's own data is uninstalled as well, once
                            // the human model has been moved back to its earlier location.
                            if (isRestart == true)
                            {
                                if (element.Key.Data != null)
                                {
                                    await element.Key.Data.UnInstall();
                                }
                            }
                        }
                        else if (element.Value.RoleEntity.Role != null)
                        {
                            await element.Value.RoleEntity.Role.UnInstall();
                        }
                    }
                }

                TmpCreateShowModels.Clear();
            }

            if (TmpObserverModels != null)
            {
                foreach (KeyValuePair<int, BattleTmpModelRecord> element in TmpObserverModels)
                {
                    //人型模型需要使用切换前的数据还原
                    if (element.Value.RoleEntity != null)
                    {
                        if (element.Value.UseCurRole == true)
                        {
                            await element.Value.RoleEntity.UseLastLocationRecord();
                            BattleHelper.MapContent.RefreshBindNpcModel();
                        }
                        else if (element.Value.RoleEntity.Role != null)
                        {
                            await element.Value.RoleEntity.Role.UnInstall();
                        }
                    }
                }

                TmpObserverModels.Clear();
            }
        }

        private async Task _UpdateRoleStateOnBattleEnd()
        {
            //更新角色状态
            if (BattleHelper.FightContent != null && BattleHelper.FightContent.AllAllies != null)
			{
				for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
				{
					BattleRole ally = BattleHelper.FightContent.AllAllies[i];
					await ally.SetAbnormalState(EAbnormalState.None);
					// A dead non-hero always becomes severely wounded, while a dead hero is
					// downgraded only when the heroes won. After a defeat, dead heroes keep their
					// death state unless the fail check below revives them.
					if ((!ally.IsHero  && ally.IsDeath) || (ally.IsHero && ally.IsDeath && BattleHelper.FightContent.CurrentResult == EFightResult.HeroWin))
                    {
						await ally.SetLiftState(ELifeState.SevereWound, false, true);
                    }
				}
			}

            if (BattleHelper.FightContent != null && BattleHelper.FightContent.CreateInfo != null && BattleHelper.FightContent.CreateInfo.OverCheck != null)
            {
                if (BattleHelper.FightContent.CurrentResult == EFightResult.HeroWin)
                {
                    // For story fights that end with everyone near death, every enemy that died is
                    // turned into a severely wounded one rather than being left dead.
                    if (BattleHelper.FightContent.CreateInfo.OverCheck.VictoryCheckType == EBattleOverCheck.AllNearDeathForStory)
                    {
                        for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                        {
                            BattleNpcRole enemy = BattleHelper.FightContent.AllEnemies[i];
                            if (enemy != null && enemy.Data != null && enemy.Data.LifeState == ELifeState.Death)
                            {
                                await enemy.SetLiftState(ELifeState.SevereWound, false, true);
                            }
                        }
                    }
                    else if (BattleHelper.FightContent.CreateInfo.OverCheck.VictoryCheckType == EBattleOverCheck.SpecRoleSevereWound)
                    {
                        // VictoryParam is read as a config id. If it does not parse, no role is
                        // changed. Every dead role with that id on either side becomes severely
                        // wounded, so duplicates of the same config are all changed.
                        if (int.TryParse(BattleHelper.FightContent.CreateInfo.OverCheck.VictoryParam, out int value))
                        {
                            for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                            {
                                BattleNpcRole enemy = BattleHelper.FightContent.AllEnemies[i];
                                if (enemy != null && enemy.Data != null && enemy.Data.ConfigId == value && enemy.Data.LifeState == ELifeState.Death)
                                {
                                    await enemy.SetLiftState(ELifeState.SevereWound, false, true);
                                }
                            }

							for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
							{
								BattleRole ally = BattleHelper.FightContent.AllAllies[i];
								if (ally != null && ally.Data != null && ally.Data.ConfigId == value && ally.Data.LifeState == ELifeState.Death)
								{
									await ally.SetLiftState(ELifeState.SevereWound, false, true);
								}
							}
						}
                    }
                }
                else if (BattleHelper.FightContent.CurrentResult == EFightResult.EnemeyWin)
                {
                    // After a defeat in a near-death story fight, every ally that died becomes
                    // severely wounded, including heroes that the first loop left dead.
                    if (BattleHelper.FightContent.CreateInfo.OverCheck.FailCheckType == EBattleOverCheck.AllNearDeathForStory)
                    {
						for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
						{
							BattleRole ally = BattleHelper.FightContent.AllAllies[i];
							if (ally != null && ally.Data != null && ally.Data.LifeState == ELifeState.Death)
							{
								await ally.SetLiftState(ELifeState.SevereWound, false, true);
							}
						}
					}
                    else if (BattleHelper.FightContent.CreateInfo.OverCheck.FailCheckType == EBattleOverCheck.SpecRoleSevereWound)
                    {
						// FailParam follows the same rule as VictoryParam, but it applies after an
						// enemy win.
						if (int.TryParse(BattleHelper.FightContent.CreateInfo.OverCheck.FailParam, out int value))
						{
							for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
							{
								BattleNpcRole enemy = BattleHelper.FightContent.AllEnemies[i];
								if (enemy != null && enemy.Data != null && enemy.Data.ConfigId == value && enemy.Data.LifeState == ELifeState.Death)
								{
									await enemy.SetLiftState(ELifeState.SevereWound, false, true);
								}
							}

							for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
							{
								BattleRole ally = BattleHelper.FightContent.AllAllies[i];
								if (ally != null && ally.Data != null && ally.Data.ConfigId == value && ally.Data.LifeState == ELifeState.Death)
								{
									await ally.SetLiftState(ELifeState.SevereWound, false, true);
								}
							}
						}
					}
                }
            }
        }

        public List<BattleRole> SequenceList = new List<BattleRole>();

        public List<BattleRole> PreRoundAllies = new List<BattleRole>();
        public List<BattleNpcRole> PreRoundEnemies = new List<BattleNpcRole>();
        public List<BattleRole> CurRoundControlRoleList = new List<BattleRole>();

        public List<MapRecordValue> BattleRecords = new List<MapRecordValue>();
        /// <summary>
        /// This starts at 1 for each fight.
        /// </summary>
        public int ChangePositionCount = 1;
        public Dictionary<int, List<LocalizationCharacterKeyData>> AllEnemyTips = new Dictionary<int, List<LocalizationCharacterKeyData>>();

        public List<BattleLoopEffectRecord> BattleLoopEffectRecords = new List<BattleLoopEffectRecord>();

        public bool EnableBattleOverShow = true;
    }
}
