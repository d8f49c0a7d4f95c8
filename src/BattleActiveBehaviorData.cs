/*
 * Holds one role's active battle action (the equipped skill or magic, its targets and dice state)
 * and runs it. EquipSkill and EquipMagic first unequip what was there, then fire the equip
 * triggers. Run filters the targets through the AI or through the config check list, can redirect
 * to an intervening role, and fires the start and attack triggers. It then runs either a magic
 * chant loop, which resolves once the cost round is reached, or a skill effect loop that rolls
 * dice or applies success directly. _UpdateDiceData builds the self roll and the target dice from
 * roles resolved by _GetDiceCheckTargets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BattleSkillEvent;
using DG.Tweening;
using Game;
using Game.SkillData;
using MOD;
using UnityEngine;
using static Game.FixedSkill;

public partial class BattleActiveBehaviorData : BattleActionData
{
	/// <summary>
	/// Set to Magic by EquipMagic and back to None by UnEquipMagic. IsAttackAction falls back to it
	/// only when neither a skill config nor a magic config is present.
	/// </summary>
	[ES3NonSerializable]
	public EBattleActionType ActionType;

	/// <summary>
	/// When both this and MagicData are set, the skill wins in IsAttackAction, CanSelectDeathRole,
	/// Run and _UpdateDiceData.
	/// </summary>
	[ES3NonSerializable]
	public BattleSkillData BattleSkillData;

	[ES3NonSerializable]
	public MagicSkillData MagicData;

	/// <summary>
	/// Drives IsAOEAction, the intervene redirect (Enemy_Single only) and whether Run fires the
	/// attack triggers (the Enemy_* kinds only).
	/// </summary>
	public ETargetSelect TargetSelectType;

	[ES3NonSerializable]
	public BattleRole InterceptTarget;

	public int DiceCheckedCount;

	/// <summary>
	/// Set true at the start of Run and not reset in this class. IsRangeWeaponAttack stays false
	/// until then.
	/// </summary>
	public bool IsRunning;

	public bool ActionFinish;

	/// <summary>
	/// Read through CanPursueAttack. Run clears it after one extra effect pass, so a later pass
	/// pursues only if it is set again.
	/// </summary>
	public bool NeedPursueAttack;

	public int ExtraAttackCount;

	public int ExtraItemAddDamage;

	/// <summary>
	/// _UpdateDiceData appends to this list and never clears it, so entries from earlier calls stay
	/// unless something else removes them.
	/// </summary>
	private List<DiceResultData> _targetDices;

	private EDiceResult _selfDiceTargetResult;

	private EDiceResult _targetDiceTargetResult;

	private bool _isMasterWeaponUsing;

	private bool _isOffhandWeaponUsing;

	/// <summary>
	/// The self element of the latest dice check data. It is assigned even when that element is
	/// null.
	/// </summary>
	[ES3NonSerializable]
	public DiceCheckElementData CurrentDiceElementData;

	/// <summary>
	/// When true, Run skips MagicData.UseCostProcess.
	/// </summary>
	[ES3NonSerializable]
	public bool MagicNoCost;

	/// <summary>
	/// Set only when Run completes its full path; every early exit leaves it unchanged.
	/// </summary>
	[ES3NonSerializable]
	public bool IsCompleted;

	[ES3NonSerializable]
	public MOD_Dynamic_Item CurDiceCheckWeapon;

	public int TargetCount => Targets.Count;

	/// <summary>
	/// True for Enemy_All, Self_All and All. Run passes it as the area flag to every
	/// ActionEffectProcess call.
	/// </summary>
	public bool IsAOEAction
	{
		get
		{
			if (TargetSelectType != ETargetSelect.Enemy_All && TargetSelectType != ETargetSelect.Self_All)
			{
				return TargetSelectType == ETargetSelect.All;
			}
			return true;
		}
	}

	/// <summary>
	/// A skill config takes precedence over a magic config. For example, a skill with ActionType
	/// None and SkillType All counts as an attack. A skill whose ActionType and SkillType are both
	/// None falls through to ActionType.
	/// </summary>
	public bool IsAttackAction
	{
		get
		{
			if (BattleSkillData != null && BattleSkillData.Config != null)
			{
				// An ActionType of None means unset. SkillType is then used, and SkillType All counts
				// as an attack.
				if (BattleSkillData.Config.ActionType != EBattleActionType.None)
				{
					return BattleSkillData.Config.ActionType == EBattleActionType.Attack;
				}
				if (BattleSkillData.Config.SkillType != ESkillType.None)
				{
					if (BattleSkillData.Config.SkillType != ESkillType.Attack)
					{
						return BattleSkillData.Config.SkillType == ESkillType.All;
					}
					return true;
				}
			}
			else if (MagicData != null && MagicData.Config != null)
			{
				return MagicData.Config.Type == EMagicType.Attack;
			}
			return ActionType == EBattleActionType.Attack;
		}
	}

	/// <summary>
	/// The master hand is checked first. If the master weapon exists and is in use but is not
	/// Remote, the result is false without looking at the off hand, because of the else-if.
	/// </summary>
	public bool IsRangeWeaponAttack
	{
		get
		{
			if (IsAttackAction && IsRunning && BattleSkillData != null)
			{
				if (BattleSkillData.MasterHandWeapon != null && _isMasterWeaponUsing)
				{
					if (BattleSkillData.MasterHandWeapon.Config != null && BattleSkillData.MasterHandWeapon.Config.Weapon != null && BattleSkillData.MasterHandWeapon.Config.Weapon.AttackType == EAttackType.Remote)
					{
						return true;
					}
				}
				else if (BattleSkillData.OffHandWeapon != null && _isOffhandWeaponUsing && BattleSkillData.OffHandWeapon.Config != null && BattleSkillData.OffHandWeapon.Config.Weapon != null && BattleSkillData.OffHandWeapon.Config.Weapon.AttackType == EAttackType.Remote)
				{
					return true;
				}
			}
			return false;
		}
	}

	public bool IsThrowItemSkill
	{
		get
		{
			if (BattleSkillData != null)
			{
				return BattleSkillData.IsItemSkill;
			}
			return false;
		}
	}

	/// <summary>
	/// The skill's current target selection is used first, then the magic's. With neither, dead
	/// roles cannot be chosen.
	/// </summary>
	public bool CanSelectDeathRole
	{
		get
		{
			if (BattleSkillData != null && BattleSkillData.CurValidTargetSelectData != null)
			{
				return BattleSkillData.CurValidTargetSelectData.CanChooseDeathRole;
			}
			if (MagicData != null && MagicData.CurValidTargetSelectData != null)
			{
				return MagicData.CurValidTargetSelectData.CanChooseDeathRole;
			}
			return false;
		}
	}

	/// <summary>
	/// False on a null or empty list, so having no targets never counts as all dead. With 3 targets
	/// and 2 dead, 2 != 3 gives false.
	/// </summary>
	public bool AllTargetDeath
	{
		get
		{
			if (Targets != null && Targets.Count > 0)
			{
				int deadCount = 0;
				for (int i = 0; i < Targets.Count; i++)
				{
					if (Targets[i].IsDeath)
					{
						deadCount++;
					}
				}
				return deadCount == TargetCount;
			}
			return false;
		}
	}

	public bool CanPursueAttack => NeedPursueAttack && PursueAttackCount > 0;

	/// <summary>
	/// Unequips first, so the old skill's clear effects and disable buffs run before the new skill
	/// is reloaded and its equip triggers fire. Magic is left untouched.
	/// </summary>
	public async Task EquipSkill(BattleSkillData data)
	{
		ActionFinish = false;
		await UnEquipSkill();
		BattleSkillData = data;
		BattleSkillData.ReloadWeapon(Self);
		await TriggeOptionEffect(EBattleSkillTrigger.EquipSkill);
		if (Self != null)
		{
			await Self.TriggerBuffs(EBuffTriggerType.EquipSkill);
		}
	}

	/// <summary>
	/// Disable buffs fire and Targets is cleared even when no skill is equipped.
	/// </summary>
	public async Task UnEquipSkill()
	{
		if (Self != null)
		{
			await Self.TriggerEquipSkillDisableBuffs(EBuffTriggerType.EquipSkill);
		}
		if (BattleSkillData != null)
		{
			await BattleSkillData.TriggerClearSkillEffect(this);
			BattleSkillData.UninstallWeapon();
			BattleSkillData = null;
		}
		Targets.Clear();
	}

	/// <summary>
	/// Mirrors EquipSkill for magic. ActionType becomes Magic only after the old magic is
	/// unequipped, which would otherwise reset it to None.
	/// </summary>
	public async Task EquipMagic(MagicSkillData data)
	{
		ActionFinish = false;
		await UnEquipMagic();
		MagicData = data;
		ActionType = EBattleActionType.Magic;
		await TriggeOptionEffect(EBattleSkillTrigger.EquipSkill);
		if (Self != null)
		{
			await Self.TriggerBuffs(EBuffTriggerType.EquipSkill);
		}
	}

	/// <summary>
	/// ActionType goes back to None only if a magic was actually equipped.
	/// </summary>
	public async Task UnEquipMagic()
	{
		if (Self != null)
		{
			await Self.TriggerEquipSkillDisableBuffs(EBuffTriggerType.EquipSkill);
		}
		if (MagicData != null)
		{
			await MagicData.TriggerClearSkillEffect(this);
			MagicData = null;
			ActionType = EBattleActionType.None;
		}
		Targets.Clear();
	}

	public override async Task Run()
	{
		IsRunning = true;
		CurDiceCheckTargets = new List<BattleRole>();
		// Default of one pursue, replaced by the role's ExtraDamageData value when that exists.
		PursueAttackCount = 1;
		if (Self.Data != null && Self.Data.ExtraDamageData != null)
		{
			PursueAttackCount = Self.Data.ExtraDamageData.PursueAttackCount.Value;
		}
		if (Self.Model != null && Self.Model.Hud != null)
		{
			await Self.Model.Hud.CloseSkillIcon(true);
		}
		// A role that cannot act or has escaped ends the action at once, with no triggers fired.
		if (Self.IsUnableAct || Self.IsEscape)
		{
			await ClearOnActionEnd();
			return;
		}
		List<BattleRole> passRoles = new List<BattleRole>();
		bool useAI = false;
		// An enemy with an AI config always uses the AI. An ally uses it only when CanControlAI is
		// false, so a controllable ally goes through the check list below.
		if (Self.Data != null && Self.Data.AI != null && Self.Data.AI.AIConfig != null && (!Self.IsAlly || !Self.Data.CanControlAI))
		{
			useAI = true;
		}
		if (useAI)
		{
			if (BattleSkillData != null)
			{
				passRoles = Self.Data.AI.GetPassCheckRoleList(BattleSkillData, SceneAddFilter);
			}
			else if (MagicData != null)
			{
				passRoles = Self.Data.AI.GetPassCheckRoleList(MagicData, SceneAddFilter);
			}
		}
		else
		{
			List<BattleSkillBaseCheck> checks = new List<BattleSkillBaseCheck>();
			bool anyCheckReach = false;
			if (BattleSkillData != null)
			{
				checks = BattleSkillData.Config.ShowCheck;
				anyCheckReach = BattleSkillData.Config.AnyCheckReach;
			}
			else if (MagicData != null)
			{
				checks = MagicData.Config.CheckList;
				anyCheckReach = MagicData.Config.AnyLimitCheckReach;
			}
			List<BattleRole> candidates = new List<BattleRole>();
			if (BattleHelper.IsInBattle)
			{
				candidates.AddRange(BattleHelper.FightContent.Allies);
				candidates.AddRange(BattleHelper.FightContent.CurWaveEnemies);
			}
			else
			{
				candidates.AddRange(BattleHelper.GetHeroTeamRoleList());
				candidates.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
				candidates.AddRange(SceneAddFilter);
			}
			List<BattleRole> filterResults = new List<BattleRole>();
			bool allReach = true;
			bool anyReach = false;
			// With anyCheckReach false, every check must pass, so the loop stops at the first
			// failure. With it true, the loop keeps going to collect every passing role filter.
			if (checks != null)
			{
				for (int i = 0; i < checks.Count; i++)
				{
					// The scene's extra roles are copied into each FilterCheck before it is
					// evaluated.
					if (SceneAddFilter.Count > 0 && checks[i] is FilterCheck filterCheck)
					{
						filterCheck.SceneAddFilter.Clear();
						filterCheck.SceneAddFilter.AddRange(SceneAddFilter);
					}
					if (checks[i].IsReach(Self))
					{
						if (checks[i] is FilterCheck roleFilterCheck && roleFilterCheck.FilterType == FilterCheck.EFilterType.RoleFilter && roleFilterCheck.RoleFilter != null)
						{
							filterResults.AddRange(roleFilterCheck.RoleFilter.FilterResult);
						}
						anyReach = true;
					}
					else
					{
						allReach = false;
						if (!anyCheckReach)
						{
							break;
						}
					}
				}
			}
			// Results from passing role filters replace the whole candidate pool. Several filters
			// are concatenated as they are, duplicates included.
			if (filterResults.Count > 0)
			{
				candidates.Clear();
				candidates.AddRange(filterResults);
			}
			// With no checks (null or empty), allReach stays true and anyReach stays false, so the
			// pool survives only when anyCheckReach is false. With anyCheckReach true and checks
			// [fail, pass], passAny holds.
			bool passAll = !anyCheckReach && allReach;
			bool passAny = anyCheckReach && anyReach;
			if (!passAll && !passAny)
			{
				candidates.Clear();
			}
			passRoles.AddRange(candidates);
		}
		if (passRoles.Count > 0)
		{
			// The first passing role with the intervene source buff takes over as the sole target.
			// This happens only when Self carries the intervene target buff and the action is
			// single-enemy.
			BattleRole interveneRole = passRoles.Find((BattleRole o) => BuffHelper.HaveBuff(o, GameConstants.INTERVENE_SOURCE_BUFF_ID));
			if (interveneRole != null && BuffHelper.HaveBuff(Self, GameConstants.INTERVENE_TARGET_BUFF_ID) && TargetSelectType == ETargetSelect.Enemy_Single)
			{
				Targets.Clear();
				Targets.Add(interveneRole);
			}
			else
			{
				// Otherwise, targets outside the passing set are removed. They are collected first
				// so that Targets is not changed while it is being iterated.
				List<BattleRole> invalidTargets = new List<BattleRole>();
				for (int j = 0; j < Targets.Count; j++)
				{
					if (!passRoles.Contains(Targets[j]))
					{
						invalidTargets.Add(Targets[j]);
					}
				}
				for (int k = 0; k < invalidTargets.Count; k++)
				{
					Targets.Remove(invalidTargets[k]);
				}
			}
		}
		else
		{
			await ClearOnActionEnd();
			return;
		}
		if (Targets.Count == 0)
		{
			await ClearOnActionEnd();
			return;
		}
		// The final targets are settled and escaped roles removed, so emptiness is checked again.
		UpdateFinalTargets();
		await RemoveEscapeTargetBeforeAction();
		if (Targets.Count == 0)
		{
			await ClearOnActionEnd();
			return;
		}
		// ActionStart triggers can kill Self, so it is checked again before attacking.
		await TriggeOptionEffect(EBattleSkillTrigger.ActionStart);
		if (Self.IsDeath)
		{
			await ClearOnActionEnd();
			return;
		}
		// Attack triggers fire only for enemy-targeting selections, in order: equipped items,
		// buffs, then skill options.
		bool isEnemyTarget = TargetSelectType == ETargetSelect.Enemy_All || TargetSelectType == ETargetSelect.Enemy_Random || TargetSelectType == ETargetSelect.Enemy_Single;
		if ((MagicData != null || BattleSkillData != null) && isEnemyTarget)
		{
			await Self.TriggerEquipItemsEffect(ESkillTriggerType.Attack);
			await Self.TriggerBuffs(EBuffTriggerType.Attack);
			await TriggeOptionEffect(EBattleSkillTrigger.Attack);
		}
		// Ends without any effects when every target is dead and dead roles cannot be chosen.
		// IsCompleted is not set on this path.
		if (AllTargetDeath && !CanSelectDeathRole)
		{
			await ClearOnActionEnd();
		}
		else
		{
			if (Self.IsDeath)
			{
				await ClearOnActionEnd();
				return;
			}
			if (MagicData != null && MagicData.Config != null)
			{
				// The cost is paid once, before the effect loop, not once per effect.
				if (!MagicNoCost)
				{
					await MagicData.UseCostProcess(Self);
				}
				// Each pass chants and increments TotalRound, and the magic resolves only when
				// TotalRound equals CostRound. For example, with CostRound 2 and TotalRound
				// starting at 0, one pass brings it to 1 and only logs; a later Run reaches 2,
				// resolves and resets it.
				for (int l = 0; l < MagicEffectCount; l++)
				{
					if (Self.IsDeath)
					{
						await ClearOnActionEnd();
						return;
					}
					if (AllTargetDeath && !CanSelectDeathRole)
					{
						await ClearOnActionEnd();
						return;
					}
					await MagicData.PlayMagicAnimAndAudio(Self, Targets);
					MagicData.TotalRound++;
					await TriggeOptionEffect(EBattleSkillTrigger.MagicChant);
					if (MagicData.TotalRound == MagicData.Config.CostRound)
					{
						bool skipDice = Self.HaveBattleSkillSkipDiceData(MagicData.Id, true, false);
						if (MagicData.Config.NeedDice && !skipDice)
						{
							await DiceCheckProcess();
						}
						else
						{
							if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
							{
								BattleHelper.FightContent.LogRecorder.SetBattleSkillInfoData(this, Self, Targets);
							}
							await ActionEffectProcess(EDiceResult.Success, Targets, isOffhandEffect: false, IsAOEAction, null);
						}
						MagicData.ResetTotalRound();
						// After resolving, a caster in the Collapse sanity state has CurrentSan
						// changed by GetSanBuffRecover, passed as a string.
						if (Self.Data.SanState == ESanState.Collapse)
						{
							int sanBuffRecover = Self.Data.GetSanBuffRecover();
							await Self.Data.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.CurrentSan, sanBuffRecover.ToString()));
						}
					}
					else
					{
						// The magic is still charging, so only the log is shown and no effect is
						// applied.
						if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
						{
							BattleHelper.FightContent.LogRecorder.SetBattleSkillInfoData(this, Self, Targets);
							string battleSkillLog = BattleHelper.FightContent.LogRecorder.GetBattleSkillLog();
							await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(battleSkillLog);
						}
					}
				}
			}
			else if (BattleSkillData != null && BattleSkillData.Config != null)
			{
				// A single selected thrown item whose throw config has no explore skill counts as
				// a plain throw and never rolls dice.
				bool isPlainThrow = false;
				if (IsThrowItemSkill && BattleSkillData.SelectItems != null && BattleSkillData.SelectItems.Count == 1)
				{
					MOD_Dynamic_Item item = BattleSkillData.SelectItems[0];
					if (item.Config != null && item.Config.ThrowConfigData != null && item.Config.ThrowConfigData.ExploreSkill == GamePlayEvent.EExploreSkill.None)
					{
						isPlainThrow = true;
					}
				}
				bool skipDice = Self.HaveBattleSkillSkipDiceData(BattleSkillData.Id, isMagic: false, BattleSkillData.IsMonsterSkill);
				if (BattleSkillData.Config.NeedDice && !isPlainThrow && !skipDice)
				{
					await DiceCheckProcess();
				}
				else
				{
					if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
					{
						BattleHelper.FightContent.LogRecorder.SetBattleSkillInfoData(this, Self, Targets);
					}
					// Each pass checks the weapon charge cost and applies a success effect. While
					// pursue is allowed it adds one extra pass and consumes one PursueAttackCount,
					// then runs the attack-finish and reload effects.
					int skillEffectCount = BattleSkillData.GetSkillEffectCount();
					await TriggeOptionEffect(EBattleSkillTrigger.BeforeTrigger);
					for (int m = 0; m < skillEffectCount; m++)
					{
						await _TriggerSkillWeaponChargeCostCheck(false);
						await ActionEffectProcess(EDiceResult.Success, Targets, isOffhandEffect: false, IsAOEAction, null);
						if (CanPursueAttack)
						{
							NeedPursueAttack = false;
							PursueAttackCount--;
							await ActionEffectProcess(EDiceResult.Success, Targets, isOffhandEffect: false, IsAOEAction, null, true);
						}
						await _TriggerWeaponAttackFinishEffect(false);
						await _PlayReloadEffectAfterAction(false);
					}
				}
			}
			// End triggers fire before ClearOnActionEnd, and IsCompleted is set last.
			await TriggeOptionEffect(EBattleSkillTrigger.ActionEnd);
			await Self.TriggerBuffs(EBuffTriggerType.AfterBattleAction);
			await ClearOnActionEnd();
			IsCompleted = true;
		}
	}

	/// <summary>
	/// With neither a skill nor magic, checkData stays a fresh DiceCheckData. The magic branch
	/// never reads IgnoreSelfDice or the off-hand flag.
	/// </summary>
	private async Task _UpdateDiceData(bool isOffhandWeaponDice = false)
	{
		DiceCheckData checkData = new DiceCheckData();
		bool ignoreSelfDice = false;
		int skillId = 0;
		bool isMagic = false;
		bool isMonsterSkill = false;
		EDiceResult fixedResult = EDiceResult.None;
		if (BattleSkillData != null)
		{
			skillId = BattleSkillData.Id;
			isMonsterSkill = BattleSkillData.IsMonsterSkill;
			checkData = BattleSkillData.GetDiceCheckData(isOffhandWeaponDice);
			ignoreSelfDice = BattleSkillData.Config.IgnoreSelfDice;
		}
		else if (MagicData != null)
		{
			skillId = MagicData.Id;
			isMagic = true;
			checkData = MagicData.GetDiceCheckData();
		}
		bool isCompareDice = checkData.IsCompareDice;
		CurrentDiceElementData = checkData.SelfData;
		await Self.TriggerBuffs(EBuffTriggerType.GetBattleDice);
		if (checkData.SelfData != null)
		{
			List<BattleRole> diceCheckTargets = _GetDiceCheckTargets(CurrentDiceElementData.TargetType);
			List<DiceResultData> selfDices = _GetDiceResultList(CurrentDiceElementData, diceCheckTargets, isCompareDice, isTargetDice: false, EBattleDefenceType.None);
			if (selfDices != null && selfDices.Count > 0)
			{
				// Only the first self die becomes RollDice.
				RollDice = selfDices[0];
				if (TraitHelper.HaveTrait(Self, GameConstants.SAVE_SOUL_TRAIT_ID) && TraitHelper.GetTraitData(Self, GameConstants.SAVE_SOUL_TRAIT_ID).CurrentState == ETraitState.Sleepy && Self.PriorToSelfEnemyCount > 0)
				{
					// With the trait in its Sleepy state, the value rises by 10 per prior enemy,
					// within the die's bounds. For example, 40 with 2 enemies gives 60 if the
					// maximum allows it.
					RollDice.CheckValue = Mathf.Clamp(RollDice.CheckValue + 10 * Self.PriorToSelfEnemyCount, RollDice.MinCheckValue, RollDice.MaxCheckValue);
				}
			}
			if (ignoreSelfDice)
			{
				// The element's own target result is forced. fixedResult stays None, so the target
				// dice below are not forced.
				RollDice.FixedResult = CurrentDiceElementData.TargetResult;
			}
			else
			{
				EDiceResult battleSkillFixedResult = Self.GetBattleSkillFixedResult(skillId, isMagic, isMonsterSkill);
				// A result of None means no forced result. Only a real forced result is recorded, and
				// it drives the target dice below.
				if (battleSkillFixedResult != EDiceResult.None)
				{
					RollDice.FixedResult = battleSkillFixedResult;
					fixedResult = battleSkillFixedResult;
				}
			}
			// Positive bonuses go to reward dice and negative ones to punish dice; zero changes
			// nothing.
			if (BattleHelper.IsInBattle && BattleHelper.FightContent.ActiveBehaviorRewardOrPunishDice.ContainsKey(Self))
			{
				int activeDiceBonus = BattleHelper.FightContent.ActiveBehaviorRewardOrPunishDice[Self];
				if (activeDiceBonus > 0)
				{
					RollDice.TmpRewardDice += activeDiceBonus;
				}
				else if (activeDiceBonus < 0)
				{
					RollDice.TmpPunishDice += activeDiceBonus;
				}
			}
			_selfDiceTargetResult = CurrentDiceElementData.TargetResult;
		}
		DiceCheckElementData targetData = checkData.TargetData;
		if (checkData.TargetData != null)
		{
			List<BattleRole> diceCheckTargets = _GetDiceCheckTargets(targetData.TargetType);
			List<DiceResultData> targetDiceList = _GetDiceResultList(targetData, diceCheckTargets, isCompareDice, isTargetDice: true, checkData.DefenceType);
			_targetDices.AddRange(targetDiceList);
			for (int i = 0; i < _targetDices.Count; i++)
			{
				DiceResultData diceResultData = _targetDices[i];
				// A forced self result is mirrored on every collected target die. A self result at
				// or above Success forces the target to Fail; below that, the target is forced to
				// Success.
				if (fixedResult != EDiceResult.None)
				{
					if (BattleHelper.GetLevel(fixedResult) >= BattleHelper.GetLevel(EDiceResult.Success))
					{
						diceResultData.FixedResult = EDiceResult.Fail;
					}
					else
					{
						diceResultData.FixedResult = EDiceResult.Success;
					}
				}
				// Each target role's defence bonus is applied by the same sign rule as the active
				// bonus.
				if (BattleHelper.IsInBattle && diceResultData.Role != null && BattleHelper.FightContent.DefenceBehaviorRewardOrPunishDice.ContainsKey(diceResultData.Role))
				{
					int defenceDiceBonus = BattleHelper.FightContent.DefenceBehaviorRewardOrPunishDice[diceResultData.Role];
					if (defenceDiceBonus > 0)
					{
						diceResultData.TmpRewardDice += defenceDiceBonus;
					}
					else if (defenceDiceBonus < 0)
					{
						diceResultData.TmpPunishDice += defenceDiceBonus;
					}
				}
			}
			_targetDiceTargetResult = targetData.TargetResult;
		}
	}

	/// <summary>
	/// The caster's side is its real side unless charmed, so a charmed enemy's AllAlly resolves to
	/// Allies. Outside battle, only ally casters get the hero team for the ally kinds, and the
	/// enemy kinds stay empty. Unhandled types return an empty list.
	/// </summary>
	private List<BattleRole> _GetDiceCheckTargets(ETargetType type)
	{
		List<BattleRole> result = new List<BattleRole>();
		bool isCharmed = Self.HaveRoleTag(ERoleTag.BeCharmed);
		switch (type)
		{
		case ETargetType.Self:
			result.Add(Self);
			break;
		case ETargetType.SelectTarget:
		{
			for (int i = 0; i < Targets.Count; i++)
			{
				result.Add(Targets[i]);
			}
			break;
		}
		case ETargetType.AllAlly:
			if (BattleHelper.IsInBattle)
			{
				if (Self.IsAlly && !isCharmed || (!Self.IsAlly && isCharmed))
				{
					for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
					{
						result.Add(BattleHelper.FightContent.Allies[i]);
					}
				}
				else
				{
					for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
					{
						result.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
					}
				}
			}
			else if (Self.IsAlly)
			{
				result.AddRange(BattleHelper.GetHeroTeamRoleList());
			}
			break;
		case ETargetType.AllEnemy:
			if (BattleHelper.IsInBattle)
			{
				if (Self.IsAlly && !isCharmed || (!Self.IsAlly && isCharmed))
				{
					for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
					{
						result.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
					}
				}
				else
				{
					for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
					{
						result.Add(BattleHelper.FightContent.Allies[i]);
					}
				}
			}
			break;
		// Builds the opposing pool without Self and picks one entry by the index from
		// BattleHelper.RandomRange. An empty pool yields no target.
		case ETargetType.RandomEnemyExceptSelectTarget:
		{
			List<BattleRole> enemies = new List<BattleRole>();
			if (BattleHelper.IsInBattle)
			{
				if (Self.IsAlly && !isCharmed || (!Self.IsAlly && isCharmed))
				{
					for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
					{
						if (BattleHelper.FightContent.CurWaveEnemies[i] != Self)
						{
							enemies.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
						}
					}
				}
				else
				{
					for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
					{
						if (BattleHelper.FightContent.Allies[i] != Self)
						{
							enemies.Add(BattleHelper.FightContent.Allies[i]);
						}
					}
				}
			}
			if (enemies.Count > 0)
			{
				int index = BattleHelper.RandomRange(0, enemies.Count);
				result.Add(enemies[index]);
			}
			break;
		}
		case ETargetType.AllAllyExceptSelectTarget:
		{
			List<BattleRole> allies = new List<BattleRole>();
			if (BattleHelper.IsInBattle)
			{
				if (Self.IsAlly && !isCharmed || (!Self.IsAlly && isCharmed))
				{
					for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
					{
						if (BattleHelper.FightContent.Allies[i] != Self)
						{
							allies.Add(BattleHelper.FightContent.Allies[i]);
						}
					}
				}
				else
				{
					for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
					{
						if (BattleHelper.FightContent.CurWaveEnemies[i] != Self)
						{
							allies.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
						}
					}
				}
			}
			else if (Self.IsAlly)
			{
				List<BattleRole> heroTeamRoleList = BattleHelper.GetHeroTeamRoleList();
				for (int i = 0; i < heroTeamRoleList.Count; i++)
				{
					if (heroTeamRoleList[i] != Self)
					{
						allies.Add(heroTeamRoleList[i]);
					}
				}
			}
			result.AddRange(allies);
			break;
		}
		case ETargetType.AllEnemyExceptSelectTarget:
		{
			List<BattleRole> enemies = new List<BattleRole>();
			if (BattleHelper.IsInBattle)
			{
				if (Self.IsAlly && !isCharmed || (!Self.IsAlly && isCharmed))
				{
					for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
					{
						if (BattleHelper.FightContent.CurWaveEnemies[i] != Self)
						{
							enemies.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
						}
					}
				}
				else
				{
					for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
					{
						if (BattleHelper.FightContent.Allies[i] != Self)
						{
							enemies.Add(BattleHelper.FightContent.Allies[i]);
						}
					}
				}
			}
			result.AddRange(enemies);
			break;
		}
		// Yields the grabbed role only when a grab with a role exists.
		case ETargetType.GrabbedRole:
			if (Self.GrabData != null && Self.GrabData.Role != null)
			{
				result.Add(Self.GrabData.Role);
			}
			break;
		case ETargetType.RandomAlly:
		{
			List<BattleRole> allies = new List<BattleRole>();
			if (BattleHelper.IsInBattle)
			{
				if (Self.IsAlly && !isCharmed || (!Self.IsAlly && isCharmed))
				{
					for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
					{
						allies.Add(BattleHelper.FightContent.Allies[i]);
					}
				}
				else
				{
					for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
					{
						allies.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
					}
				}
			}
			else if (Self.IsAlly)
			{
				allies.AddRange(BattleHelper.GetHeroTeamRoleList());
			}
			if (allies.Count > 0)
			{
				int index = BattleHelper.RandomRange(0, allies.Count);
				result.Add(allies[index]);
			}
			break;
		}
		case ETargetType.RandomEnemy:
		{
			List<BattleRole> enemies = new List<BattleRole>();
			if (BattleHelper.IsInBattle)
			{
				if (Self.IsAlly && !isCharmed || (!Self.IsAlly && isCharmed))
				{
					for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
					{
						enemies.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
					}
				}
				else
				{
					for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
					{
						enemies.Add(BattleHelper.FightContent.Allies[i]);
					}
				}
			}
			if (enemies.Count > 0)
			{
				int index = BattleHelper.RandomRange(0, enemies.Count);
				result.Add(enemies[index]);
			}
			break;
		}
		// Copies CurDiceCheckTargets, which Run resets to an empty list at its start.
		case ETargetType.CurDiceTarget:
		{
			for (int i = 0; i < CurDiceCheckTargets.Count; i++)
			{
				result.Add(CurDiceCheckTargets[i]);
			}
			break;
		}
		}
		return result;
	}
}
