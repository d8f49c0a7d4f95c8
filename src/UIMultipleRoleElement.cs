/*
 * Drives one role's panel in a multi-role dice check, which either rolls a check or serves as a
 * role the player can pick. Fresh sets up a rolling panel: it stores the role and the check
 * condition, rolls through RollDice, scores the roll with BattleDiceHelper and shows the value on
 * one pooled dice element. OnClickRestar then rerolls for a luck cost that UpdateConsumeLuck
 * computes before each reroll, and UpdateConsumeLuck also rewires the buttons. FreshChooseMode
 * fills pooled skill elements instead and sends clicks to the shared UIMultipleDicePanel. The
 * condition fields that either Fresh call stores are read by later rolls, effect triggers and the
 * detail panel. Clear returns the pooled children to their pools.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using System;
using UnityEngine.UI;
using Game;

/// <summary>
/// 对抗界面角色处理界面组件节点
/// </summary>
public class UIMultipleRoleElement : MonoBehaviour
{
    /// <summary>
    /// Fresh sets this to false and FreshChooseMode sets it to true. It gates
    /// TriggerEffectAfterRollDice, OnClickChooseRole and the detail panel that SetSelectState
    /// opens.
    /// </summary>
    public bool ChooseModel = false;

    /// <summary>
    /// Both Fresh calls reassign this from the Button on Image_HeadImg and rewire it to
    /// OnClickRoleInfo, so a value set in the inspector is replaced.
    /// </summary>
    public Button HeadBtn;
    /// <summary>
    /// UpdateConsumeLuck sets this to the luck cost of the next reroll. OnClickRestar spends that
    /// amount before it asks UpdateConsumeLuck for the following cost.
    /// </summary>
    private int _againConsume = 0; //再次鉴定消耗值
    /// <summary>
    /// Only the restart branch of Fresh resets this count. OnClickRestar raises it before rolling,
    /// so 1 marks the first paid reroll.
    /// </summary>
    private int _restartCount = 0; //再次鉴定次数

    /// <summary>
    /// 当前角色
    /// </summary>
    public Game.BattleRole CurRole;

    /// <summary>
    /// 骰检定结果
    /// </summary>
    public EDiceResult RollResult;

    /// <summary>
    /// 骰点需求类型
    /// </summary>
    public EDiceShowType ShowType;

    /// <summary>
    /// 角色骰点结果
    /// </summary>
    public int RollValue;
    
    /// <summary>
    /// 检查骰点检定需求值
    /// </summary>
    public int CheckValue;
    /// <summary>
    /// Holds the whole dice pool from the last RollDice call, but only when extra dice were rolled.
    /// RollDice clears it first, so after a single-die roll it stays empty.
    /// </summary>
    public List<int> RollValus = new List<int>();
    /// <summary>
    /// True only when the last pooled roll used reward dice, which happens when the extra dice
    /// count is positive.
    /// </summary>
    public bool IsRewardDice = false; //是否是奖励骰
    
    /// <summary>
    /// The difficulty of the check. It selects the difficulty text, and FreshChooseMode treats None
    /// as Success.
    /// </summary>
    public EDiceResult CurDiffResult;
    
    /// <summary>
    /// True for SkillCompare and DarkSkillCompare show types. It is passed into every
    /// GetDiceCheckValue call, and it switches FreshChooseMode to the two-sided VS layout.
    /// </summary>
    private bool _isCompareDice;
    
    //用来生成角色节点的检定条件
    private EHeroAttribute _curAttr = EHeroAttribute.None;

    
    //用来生成角色节点的检定条件
    private GamePlayEvent.EExploreSkill _curSkill = GamePlayEvent.EExploreSkill.None;

    
    //用来生成角色节点的检定条件
    private ERoleExtraAttribute _curExtra = ERoleExtraAttribute.None;
    
    /// <summary>
    /// Filled lazily by _GetAnim. Both Fresh calls and OnClickRestar set its speed from the game
    /// settings panel when that panel exists.
    /// </summary>
    private UnityEngine.Animator _roleAnim;

    
    
    /// <summary>
    /// Skill elements taken from Pool_SkillPool by FreshChooseMode: one for this role, plus one for
    /// the target in a compare check. Clear recycles them.
    /// </summary>
    private List<UIMultipleSkillElement> _skillElemenets = new List<UIMultipleSkillElement>();
    /// <summary>
    /// Dice elements taken from Pool_DicePool by Fresh. OnClickRestar redraws only index 0, so
    /// Clear has to run between Fresh calls to keep the current element at index 0.
    /// </summary>
    private List<UIMultipleCheckDiceElement> _diceElements = new List<UIMultipleCheckDiceElement>();

    
    /// <summary>
    /// Reentry guard for OnClickRestar. It stays true while a reroll's animation and awaits are
    /// running, and both the normal path and the catch path reset it.
    /// </summary>
    private bool _isClickRest = false;
    
    
    /// <summary>
    /// Stored by Fresh so that later rerolls draw from the same pseudorandom setup as the first
    /// roll.
    /// </summary>
    private PseudorandomDiceResultData _pseudorandomDiceData;
    
    
    
    /// <summary>
    /// Awake overwrites this field and the other node references below by looking up child objects
    /// by name.
    /// </summary>
    public FastPrefabPool Pool_SkillPool; //Pool_SkillPool节点
	public FastPrefabPool Pool_DicePool; //Pool_DicePool节点
	public Image Image_RoleBg; //Image_RoleBg节点
	public Image Image_HeadImg; //Image_HeadImg节点
	public Image Image_NameLineUp; //Image_NameLineUp节点
	public Text Text_NameTxt; //Text_NameTxt节点
	public Image Image_NameLineDown; //Image_NameLineDown节点
	public Text Text_CheckInfo; //Text_CheckInfo节点
	public Image Image_VS; //Image_VS节点
	public Text Text_NormarlResult; //Text_NormarlResult节点
	public Text Text_IconResult; //Text_IconResult节点
	public Image Image_ResultLine; //Image_ResultLine节点
	public Button Button_AgineBtn; //Button_AgineBtn节点
	public Text Text_AgineTxt; //Text_AgineTxt节点
	public Text Text_ConsumeTip; //Text_ConsumeTip节点
	public Button Button_StartBtn; //Button_StartBtn节点
	public Text Text_StartTxt; //Text_StartTxt节点
	public Button Button_ChooseBtn; //Button_ChooseBtn节点
	public Text Text_ChooseTip; //Text_ChooseTip节点
	public Image Image_LockImg; //Image_LockImg节点
	public Transform Trans_SkillCheckGroup; //Trans_SkillCheckGroup节点
	public Transform Trans_DiceCheckGroup; //Trans_DiceCheckGroup节点
	public Image Image_SelectImg; //Image_SelectImg节点

    /// <summary>
    /// Sets up the panel for a real roll. isRestar chooses between the reroll button and the locked
    /// start button. Because the method is async void and awaits the head icon load, the caller
    /// returns before the dice are rolled. RollValue, CheckValue and RollResult are final only
    /// after that await completes. Note that CurDiffResult is the difficulty and RollResult is the
    /// outcome.
    /// </summary>
    public async void Fresh(Game.BattleRole checkRole, bool isRestar, EDiceResult checkResult, EDiceShowType diceType, EHeroAttribute attr = EHeroAttribute.None, GamePlayEvent.EExploreSkill skill = GamePlayEvent.EExploreSkill.None, ERoleExtraAttribute extra = ERoleExtraAttribute.None, PseudorandomDiceResultData pseudorandomDiceData = null)
    {
        CurRole = checkRole;
        CurDiffResult = checkResult;
        _curAttr = attr;
        _curSkill = skill;
        _curExtra = extra;
        
        // Cleared before SetSelectState(false) runs below, so the detail panel logic for choose
        // mode stays off for a rolling panel.
        ChooseModel = false;
        ShowType = diceType;
        RollResult = EDiceResult.None;
        RollValue = 0;
        CheckValue = 0;
        _isClickRest = false;
        _pseudorandomDiceData = pseudorandomDiceData;
        Image_VS.gameObject.SetActive(false);
        
        Button_ChooseBtn.gameObject.SetActive(false);
        
        // _roleAnim has to be cached before its speed is set and before the enter clip is replayed
        // from time 0.
        _GetAnim();
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            _roleAnim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
        }
        else
        {
            _roleAnim.speed = 1;
        }
        _roleAnim.Play("UIMultipleRoleElement_Enter", 0, 0);
        UISelectableLink selectableLink = transform.GetComponent<UISelectableLink>();
        
        // The compare flag has to be set here, before RollDice and GetDiceCheckValue run below,
        // because both of them read it.
        _isCompareDice = diceType == EDiceShowType.DarkSkillCompare || diceType == EDiceShowType.SkillCompare;
        
        if (isRestar)
        {
            // In reroll mode, controller navigation targets the again button. UpdateConsumeLuck
            // may still swap in the locked start button if the role lacks luck.
            selectableLink.Linktable = Button_AgineBtn;
            Button_AgineBtn.gameObject.SetActive(true);
            Button_StartBtn.gameObject.SetActive(false);
            Image_LockImg.gameObject.SetActive(false);
            Button_AgineBtn.onClick.RemoveAllListeners();
            _restartCount = 0;
            SetStartColor(true);
            UpdateConsumeLuck();
        }
        else
        {
            // Without rerolls, the start button is only a greyed, locked label: its listeners are
            // removed and none are added.
            selectableLink.Linktable = Button_StartBtn;
            Button_AgineBtn.gameObject.SetActive(false);
            Button_StartBtn.gameObject.SetActive(true);
            Image_LockImg.gameObject.SetActive(true);
            Button_StartBtn.onClick.RemoveAllListeners();
            GameHelper.SetLocalization(Text_StartTxt, "整体检定重新检定");
            SetStartColor(false);
        }
        
        Trans_DiceCheckGroup.gameObject.SetActive(true);
        Text_IconResult.gameObject.SetActive(false);
        Text_NormarlResult.gameObject.SetActive(true);
        
        SetSelectState(false);
        if (CurRole != null)
        {
            if (CurRole.Data != null)
            {
                string roleName = CurRole.Data.Name;
                Sprite loadSpr = null;
                // The sprite arrives through the callback. If the load yields nothing, the panel's
                // default head icon is used.
                await ResourceLibraryHelper.GetResLoad(CurRole.Data.HeadIcon,
                    (Sprite o) => { loadSpr = o; });
                if (loadSpr == null)
                {
                    Image_HeadImg.sprite = PrefabSingleton<UIMultipleDicePanel>.Instance.DefaultHeadIcon;
                }
                else
                {
                    Image_HeadImg.sprite = loadSpr;    
                }
                Image_HeadImg.SetNativeSize();
                GameHelper.SetLocalization(Text_NameTxt, roleName);
            }
        }
        
        string tipStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("使用技能提示", "");
        // The text prefers attribute over skill over extra attribute. _TriggerEffectAfterRollDice
        // checks skill first, so the two orders differ when more than one is set.
        if (_curAttr != EHeroAttribute.None)
        {
            Text_CheckInfo.text = string.Format(tipStr, BattleHelper.GetLocalizationKeyData(_curAttr).GetValue());
        }
        else if (_curSkill != GamePlayEvent.EExploreSkill.None)
        {
            Text_CheckInfo.text = string.Format(tipStr, BattleHelper.GetLocalizationKeyData(_curSkill).GetValue());
        }
        else if (_curExtra != ERoleExtraAttribute.None)
        {
            Text_CheckInfo.text = string.Format(tipStr, BattleHelper.GetLocalizationKeyData(_curExtra).GetValue());
        }

        // The difficulty suffix is added only for difficulties above plain Success.
        if (CurDiffResult != EDiceResult.Success)
        {
            string txtTmp = Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定难度提示", "");
            Text_CheckInfo.text += string.Format(txtTmp, BattleHelper.GetLocalization(CurDiffResult).GetValue());

        }
        //滚动一次骰子
        var diceVal = Pool_DicePool.Alloc<UIMultipleCheckDiceElement>();
        //确定骰子数目
        RollValue = RollDice(CurRole, _curAttr, _curSkill, _curExtra, false, pseudorandomDiceData);
        //确定检定值
        CheckValue = BattleHelper.GetDiceCheckValue(CurRole, _curSkill,_curAttr,_curExtra, GamePlayEvent.EExploreSkill.None, _isCompareDice);
        // The shown result comes from the dice value and the check value. A fixed-dice override is
        // applied only inside RollDice when it picks the value.
        RollResult = BattleDiceHelper.CalcNormalRoll(CurRole, RollValue, CheckValue, diceType,
            _curAttr, _curSkill, _curExtra);
        Text_NormarlResult.text =  BattleHelper.GetLocalization(RollResult).GetValue();
        // The dice element is added to _diceElements after it is drawn. Later rerolls redraw this
        // same instance.
        diceVal.Fresh(RollValue);
        
        _diceElements.Add(diceVal);
        
        HeadBtn = Image_HeadImg.GetComponent<Button>();
        HeadBtn.onClick.RemoveAllListeners();
        HeadBtn.onClick.AddListener(OnClickRoleInfo);
    }

    /// <summary>
    /// Sets up the panel as a pickable role for choose mode, with no roll. When checkData is null,
    /// the difficulty, the condition fields and the dice show type keep whatever an earlier call
    /// left, except that ShowType becomes None. RollValue, CheckValue and RollResult are not
    /// touched here.
    /// </summary>
    public async void FreshChooseMode(Game.BattleRole checkRole, MOD.RoleCheckDiceData checkData)
    {
        CurRole = checkRole;
        ShowType = EDiceShowType.None;
        Image_VS.gameObject.SetActive(false);
        if (checkData != null)
        {
            CurDiffResult = checkData.CheckDifficulty;
            if (CurDiffResult == EDiceResult.None)
            {
                // An unset difficulty counts as plain Success. That keeps the skill elements and
                // result text below from receiving None.
                CurDiffResult = EDiceResult.Success;
            }
            _curAttr = checkData.SourceAttr;
            _curSkill = checkData.SourceSkill;
            _curExtra = checkData.SourceExtraAttr;
            ShowType = checkData.DiceType;
        }
        
        
        
       
        ChooseModel = true;
        
        _isClickRest = false;
        _GetAnim();
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            _roleAnim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
        }
        else
        {
            _roleAnim.speed = 1;
        }
        _roleAnim.Play("UIMultipleRoleElement_Enter", 0, 0);
        UISelectableLink selectableLink = transform.GetComponent<UISelectableLink>();
        _isCompareDice =
            ShowType == EDiceShowType.DarkSkillCompare || ShowType == EDiceShowType.SkillCompare;
        //内部要变为选择器而不是检定画板
        selectableLink.Linktable = Button_ChooseBtn;
        Button_AgineBtn.gameObject.SetActive(false);
        Button_StartBtn.gameObject.SetActive(false);
        Button_ChooseBtn.gameObject.SetActive(true);
        Image_LockImg.gameObject.SetActive(false);
        Button_ChooseBtn.onClick.RemoveAllListeners();
        Button_ChooseBtn.onClick.AddListener(OnClickChooseRole);
        GameHelper.SetLocalization(Text_ChooseTip, "选择行动");
        
        Trans_DiceCheckGroup.gameObject.SetActive(true);
        Text_IconResult.gameObject.SetActive(false);
        Text_NormarlResult.gameObject.SetActive(true);
        
        SetSelectState(false);
      
        if (CurRole != null)
        {
            if (CurRole.Data != null)
            {
                string roleName = CurRole.Data.Name;
                Sprite loadSpr = null;
                await ResourceLibraryHelper.GetResLoad(CurRole.Data.HeadIcon,
                    (Sprite o) => { loadSpr = o; });
                if (loadSpr == null)
                {
                    Image_HeadImg.sprite = PrefabSingleton<UIMultipleDicePanel>.Instance.DefaultHeadIcon;
                }
                else
                {
                    Image_HeadImg.sprite = loadSpr;    
                }
                GameHelper.SetLocalization(Text_NameTxt, roleName);
            }
        }

        GameHelper.SetLocalization(Text_CheckInfo, "检定界面检定要求难度");

        if (_isCompareDice && checkData != null)
        {
            // The target key follows the order attribute, then skill, then extra attribute. If
            // none is set, the empty key is passed through as it stands.
            LocalizationKeyData targetKey = new LocalizationKeyData();
            if (checkData.TargetAttr != EHeroAttribute.None)
            {
                targetKey = BattleHelper.GetLocalizationKeyData(checkData.TargetAttr);
            }
            else if (checkData.TargetSkill != GamePlayEvent.EExploreSkill.None)
            {
                targetKey = BattleHelper.GetLocalizationKeyData(checkData.TargetSkill);
            }
            else if (checkData.TargetExtraAttr != ERoleExtraAttribute.None)
            {
                targetKey = BattleHelper.GetLocalizationKeyData(checkData.TargetExtraAttr);
            }
            // Compare checks show a prompt that names the opposing target and the difficulty.
            // Other checks show only the difficulty.
            GameHelper.SetLocalization(Text_NormarlResult, "对抗检定提示", targetKey, BattleHelper.GetLocalizationKey(CurDiffResult));
        }
        else
        {
            GameHelper.SetLocalization(Text_NormarlResult, BattleHelper.GetLocalizationKey(CurDiffResult));
        }

        MOD.CheckDetailAdditionalData addData = new MOD.CheckDetailAdditionalData();
        // Both skill elements share this one addData. IsSkillCheck reflects only the source side's
        // skill.
        addData.IsSkillCheck = checkData != null && checkData.SourceSkill != GamePlayEvent.EExploreSkill.None;
        addData.IsSkillCompareCheck = _isCompareDice;
        //生成当前角色检定条件节点
        var skillElemenet = Pool_SkillPool.Alloc<UIMultipleSkillElement>();
        skillElemenet.Fresh(checkRole, CurDiffResult , _curAttr, _curSkill,_curExtra,addData);
        _skillElemenets.Add(skillElemenet);


        // For a compare check, a second skill element for the opposing role is placed after this
        // role's element, and the VS image is shown between them.
        if (_isCompareDice && checkData != null)
        {
            Image_VS.gameObject.SetActive(true);
            var specSkillElemenet = Pool_SkillPool.Alloc<UIMultipleSkillElement>();
            specSkillElemenet.Fresh(checkData.TargetRole, CurDiffResult , checkData.TargetAttr, checkData.TargetSkill,checkData.TargetExtraAttr, addData);
            _skillElemenets.Add(specSkillElemenet);
        }

        HeadBtn = Image_HeadImg.GetComponent<Button>();
        HeadBtn.onClick.RemoveAllListeners();
        HeadBtn.onClick.AddListener(OnClickRoleInfo);
    }

    /// <summary>
    /// Caches the Animator on this object the first time it is needed, so that repeated Fresh calls
    /// avoid extra GetComponent calls.
    /// </summary>
    private void _GetAnim()
    {
        if (_roleAnim == null)
        {
            _roleAnim = transform.GetComponent<UnityEngine.Animator>();
        }
    }

    /// <summary>
    /// 在最后一次掷骰子之后触发的判定行为的效果
    /// </summary>
    public async Task TriggerEffectAfterRollDice()
    {
        // Choose-mode panels never rolled, so no roll effects are raised for them.
        if (ChooseModel)
        {
            return;
        }
        if (CurRole != null)
        {
            // The ExploreRollComplete effect is started without await. _TriggerEffectAfterRollDice
            // is also called without await, so the success-effect step below can run before its
            // buff and event awaits finish.
            CurRole.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.ExploreRollComplete, null, null);
        }
        _TriggerEffectAfterRollDice();
        // ExploreCalcSuc runs only when BattleHelper.GetLevel ranks RollResult above 1. This uses
        // the RollResult left by the last roll or by ChangeResult.
        if (CurRole != null && BattleHelper.GetLevel(RollResult) > 1)
        {
            //排除成功大成功和大失败事件
            CurRole.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.ExploreCalcSuc, null, null);
        }
    }
    /// <summary>
    /// Raises the SkillCheckOver game event with the check type, the check id and the result. It
    /// then runs the AfterDiceCheck buffs and career focus effects, and the UseSkill equipment
    /// effect only for skill checks.
    /// </summary>
    private async Task _TriggerEffectAfterRollDice()
    {
        EDiceValueType checkType = EDiceValueType.None;
        int checkId = 0;
        // The check type follows the order skill, then attribute, then extra attribute. The id is
        // the enum value cast to int, or 0 when none is set.
        if (_curSkill != GamePlayEvent.EExploreSkill.None)
        {
            checkType = EDiceValueType.Skill;
            checkId = (int)_curSkill;
        }
        else if (_curAttr != EHeroAttribute.None)
        {
            checkType = EDiceValueType.Attr;
            checkId = (int)_curAttr;
        }
        else if (_curExtra != ERoleExtraAttribute.None)
        {
            checkType = EDiceValueType.ExtraAttr;
            checkId = (int)_curExtra;
        }

        MOD.BuffEventData.DiceCheckElement checkElement = new MOD.BuffEventData.DiceCheckElement
        {
            Attr = _curAttr,
            CheckSkill = _curSkill,
            ExtraAttr = _curExtra,
            CheckResult = RollResult,
        };
        // The event is awaited before the buffs run, so handlers of the event see the state from
        // before the AfterDiceCheck buffs.
        await Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_GamePlay>(EGameEvent_GamePlay.SkillCheckOver, CurRole, (int)checkType, checkId, (int)RollResult);

        if (CurRole != null)
        {
            await CurRole.TriggerBuffs(EBuffTriggerType.AfterDiceCheck, checkElement, false, EDiceResult.None);
            await CareerHelper.TriggerCareerFocusSkillEffect(CurRole, MOD.ECareerEffectTrigger.AfterDiceCheck , checkElement, false, EDiceResult.None);
            if (checkType == EDiceValueType.Skill)
            {
                await CurRole.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.UseSkill, null, null);
            }
        }
    }

    /// <summary>
    /// 点击再次骰的效果
    /// </summary>
    public async void OnClickRestar()
    {
        // Drops clicks while a reroll is still running. Setting IsPlayAnim on the panel tells the
        // shared panel that an animation is in progress.
        if(_isClickRest)
            return;
        try
        {
            PrefabSingleton<UIMultipleDicePanel>.Instance.IsPlayAnim = true;
            _isClickRest = true;
            if (PrefabSingleton<UIGameSetPanel>.HasInstance)
            {
                _roleAnim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
            }
            else
            {
                _roleAnim.speed = 1;
            }
        PrefabSingleton<AudioManager>.Instance.PlaySound(
            BattleConfig.Instance.SoundFxCfg.NormalButton,
            false);
            _roleAnim.Play("UIMultipleRoleElement_Check", 0, 0);
            // Waiting one frame lets the Animator switch to the Check clip, so that the state info
            // read next reports that clip's length and not the previous one.
            await new WaitForEndOfFrame();
            AnimatorStateInfo currAnimatorInfo = _roleAnim.GetCurrentAnimatorStateInfo(0);
            // If the clip reports no length, the code waits a fixed second before rolling.
            if (currAnimatorInfo.length <= 0)
            {
                await new WaitForSeconds(1);
            }
            else
            {
                await new WaitForSeconds(currAnimatorInfo.length);    
            }

            PrefabSingleton<AudioManager>.Instance.PlaySound(
                BattleConfig.Instance.SoundFxCfg.RollDice,
                false);
            // The AgainLuckRoll buffs are applied before the roll, so any dice changes they make
            // are in place when RollDice runs.
            await CurRole.TriggerBuffs(EBuffTriggerType.AgainLuckRoll);
            _restartCount += 1;
            // RollResult still holds the previous outcome at this point. For a random reroll,
            // RollDice passes it to CalcAgainResultRoll, and RollResult is replaced only
            // afterwards.
            int num = RollDice(CurRole, _curAttr, _curSkill, _curExtra, true, _pseudorandomDiceData);
            var maxDiceCheckValue = BattleHelper.GetDiceCheckValue(CurRole, _curSkill,_curAttr,_curExtra,GamePlayEvent.EExploreSkill.None, _isCompareDice);
            RollResult = BattleDiceHelper.CalcNormalRoll(CurRole, num, maxDiceCheckValue, ShowType,
                _curAttr, _curSkill, _curExtra);
            //固定骰数据
            var fixedElement = CurRole.GetFixedDiceElement(_curAttr, _curSkill, _curExtra);
            // A fixed-dice entry overrides the computed result after the roll, matching the fixed
            // range that RollDice already drew from.
            if (fixedElement != null)
            {
                //如果存在固定骰
                RollResult = fixedElement.FixedResult;
            }
            Text_NormarlResult.text = BattleHelper.GetLocalization(RollResult).GetValue();
            // Only RollValue and the first dice element are updated here. CheckValue keeps the
            // value from Fresh, even though a new check value was computed above for scoring.
            _diceElements[0].Fresh(num);
            RollValue = num;
            // The cost spent here is the one computed before this reroll. For example, with
            // _againConsume at 5, the change string is "-5". UpdateConsumeLuck then computes the
            // next cost from the raised _restartCount.
            MOD.ChangeAttrData luckData = new MOD.ChangeAttrData(ERoleExtraAttribute.Luck, (this._againConsume * -1).ToString(), false);
            await CurRole.TriggerBuffs(EBuffTriggerType.LuckCost, luckData);
            await CurRole.Data.ChangeAttr(true, luckData);
            UpdateConsumeLuck();
            PrefabSingleton<UIMultipleDicePanel>.Instance.UpdateResultDisplay();
            // FirstAgainLuck fires only on the first reroll after the last restart-mode Fresh,
            // because that Fresh resets the count.
            if (_restartCount == 1)
            {
                await CurRole.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.FirstAgainLuck, null, null);
            }
            await CurRole.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.AgainLuckRoll, null, null);

            _isClickRest = false;
            PrefabSingleton<UIMultipleDicePanel>.Instance.IsPlayAnim = false;
        }
        catch (Exception e)
        {
            // On any exception, both guards are released so the panel can still accept clicks, and
            // only the message is logged.
            _isClickRest = false;
            PrefabSingleton<UIMultipleDicePanel>.Instance.IsPlayAnim = false;
            Debug.LogError(e.Message);
        }

    }

    /// <summary>
    /// Asks the shared dice panel to show this role's info. The panel's task is awaited inside an
    /// async void handler.
    /// </summary>
    public async void OnClickRoleInfo()
    {
        await PrefabSingleton<UIMultipleDicePanel>.Instance.OnClickShowRoleInfo(CurRole);
    }

    /// <summary>
    /// Works only in choose mode, and passes this role to the shared panel as the selected choice.
    /// </summary>
    public void OnClickChooseRole()
    {
        //点击选择的组件，然后向选择页面发送共享自己选择的信息的函数，选择面板应该从自身找到选择节点
        if (ChooseModel)
        {
            PrefabSingleton<UIMultipleDicePanel>.Instance.OnClickChooseRole(CurRole);
        }
    }

    /// <summary>
    /// 骰子实际执行的投骰方法
    /// </summary>
    /// <param name="checkRole"></param>
    /// <param name="attr"></param>
    /// <param name="skill"></param>
    /// <param name="extra"></param>
    /// <param name="IsAgain"></param>
    /// <param name="pseudorandomDiceData"></param>
    /// <returns></returns>
    public int RollDice(Game.BattleRole checkRole,  EHeroAttribute attr = EHeroAttribute.None, GamePlayEvent.EExploreSkill skill = GamePlayEvent.EExploreSkill.None, ERoleExtraAttribute extra = ERoleExtraAttribute.None, bool IsAgain = false, PseudorandomDiceResultData pseudorandomDiceData = null)
    {
        EDiceResult fixedDiceResult = EDiceResult.None;
        if (checkRole != null)
        {
            var fixedElement = checkRole.GetFixedDiceElement(attr, skill, extra);
            if (fixedElement != null)
            {
                //如果存在固定骰
                fixedDiceResult = fixedElement.FixedResult; 
            }
        }
        // A fixed result disables extra dice. The panel's IsBreakReward flag also forces a single
        // die, whatever the count.
        int extraDiceCount = fixedDiceResult != EDiceResult.None ? 0 : BattleHelper.GetExDiceCount(checkRole, skill,attr,extra);
        if (PrefabSingleton<UIMultipleDicePanel>.HasInstance && PrefabSingleton<UIMultipleDicePanel>.Instance.IsBreakReward)
        {
            extraDiceCount = 0;
        }
        RollValus.Clear();
        IsRewardDice = false;
        
        //先确定需要骰几次，再根据转动的方向选择结果，完成之后不要在节点外设置CheckValue和RollValue，CheckValue是check，而RollValue是rollValue,一开始就确定投骰数，这样不设置了
        int result = BattleDiceHelper.GetRollVaule();
        // The check value and the borders are read from the element's own fields (CurRole and the
        // _cur condition fields), not from the parameters. Callers in this class pass those same
        // fields.
        int maxDiceCheckValue = BattleHelper.GetDiceCheckValue(CurRole, _curSkill,_curAttr,_curExtra, GamePlayEvent.EExploreSkill.None, _isCompareDice);
        CheckDiceData diceData = new CheckDiceData();
        diceData.Source = CurRole;
        diceData.CheckValue = maxDiceCheckValue;
        diceData.FixedResult = fixedDiceResult;
        diceData.PseudorandomDiceData = pseudorandomDiceData;
        if (skill != GamePlayEvent.EExploreSkill.None)
        {
            diceData.CheckDetailAddData.IsSkillCheck = true;
        }

        int grSfIncrSuc = 0;
        int grFaDecFail = 0;
        if (diceData.Source != null)
        {
            if (diceData.Source.Data != null)
            {
                // The great-success and great-fail borders are each the role's system border
                // attribute plus the border bonus for this check condition. Both are 0 when the
                // role has no data.
                grSfIncrSuc =
                    (int)diceData.Source.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatSuccessBorder) +
                    diceData.Source.Data.GetDiceBorderAddValue(EDiceResult.GreatSuccess, attr, skill, extra);
                grFaDecFail =
                    (int)diceData.Source.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatFailBorder) +
                    diceData.Source.Data.GetDiceBorderAddValue(EDiceResult.GreatFail, attr, skill, extra);
            }
        }

        var greatSuccess = BattleDiceHelper.GetGreatSuccessValue(maxDiceCheckValue, grSfIncrSuc);
        var greateSPan = BattleDiceHelper.GetGreatFailureValue(maxDiceCheckValue, grFaDecFail);
        if (fixedDiceResult != EDiceResult.None)
        {
            //如果存在固定骰
            result = BattleDiceHelper.GetTarRangeRoll(fixedDiceResult, ShowType == EDiceShowType.None,diceData.CheckValue, greatSuccess, greateSPan, true); 
        }
        else if (pseudorandomDiceData != null && pseudorandomDiceData.IsPseudorandom)
        {
            // On a reroll, AgainSamePseudorandomResult picks whether the value comes again from
            // the first-roll list or from the separate reroll list.
            if (IsAgain)
            {
                if (pseudorandomDiceData.AgainSamePseudorandomResult)
                {
                    result = BattleDiceHelper.GetPseudorandomDiceRollValue(pseudorandomDiceData.PseudorandomResultList, maxDiceCheckValue, ShowType, CurRole, attr, skill, extra);
                }
                else
                {
                    result = BattleDiceHelper.GetPseudorandomDiceRollValue(pseudorandomDiceData.AgainPseudorandomResultList, maxDiceCheckValue, ShowType, CurRole, attr, skill, extra);
                }
            }
            else
            {
                result = BattleDiceHelper.GetPseudorandomDiceRollValue(pseudorandomDiceData.PseudorandomResultList, maxDiceCheckValue, ShowType, CurRole, attr, skill, extra);
            }
        }
        else if (IsAgain)
        {
            //如果不是第一次投骰，需要按照类型取对应的检定结果结果
            result = BattleDiceHelper.CalcAgainResultRoll(RollResult, diceData, ShowType, ShowType == EDiceShowType.None, greatSuccess, greateSPan);
        }
        // A single die returns straight away, and that path does not reach ClearTmpExDiceCount.
        // Only the pooled path below clears the temporary extra-dice count.
        if (fixedDiceResult == EDiceResult.None && extraDiceCount != 0)
        {
            RollValus.Add(result);

            // The pool is the base die plus abs(extraDiceCount) more dice. A negative count of -2
            // therefore gives 3 dice in total.
            for (int i = 0; i < Mathf.Abs(extraDiceCount); i++)
            {
                int num = BattleDiceHelper.GetRollVaule();
                if (pseudorandomDiceData != null && pseudorandomDiceData.IsPseudorandom)
                {
                    if (IsAgain)
                    {
                        //额外骰只能用再次投骰生成，不能用完全随机生成
                        if (pseudorandomDiceData.AgainSamePseudorandomResult)
                        {
                            num = BattleDiceHelper.GetPseudorandomDiceRollValue(pseudorandomDiceData.PseudorandomResultList, maxDiceCheckValue, ShowType, CurRole, attr, skill, extra);
                        }
                        else
                        {
                            num = BattleDiceHelper.GetPseudorandomDiceRollValue(pseudorandomDiceData.AgainPseudorandomResultList, maxDiceCheckValue, ShowType, CurRole, attr, skill, extra);
                        }
                    }
                    else
                    {
                        num = BattleDiceHelper.GetPseudorandomDiceRollValue(pseudorandomDiceData.PseudorandomResultList, maxDiceCheckValue, ShowType, CurRole, attr, skill, extra);
                    }
                }
                else if (IsAgain)
                {
                    // The final true argument marks this as an extra die for CalcAgainResultRoll,
                    // unlike the base die's reroll call above.
                    num = BattleDiceHelper.CalcAgainResultRoll(RollResult, diceData, ShowType, ShowType == EDiceShowType.None, greatSuccess, greateSPan, true);
                }
                RollValus.Add(num);
            }
        }
        else
        {
            return result;
        }

        //得出骰池数目后判断奖励骰还是惩罚骰，生成不同的检定值
        int checkValue = RollValus[0];
        for (int i = 0; i < RollValus.Count; i++)
        {
            int num = RollValus[i];
            if (extraDiceCount > 0)//奖励骰
            {
                if (num < checkValue)
                {
                    checkValue = num;//低数优先
                }
                IsRewardDice = true;
            }
            else//惩罚骰
            {
                if (num > checkValue)
                {
                    checkValue = num;//高数优先
                }
                IsRewardDice = false;
            }
        }
        BattleHelper.ClearTmpExDiceCount(checkRole, skill,attr,extra);
        return checkValue;
    }
    
    /// <summary>
    /// Works out the next reroll's luck cost and sets the buttons to match. It must run after each
    /// change to _restartCount, and Fresh's restart branch and OnClickRestar both call it.
    /// </summary>
    public void UpdateConsumeLuck()
    {
        _againConsume = BattleDiceHelper.GetConsumeLuck(_restartCount);
        if (CurRole.Data != null)
        {
            _againConsume += (int)CurRole.Data.GetSystemAttributeValue(ERoleSystemAttribute.AddDiceConsume);
        }
        if (CurRole.Data != null)
        {
            // A role with free rerolls left pays nothing for the first reroll only (while
            // _restartCount is 0). Any later reroll pays the full cost.
            if (CurRole.Data.NoConsumeLuckCount > 0 && _restartCount <= 0)
            {
                _againConsume = 0;
            }
        }
		// The button switch needs CurRole.Data, because GetExtraVaule reads luck from it.
		int luckValue = BattleHelper.GetExtraVaule(ERoleExtraAttribute.Luck, CurRole.Data);
        //有剩余再投骰，但幸运不足
        if (_againConsume > luckValue && !CurRole.IsTransferLuckCost)
        {
            Button_StartBtn.gameObject.SetActive(true);
            Button_AgineBtn.gameObject.SetActive(false);
            Image_LockImg.gameObject.SetActive(true);
            Text_StartTxt.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定界面幸运不足提示", "");//再次鉴定幸运不足请进入下一环节
            Button_StartBtn.onClick.RemoveAllListeners();
            SetStartColor(false);
        }
        else
        {
            // This branch does not change which buttons are visible. It relies on Fresh's restart
            // branch having shown the again button.
            Text_AgineTxt.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("整体检定重新检定", "");
            string consumeTipStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("幸运值变化提示", "");
            // The tip shows the current luck and the luck left after paying. For example, with
            // luck 30 and a cost of 10, the arguments are "30" and "20".
            Text_ConsumeTip.text = "※" + string.Format(consumeTipStr, luckValue.ToString(), (luckValue - _againConsume).ToString());
            Button_AgineBtn.onClick.RemoveAllListeners();
            Button_AgineBtn.onClick.AddListener(OnClickRestar);
        }
        
    }
    
    /// <summary>
    /// Greys out the start button and blocks raycasts on it when isShow is false. It only changes
    /// looks and hit-testing, and adds no listeners.
    /// </summary>
    public void SetStartColor(bool isShow)
    {
        if (isShow)
        {
            Button_StartBtn.GetComponent<Image>().raycastTarget = true;
            Button_StartBtn.GetComponent<Image>().color = Color.white;
            Text_StartTxt.color = Color.white;
        }
        else
        {
            Button_StartBtn.GetComponent<Image>().raycastTarget = false;
            Button_StartBtn.GetComponent<Image>().color = _disEnableColor;
            Text_StartTxt.color = _disEnableColor;
        }
    }

    /// <summary>
    /// 清理节点
    /// </summary>
    public void Clear()
    {
        // Returns each pooled child to the pool it came from. The lists are then emptied, so the
        // next Fresh starts with its own dice element at index 0.
        for (int i = 0; i < _skillElemenets.Count; i++)
        {
            Pool_SkillPool.Recycle(_skillElemenets[i].transform);
        }
        _skillElemenets.Clear();
        for (int i = 0; i < _diceElements.Count; i++)
        {
            Pool_DicePool.Recycle(_diceElements[i].transform);
        }
        _diceElements.Clear();
    }
    
    /// <summary>
    /// 设置选择框的高亮状态
    /// </summary>
    /// <param name="isSelect"></param>
    public void SetSelectState(bool isSelect)
    {
        // The highlight is shown in either mode. Only a choose-mode selection opens the detail
        // panel, and that call is started without await.
        Image_SelectImg.gameObject.SetActive(isSelect);
        if (ChooseModel)
        {
            if (isSelect)
            {
                ShowCheckDetailPanel();
            }
        }
    }
    /// <summary>
    /// 获取选择框的高亮状态
    /// </summary>
    public bool GetSelectState()
    {
        // Reports highlight visibility through the object's own active flag, so a hidden parent
        // does not change the result.
        return Image_SelectImg.gameObject.activeSelf;
    }

    /// <summary>
    /// 显示检定详情面板
    /// </summary>
    public async Task ShowCheckDetailPanel()
    {
        // The detail panel checks in the order attribute, then skill, then extra attribute, like
        // the check text in Fresh. The id is 0 when none is set.
        EDiceValueType CheckType = EDiceValueType.None;
        int SkillId = 0;
        MOD.CheckDetailAdditionalData addData = new MOD.CheckDetailAdditionalData();
        addData.IsSkillCheck = _curSkill != GamePlayEvent.EExploreSkill.None;
        addData.IsSkillCompareCheck = ShowType == EDiceShowType.SkillCompare || ShowType == EDiceShowType.DarkSkillCompare;
        if (_curAttr != EHeroAttribute.None)
        {
            CheckType = EDiceValueType.Attr;
            SkillId = (int)_curAttr;
        }
        else if (_curSkill != GamePlayEvent.EExploreSkill.None)
        {
            CheckType = EDiceValueType.Skill;
            SkillId = (int)_curSkill;
        }
        else if (_curExtra != ERoleExtraAttribute.None)
        {
            CheckType = EDiceValueType.ExtraAttr;
            SkillId = (int)_curExtra;
        }

        await PrefabSingleton<UICheckDetailPanel>.Instance.Open(CurRole, CheckType, SkillId, addData);
    }
    
    /// <summary>
    /// 关闭检定详情面板
    /// </summary>
    public void CloseCheckDetailPanel()
    {
        // Closes the detail panel only if it is open, so calling this when nothing is shown is
        // harmless.
        if(PrefabSingleton<UICheckDetailPanel>.Instance.IsOpen)
            PrefabSingleton<UICheckDetailPanel>.Instance.Close();
    }


    /// <summary>
    /// Reads through BattleHelper.GetCheckValue, not through the GetDiceCheckValue call that the
    /// rolls use, and passes no compare flag.
    /// </summary>
    public int GetCheckDiceValue()
    {
        return BattleHelper.GetCheckValue(CurRole,_curSkill,_curAttr,_curExtra);
    }

    /// <summary>
    /// 检查骰子中的检定数据是否一致
    /// </summary>
    public bool CheckDataSkill(GamePlayEvent.EExploreSkill skillType = GamePlayEvent.EExploreSkill.None,
        EHeroAttribute attrType = EHeroAttribute.None, ERoleExtraAttribute extraType = ERoleExtraAttribute.None)
    {
        // Returns true on the first non-None argument that equals the matching field. A None
        // argument never matches, so calling with no arguments returns false.
        if (skillType == _curSkill && skillType != GamePlayEvent.EExploreSkill.None)
        {
            return true;
        }

        if (attrType == _curAttr && attrType != EHeroAttribute.None)
        {
            return true;
        }

        if (extraType == _curExtra && extraType != ERoleExtraAttribute.None)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// The grey colour that SetStartColor(false) applies to the start button's image and text.
    /// </summary>
    private Color32 _disEnableColor = new Color32(170,170,170,255);

    /// <summary>
    /// 转换检定结果
    /// </summary>
    /// <param name="tarResult"></param>
    public void ChangeResult(EDiceResult tarResult)
    {

        // Forces an outcome and makes RollValue consistent with it by using CheckValue. For
        // example, with a CheckValue of 60, Success gives 59 and Fail gives 61. Only the fields
        // change: no text or dice element is redrawn, and None leaves RollValue as it was.
        RollResult = tarResult;
        switch (RollResult)
        {
            case EDiceResult.None:
                break;
            case EDiceResult.GreatSuccess:
                RollValue = 1;
                break;
            case EDiceResult.Success:
                RollValue = CheckValue - 1;
                break;
            case EDiceResult.Fail:
                RollValue = CheckValue + 1;
                break;
            case EDiceResult.GreatFail:
                RollValue = 100;
                break;
        }

    }
    /// <summary>
    /// Registers this element as the panel's active role element, leaving any further handling to
    /// UIMultipleDicePanel.
    /// </summary>
    public void OnSeleced()
	{
		PrefabSingleton<UIMultipleDicePanel>.Instance.ActiveRoleElement(this);
	}

    public void Awake()
    {
        // Each node is found by a fixed child name, and names with a slash sit under their button.
        // A missing child makes Find return null, and the GetComponent call on it then throws.
        Pool_SkillPool = gameObject.transform.Find("Pool_SkillPool").GetComponent<FastPrefabPool>();
        Pool_DicePool = gameObject.transform.Find("Pool_DicePool").GetComponent<FastPrefabPool>();
        Image_RoleBg = gameObject.transform.Find("Image_RoleBg").GetComponent<Image>();
        Image_HeadImg = gameObject.transform.Find("Image_HeadImg").GetComponent<Image>();
        Image_NameLineUp = gameObject.transform.Find("Image_NameLineUp").GetComponent<Image>();
        Text_NameTxt = gameObject.transform.Find("Text_NameTxt").GetComponent<Text>();
        Image_NameLineDown = gameObject.transform.Find("Image_NameLineDown").GetComponent<Image>();
        Text_CheckInfo = gameObject.transform.Find("Text_CheckInfo").GetComponent<Text>();
        Image_VS = gameObject.transform.Find("Image_VS").GetComponent<Image>();
        Text_NormarlResult = gameObject.transform.Find("Text_NormarlResult").GetComponent<Text>();
        Text_IconResult = gameObject.transform.Find("Text_IconResult").GetComponent<Text>();
        Image_ResultLine = gameObject.transform.Find("Image_ResultLine").GetComponent<Image>();
        Button_AgineBtn = gameObject.transform.Find("Button_AgineBtn").GetComponent<Button>();
        Text_AgineTxt = gameObject.transform.Find("Button_AgineBtn/Text_AgineTxt").GetComponent<Text>();
        Text_ConsumeTip = gameObject.transform.Find("Button_AgineBtn/Text_ConsumeTip").GetComponent<Text>();
        Button_StartBtn = gameObject.transform.Find("Button_StartBtn").GetComponent<Button>();
        Text_StartTxt = gameObject.transform.Find("Button_StartBtn/Text_StartTxt").GetComponent<Text>();
        Button_ChooseBtn = gameObject.transform.Find("Button_ChooseBtn").GetComponent<Button>();
        Text_ChooseTip = gameObject.transform.Find("Button_ChooseBtn/Text_ChooseTip").GetComponent<Text>();
        Image_LockImg = gameObject.transform.Find("Image_LockImg").GetComponent<Image>();
        Trans_SkillCheckGroup = gameObject.transform.Find("Trans_SkillCheckGroup").GetComponent<Transform>();
        Trans_DiceCheckGroup = gameObject.transform.Find("Trans_DiceCheckGroup").GetComponent<Transform>();
        Image_SelectImg = gameObject.transform.Find("Image_SelectImg").GetComponent<Image>();
    }
}
