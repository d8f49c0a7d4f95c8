/*
 * Runs the modal dice-check panel for percentile rolls. Roll handles a single check against a
 * difficulty, and RollCompare handles an opposed check between an attacker and a defender. Each
 * entry point computes thresholds and needle angles with _CalcResultVaule, picks a roll (fixed
 * result, pseudorandom list, caller override or random) and classifies it. It then waits frame by
 * frame until Close clears IsOpen, and only then fires check-over events, buffs and career
 * effects. Bonus or penalty dice add rolls and keep the lowest or highest. The luck-paid reroll
 * path (_OnClickAgain) reuses the same shared fields, so thresholds, rolls and results are
 * recomputed in that order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Game.FixedSkill;

[ResourceConfig("UI/Prefabs/UIDicePanel/UIDicePanel", false)]
[AsyncLoadEnable(false)]
public class UIDicePanel : PrefabSingleton<UIDicePanel>
{
    /// <summary>
    /// Why the reroll button is unavailable. _CheckAgainBtnTouch sets the mode; _OnClickAgain acts
    /// only in None, and _GetLuckTipStr picks the tooltip text from it.
    /// </summary>
    private enum EConsumeMode
    {
        /// <summary>
        /// Reroll allowed: looping is enabled and the role has enough luck or can transfer the
        /// cost.
        /// </summary>
        None,
        /// <summary>
        /// Rerolling is not enabled for this check, because the caller passed isLoop false or the
        /// role has the CannotUseLuck tag.
        /// </summary>
        NotLoop,
        /// <summary>
        /// Looping is enabled but current luck is below _againConsume and the cost cannot be
        /// transferred.
        /// </summary>
        NotLuck
    }

    /// <summary>
    /// How many extra dice go into the start group. With six penalty dice, indices 0 to 3 are
    /// allocated from Pool_StartDice and indices 4 and 5 from Pool_EndDice.
    /// </summary>
    private int _diceShowCount = 4;

    /// <summary>
    /// Lowest die face. It is printed as the fixed right-hand label and, in modes without great
    /// success, it is the first success value.
    /// </summary>
    private int _greatSucMinVaule = 1;

    /// <summary>
    /// Highest die face. It is printed as the left-hand label and is the end of the scale used when
    /// dividing the great-fail arc.
    /// </summary>
    private int _greatFailMaxVaule = 100;

    /// <summary>
    /// Current display mode. The angle, text and roll helpers all read it, so it has to be set (in
    /// _OpenToTarTypeDisplay or RollCompare) before they run.
    /// </summary>
    private EDiceShowType _panelType;

    /// <summary>
    /// Which side of an opposed dark check is hidden. None hides both sides; LeftDark hides the
    /// attacker; RightDark hides the defender.
    /// </summary>
    private EDarkType _darkType;

    /// <summary>
    /// Single-check data, or the attacker in an opposed check. Every threshold, reroll-cost and
    /// event helper reads its Source.
    /// </summary>
    private CheckDiceData _checkData;

    /// <summary>
    /// Defender data for opposed checks. Roll does not touch it, so outside RollCompare it still
    /// holds the previous compare's data.
    /// </summary>
    private CheckDiceData _combatData;

    /// <summary>
    /// Roll summaries for the attacker and defender of an opposed check. They are rebuilt in
    /// SetResultImage or _SkillRestltReward and nulled by _ClearRewardData when a new roll starts.
    /// </summary>
    public AvgDiceCollectData CheckRoleCollect;

    public AvgDiceCollectData CombatRoleCollect;

    /// <summary>
    /// Result of the single check or of the attacker. IsSuccess, event payloads and the reroll
    /// helpers read it.
    /// </summary>
    public EDiceResult CurrentResult;

    /// <summary>
    /// Defender result in an opposed check. Ties with CurrentResult go to the defender in
    /// _CalcCombatResult and in RollCompare's buff comparison.
    /// </summary>
    public EDiceResult DefResult;

    /// <summary>
    /// Attacker result from before the latest opposed reroll. _AgainSkillRoll sets it,
    /// _CreatRewardDice passes it to GetAgainCombatRoll, and Close resets it to None.
    /// </summary>
    private EDiceResult _upAtkResult;

    /// <summary>
    /// Difficulty required in a single check. _CalcNoneResult compares the roll's level against it,
    /// and _SetResultText uses it to decide when to name a great success.
    /// </summary>
    private EDiceResult _checkDiff;

    /// <summary>
    /// Replaced with a new empty list at the start of every Roll and RollCompare.
    /// </summary>
    public List<RoleExDiceRecordData> RoleExDiceRecords = new List<RoleExDiceRecordData>();

    /// <summary>
    /// Scratch list filled by _CalcCheckDataValue with the base roll and the hidden extra rolls.
    /// Each call clears it, so callers copy it into RollLists before making the next call.
    /// </summary>
    private List<int> _allRollValue = new List<int>();

    /// <summary>
    /// Set by SetSanCheckText and cleared by Close. While it is set, Roll shows the SAN layout and
    /// hides the difficulty line.
    /// </summary>
    private bool _isSanCheck;

    /// <summary>
    /// Attacker wins the opposed check. It is true only when the attacker's result level is
    /// strictly above the defender's.
    /// </summary>
    public bool IsCombatVec;

    /// <summary>
    /// Single check passed. It is true when the roll's level is at least the required difficulty's
    /// level.
    /// </summary>
    public bool IsCheckVec;

    /// <summary>
    /// True from the moment a roll starts until Close. Roll and RollCompare poll it each frame
    /// before firing their after-check events.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// Duration in seconds of the DOTween needle rotation started by _PlayRotaAnim.
    /// </summary>
    public float RotaTime;

    /// <summary>
    /// Luck cost of the next reroll. It starts as GetConsumeLuck(0) plus the role's AddDiceConsume
    /// attribute, or 0 if the role has free-luck uses, and UpdataAgainCunsume recomputes it after
    /// each reroll.
    /// </summary>
    private int _againConsume;

    /// <summary>
    /// Rerolls completed in the current check. It is still 0 while the first reroll runs, which is
    /// how FirstAgainLuck effects are detected.
    /// </summary>
    private int _restartCount;

    private bool _isCanTouch;

    /// <summary>
    /// Reroll permission for this check: the caller's isLoop flag combined with the absence of the
    /// CannotUseLuck tag on the rolling role.
    /// </summary>
    private bool _isLoopRoll;

    /// <summary>
    /// Animators cached in Initialize from the single-dice and opposed-dice groups; their speed
    /// follows the game-settings dice speed.
    /// </summary>
    private Animator _skillAnim;

    private Animator _combatAnim;

    /// <summary>
    /// Two-state image switches for the side and main range frames. Index 1 marks ranges that are
    /// disabled or hidden (dark modes and the NotBig ends), and index 0 marks ranges in use.
    /// </summary>
    private UIImageSwitch _subLeftSwitch;

    private UIImageSwitch _subRightSwitch;

    private UIImageSwitch _mainSwitch;

    /// <summary>
    /// Set only by _CheckAgainBtnTouch and reset to None by Close.
    /// </summary>
    private EConsumeMode _consumeMode;

    /// <summary>
    /// Set when the pointer enters the reroll button, cleared on exit, on continue and on reroll.
    /// </summary>
    private bool _canShowTips;

    public Vector3 TipsOffest;

    /// <summary>
    /// Final kept roll of a single check, from 1 to 100. The display turns 100 into 00.
    /// </summary>
    public int RollResultValue;

    /// <summary>
    /// Needle angles in degrees about Z. Great fail spans -94 down to -138, the plain success and
    /// fail arc spans 85 down to -85, and great success spans 94 up to 138. Each band is stored as
    /// its two ends.
    /// </summary>
    private float _greatFailAngleMax = -94f;

    private float _greafFailAngleMin = -138f;

    private float _failAngleMax = -85f;

    private float _sucAngleMin = 85f;

    private float _greatSucAngleMax = 138f;

    private float _greatSucAngleMin = 94f;

    /// <summary>
    /// Opposed-check layout: difficult success occupies 55 to 85, and the ordinary success and fail
    /// arc starts at 44 instead of 85, leaving room for the difficult band.
    /// </summary>
    private float _skillDiffSucMin = 55f;

    private float _skillDiffSucMax = 85f;

    private float _skillSucMin = 44f;

    /// <summary>
    /// Attacker and defender rolls of an opposed check. SetSkillRollValue may overwrite them from
    /// outside, which is why RollCompare recomputes results when they change.
    /// </summary>
    private int _skillRollAtkVaule;

    private int _skillRollDefVaule;

    /// <summary>
    /// Net extra-dice count for the side being shown: positive means that many bonus dice, negative
    /// that many penalty dice, and zero means none.
    /// </summary>
    private int _diffCount;

    /// <summary>
    /// Extra-dice counts for attacker and defender, stored by _CheckSkillEnterRewardMode.
    /// </summary>
    private int _diffAtkCount;

    private int _diffDefCount;

    /// <summary>
    /// Pooled dice elements: the main die plus up to _diceShowCount start dice and any further end
    /// dice. _ClearAllRewardDice returns them to their pools.
    /// </summary>
    private UIRewardDiceElement _mainDice;

    private List<UIRewardDiceElement> _startDiceList;

    private List<UIRewardDiceElement> _endDiceList;

    /// <summary>
    /// Copied into the summary of the side whose extra dice were rolled hidden by
    /// _CalcCheckDataValue.
    /// </summary>
    private bool _npcIsRewardDice;

    /// <summary>
    /// The main roll first, then each extra roll in creation order. The kept value is the minimum
    /// for bonus dice and the maximum for penalty dice.
    /// </summary>
    public List<int> TarRollValueList;

    /// <summary>
    /// True when the extra dice are bonus dice, meaning the lowest roll is kept.
    /// </summary>
    public bool IsRewardDice;

    /// <summary>
    /// Thresholds for the side last passed to _CalcResultVaule. Rolls up to _greatSucVaule are
    /// great successes and up to _difSucVaule difficult successes; _sucCheckVaule is the first
    /// plain-success value, _failCheckVaule the last plain-fail value and _greatFailVaule the first
    /// great-fail value.
    /// </summary>
    private int _greatSucVaule;

    private int _difSucVaule;

    private int _greatFailVaule;

    private int _sucCheckVaule;

    private int _failCheckVaule;

    /// <summary>
    /// Arc widths in degrees. _CalcAngeRange computes them once from the constant angle fields.
    /// </summary>
    private float _greatFailRange;

    private float _sucRange;

    private float _greatSucRange;

    private float _skillDifSucRange;

    private float _skillSunRange;

    /// <summary>
    /// Degrees per roll point in each band. _CalcResultVaule sets them and the two angle helpers
    /// multiply them by a point offset.
    /// </summary>
    private float _greatFailDelta;

    private float _sucDelta;

    private float _greatSucDelta;

    private float _skillDifSucDelta;

    /// <summary>
    /// Final needle angles. The defender's angle has 180 subtracted because its needle faces the
    /// opposite side of the dial.
    /// </summary>
    private float _atkPointTarAngel;

    private float _defPointTarAngel;

    /// <summary>
    /// The pool and widget references below are reassigned in Awake by hierarchy path, so inspector
    /// values are replaced at load time.
    /// </summary>
    public FastPrefabPool Pool_MainDice;

    public FastPrefabPool Pool_StartDice;

    public FastPrefabPool Pool_EndDice;

    public Animator Anim_Content;

    public Image Image_maskBg;

    public Transform Trans_DiceCheckBg;

    public Transform Trans_DiceCheckPointer3;

    public Transform Trans_PointRota3;

    public Transform Trans_DiceCheckPointer4;

    public Transform Trans_PointRota4;

    public Transform Trans_DiceCheckFrame;

    public Transform Trans_MainFrame;

    public Image Image_BlueFrame;

    public Image Image_BlackFrame;

    public Transform Trans_SubFrame1;

    public Image Image_BlueSubFrameLeft;

    public Image Image_BlackSubFrameLeft;

    public Transform Trans_SubFrame2;

    public Image Image_BlueSubFrameRight;

    public Image Image_BlackSubFrameRight;

    public Transform Trans_HardCheckFrame;

    public Image Image_BlueFrame_1;

    public Image Image_BlueFrame_2;

    public Image Image_BlackFrame_1;

    public Image Image_BlackFrame_2;

    public Transform Trans_SubCountState1;

    public Text Text_MaxCountLeftTwo;

    public Text Text_MinCountRightTwo;

    public Transform Trans_SubCountState2;

    public Text Text_MaxCountLeftOne;

    public Text Text_MinCountRightOne;

    public Transform Trans_SubCountState3;

    public Text Text_HardCount;

    public Transform Trans_CheckDiceContent;

    public Transform Trans_CheckAlone;

    public Transform Trans_AloneDice1;

    public Text Text_AloneCountLeft;

    public Transform Trans_AloneDice2;

    public Text Text_AloneCountRight;

    public Transform Trans_CheckAgainst;

    public Transform Trans_MyDice;

    public Transform Trans_MyAgainstDice1;

    public Text Text_AgainstCountLeft;

    public Transform Trans_MyAgainstDice2;

    public Text Text_AgainstCountRight;

    public Transform Trans_EnemyDice;

    public Transform Trans_NpcAgainstDice1;

    public Text Text_AgainstCountOne;

    public Transform Trans_NpcAgainstDice2;

    public Text Text_AgainstCountTwo;

    public Transform Trans_CheckInfoContent;

    public Transform Trans_CheckTargetBg;

    public Text Text_CheckTarget;

    public Text Text_CheckDiff;

    public Transform Trans_SanCheckLayout;

    public Text Text_SanCheckSucText;

    public Text Text_SanCheckFailText;

    public Transform Trans_CheckResultBg;

    public Text Text_CheckResult;

    public Transform Trans_PlayerSkillAnchorPoint;

    public Transform Trans_PlayerSkillCount;

    public Text Text_RoleSkillCount;

    public Transform Trans_EnemySkillAnchorPoint;

    public Transform Trans_EnemySkillCount;

    public Text Text_CombatSkillCount;

    public Transform Trans_ButtonContent;

    public Button Button_CheckAgain;

    public Image Image_CheckAgain;

    public Text Text_AgainTxt;

    public Text Text_TipsAgainText;

    public Image Image_AgainFrame;

    public Button Button_CheckContinue;

    public Text Text_ContiueTxt;

    public Image Image_ContinueFrame;

    public Transform Trans_LeftReward;

    public Transform Trans_RightReward;

    public Button Button_RewadInfoSwitch;

    public Text Text_DiceNameTxt;

    public Transform Trans_RewadDiceInfo;

    public Transform Trans_MainDicePoint;

    public Transform Trans_StartGroup;

    public Transform Trans_EndGroup;

    public Button Button_FirstSelectBtn;

    /// <summary>
    /// Set whenever the reroll or continue highlight frame is activated. ShowFirstSelectUI reads it
    /// to tell whether the player has already navigated with keys.
    /// </summary>
    private bool UseKeySelectBtn;

    /// <summary>
    /// Compares levels rather than enum values, so any result ranked at or above Success counts,
    /// including great and difficult success.
    /// </summary>
    public bool IsSuccess => BattleHelper.GetLevel(CurrentResult) >= BattleHelper.GetLevel(EDiceResult.Success);

    /// <summary>
    /// One-time setup: caches components, hides the content, wires the continue, hover and reroll
    /// handlers, and precomputes arc widths.
    /// </summary>
    protected override void Initialize()
    {
        // Cached once here because every roll toggles animator speed and switch images through
        // these references.
        _skillAnim = Trans_CheckAlone.GetComponent<Animator>();
        _combatAnim = Trans_CheckAgainst.GetComponent<Animator>();
        _subLeftSwitch = Trans_SubFrame1.GetComponent<UIImageSwitch>();
        _subRightSwitch = Trans_SubFrame2.GetComponent<UIImageSwitch>();
        _mainSwitch = Trans_MainFrame.GetComponent<UIImageSwitch>();
        // The content stays hidden until a roll opens it, and the mask is switched on separately
        // in Roll and RollCompare.
        Anim_Content.gameObject.SetActive(value: false);
        Anim_Content.transform.Find("Image_maskBg").gameObject.SetActive(value: false);
        Button_CheckContinue.onClick.AddListener(OnClickEnter);
        _startDiceList = new List<UIRewardDiceElement>();
        _endDiceList = new List<UIRewardDiceElement>();
        TarRollValueList = new List<int>();
        GameHelper.SetLocalization(Text_DiceNameTxt, "奖惩骰");
        // Hovering the reward-dice button shows the reward-dice info panel, and leaving it hides
        // the panel again; Uninitialize removes this registration.
        InputListenerManager.RegisterSelectEvent(Button_RewadInfoSwitch.gameObject, new InputCallback
        {
            PointEnterCallBack = delegate
            {
                ActiveRewardInfo(active: true);
            },
            PointExitCallBack = delegate
            {
                ActiveRewardInfo(active: false);
            }
        }, InputListenerManager.PriorityType.UITigger);
        // Arc widths depend only on the constant angle fields, so computing them once here is
        // enough for every later threshold calculation.
        _CalcAngeRange();
        _RegisterAgainBtn();
    }

    /// <summary>
    /// Unregisters the hover handler added in Initialize, after the base teardown runs.
    /// </summary>
    protected override void Uninitialize()
    {
        base.Uninitialize();
        InputListenerManager.UnSelectRegister(Button_RewadInfoSwitch.gameObject);
    }

    /// <summary>
    /// Arc widths are differences of the angle fields: great fail -94 - (-138) = 44, success 85 to
    /// -85 gives -170, great success 138 - 94 = 44, difficult success 85 - 55 = 30, and the opposed
    /// success arc -85 - 44 = -129. The negative widths make the needle turn clockwise as the roll
    /// grows.
    /// </summary>
    private void _CalcAngeRange()
    {
        _greatFailRange = _greatFailAngleMax - _greafFailAngleMin;
        _sucRange = _failAngleMax - _sucAngleMin;
        _greatSucRange = _greatSucAngleMax - _greatSucAngleMin;
        _skillDifSucRange = _skillDiffSucMax - _skillDiffSucMin;
        _skillSunRange = _failAngleMax - _skillSucMin;
    }

    /// <summary>
    /// Shows or hides the reward-dice explanation. It is driven by hover and forced off in Close.
    /// </summary>
    public void ActiveRewardInfo(bool active)
    {
        Trans_RewadDiceInfo.gameObject.SetActive(active);
    }

    /// <summary>
    /// Wires hover and click on the reroll button. The trigger list is replaced and the click
    /// listeners removed first, so calling it again never stacks duplicate handlers.
    /// </summary>
    private void _RegisterAgainBtn()
    {
        // Reuses an EventTrigger already on the button and adds one only when none exists.
        EventTrigger eventTrigger = Button_CheckAgain.gameObject.GetComponent<EventTrigger>();
        if (eventTrigger == null)
        {
            eventTrigger = Button_CheckAgain.gameObject.AddComponent<EventTrigger>();
        }
        eventTrigger.triggers = new List<EventTrigger.Entry>();
        EventTrigger.Entry pointerEnterEntry = new EventTrigger.Entry();
        pointerEnterEntry.eventID = EventTriggerType.PointerEnter;
        pointerEnterEntry.callback.AddListener(delegate
        {
            _EnterAgainClick();
        });
        EventTrigger.Entry pointerExitEntry = new EventTrigger.Entry();
        pointerExitEntry.eventID = EventTriggerType.PointerExit;
        pointerExitEntry.callback.AddListener(delegate
        {
            _ExitAgainClick();
        });
        eventTrigger.triggers.Add(pointerEnterEntry);
        eventTrigger.triggers.Add(pointerExitEntry);
        Button_CheckAgain.onClick.RemoveAllListeners();
        Button_CheckAgain.onClick.AddListener(delegate
        {
            OnAgainClick();
        });
    }

    /// <summary>
    /// Plays the button sound, then starts the async reroll. The reroll does nothing unless
    /// _consumeMode is None.
    /// </summary>
    public void OnAgainClick()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _OnClickAgain();
    }

    /// <summary>
    /// Must be called before Roll: the flag set here is what makes Roll show the SAN layout and
    /// hide the difficulty text. Close clears the flag.
    /// </summary>
    public void SetSanCheckText(string sucCheckText, string failCheckText)
    {
        _isSanCheck = true;
        // A single DiceValueData is refreshed twice, once for the success text and once for the
        // failure text, before each is formatted into its localized template.
        DiceValueData diceValueData = new DiceValueData();
        diceValueData.FreshDiceValue(sucCheckText);
        Text_SanCheckSucText.text = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("成功扣除提示"), diceValueData.GetShowValueString());
        diceValueData.FreshDiceValue(failCheckText);
        Text_SanCheckFailText.text = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("失败扣除提示"), diceValueData.GetShowValueString());
    }

    /// <summary>
    /// Clears only the two texts; the SAN flag is cleared by Close.
    /// </summary>
    public void CleanSanCheckText()
    {
        Text_SanCheckFailText.text = "";
        Text_SanCheckSucText.text = "";
    }

    /// <summary>
    /// Single check. It resolves the roll immediately, shows it, waits until Close, and then fires
    /// the after-check events. A check difficulty of None, or a panel that is already open, makes
    /// it return without doing anything.
    /// </summary>
    public async Task Roll(EDiceShowType rollType, CheckDiceData chekData, bool isLoop = false, EDiceResult checkDiff = EDiceResult.Success, int setVaule = -1, PseudorandomDiceResultData pseudorandomDiceData = null)
    {
        if (IsOpen || checkDiff == EDiceResult.None)
        {
            return;
        }
        // Clears the current UI selection and closes an open detail tooltip so that neither stays
        // on top of the modal panel.
        UIHelper.ClearCurObj();
        if (PrefabSingleton<UIDetailedTipPanel>.HasInstance && PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }
        ActiveAgainFrame(active: false);
        ActiveCountinueFrame(active: false);
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(base.gameObject);
        // Rerolling is allowed unless a skill roll's role (the check source, or the scene hero
        // when there is no source) has the CannotUseLuck tag. Non-skill rolls are not restricted
        // here.
        bool isCanShowAgain = true;
        RoleExDiceRecords = new List<RoleExDiceRecordData>();
        if (chekData != null && chekData.RollType == EDiceValueType.Skill)
        {
            BattleRole roleData = ((chekData.Source != null) ? chekData.Source : BattleHelper.SceneHeroInfo);
            isCanShowAgain = !roleData.HaveRoleTag(ERoleTag.CannotUseLuck);
        }
        // A check value of zero or less is raised to 1 (for example -5 becomes 1) before
        // thresholds and the anchor angle are computed from it.
        if (chekData != null && chekData.CheckValue <= 0)
        {
            chekData.CheckValue = 1;
        }
        // The first reroll cost is the base cost for zero restarts plus the role's AddDiceConsume
        // system attribute.
        _restartCount = 0;
        _againConsume = BattleDiceHelper.GetConsumeLuck(_restartCount);
        if (chekData.Source != null)
        {
            if (chekData.Source.Data != null)
            {
                _againConsume += (int)chekData.Source.Data.GetSystemAttributeValue(ERoleSystemAttribute.AddDiceConsume);
            }
            // A fixed result registered on the role for this attribute or skill overrides the
            // random roll in _GetFinalRollValue.
            FixedDiceResultData.FixedResultElement fixedDiceElement = chekData.Source.GetFixedDiceElement(chekData.RoleAttr, chekData.CheckSkill, chekData.HeroAttr);
            if (fixedDiceElement != null)
            {
                chekData.FixedResult = fixedDiceElement.FixedResult;
            }
        }
        // If the role has free-luck uses left, the first reroll is free. UpdataAgainCunsume does
        // not apply this zeroing, so later rerolls are priced normally.
        if (chekData.Source != null && chekData.Source.Data != null && chekData.Source.Data.NoConsumeLuckCount > 0)
        {
            _againConsume = 0;
        }
        if (chekData != null)
        {
            chekData.PseudorandomDiceData = pseudorandomDiceData;
        }
        // Resets the extra-dice count and the reward data before IsOpen is set, so summaries from
        // the previous check cannot leak into this one.
        _diffCount = 0;
        _ClearRewardData();
        IsOpen = true;
        Anim_Content.transform.Find("Image_maskBg").gameObject.SetActive(value: true);
        _checkDiff = checkDiff;
        BattleDiceHelper.LimitCheckSkillValue(chekData);
        _checkData = chekData;
        // Thresholds must exist before _OpenToTarTypeDisplay, because its labels and anchor angle
        // print and use them.
        _CalcResultVaule(_checkData.CheckValue, rollType, chekData.Source, _checkData.RoleAttr, _checkData.CheckSkill, _checkData.HeroAttr);
        // Also sets _panelType, which _GetFinalRollValue reads for pseudorandom rolls on the next
        // lines.
        _OpenToTarTypeDisplay(rollType);
        // Computed after the display so _CheckAgainBtnTouch sees the final permission when the
        // result is shown.
        _isLoopRoll = isLoop && isCanShowAgain;
        Button_CheckContinue.gameObject.SetActive(value: false);
        Button_CheckAgain.gameObject.SetActive(value: false);
        // The difficulty line is hidden for SAN checks and for the plain Success difficulty, and
        // it is shown only for harder or easier targets.
        Trans_SanCheckLayout.gameObject.SetActive(_isSanCheck);
        Text_CheckDiff.gameObject.SetActive(!_isSanCheck && checkDiff != EDiceResult.Success);
        // Precedence: a fixed result, then a positive pseudorandom value, then a uniform roll. A
        // positive setVaule overrides all of them; 0 or -1 leaves the roll alone.
        int rollValue = _GetFinalRollValue(chekData);
        if (setVaule > 0)
        {
            rollValue = setVaule;
        }
        RollResultValue = rollValue;
        if (_checkData.Source != null)
        {
            // Equipment effects run after the roll is chosen and before the digits and result are
            // computed, so any state they change is included in the classification.
            await _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreRollComplete);
        }
        _SetRollText(rollValue);
        // A nonzero count sends the check down the extra-dice path instead of classifying the
        // single roll.
        _diffCount = _checkData.GetExDiceCount(true);
        // Plain path: the result, needle target and pass flag come straight from the one roll, and
        // the continue button is shown at once.
        if (_diffCount == 0)
        {
            _CheckAgainBtnTouch();
            Button_CheckContinue.gameObject.SetActive(value: true);
            CurrentResult = BattleDiceHelper.CalcNormalRoll(chekData.Source, rollValue, _checkData.CheckValue, _panelType, _checkData.RoleAttr, _checkData.CheckSkill, _checkData.HeroAttr);
            if (_checkData.Source != null)
            {
                // A level above 1 counts as a success for the equipment calc triggers, so any
                // result that ranks above 1 fires ExploreCalcSuc.
                if (BattleHelper.GetLevel(CurrentResult) > 1)
                {
                    await _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreCalcSuc);
                }
                else
                {
                    await _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreCalcFail);
                }
            }
            _atkPointTarAngel = _CalcBigPointAngle(CurrentResult, RollResultValue);
            // Compared against the required difficulty: with difficulty DiffSuc, a plain Success
            // fails and a great success passes.
            IsCheckVec = _CalcNoneResult(CurrentResult, checkDiff);
            _SetResultText(IsCheckVec);
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.RollDice);
            Singleton<GameRecordManager>.Instance.AddGameRecord(chekData, null, null, CurrentResult);
        }
        else
        {
            // Extra-dice path: the result text stays blank until SetResultImage, the dice are laid
            // out, the kept roll replaces RollResultValue, and the temporary extra dice are
            // cleared after being counted.
            Text_CheckResult.text = "";
            Button_RewadInfoSwitch.gameObject.SetActive(value: true);
            _CreatRewardDice(_checkData);
            _CalcTarResultVaule(TarRollValueList, IsRewardDice);
            _SetRollText(RollResultValue);
            _checkData.ClearExTempDice();
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.RollDice);
        }
        // Holds the caller here until Close clears IsOpen. Continue (OnClickEnter) calls Close, so
        // every after-check event below waits for the player.
        while (IsOpen)
        {
            await new WaitForEndOfFrame();
        }
        // The check-over event carries the final CurrentResult, which includes any reroll made
        // while the panel was open.
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.SkillCheckOver, _checkData.Source, (int)chekData.RollType, chekData.RollId, (int)CurrentResult);
        if (chekData.Source != null)
        {
            // For a single check the buff and career triggers receive false and None, because
            // there is no opposing side to compare against.
            BuffEventData.DiceCheckElement diceElement = new BuffEventData.DiceCheckElement
            {
                Attr = chekData.RoleAttr,
                CheckSkill = chekData.CheckSkill,
                ExtraAttr = chekData.HeroAttr,
                CheckResult = CurrentResult
            };
            await chekData.Source.TriggerBuffs(EBuffTriggerType.AfterDiceCheck, diceElement, false, EDiceResult.None);
            await CareerHelper.TriggerCareerFocusSkillEffect(chekData.Source, ECareerEffectTrigger.AfterDiceCheck, diceElement, false, EDiceResult.None);
            if (chekData.RollType == EDiceValueType.Skill)
            {
                await chekData.Source.TriggerEquipItemsEffect(ESkillTriggerType.UseSkill);
            }
        }
    }

    /// <summary>
    /// Picks the kept roll among the main and extra dice and classifies it. For example, with
    /// RollResultValue 40 and the list [40, 12, 73], bonus dice keep 12 and penalty dice keep 73.
    /// An empty or null list leaves everything unchanged.
    /// </summary>
    private void _CalcTarResultVaule(List<int> rollValueList, bool isReward)
    {
        if (rollValueList == null || rollValueList.Count <= 0)
        {
            return;
        }
        // Starts from the main roll, so the kept value can never be worse than it for bonus dice
        // or better than it for penalty dice.
        int keptRoll = RollResultValue;
        for (int i = 0; i < rollValueList.Count; i++)
        {
            if (rollValueList[i] > keptRoll && !isReward)
            {
                keptRoll = rollValueList[i];
            }
            if (rollValueList[i] < keptRoll && isReward)
            {
                keptRoll = rollValueList[i];
            }
        }
        // The kept roll is classified with the same thresholds used for the plain path.
        CurrentResult = BattleDiceHelper.CalcNormalRoll(_checkData.Source, keptRoll, _checkData.CheckValue, _panelType, _checkData.RoleAttr, _checkData.CheckSkill, _checkData.HeroAttr);
        RollResultValue = keptRoll;
        if (_checkData.Source != null)
        {
            // These equipment triggers are started without being awaited, so this method stays
            // synchronous for its callers.
            _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreRollComplete);
        }
        if (_checkData.Source != null)
        {
            if (BattleHelper.GetLevel(CurrentResult) > 1)
            {
                _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreCalcSuc);
            }
            else
            {
                _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreCalcFail);
            }
        }
        // The needle target and pass flag follow the kept roll, not the main roll.
        _atkPointTarAngel = _CalcBigPointAngle(CurrentResult, keptRoll);
        IsCheckVec = _CalcNoneResult(CurrentResult, _checkDiff);
    }

    /// <summary>
    /// Opposed check. Both sides roll against their own thresholds, the attacker wins only on a
    /// strictly higher level, and the after-check events fire after Close. It returns immediately
    /// while a check is already open.
    /// </summary>
    public async Task RollCompare(EDiceShowType rollType, CheckDiceData atkRole, CheckDiceData defRole, bool isLoop, EDarkType darkType = EDarkType.None, int setRoleVaule = -1, int setNpcVaule = -1, PseudorandomDiceResultData atkPseudorandomDiceData = null, PseudorandomDiceResultData defPseudorandomDiceData = null)
    {
        if (IsOpen)
        {
            return;
        }
        UIHelper.ClearCurObj();
        // Animator speeds follow the dice speed setting when the settings panel exists and default
        // to 1 otherwise.
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            Anim_Content.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
            _skillAnim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
        }
        else
        {
            Anim_Content.speed = 1f;
            _skillAnim.speed = 1f;
        }
        // Turning the content off and on again restarts its Animator from the entry state for this
        // new check.
        Anim_Content.gameObject.SetActive(value: false);
        Anim_Content.gameObject.SetActive(value: true);
        ActiveAgainFrame(active: false);
        ActiveCountinueFrame(active: false);
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(base.gameObject);
        bool isCanShowAgain = true;
        RoleExDiceRecords = new List<RoleExDiceRecordData>();
        // Only the attacker's role can forbid rerolls; the defender branch below evaluates its
        // role without using it.
        if (atkRole != null && atkRole.RollType == EDiceValueType.Skill && !atkRole.UsShopConfig)
        {
            BattleRole roleData = ((atkRole.Source != null) ? atkRole.Source : BattleHelper.SceneHeroInfo);
            isCanShowAgain = !roleData.HaveRoleTag(ERoleTag.CannotUseLuck);
        }
        if (defRole != null && defRole.RollType == EDiceValueType.Skill && !defRole.UsShopConfig)
        {
            _ = ((defRole.Source != null) ? defRole.Source : BattleHelper.SceneHeroInfo);
        }
        // Each side gets its own pseudorandom data and fixed result, looked up with that side's
        // attribute and skill keys.
        if (atkRole != null)
        {
            atkRole.PseudorandomDiceData = atkPseudorandomDiceData;
            if (atkRole.Source != null)
            {
                FixedDiceResultData.FixedResultElement atkFixedDiceElement = atkRole.Source.GetFixedDiceElement(atkRole.RoleAttr, atkRole.CheckSkill, atkRole.HeroAttr);
                if (atkFixedDiceElement != null)
                {
                    atkRole.FixedResult = atkFixedDiceElement.FixedResult;
                }
            }
        }
        if (defRole != null)
        {
            defRole.PseudorandomDiceData = defPseudorandomDiceData;
            if (defRole.Source != null)
            {
                FixedDiceResultData.FixedResultElement defFixedDiceElement = defRole.Source.GetFixedDiceElement(defRole.RoleAttr, defRole.CheckSkill, defRole.HeroAttr);
                if (defFixedDiceElement != null)
                {
                    defRole.FixedResult = defFixedDiceElement.FixedResult;
                }
            }
        }
        // Reroll cost follows the attacker's role, because the attacker pays for opposed rerolls.
        _restartCount = 0;
        _againConsume = BattleDiceHelper.GetConsumeLuck(_restartCount);
        if (atkRole.Source != null && atkRole.Source.Data != null)
        {
            _againConsume += (int)atkRole.Source.Data.GetSystemAttributeValue(ERoleSystemAttribute.AddDiceConsume);
        }
        if (atkRole.Source != null && atkRole.Source.Data != null && atkRole.Source.Data.NoConsumeLuckCount > 0)
        {
            _againConsume = 0;
        }
        _diffAtkCount = 0;
        _diffDefCount = 0;
        _ClearRewardData();
        // The panel type is stored here, before any threshold or angle helper reads it.
        IsOpen = true;
        _darkType = darkType;
        _panelType = rollType;
        Anim_Content.transform.Find("Image_maskBg").gameObject.SetActive(value: true);
        // Both sides' values are limited and then raised to at least 1, mirroring the single-check
        // path.
        BattleDiceHelper.LimitCheckSkillValue(atkRole);
        BattleDiceHelper.LimitCheckSkillValue(defRole);
        _checkData = atkRole;
        _combatData = defRole;
        if (atkRole != null && atkRole.CheckValue <= 0)
        {
            atkRole.CheckValue = 1;
        }
        if (defRole != null && defRole.CheckValue <= 0)
        {
            defRole.CheckValue = 1;
        }
        _isLoopRoll = isLoop && isCanShowAgain;
        Trans_SanCheckLayout.gameObject.SetActive(value: false);
        Text_CheckDiff.gameObject.SetActive(value: false);
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.RollDice);
        // Defender first: thresholds for the defender, then the defender's roll and result. The
        // attacker's thresholds are computed afterwards and remain stored in the shared fields
        // once this block finishes.
        _CalcResultVaule(_combatData.CheckValue, _panelType, defRole.Source, _combatData.RoleAttr, _combatData.CheckSkill, _combatData.HeroAttr);
        int defRollValue = _GetFinalRollValue(defRole);
        if (setNpcVaule > 0)
        {
            defRollValue = setNpcVaule;
        }
        _skillRollDefVaule = defRollValue;
        // DefResult is assigned together with the local copy so that the event code after Close
        // reads the same value.
        EDiceResult defResult = (DefResult = _CalcCombatRoll(_skillRollDefVaule, defRole.CheckValue));
        _CalcResultVaule(_checkData.CheckValue, _panelType, atkRole.Source, _checkData.RoleAttr, _checkData.CheckSkill, _checkData.HeroAttr);
        int atkRollValue = _GetFinalRollValue(atkRole);
        if (setRoleVaule > 0)
        {
            atkRollValue = setRoleVaule;
        }
        _skillRollAtkVaule = atkRollValue;
        EDiceResult atkResult = (CurrentResult = _CalcCombatRoll(_skillRollAtkVaule, atkRole.CheckValue));
        // The stored rolls are snapshotted before the equipment effect. If the effect changed
        // either roll, both thresholds and results are recomputed in the same
        // defender-then-attacker order.
        if (_checkData.Source != null)
        {
            int skillRollDefVaule = _skillRollDefVaule;
            int skillRollAtkVaule = _skillRollAtkVaule;
            await _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreRollComplete);
            bool rollChanged = false;
            if (skillRollDefVaule != _skillRollDefVaule || skillRollAtkVaule != _skillRollAtkVaule)
            {
                rollChanged = true;
            }
            if (rollChanged)
            {
                _CalcResultVaule(_combatData.CheckValue, _panelType, defRole.Source, _combatData.RoleAttr, _combatData.CheckSkill, _combatData.HeroAttr);
                defResult = _CalcCombatRoll(_skillRollDefVaule, defRole.CheckValue);
                DefResult = defResult;
                _CalcResultVaule(_checkData.CheckValue, _panelType, atkRole.Source, _checkData.RoleAttr, _checkData.CheckSkill, _checkData.HeroAttr);
                atkResult = _CalcCombatRoll(_skillRollAtkVaule, atkRole.CheckValue);
                CurrentResult = atkResult;
            }
        }
        // The defender's needle angle is derived from a classification made with the thresholds
        // currently stored, and then turned by 180 degrees because the defender's needle points
        // from the opposite side.
        EDiceResult defNeedleResult = _CalcCombatRoll(_skillRollDefVaule, defRole.CheckValue);
        _defPointTarAngel = _CalcBigPointAngle(defNeedleResult, _skillRollDefVaule);
        _defPointTarAngel -= 180f;
        // The enemy anchor marks the defender's check value on the dial using the current
        // _panelType.
        float enemyAnchorAngle = _CalcPointToTargetAngle(_combatData.CheckValue);
        Trans_EnemySkillAnchorPoint.localRotation = Quaternion.Euler(0f, 0f, enemyAnchorAngle);
        _atkPointTarAngel = _CalcBigPointAngle(CurrentResult, _skillRollAtkVaule);
        // When only one side is hidden, the real threshold labels are shown for the visible side.
        if (_darkType == EDarkType.LeftDark)
        {
            _SetDarkTypeText();
        }
        if (_darkType == EDarkType.RightDark)
        {
            _SetDarkTypeText();
        }
        _OpenToTarTypeDisplay(_panelType, _darkType);
        _SetSkillTitText();
        _SetSkillRollsText(_skillRollAtkVaule, _skillRollDefVaule);
        // Extra dice on either side defer both the result and the buttons to SetResultImage.
        // Otherwise the winner is decided now, while the result text still waits for the reveal.
        if (_CheckSkillEnterRewardMode(atkRole, defRole))
        {
            Button_CheckAgain.gameObject.SetActive(value: false);
            Button_CheckContinue.gameObject.SetActive(value: false);
            Text_CheckResult.text = "";
            GameHelper.MyDebug("进入技能奖励骰模式");
        }
        else
        {
            _CheckAgainBtnTouch();
            _CalcCombatResult(atkResult, defResult);
            _SetResultText(IsCombatVec);
            // Both records are written with CurrentResult, the attacker's result.
            Singleton<GameRecordManager>.Instance.AddGameRecord(atkRole, null, null, CurrentResult);
            Singleton<GameRecordManager>.Instance.AddGameRecord(defRole, null, null, CurrentResult);
            GameHelper.MyDebug("玩家：" + _skillRollAtkVaule + "投掷结果：" + atkResult + "NPC:" + _skillRollDefVaule + "投掷结果：" + defResult + "结果：" + IsCombatVec, 2);
        }
        while (IsOpen)
        {
            await new WaitForEndOfFrame();
        }
        // The attacker's check-over event uses CurrentResult; the defender gets its own event only
        // when it has a source different from the attacker's.
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.SkillCheckOver, atkRole.Source, (int)atkRole.RollType, atkRole.RollId, (int)CurrentResult);
        if (atkRole.RollType == EDiceValueType.Skill && atkRole.Source != null)
        {
            await atkRole.Source.TriggerEquipItemsEffect(ESkillTriggerType.UseSkill);
        }
        if (defRole != null && defRole.Source != null && defRole.Source != atkRole.Source)
        {
            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.SkillCheckOver, defRole.Source, (int)defRole.RollType, defRole.RollId, (int)DefResult);
            if (defRole.RollType == EDiceValueType.Skill)
            {
                await defRole.Source.TriggerEquipItemsEffect(ESkillTriggerType.UseSkill);
            }
        }
        // Win or lose for the buff triggers. Ties count as a defender success, matching
        // _CalcCombatResult.
        EDiceResult atkCompareResult = EDiceResult.None;
        EDiceResult defCompareResult = EDiceResult.None;
        if (BattleHelper.GetLevel(CurrentResult) > BattleHelper.GetLevel(DefResult))
        {
            atkCompareResult = EDiceResult.Success;
            defCompareResult = EDiceResult.Fail;
        }
        else
        {
            atkCompareResult = EDiceResult.Fail;
            defCompareResult = EDiceResult.Success;
        }
        if (atkRole.Source != null)
        {
            BuffEventData.DiceCheckElement atkDiceElement = new BuffEventData.DiceCheckElement
            {
                Attr = atkRole.RoleAttr,
                CheckSkill = atkRole.CheckSkill,
                ExtraAttr = atkRole.HeroAttr,
                CheckResult = CurrentResult
            };
            await atkRole.Source.TriggerBuffs(EBuffTriggerType.AfterDiceCheck, atkDiceElement, true, atkCompareResult);
            await CareerHelper.TriggerCareerFocusSkillEffect(atkRole.Source, ECareerEffectTrigger.AfterDiceCheck, atkDiceElement, true, atkCompareResult);
        }
        if (defRole.Source != null)
        {
            BuffEventData.DiceCheckElement defDiceElement = new BuffEventData.DiceCheckElement
            {
                Attr = defRole.RoleAttr,
                CheckSkill = defRole.CheckSkill,
                ExtraAttr = defRole.HeroAttr,
                CheckResult = DefResult
            };
            await defRole.Source.TriggerBuffs(EBuffTriggerType.AfterDiceCheck, defDiceElement, true, defCompareResult);
            await CareerHelper.TriggerCareerFocusSkillEffect(defRole.Source, ECareerEffectTrigger.AfterDiceCheck, defDiceElement, true, defCompareResult);
        }
    }

    /// <summary>
    /// Fills the threshold and per-point angle fields for one side. For a plain check, suppose the
    /// helpers return 5 for great success and 96 for great fail: success then starts at 6, fail
    /// ends at 95, the great-success delta is 44/(5-1) = 11, the success delta is -170/91 ≈ -1.87
    /// and the great-fail delta is 44/(100-96) = 11.
    /// </summary>
    private void _CalcResultVaule(int skillVaule, EDiceShowType showType, BattleRole role, EHeroAttribute attr = EHeroAttribute.None, GamePlayEvent.EExploreSkill checkSkill = GamePlayEvent.EExploreSkill.None, ERoleExtraAttribute extraAttr = ERoleExtraAttribute.None)
    {
        int greatSucAdd = 0;
        int greatFailAdd = 0;
        int diffSucAdd = 0;
        // The border bonuses come from the role's system attributes plus any bonus tied to this
        // attribute or skill. With no role or data they stay 0.
        if (role != null && role.Data != null)
        {
            greatSucAdd = (int)role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatSuccessBorder) + role.Data.GetDiceBorderAddValue(EDiceResult.GreatSuccess, attr, checkSkill, extraAttr);
            greatFailAdd = (int)role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatFailBorder) + role.Data.GetDiceBorderAddValue(EDiceResult.GreatFail, attr, checkSkill, extraAttr);
            diffSucAdd = role.Data.GetDiceBorderAddValue(EDiceResult.DiffSuc, attr, checkSkill, extraAttr);
        }
        switch (showType)
        {
            case EDiceShowType.None:
            case EDiceShowType.DarkDiceNone:
                _greatSucVaule = BattleDiceHelper.GetGreatSuccessValue(skillVaule, greatSucAdd);
                _greatFailVaule = BattleDiceHelper.GetGreatFailureValue(skillVaule, greatFailAdd);
                // Outside opposed checks the difficult band is empty: _difSucVaule equals the
                // first success value.
                _sucCheckVaule = _greatSucVaule + 1;
                _failCheckVaule = _greatFailVaule - 1;
                _difSucVaule = _sucCheckVaule;
                _greatSucDelta = _greatSucRange / (_greatSucVaule - 1f);
                _sucDelta = _sucRange / (_greatFailVaule - _greatSucVaule);
                _greatFailDelta = _greatFailRange / (_greatFailMaxVaule - _greatFailVaule);
                break;
            // No great success: success starts at 1, and the success delta spreads the arc over
            // every value below great fail.
            case EDiceShowType.NotBigSuc:
            case EDiceShowType.DarkNotBigSuc:
                _sucCheckVaule = _greatSucMinVaule;
                _greatFailVaule = BattleDiceHelper.GetGreatFailureValue(skillVaule, greatFailAdd);
                _failCheckVaule = _greatFailVaule - 1;
                _difSucVaule = _sucCheckVaule;
                _sucDelta = _sucRange / _greatFailVaule;
                _greatFailDelta = _greatFailRange / (_greatFailMaxVaule - _greatFailVaule + 1);
                break;
            // No great fail: plain failure runs up to 100, and no great-fail delta is computed.
            case EDiceShowType.NotBigFail:
            case EDiceShowType.DarkNotBigFail:
                _greatSucVaule = BattleDiceHelper.GetGreatSuccessValue(skillVaule, greatSucAdd);
                _sucCheckVaule = _greatSucVaule + 1;
                _difSucVaule = _sucCheckVaule;
                _failCheckVaule = _greatFailMaxVaule;
                _greatSucDelta = _greatSucRange / (_greatSucVaule - 1f);
                _sucDelta = _sucRange / (_greatFailMaxVaule - _greatSucVaule);
                break;
            // Neither great band: the whole dial from 1 to 100 uses the success delta.
            case EDiceShowType.NotBigAll:
            case EDiceShowType.DarkNotBigAll:
                _sucCheckVaule = _greatSucMinVaule;
                _failCheckVaule = _greatFailMaxVaule;
                _difSucVaule = _sucCheckVaule;
                _sucDelta = _sucRange / _greatFailMaxVaule;
                break;
            // Opposed layout. For example, with skill 60, great success 3, difficult success 30
            // and great fail 96: success starts at 31, fail ends at 95, the success delta is
            // -129/(95-30) ≈ -1.98 and the difficult delta is 30/(30-3) ≈ 1.11.
            case EDiceShowType.SkillCompare:
            case EDiceShowType.DarkSkillCompare:
                _greatSucVaule = BattleDiceHelper.GetGreatSuccessValue(skillVaule, greatSucAdd);
                _difSucVaule = BattleDiceHelper.GetDifficultySuccessValue(skillVaule, diffSucAdd);
                // Keeps the difficult band at least one value wide, so the division by
                // _difSucVaule - _greatSucVaule below never divides by zero or a negative width.
                if (_difSucVaule <= _greatSucVaule)
                {
                    _difSucVaule = _greatSucVaule + 1;
                }
                _greatFailVaule = BattleDiceHelper.GetGreatFailureValue(skillVaule, greatFailAdd);
                _sucCheckVaule = _difSucVaule + 1;
                if (_sucCheckVaule <= _difSucVaule)
                {
                    _sucCheckVaule++;
                    if (_sucCheckVaule >= skillVaule)
                    {
                        Debug.LogError("异常的成功数值，需要进行检测_sucCheckVaule： " + _sucCheckVaule + "  skillVaule：" + skillVaule + " _difSucVaule：" + _difSucVaule);
                        _sucCheckVaule = skillVaule;
                    }
                }
                _failCheckVaule = _greatFailVaule - 1;
                _greatSucDelta = _greatSucRange / (_greatSucVaule - 1f);
                _sucDelta = _skillSunRange / (_failCheckVaule - _difSucVaule);
                _greatFailDelta = _greatFailRange / (_greatFailMaxVaule - _greatFailVaule);
                _skillDifSucDelta = _skillDifSucRange / (_difSucVaule - _greatSucVaule);
                break;
        }
    }

    /// <summary>
    /// Chooses a side's roll from the threshold fields last computed, so the matching
    /// _CalcResultVaule call must come first. A fixed result maps to the edge value of its band;
    /// for example, fixed Fail returns _failCheckVaule.
    /// </summary>
    private int _GetFinalRollValue(CheckDiceData checkData)
    {
        if (checkData != null)
        {
            if (checkData.FixedResult != EDiceResult.None)
            {
                switch (checkData.FixedResult)
                {
                    case EDiceResult.GreatSuccess:
                        return _greatSucVaule;
                    case EDiceResult.DiffSuc:
                        return _difSucVaule;
                    case EDiceResult.Success:
                        return _sucCheckVaule;
                    case EDiceResult.Fail:
                        return _failCheckVaule;
                    case EDiceResult.GreatFail:
                        return _greatFailVaule;
                }
            }
            // A pseudorandom value is used only when it is positive. Zero or a negative value
            // falls through to a uniform roll.
            if (checkData.PseudorandomDiceData != null && checkData.PseudorandomDiceData.IsPseudorandom)
            {
                int pseudorandomDiceRollValue = BattleDiceHelper.GetPseudorandomDiceRollValue(checkData.PseudorandomDiceData.PseudorandomResultList, checkData.CheckValue, _panelType, checkData.Source, checkData.RoleAttr, checkData.CheckSkill, checkData.HeroAttr);
                if (pseudorandomDiceRollValue > 0)
                {
                    return pseudorandomDiceRollValue;
                }
            }
        }
        return BattleDiceHelper.GetRollVaule();
    }

    /// <summary>
    /// Lays out the dial for the given mode and stores it in _panelType. It then rotates the player
    /// anchor to the check value's position, which needs thresholds already computed for that
    /// check.
    /// </summary>
    private void _OpenToTarTypeDisplay(EDiceShowType rollType, EDarkType darkType = EDarkType.None)
    {
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            Anim_Content.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
            _skillAnim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
        }
        else
        {
            Anim_Content.speed = 1f;
            _skillAnim.speed = 1f;
        }
        Anim_Content.gameObject.SetActive(value: true);
        _panelType = rollType;
        // Range images are set first; the DarkSkillCompare and NotBigAll branches below then
        // override some of them.
        _SwitchRangeImg(rollType);
        switch (rollType)
        {
            case EDiceShowType.None:
                _SwitchPanelFrame(isSkill: false);
                _SwitchToNoneType();
                _SetCheckTitleText();
                break;
            case EDiceShowType.NotBigSuc:
                _SwitchNotBigSucType();
                _SetCheckTitleText();
                _SwitchPanelFrame(isSkill: false);
                break;
            case EDiceShowType.NotBigFail:
                _SwitchNotBigFailType();
                _SetCheckTitleText();
                _SwitchPanelFrame(isSkill: false);
                break;
            case EDiceShowType.NotBigAll:
                _SwitchPanelFrame(isSkill: false);
                _SwitchNotBigAllType();
                _SetCheckTitleText();
                break;
            case EDiceShowType.DarkDiceNone:
            case EDiceShowType.DarkNotBigSuc:
            case EDiceShowType.DarkNotBigFail:
            case EDiceShowType.DarkNotBigAll:
                // Dark single checks hide the difficulty and the target, and the dice digits are
                // later shown as question marks.
                Text_CheckDiff.text = string.Empty;
                _SwitchPanelFrame(isSkill: false);
                _SwitchDarkDiceType();
                Text_CheckTarget.text = "????";
                break;
            case EDiceShowType.SkillCompare:
                Text_CheckDiff.text = string.Empty;
                _SwitchPanelFrame(isSkill: true);
                _SwitchSkillDiceType();
                _SetPointText(Text_CombatSkillCount, _combatData);
                Image_BlueFrame_1.gameObject.SetActive(value: true);
                Image_BlueFrame_2.gameObject.SetActive(value: true);
                Image_BlackFrame_1.gameObject.SetActive(value: false);
                Image_BlackFrame_2.gameObject.SetActive(value: false);
                break;
            case EDiceShowType.DarkSkillCompare:
                Text_CheckDiff.text = string.Empty;
                _SwitchPanelFrame(isSkill: true);
                _SwitchDarkSkillType(darkType);
                _subLeftSwitch.SetImage(1);
                _subRightSwitch.SetImage(1);
                _mainSwitch.SetImage(1);
                Image_BlueFrame_1.gameObject.SetActive(value: false);
                Image_BlueFrame_2.gameObject.SetActive(value: false);
                Image_BlackFrame_1.gameObject.SetActive(value: true);
                Image_BlackFrame_2.gameObject.SetActive(value: true);
                Text_CheckTarget.text = "????";
                break;
        }
        // With plain-check thresholds of 5 for great success, a success delta of -1.87 and a check
        // value of 50, the anchor sits at 85 - 1.87 × 45 ≈ 0.9 degrees.
        float anchorAngle = _CalcPointToTargetAngle(_checkData.CheckValue);
        Trans_PlayerSkillAnchorPoint.localRotation = Quaternion.Euler(0f, 0f, anchorAngle);
        _SetPointText(Text_RoleSkillCount, _checkData);
    }

    /// <summary>
    /// Plain mode: the outer labels show 100 and 1, and the inner labels show the last fail and
    /// first success values.
    /// </summary>
    private void _SwitchToNoneType()
    {
        Trans_DiceCheckPointer3.gameObject.SetActive(value: true);
        Trans_DiceCheckPointer4.gameObject.SetActive(value: false);
        Trans_CheckAlone.gameObject.SetActive(value: true);
        Trans_CheckAgainst.gameObject.SetActive(value: false);
        Trans_PlayerSkillAnchorPoint.gameObject.SetActive(value: true);
        Trans_EnemySkillAnchorPoint.gameObject.SetActive(value: false);
        Text_MaxCountLeftOne.text = _greatFailMaxVaule.ToString();
        Text_MinCountRightOne.text = _greatSucMinVaule.ToString();
        Text_MaxCountLeftTwo.text = _failCheckVaule.ToString();
        Text_MinCountRightTwo.text = _sucCheckVaule.ToString();
    }

    /// <summary>
    /// Stores both sides' extra-dice counts and reports whether either side has any. Both counts of
    /// 0 keep the opposed check on the plain path.
    /// </summary>
    private bool _CheckSkillEnterRewardMode(CheckDiceData atkData, CheckDiceData defData)
    {
        _diffAtkCount = 0;
        if (atkData != null)
        {
            _diffAtkCount = atkData.GetExDiceCount();
        }
        _diffDefCount = 0;
        if (defData != null)
        {
            _diffDefCount = defData.GetExDiceCount();
        }
        if (_diffAtkCount == 0 && _diffDefCount == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the main die and one die per extra roll for the given side, recording every roll in
    /// TarRollValueList. A count of 0 leaves the list empty and creates nothing after the old dice
    /// are cleared.
    /// </summary>
    private void _CreatRewardDice(CheckDiceData diceData)
    {
        _ClearAllRewardDice();
        IsRewardDice = false;
        TarRollValueList.Clear();
        int extraDiceCount = 0;
        RewardDiceType diceType = RewardDiceType.Ordinary;
        if (_diffCount > 0)
        {
            IsRewardDice = true;
            extraDiceCount = _diffCount;
            diceType = RewardDiceType.Reward;
        }
        else if (_diffCount < 0)
        {
            IsRewardDice = false;
            extraDiceCount = Mathf.Abs(_diffCount);
            diceType = RewardDiceType.Punishment;
        }
        else
        {
            return;
        }
        // Dark single modes show the extra dice face-down.
        bool isNoneDarkDice = _CheckNoneDarkDice();
        _mainDice = Pool_MainDice.Alloc<UIRewardDiceElement>();
        // In opposed modes the main die shows the stored roll of whichever side is passed in.
        if (_panelType == EDiceShowType.SkillCompare || _panelType == EDiceShowType.DarkSkillCompare)
        {
            int mainRoll = (diceData == _checkData) ? _skillRollAtkVaule : _skillRollDefVaule;
            _mainDice.Fresh(RewardDiceType.Ordinary, mainRoll, isNoneDarkDice);
            TarRollValueList.Add(mainRoll);
        }
        else
        {
            _mainDice.Fresh(RewardDiceType.Ordinary, RollResultValue, isNoneDarkDice);
            TarRollValueList.Add(RollResultValue);
        }
        for (int i = 0; i < extraDiceCount; i++)
        {
            FastPrefabPool dicePool = null;
            List<UIRewardDiceElement> diceList = null;
            if (i < _diceShowCount)
            {
                dicePool = Pool_StartDice;
                diceList = _startDiceList;
            }
            else
            {
                dicePool = Pool_EndDice;
                diceList = _endDiceList;
            }
            UIRewardDiceElement diceElement = dicePool.Alloc<UIRewardDiceElement>();
            diceList.Add(diceElement);
            int rollValue = 0;
            if (_panelType == EDiceShowType.SkillCompare || _panelType == EDiceShowType.DarkSkillCompare)
            {
                // An opposed extra roll comes from the again-combat helper for the matching side.
                // If either value it returns is negative, a uniform roll is used instead.
                CombatAgainRollData againCombatRoll = BattleDiceHelper.GetAgainCombatRoll(_upAtkResult, DefResult, _checkData, _combatData, true, _panelType);
                if (againCombatRoll.AtkRoll < 0 || againCombatRoll.DefRoll < 0)
                {
                    rollValue = BattleDiceHelper.GetRollVaule();
                }
                else if (diceData == _checkData)
                {
                    rollValue = againCombatRoll.AtkRoll;
                }
                else
                {
                    rollValue = againCombatRoll.DefRoll;
                }
            }
            else
            {
                // A single-check extra roll comes from the reroll helper and falls back to a
                // uniform roll when the helper returns a negative value.
                rollValue = BattleDiceHelper.CalcAgainResultRoll(CurrentResult, _checkData, _panelType, _panelType == EDiceShowType.None, _greatSucVaule, _greatFailVaule, true);
                if (rollValue < 0)
                {
                    rollValue = BattleDiceHelper.GetRollVaule();
                }
            }
            // A roll of 0 is stored as 100, so every recorded face is in the 1 to 100 range that
            // the display and the thresholds expect.
            if (rollValue == 0)
            {
                rollValue = 100;
            }
            diceElement.Fresh(diceType, rollValue, isNoneDarkDice);
            TarRollValueList.Add(rollValue);
        }
    }

    /// <summary>
    /// Returns every pooled die to its pool. It is safe to call when nothing was allocated.
    /// </summary>
    private void _ClearAllRewardDice()
    {
        if (_mainDice != null)
        {
            Pool_MainDice.Recycle(_mainDice.transform);
            _mainDice = null;
        }
        for (int i = 0; i < _startDiceList.Count; i++)
        {
            Pool_StartDice.Recycle(_startDiceList[i].transform);
        }
        _startDiceList.Clear();
        for (int j = 0; j < _endDiceList.Count; j++)
        {
            Pool_EndDice.Recycle(_endDiceList[j].transform);
        }
        _endDiceList.Clear();
    }

    /// <summary>
    /// Clears the reward flag, the roll list and both summaries at the start of a roll. The pooled
    /// dice are cleared separately.
    /// </summary>
    private void _ClearRewardData()
    {
        IsRewardDice = false;
        TarRollValueList.Clear();
        CheckRoleCollect = null;
        CombatRoleCollect = null;
    }

    /// <summary>
    /// True only for the four dark single-check modes; dark opposed checks are not included.
    /// </summary>
    private bool _CheckNoneDarkDice()
    {
        if (_panelType == EDiceShowType.DarkDiceNone || _panelType == EDiceShowType.DarkNotBigAll || _panelType == EDiceShowType.DarkNotBigFail || _panelType == EDiceShowType.DarkNotBigSuc)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reclassifies one side of an opposed check with a new roll, updating its result, needle angle
    /// and digits. Hidden sides keep question marks. It uses whatever thresholds are currently
    /// stored.
    /// </summary>
    private void _CalcRestSkillVaule(int tarValue, bool useLeft)
    {
        if (useLeft)
        {
            EDiceResult atkResult = _CalcCombatRoll(tarValue, _checkData.CheckValue);
            CurrentResult = atkResult;
            _atkPointTarAngel = _CalcBigPointAngle(CurrentResult, tarValue);
            if ((_panelType == EDiceShowType.DarkSkillCompare && _darkType == EDarkType.LeftDark) || (_panelType == EDiceShowType.DarkSkillCompare && _darkType == EDarkType.None))
            {
                Text_AgainstCountLeft.text = "?";
                Text_AgainstCountRight.text = "?";
                return;
            }
            _SetRollVauleText(Text_AgainstCountLeft, Text_AgainstCountRight, tarValue);
            return;
        }
        EDiceResult defResult = _CalcCombatRoll(tarValue, _combatData.CheckValue);
        DefResult = defResult;
        _defPointTarAngel = _CalcBigPointAngle(defResult, tarValue);
        _defPointTarAngel -= 180f;
        if ((_panelType == EDiceShowType.DarkSkillCompare && _darkType == EDarkType.RightDark) || (_panelType == EDiceShowType.DarkSkillCompare && _darkType == EDarkType.None))
        {
            Text_AgainstCountOne.text = "?";
            Text_AgainstCountTwo.text = "?";
        }
        else
        {
            _SetRollVauleText(Text_AgainstCountOne, Text_AgainstCountTwo, tarValue);
        }
    }

    /// <summary>
    /// Final step of the extra-dice reveal in opposed checks: decides the winner, shows the text,
    /// turns the needles, restores the frames, enables continue and records both sides.
    /// </summary>
    private void _CalcSkillRewardResult()
    {
        _CheckAgainBtnTouch();
        _CalcCombatResult(CurrentResult, DefResult);
        _SetResultText(IsCombatVec);
        SetPointToTarAngle();
        _SwitchResultImg();
        Button_CheckContinue.gameObject.SetActive(value: true);
        Singleton<GameRecordManager>.Instance.AddGameRecord(_checkData, null, null, CurrentResult);
        Singleton<GameRecordManager>.Instance.AddGameRecord(_combatData, null, null, CurrentResult);
    }

    /// <summary>
    /// No great success: the right outer label is blank and the inner right label shows 1.
    /// </summary>
    private void _SwitchNotBigSucType()
    {
        Trans_DiceCheckPointer3.gameObject.SetActive(value: true);
        Trans_DiceCheckPointer4.gameObject.SetActive(value: false);
        Trans_CheckAlone.gameObject.SetActive(value: true);
        Trans_CheckAgainst.gameObject.SetActive(value: false);
        Trans_PlayerSkillAnchorPoint.gameObject.SetActive(value: true);
        Trans_EnemySkillAnchorPoint.gameObject.SetActive(value: false);
        Text_MaxCountLeftOne.text = _greatFailMaxVaule.ToString();
        Text_MinCountRightOne.text = "";
        Text_MaxCountLeftTwo.text = _failCheckVaule.ToString();
        Text_MinCountRightTwo.text = _greatSucMinVaule.ToString();
    }

    /// <summary>
    /// No great fail: the left outer label is blank and the inner left shows the last fail value.
    /// </summary>
    private void _SwitchNotBigFailType()
    {
        Trans_DiceCheckPointer3.gameObject.SetActive(value: true);
        Trans_DiceCheckPointer4.gameObject.SetActive(value: false);
        Trans_CheckAlone.gameObject.SetActive(value: true);
        Trans_CheckAgainst.gameObject.SetActive(value: false);
        Trans_PlayerSkillAnchorPoint.gameObject.SetActive(value: true);
        Trans_EnemySkillAnchorPoint.gameObject.SetActive(value: false);
        Text_MaxCountLeftOne.text = "";
        Text_MinCountRightOne.text = _greatSucMinVaule.ToString();
        Text_MaxCountLeftTwo.text = _failCheckVaule.ToString();
        Text_MinCountRightTwo.text = _sucCheckVaule.ToString();
    }

    /// <summary>
    /// Neither great band: only 100 and 1 are shown, and both side frames are switched to index 1.
    /// </summary>
    private void _SwitchNotBigAllType()
    {
        Trans_DiceCheckPointer3.gameObject.SetActive(value: true);
        Trans_DiceCheckPointer4.gameObject.SetActive(value: false);
        Trans_CheckAlone.gameObject.SetActive(value: true);
        Trans_CheckAgainst.gameObject.SetActive(value: false);
        Trans_PlayerSkillAnchorPoint.gameObject.SetActive(value: true);
        Trans_EnemySkillAnchorPoint.gameObject.SetActive(value: false);
        _subLeftSwitch.SetImage(1);
        _subRightSwitch.SetImage(1);
        Text_MaxCountLeftOne.text = "";
        Text_MinCountRightOne.text = "";
        Text_MaxCountLeftTwo.text = _greatFailMaxVaule.ToString();
        Text_MinCountRightTwo.text = _greatSucMinVaule.ToString();
    }

    /// <summary>
    /// Dark single check: all four labels become "??" and both anchors are hidden.
    /// </summary>
    private void _SwitchDarkDiceType()
    {
        Trans_DiceCheckPointer3.gameObject.SetActive(value: true);
        Trans_DiceCheckPointer4.gameObject.SetActive(value: false);
        Trans_CheckAlone.gameObject.SetActive(value: true);
        Trans_CheckAgainst.gameObject.SetActive(value: false);
        Trans_PlayerSkillAnchorPoint.gameObject.SetActive(value: false);
        Trans_EnemySkillAnchorPoint.gameObject.SetActive(value: false);
        Text_MaxCountLeftOne.text = "??";
        Text_MinCountRightOne.text = "??";
        Text_MaxCountLeftTwo.text = "??";
        Text_MinCountRightTwo.text = "??";
    }

    /// <summary>
    /// Opposed layout: both needles are shown, the hard-count label shows the first success value,
    /// and the inner right label shows the first value after great success.
    /// </summary>
    private void _SwitchSkillDiceType()
    {
        Trans_DiceCheckPointer3.gameObject.SetActive(value: true);
        Trans_DiceCheckPointer4.gameObject.SetActive(value: true);
        Trans_CheckAlone.gameObject.SetActive(value: false);
        Trans_CheckAgainst.gameObject.SetActive(value: true);
        Trans_PlayerSkillAnchorPoint.gameObject.SetActive(value: true);
        Trans_EnemySkillAnchorPoint.gameObject.SetActive(value: true);
        Text_HardCount.text = _sucCheckVaule.ToString();
        Text_MaxCountLeftOne.text = _greatFailMaxVaule.ToString();
        Text_MinCountRightOne.text = _greatSucMinVaule.ToString();
        Text_MaxCountLeftTwo.text = _failCheckVaule.ToString();
        Text_MinCountRightTwo.text = (_greatSucVaule + 1).ToString();
    }

    /// <summary>
    /// The opposed frame replaces the main frame and shows the hard-count label; the single-check
    /// frame hides both.
    /// </summary>
    private void _SwitchPanelFrame(bool isSkill)
    {
        if (isSkill)
        {
            Trans_MainFrame.gameObject.SetActive(value: false);
            Trans_HardCheckFrame.gameObject.SetActive(value: true);
            Image_BlueFrame_1.gameObject.SetActive(value: true);
            Image_BlueFrame_2.gameObject.SetActive(value: true);
            Trans_SubCountState3.gameObject.SetActive(value: true);
            _subLeftSwitch.SetImage(0);
            _subRightSwitch.SetImage(0);
        }
        else
        {
            Trans_MainFrame.gameObject.SetActive(value: true);
            Trans_HardCheckFrame.gameObject.SetActive(value: false);
            Trans_SubCountState3.gameObject.SetActive(value: false);
        }
    }

    /// <summary>
    /// Dark opposed layout. The hidden side's anchor is turned off, and with darkType None all
    /// labels become "??".
    /// </summary>
    private void _SwitchDarkSkillType(EDarkType darkType = EDarkType.None)
    {
        Trans_DiceCheckPointer3.gameObject.SetActive(value: true);
        Trans_DiceCheckPointer4.gameObject.SetActive(value: true);
        Trans_CheckAlone.gameObject.SetActive(value: false);
        Trans_CheckAgainst.gameObject.SetActive(value: true);
        _SetPointText(Text_CombatSkillCount, _combatData);
        switch (darkType)
        {
            case EDarkType.None:
                Trans_PlayerSkillAnchorPoint.gameObject.SetActive(value: false);
                Trans_EnemySkillAnchorPoint.gameObject.SetActive(value: false);
                Text_MaxCountLeftOne.text = "??";
                Text_MinCountRightOne.text = "??";
                Text_MaxCountLeftTwo.text = "??";
                Text_MinCountRightTwo.text = "??";
                Text_HardCount.text = "??";
                break;
            case EDarkType.LeftDark:
                Trans_PlayerSkillAnchorPoint.gameObject.SetActive(value: false);
                Trans_EnemySkillAnchorPoint.gameObject.SetActive(value: true);
                break;
            case EDarkType.RightDark:
                Trans_PlayerSkillAnchorPoint.gameObject.SetActive(value: true);
                Trans_EnemySkillAnchorPoint.gameObject.SetActive(value: false);
                break;
        }
    }

    /// <summary>
    /// Shows the real thresholds in a dark opposed check when only one side is hidden.
    /// </summary>
    private void _SetDarkTypeText()
    {
        Text_HardCount.text = _sucCheckVaule.ToString();
        Text_MaxCountLeftOne.text = _greatFailMaxVaule.ToString();
        Text_MinCountRightOne.text = _greatSucMinVaule.ToString();
        Text_MaxCountLeftTwo.text = _failCheckVaule.ToString();
        Text_MinCountRightTwo.text = (_greatSucVaule + 1).ToString();
    }

    /// <summary>
    /// Chooses the frame image states from the mode. Disabled great bands and dark modes use index
    /// 1.
    /// </summary>
    private void _SwitchRangeImg(EDiceShowType rollType)
    {
        switch (rollType)
        {
            case EDiceShowType.None:
                _subLeftSwitch.SetImage(0);
                _subRightSwitch.SetImage(0);
                _mainSwitch.SetImage(0);
                break;
            case EDiceShowType.NotBigSuc:
                _subLeftSwitch.SetImage(0);
                _subRightSwitch.SetImage(1);
                _mainSwitch.SetImage(0);
                break;
            case EDiceShowType.NotBigFail:
                _subLeftSwitch.SetImage(1);
                _subRightSwitch.SetImage(0);
                _mainSwitch.SetImage(0);
                break;
            case EDiceShowType.NotBigAll:
                _subLeftSwitch.SetImage(1);
                _subRightSwitch.SetImage(1);
                _mainSwitch.SetImage(0);
                break;
            case EDiceShowType.DarkDiceNone:
            case EDiceShowType.DarkNotBigSuc:
            case EDiceShowType.DarkNotBigFail:
            case EDiceShowType.DarkNotBigAll:
                _subLeftSwitch.SetImage(1);
                _subRightSwitch.SetImage(1);
                _mainSwitch.SetImage(1);
                break;
            case EDiceShowType.SkillCompare:
                _subLeftSwitch.SetImage(0);
                _subRightSwitch.SetImage(0);
                _mainSwitch.SetImage(0);
                break;
            case EDiceShowType.DarkSkillCompare:
                _subLeftSwitch.SetImage(1);
                _subRightSwitch.SetImage(1);
                _mainSwitch.SetImage(1);
                GameHelper.MyDebug("暗筛对抗，设置灰色");
                break;
        }
    }

    /// <summary>
    /// Fills the target line with the check name and the difficulty line with the localized name of
    /// _checkDiff.
    /// </summary>
    private void _SetCheckTitleText()
    {
        string targetFormat = Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定提示");
        string diffName = BattleHelper.GetLocalization(_checkDiff).GetValue();
        string typeName = _checkData.TypeName;
        Text_CheckDiff.text = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定难度提示"), diffName);
        typeName = string.Format(targetFormat, typeName);
        Text_CheckTarget.text = typeName;
    }

    /// <summary>
    /// Shows "attacker versus defender" unless both sides are hidden, in which case the target
    /// reads "????".
    /// </summary>
    private void _SetSkillTitText()
    {
        if (_panelType == EDiceShowType.DarkSkillCompare)
        {
            if (_darkType == EDarkType.None)
            {
                Text_CheckTarget.text = "????";
                return;
            }
            string versusWord = Singleton<LocalizationHandler>.Instance.GetGlobalValue("对抗");
            string text = _checkData.TypeName + " " + versusWord + " " + _combatData.TypeName;
            Text_CheckTarget.text = text;
        }
        else
        {
            string versusWord = Singleton<LocalizationHandler>.Instance.GetGlobalValue("对抗");
            string text = _checkData.TypeName + " " + versusWord + " " + _combatData.TypeName;
            Text_CheckTarget.text = text;
        }
    }

    /// <summary>
    /// Angle of a check-value anchor on the dial. With no great success, 1 is the arc's start, so
    /// the offset is the value itself. Dark single modes return 0.
    /// </summary>
    private float _CalcPointToTargetAngle(int tarPointVaule)
    {
        float offset = 0f;
        float baseAngle = 0f;
        switch (_panelType)
        {
            case EDiceShowType.None:
            case EDiceShowType.NotBigFail:
                offset = tarPointVaule - _greatSucVaule;
                baseAngle = _sucAngleMin;
                break;
            case EDiceShowType.NotBigSuc:
            case EDiceShowType.NotBigAll:
                offset = tarPointVaule;
                baseAngle = _sucAngleMin;
                break;
            case EDiceShowType.SkillCompare:
            case EDiceShowType.DarkSkillCompare:
                offset = tarPointVaule - _sucCheckVaule;
                baseAngle = _skillSucMin;
                break;
            default:
                return 0f;
        }
        // Example for an opposed check: with a first success value of 31, a delta of -1.98 and a
        // value of 60, the result is 44 - 1.98 × 29 ≈ -13.4 degrees.
        return baseAngle + _sucDelta * offset;
    }

    /// <summary>
    /// Maps a classified roll to the needle angle inside its band. With great success at 5 and a
    /// step of 11, a roll of 1 gives 94 + 4 × 11 = 138. With great fail at 96, a roll of 100 gives
    /// -94 - 4 × 11 = -138.
    /// </summary>
    private float _CalcBigPointAngle(EDiceResult diceResult, int tarPointVaule)
    {
        float offset = 0f;
        float baseAngle = 0f;
        float angleStep = 0f;
        switch (diceResult)
        {
            case EDiceResult.GreatSuccess:
                baseAngle = _greatSucAngleMin;
                offset = _greatSucVaule - tarPointVaule;
                angleStep = _greatSucDelta;
                break;
            case EDiceResult.Success:
            case EDiceResult.Fail:
                if (_panelType == EDiceShowType.SkillCompare || _panelType == EDiceShowType.DarkSkillCompare)
                {
                    baseAngle = _skillSucMin;
                    offset = tarPointVaule - _sucCheckVaule;
                    angleStep = _sucDelta;
                }
                else
                {
                    baseAngle = _sucAngleMin;
                    offset = tarPointVaule - _sucCheckVaule;
                    angleStep = _sucDelta;
                }
                break;
            case EDiceResult.GreatFail:
                baseAngle = _greatFailAngleMax;
                offset = tarPointVaule - _greatFailVaule;
                angleStep = _greatFailDelta * -1f;
                break;
            case EDiceResult.DiffSuc:
                baseAngle = _skillDiffSucMax;
                offset = tarPointVaule - _greatSucVaule;
                angleStep = _skillDifSucDelta * -1f;
                break;
        }
        // The results are clamped to their band, so a threshold overlap cannot push the needle
        // into a neighbouring band. Great success is not clamped.
        float angle = baseAngle + offset * angleStep;
        switch (diceResult)
        {
            case EDiceResult.Success:
            case EDiceResult.Fail:
                if (_panelType == EDiceShowType.SkillCompare || _panelType == EDiceShowType.DarkSkillCompare)
                {
                    if (angle > _skillSucMin)
                    {
                        angle = _skillSucMin;
                    }
                    else if (angle < _failAngleMax)
                    {
                        angle = _failAngleMax;
                    }
                }
                else if (angle > _sucAngleMin)
                {
                    angle = _sucAngleMin;
                }
                else if (angle < _failAngleMax)
                {
                    angle = _failAngleMax;
                }
                break;
            case EDiceResult.GreatFail:
                if (angle > _greatFailAngleMax)
                {
                    angle = _greatFailAngleMax;
                }
                else if (angle < _greafFailAngleMin)
                {
                    angle = _greafFailAngleMin;
                }
                break;
            case EDiceResult.DiffSuc:
                if (angle < _skillDiffSucMin)
                {
                    angle = _skillDiffSucMin;
                }
                else if (angle > _skillDiffSucMax)
                {
                    angle = _skillDiffSucMax;
                }
                break;
        }
        return angle;
    }

    /// <summary>
    /// Label format: the check's type name, a space, then its value.
    /// </summary>
    private void _SetPointText(Text showText, CheckDiceData diceData)
    {
        showText.text = diceData.TypeName + " " + diceData.CheckValue;
    }

    /// <summary>
    /// Starts a linear DOTween rotation to the target angle over RotaTime.
    /// </summary>
    private void _PlayRotaAnim(Transform pointTrs, float tarAngel)
    {
        Quaternion targetRotation = Quaternion.Euler(0f, 0f, tarAngel);
        pointTrs.DOLocalRotateQuaternion(targetRotation, RotaTime).SetEase(Ease.Linear);
        Debug.Log("播放旋转动画");
    }

    private void _RestAllPointRota()
    {
        Trans_PointRota3.localRotation = Quaternion.identity;
        Trans_PointRota4.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Writes a roll as two digits: 47 becomes 4 and 7, 7 becomes 0 and 7, and 100 becomes 0 and 0.
    /// Dark single modes show question marks.
    /// </summary>
    private void _SetRollText(int rollVaule)
    {
        if (_panelType == EDiceShowType.DarkDiceNone || _panelType == EDiceShowType.DarkNotBigFail || _panelType == EDiceShowType.DarkNotBigSuc || _panelType == EDiceShowType.DarkNotBigAll)
        {
            Text_AloneCountLeft.text = "?";
            Text_AloneCountRight.text = "?";
            return;
        }
        if (rollVaule == 100)
        {
            Text_AloneCountLeft.text = "0";
            Text_AloneCountRight.text = "0";
            return;
        }
        string text = rollVaule.ToString();
        if (text.Length > 1)
        {
            Text_AloneCountLeft.text = text[0].ToString();
            Text_AloneCountRight.text = text[1].ToString();
        }
        else
        {
            Text_AloneCountLeft.text = "0";
            Text_AloneCountRight.text = text;
        }
    }

    /// <summary>
    /// Writes both opposed rolls. Hidden sides get question marks according to _darkType.
    /// </summary>
    private void _SetSkillRollsText(int atkRoll, int defRoll)
    {
        if (_panelType == EDiceShowType.DarkSkillCompare)
        {
            switch (_darkType)
            {
                case EDarkType.LeftDark:
                    Text_AgainstCountLeft.text = "?";
                    Text_AgainstCountRight.text = "?";
                    _SetRollVauleText(Text_AgainstCountOne, Text_AgainstCountTwo, defRoll);
                    break;
                case EDarkType.RightDark:
                    _SetRollVauleText(Text_AgainstCountLeft, Text_AgainstCountRight, atkRoll);
                    Text_AgainstCountOne.text = "?";
                    Text_AgainstCountTwo.text = "?";
                    break;
                case EDarkType.None:
                    Text_AgainstCountLeft.text = "?";
                    Text_AgainstCountRight.text = "?";
                    Text_AgainstCountOne.text = "?";
                    Text_AgainstCountTwo.text = "?";
                    break;
            }
        }
        else
        {
            _SetRollVauleText(Text_AgainstCountLeft, Text_AgainstCountRight, atkRoll);
            _SetRollVauleText(Text_AgainstCountOne, Text_AgainstCountTwo, defRoll);
        }
    }

    /// <summary>
    /// Same two-digit split as _SetRollText, for any pair of labels: 100 shows 00 and values below
    /// 10 get a leading 0.
    /// </summary>
    private void _SetRollVauleText(Text tarOneText, Text tarTwoText, int tarRollVaule)
    {
        if (tarRollVaule == 100)
        {
            tarOneText.text = "0";
            tarTwoText.text = "0";
            return;
        }
        string text = tarRollVaule.ToString();
        if (text.Length > 1)
        {
            tarOneText.text = text[0].ToString();
            tarTwoText.text = text[1].ToString();
        }
        else
        {
            tarOneText.text = "0";
            tarTwoText.text = text;
        }
    }

    /// <summary>
    /// Result label. Dark modes show "??". In a plain check, a great success against any difficulty
    /// other than GreatSuccess is named explicitly instead of showing plain success.
    /// </summary>
    private void _SetResultText(bool isSuc)
    {
        if (_panelType == EDiceShowType.DarkDiceNone || _panelType == EDiceShowType.DarkSkillCompare || _panelType == EDiceShowType.DarkNotBigAll || _panelType == EDiceShowType.DarkNotBigFail || _panelType == EDiceShowType.DarkNotBigSuc)
        {
            Text_CheckResult.text = "??";
        }
        else if (_panelType == EDiceShowType.SkillCompare)
        {
            if (isSuc)
            {
                Text_CheckResult.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("成功");
            }
            else
            {
                Text_CheckResult.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("失败");
            }
        }
        else if (_panelType == EDiceShowType.None && _checkDiff != EDiceResult.GreatSuccess && CurrentResult == EDiceResult.GreatSuccess)
        {
            Text_CheckResult.text = BattleHelper.GetLocalization(CurrentResult).GetValue();
        }
        else if (isSuc)
        {
            Text_CheckResult.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("成功");
        }
        else
        {
            Text_CheckResult.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("失败");
        }
    }

    /// <summary>
    /// Starts the needle rotations. Dark single modes and fully hidden opposed checks do not move.
    /// LeftDark turns only the defender's needle, and RightDark falls through to turn only the
    /// attacker's.
    /// </summary>
    public void SetPointToTarAngle()
    {
        switch (_panelType)
        {
            case EDiceShowType.DarkDiceNone:
            case EDiceShowType.DarkNotBigSuc:
            case EDiceShowType.DarkNotBigFail:
            case EDiceShowType.DarkNotBigAll:
                return;
            case EDiceShowType.DarkSkillCompare:
                if (_darkType == EDarkType.None)
                {
                    return;
                }
                if (_darkType == EDarkType.LeftDark)
                {
                    _PlayRotaAnim(Trans_PointRota4, _defPointTarAngel);
                    return;
                }
                break;
            case EDiceShowType.SkillCompare:
                _PlayRotaAnim(Trans_PointRota4, _defPointTarAngel);
                break;
        }
        _PlayRotaAnim(Trans_PointRota3, _atkPointTarAngel);
    }

    /// <summary>
    /// Reveal step, called after the roll is shown. Opposed checks with extra dice resolve them
    /// here; other opposed checks build summaries and finish; single checks show digits and result
    /// and enable continue. Sounds play only for the non-dark modes.
    /// </summary>
    public void SetResultImage()
    {
        _SwitchResultImg();
        if (_panelType == EDiceShowType.SkillCompare || _panelType == EDiceShowType.DarkSkillCompare)
        {
            // The temporary extra dice are cleared only after both sides have been resolved,
            // because _SkillRestltReward reads their counts.
            if (_CheckSkillEnterRewardMode(_checkData, _combatData))
            {
                _SkillRestltReward();
                _checkData.ClearExTempDice();
                _combatData.ClearExTempDice();
            }
            else
            {
                _ClearAllRewardDice();
                CheckRoleCollect = new AvgDiceCollectData();
                CheckRoleCollect.CheckRole = _checkData.Source;
                CheckRoleCollect.CheckModeKey = AvgPresenterHelper.GetCheckModeKey(_checkData.CheckSkill, _checkData.RoleAttr, _checkData.HeroAttr);
                // Without extra dice the attacker summary is reclassified from its stored roll,
                // while the defender summary reuses DefResult.
                CheckRoleCollect.DiceResult = _CalcCombatRoll(_skillRollAtkVaule, _checkData.CheckValue);
                CheckRoleCollect.IsRewardDice = false;
                CheckRoleCollect.RollResultValue = _skillRollAtkVaule;
                CombatRoleCollect = new AvgDiceCollectData();
                CombatRoleCollect.CheckRole = _combatData.Source;
                CombatRoleCollect.CheckModeKey = AvgPresenterHelper.GetCheckModeKey(_combatData.CheckSkill, _combatData.RoleAttr, _combatData.HeroAttr);
                CombatRoleCollect.DiceResult = DefResult;
                CombatRoleCollect.IsRewardDice = false;
                CombatRoleCollect.RollResultValue = _skillRollDefVaule;
                IsRewardDice = false;
                _CalcSkillRewardResult();
                SetPointToTarAngle();
            }
        }
        else
        {
            _SetRollText(RollResultValue);
            _SetResultText(IsCheckVec);
            SetPointToTarAngle();
            _CheckAgainBtnTouch();
            Button_CheckContinue.gameObject.SetActive(value: true);
        }
        switch (_panelType)
        {
            case EDiceShowType.None:
            case EDiceShowType.NotBigSuc:
            case EDiceShowType.NotBigFail:
            case EDiceShowType.NotBigAll:
                if (IsCheckVec)
                {
                    PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.Roll_Success);
                }
                else
                {
                    PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.Roll_Fail);
                }
                break;
            case EDiceShowType.SkillCompare:
                if (IsCombatVec)
                {
                    PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.Roll_Success);
                }
                else
                {
                    PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.Roll_Fail);
                }
                break;
        }
    }

    /// <summary>
    /// Highlights a hidden helper button so keyboard navigation starts on the panel. If no key
    /// selection happens within the configured delay, the continue frame is selected instead. After
    /// a second delay the helper is hidden.
    /// </summary>
    public async Task ShowFirstSelectUI()
    {
        Button_FirstSelectBtn.gameObject.SetActive(value: true);
        Button_FirstSelectBtn.Select();
        UseKeySelectBtn = false;
        await new WaitForSeconds(BattleConfig.Instance.UIPanelDelayConfig.DicePanelSelectDelayTime);
        if (!UseKeySelectBtn)
        {
            OnContinueSelect();
        }
        UseKeySelectBtn = false;
        await new WaitForSeconds(BattleConfig.Instance.UIPanelDelayConfig.DicePanelOnClickDelayTime);
        Button_FirstSelectBtn.gameObject.SetActive(value: false);
        // Focus moves to the first interactable control only while the panel is still open and the
        // reroll frame is not active.
        if (IsOpen && !Image_AgainFrame.gameObject.activeSelf && !Image_AgainFrame.gameObject.activeSelf)
        {
            Anim_Content.GetComponent<UINavArea>().SelectFirstInteractable(true);
        }
    }

    /// <summary>
    /// Final frame images for the reveal. Dark modes switch everything to index 1 and the black
    /// frames; opposed mode restores the blue frames.
    /// </summary>
    private void _SwitchResultImg()
    {
        switch (_panelType)
        {
            case EDiceShowType.DarkDiceNone:
            case EDiceShowType.DarkNotBigSuc:
            case EDiceShowType.DarkNotBigFail:
            case EDiceShowType.DarkNotBigAll:
            case EDiceShowType.DarkSkillCompare:
                _subLeftSwitch.SetImage(1);
                _subRightSwitch.SetImage(1);
                _mainSwitch.SetImage(1);
                Image_BlueFrame_1.gameObject.SetActive(value: false);
                Image_BlueFrame_2.gameObject.SetActive(value: false);
                Image_BlackFrame_1.gameObject.SetActive(value: true);
                Image_BlackFrame_2.gameObject.SetActive(value: true);
                break;
            case EDiceShowType.NotBigAll:
                _mainSwitch.SetImage(0);
                _subLeftSwitch.SetImage(1);
                _subRightSwitch.SetImage(1);
                break;
            case EDiceShowType.NotBigFail:
                _mainSwitch.SetImage(0);
                _subLeftSwitch.SetImage(1);
                _subRightSwitch.SetImage(0);
                break;
            case EDiceShowType.NotBigSuc:
                _mainSwitch.SetImage(0);
                _subLeftSwitch.SetImage(0);
                _subRightSwitch.SetImage(1);
                break;
            case EDiceShowType.SkillCompare:
                Image_BlueFrame_1.gameObject.SetActive(value: true);
                Image_BlueFrame_2.gameObject.SetActive(value: true);
                Image_BlackFrame_1.gameObject.SetActive(value: false);
                Image_BlackFrame_2.gameObject.SetActive(value: false);
                _subLeftSwitch.SetImage(0);
                _subRightSwitch.SetImage(0);
                break;
            default:
                _subRightSwitch.SetImage(0);
                _mainSwitch.SetImage(0);
                _subLeftSwitch.SetImage(0);
                break;
        }
    }

    /// <summary>
    /// Resolves extra dice in opposed checks. In the visible mode, the side whose dice are laid out
    /// is the defender when the defender is the scene hero, and otherwise the attacker; the other
    /// side's extra dice are rolled hidden. In the dark opposed mode both sides are rolled hidden.
    /// </summary>
    private void _SkillRestltReward()
    {
        switch (_panelType)
        {
            case EDiceShowType.SkillCompare:
                {
                    TarRollValueList.Clear();
                    // Defender is the scene hero: its dice are laid out and kept from
                    // TarRollValueList, while the attacker's extra rolls go through _allRollValue.
                    if (_combatData.Source == BattleHelper.SceneHeroInfo)
                    {
                        _diffCount = _combatData.GetExDiceCount();
                        _CreatRewardDice(_combatData);
                        int checkRoll = _CalcCheckDataValue(_checkData, isLeft: true);
                        int combatRoll = _CalcRollResultValue(_skillRollDefVaule, TarRollValueList, IsRewardDice);
                        CombatRoleCollect = new AvgDiceCollectData();
                        CombatRoleCollect.CheckRole = _combatData.Source;
                        CombatRoleCollect.CheckModeKey = AvgPresenterHelper.GetCheckModeKey(_combatData.CheckSkill, _combatData.RoleAttr, _combatData.HeroAttr);
                        CombatRoleCollect.DiceResult = _CalcCombatRoll(combatRoll, _combatData.CheckValue);
                        CombatRoleCollect.IsRewardDice = IsRewardDice;
                        CombatRoleCollect.RollResultValue = combatRoll;
                        CombatRoleCollect.RollLists = new List<int>();
                        CombatRoleCollect.RollLists.AddRange(TarRollValueList);
                        CheckRoleCollect = new AvgDiceCollectData();
                        CheckRoleCollect.CheckRole = _checkData.Source;
                        CheckRoleCollect.CheckModeKey = AvgPresenterHelper.GetCheckModeKey(_checkData.CheckSkill, _checkData.RoleAttr, _checkData.HeroAttr);
                        CheckRoleCollect.DiceResult = _CalcCombatRoll(checkRoll, _checkData.CheckValue);
                        CheckRoleCollect.IsRewardDice = _npcIsRewardDice;
                        CheckRoleCollect.RollResultValue = checkRoll;
                        CheckRoleCollect.RollLists = new List<int>();
                        // _allRollValue is copied now, because the next _CalcCheckDataValue call
                        // would clear it.
                        CheckRoleCollect.RollLists.AddRange(_allRollValue);
                        _CalcRestSkillVaule(checkRoll, useLeft: true);
                        _CalcRestSkillVaule(combatRoll, useLeft: false);
                    }
                    else
                    {
                        // Results are snapshotted so that, if the equipment effect below leaves
                        // either result as None, the earlier value is put back.
                        EDiceResult currentResult = CurrentResult;
                        EDiceResult defResult = DefResult;
                        _diffCount = _checkData.GetExDiceCount(true);
                        _CreatRewardDice(_checkData);
                        int roll = _CalcCheckDataValue(_combatData, isLeft: false);
                        _skillRollAtkVaule = _CalcRollResultValue(_skillRollAtkVaule, TarRollValueList, IsRewardDice);
                        if (_checkData.Source != null)
                        {
                            _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreRollComplete);
                        }
                        CheckRoleCollect = new AvgDiceCollectData();
                        CheckRoleCollect.CheckRole = _checkData.Source;
                        CheckRoleCollect.CheckModeKey = AvgPresenterHelper.GetCheckModeKey(_checkData.CheckSkill, _checkData.RoleAttr, _checkData.HeroAttr);
                        CheckRoleCollect.DiceResult = _CalcCombatRoll(_skillRollAtkVaule, _checkData.CheckValue);
                        CheckRoleCollect.IsRewardDice = IsRewardDice;
                        CheckRoleCollect.RollResultValue = _skillRollAtkVaule;
                        CheckRoleCollect.RollLists = new List<int>();
                        CheckRoleCollect.RollLists.AddRange(TarRollValueList);
                        if (CurrentResult == EDiceResult.None)
                        {
                            CurrentResult = currentResult;
                        }
                        CombatRoleCollect = new AvgDiceCollectData();
                        CombatRoleCollect.CheckRole = _combatData.Source;
                        CombatRoleCollect.CheckModeKey = AvgPresenterHelper.GetCheckModeKey(_combatData.CheckSkill, _combatData.RoleAttr, _combatData.HeroAttr);
                        CombatRoleCollect.DiceResult = _CalcCombatRoll(roll, _combatData.CheckValue);
                        CombatRoleCollect.IsRewardDice = _npcIsRewardDice;
                        CombatRoleCollect.RollResultValue = roll;
                        CombatRoleCollect.RollLists = new List<int>();
                        CombatRoleCollect.RollLists.AddRange(_allRollValue);
                        if (DefResult == EDiceResult.None)
                        {
                            DefResult = defResult;
                        }
                        _CalcRestSkillVaule(_skillRollAtkVaule, useLeft: true);
                        _CalcRestSkillVaule(roll, useLeft: false);
                    }
                    _CalcSkillRewardResult();
                    break;
                }
            // Dark opposed mode: both sides are resolved hidden with no laid-out dice. The second
            // call overwrites _allRollValue.
            case EDiceShowType.DarkSkillCompare:
                {
                    int checkRoll = _CalcCheckDataValue(_checkData, isLeft: true);
                    int combatRoll = _CalcCheckDataValue(_combatData, isLeft: false);
                    _CalcRestSkillVaule(checkRoll, useLeft: true);
                    _CalcRestSkillVaule(combatRoll, useLeft: false);
                    _CalcSkillRewardResult();
                    break;
                }
        }
    }

    /// <summary>
    /// Resolves one side's extra dice without laying them out. A fixed result ignores extra dice
    /// and returns the stored roll. With a base of 40 and two bonus dice rolling 12 and 73, the
    /// kept value is 12.
    /// </summary>
    private int _CalcCheckDataValue(CheckDiceData diceData, bool isLeft)
    {
        _allRollValue.Clear();
        int exDiceCount = ((diceData.FixedResult == EDiceResult.None) ? diceData.GetExDiceCount() : 0);
        bool positive = false;
        if (exDiceCount > 0)
        {
            positive = true;
        }
        else if (exDiceCount < 0)
        {
            positive = false;
        }
        else
        {
            if (isLeft)
            {
                return _skillRollAtkVaule;
            }
            return _skillRollDefVaule;
        }
        int keptRoll = 0;
        if (isLeft)
        {
            _allRollValue.Add(_skillRollAtkVaule);
            keptRoll = _skillRollAtkVaule;
        }
        else
        {
            _allRollValue.Add(_skillRollDefVaule);
            keptRoll = _skillRollDefVaule;
        }
        int diceCount = Math.Abs(exDiceCount);
        for (int i = 0; i < diceCount; i++)
        {
            int rollVaule = BattleDiceHelper.GetRollVaule();
            _allRollValue.Add(rollVaule);
        }
        keptRoll = _CalcRollResultValue(keptRoll, _allRollValue, positive);
        return keptRoll;
    }

    /// <summary>
    /// Keeps the lowest roll for bonus dice and the highest for penalty dice, starting from
    /// startValue. An empty list returns startValue unchanged.
    /// </summary>
    private int _CalcRollResultValue(int startValue, List<int> allRoll, bool isReward)
    {
        int keptRoll = startValue;
        for (int i = 0; i < allRoll.Count; i++)
        {
            if (keptRoll < allRoll[i] && !isReward)
            {
                keptRoll = allRoll[i];
            }
            if (keptRoll > allRoll[i] && isReward)
            {
                keptRoll = allRoll[i];
            }
        }
        return keptRoll;
    }

    /// <summary>
    /// Decides whether the reroll button is shown and records why in _consumeMode. With no source
    /// or role data it changes nothing and returns.
    /// </summary>
    private void _CheckAgainBtnTouch()
    {
        if (_checkData == null || _checkData.Source == null || _checkData.Source.Data == null)
        {
            return;
        }
        if (_isLoopRoll)
        {
            // Enough luck, or a role that can transfer the luck cost, allows the reroll. For
            // example, luck 3 with a cost of 5 gives NotLuck unless transfer is allowed.
            if (_checkData.Source.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck) >= _againConsume || _checkData.Source.IsTransferLuckCost)
            {
                _consumeMode = EConsumeMode.None;
                Button_CheckAgain.gameObject.SetActive(value: true);
            }
            else
            {
                _consumeMode = EConsumeMode.NotLuck;
                Button_CheckAgain.gameObject.SetActive(value: false);
            }
        }
        else
        {
            _consumeMode = EConsumeMode.NotLoop;
            Button_CheckAgain.gameObject.SetActive(value: false);
        }
        _ShowLuckTipsText(_checkData.Source.Data);
    }

    /// <summary>
    /// Continue: in single checks, a result ranked above level 1 fires ExploreEnterSuc before Close
    /// releases the waiting Roll or RollCompare.
    /// </summary>
    public void OnClickEnter()
    {
        if (IsOpen)
        {
            if (_panelType != EDiceShowType.SkillCompare && _panelType != EDiceShowType.DarkSkillCompare && BattleHelper.GetLevel(CurrentResult) > 1 && _checkData.Source != null)
            {
                _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreEnterSuc);
            }
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _canShowTips = false;
            Close();
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventLeaveTransform);
        }
    }

    /// <summary>
    /// Luck-paid reroll. It runs only in consume mode None. It resets the animations, fires the
    /// reroll and luck-cost buffs, deducts the cost, rerolls for the current mode, and then prices
    /// the next reroll.
    /// </summary>
    private async void _OnClickAgain()
    {
        if (_consumeMode != EConsumeMode.None)
        {
            return;
        }
        UIHelper.ClearCurObj();
        ActiveAgainFrame(active: false);
        ActiveCountinueFrame(active: false);
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            Anim_Content.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
            _skillAnim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
        }
        else
        {
            Anim_Content.speed = 1f;
            _skillAnim.speed = 1f;
        }
        Anim_Content.gameObject.SetActive(value: false);
        Anim_Content.gameObject.SetActive(value: true);
        _canShowTips = false;
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // The cost is applied as a negative luck change, so a cost of 3 becomes -3.
        int changeVaule = _againConsume * -1;
        // The cost is charged to the check's source when it has data, and to the scene hero's role
        // otherwise.
        BattleRole changeRole = ((_checkData.Source != null && _checkData.Source.Data != null) ? _checkData.Source : BattleHelper.SceneHeroData.Role);
        await changeRole.TriggerBuffs(EBuffTriggerType.AgainLuckRoll);
        // The fixed result is read again after the reroll buffs run, because those buffs can
        // register one for this check.
        FixedDiceResultData.FixedResultElement fixedDiceElement = changeRole.GetFixedDiceElement(_checkData.RoleAttr, _checkData.CheckSkill, _checkData.HeroAttr);
        if (fixedDiceElement != null)
        {
            _checkData.FixedResult = fixedDiceElement.FixedResult;
        }
        ChangeAttrData changeData = new ChangeAttrData(ERoleExtraAttribute.Luck, changeVaule.ToString());
        await changeRole.TriggerBuffs(EBuffTriggerType.LuckCost, changeData);
        await changeRole.Data.ChangeAttr(true, changeData, "", true, true, null);
        switch (_panelType)
        {
            case EDiceShowType.SkillCompare:
            case EDiceShowType.DarkSkillCompare:
                _skillRollAtkVaule = 0;
                _skillRollDefVaule = 0;
                _AgainSkillRoll();
                break;
            default:
                RollResultValue = 0;
                _AgainNoneRoll();
                break;
        }
        // The count is incremented only after the reroll, so the reroll that just ran still saw
        // _restartCount 0 and fired FirstAgainLuck on the first attempt.
        UpdataAgainCunsume();
        _CheckAgainBtnTouch();
    }

    /// <summary>
    /// Increments the restart count and recomputes the cost from it plus the AddDiceConsume
    /// attribute.
    /// </summary>
    private void UpdataAgainCunsume()
    {
        _restartCount++;
        _againConsume = BattleDiceHelper.GetConsumeLuck(_restartCount);
        if (_checkData != null && _checkData.Source != null && _checkData.Source.Data != null)
        {
            _againConsume += (int)_checkData.Source.Data.GetSystemAttributeValue(ERoleSystemAttribute.AddDiceConsume);
        }
    }

    /// <summary>
    /// Reroll for single checks: replays the intro, fades out the dice, takes a new roll from the
    /// reroll helper, and reclassifies it through the plain path or the extra-dice path.
    /// </summary>
    private void _AgainNoneRoll()
    {
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            Anim_Content.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
            _skillAnim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
        }
        else
        {
            Anim_Content.speed = 1f;
            _skillAnim.speed = 1f;
        }
        Anim_Content.Play("DiceCheckingBgStart", 0, 0f);
        _skillAnim.gameObject.SetActive(value: false);
        // Digit text alpha is set to 0 so the old digits disappear before the animation reveals
        // the new roll.
        Color32 color = Text_AloneCountLeft.color;
        color.a = 0;
        Text_AloneCountLeft.color = color;
        Text_AloneCountRight.color = color;
        Trans_AloneDice1.Find("Dice").GetComponent<Image>().DOFade(0f, 0.1f);
        Trans_AloneDice2.Find("Dice").GetComponent<Image>().DOFade(0f, 0.1f).OnComplete(delegate
        {
            Trans_CheckAlone.gameObject.SetActive(value: true);
        });
        Trans_PointRota3.localRotation = Quaternion.identity;
        Trans_PointRota4.localRotation = Quaternion.identity;
        int rerollValue = BattleDiceHelper.CalcAgainResultRoll(CurrentResult, _checkData, _panelType, _panelType == EDiceShowType.None, _greatSucVaule, _greatFailVaule, false);
        RollResultValue = rerollValue;
        if (_checkData.Source != null)
        {
            _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreRollComplete);
        }
        // The extra-dice count is read again, since buffs fired during the reroll may have changed
        // it.
        _diffCount = _checkData.GetExDiceCount(true);
        if (_diffCount == 0)
        {
            CurrentResult = BattleDiceHelper.CalcNormalRoll(_checkData.Source, RollResultValue, _checkData.CheckValue, _panelType, _checkData.RoleAttr, _checkData.CheckSkill, _checkData.HeroAttr);
            if (_checkData.Source != null)
            {
                if (BattleHelper.GetLevel(CurrentResult) > 1)
                {
                    _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreCalcSuc);
                }
                else
                {
                    _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreCalcFail);
                }
            }
            _atkPointTarAngel = _CalcBigPointAngle(CurrentResult, RollResultValue);
            IsCheckVec = _CalcNoneResult(CurrentResult, _checkDiff);
            _SetResultText(IsCheckVec);
        }
        else
        {
            _CreatRewardDice(_checkData);
            _CalcTarResultVaule(TarRollValueList, IsRewardDice);
            _SetResultText(IsCheckVec);
        }
        _skillAnim.gameObject.SetActive(value: true);
        _SetRollText(RollResultValue);
        if (_checkData.Source != null)
        {
            if (_restartCount == 0)
            {
                _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.FirstAgainLuck);
            }
            _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.AgainLuckRoll);
        }
    }

    /// <summary>
    /// Reroll for opposed checks: replays the intro, fades every die, asks the again-combat helper
    /// for both new rolls, then reclassifies the defender and then the attacker before updating the
    /// text and frames.
    /// </summary>
    private void _AgainSkillRoll()
    {
        Debug.Log("开始技能对抗");
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            Anim_Content.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
        }
        else
        {
            Anim_Content.speed = 1f;
        }
        Anim_Content.Play("DiceCheckingBgStart", 0, 0f);
        Trans_CheckAgainst.gameObject.SetActive(value: false);
        Text_AgainstCountOne.DOFade(0f, 0.1f);
        Text_AgainstCountTwo.DOFade(0f, 0.1f);
        Text_AgainstCountLeft.DOFade(0f, 0.1f);
        Text_AgainstCountRight.DOFade(0f, 0.1f);
        Trans_MyAgainstDice1.Find("Dice").GetComponent<Image>().DOFade(0f, 0.1f);
        Trans_MyAgainstDice2.Find("Dice").GetComponent<Image>().DOFade(0f, 0.1f);
        Trans_NpcAgainstDice1.Find("Dice").GetComponent<Image>().DOFade(0f, 0.1f);
        Trans_NpcAgainstDice2.Find("Dice").GetComponent<Image>().DOFade(0f, 0.1f).OnComplete(delegate
        {
            Trans_CheckAgainst.gameObject.SetActive(value: true);
        });
        Trans_PointRota3.localRotation = Quaternion.identity;
        Trans_PointRota4.localRotation = Quaternion.identity;
        _SwitchPanelFrame(isSkill: true);
        _CheckSkillEnterRewardMode(_checkData, _combatData);
        // The pre-reroll attacker result is kept for any extra dice created later in
        // SetResultImage.
        _upAtkResult = CurrentResult;
        BattleDiceHelper.InitAgainCombat(_checkData, _combatData);
        CombatAgainRollData againCombatRoll = BattleDiceHelper.GetAgainCombatRoll(CurrentResult, DefResult, _checkData, _combatData, false, _panelType);
        _skillRollDefVaule = againCombatRoll.DefRoll;
        _skillRollAtkVaule = againCombatRoll.AtkRoll;
        if (_checkData.Source != null)
        {
            _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.ExploreRollComplete);
        }
        _CalcResultVaule(_combatData.CheckValue, _panelType, _combatData.Source, _combatData.RoleAttr, _combatData.CheckSkill, _combatData.HeroAttr);
        EDiceResult defResult = _CalcCombatRoll(_skillRollDefVaule, _combatData.CheckValue);
        DefResult = defResult;
        FixedDiceResultData.FixedResultElement fixedDiceElement = _combatData.Source.GetFixedDiceElement(_combatData.RoleAttr, _combatData.CheckSkill, _combatData.HeroAttr);
        if (fixedDiceElement != null)
        {
            _combatData.FixedResult = fixedDiceElement.FixedResult;
        }
        _CalcResultVaule(_checkData.CheckValue, _panelType, _checkData.Source, _checkData.RoleAttr, _checkData.CheckSkill, _checkData.HeroAttr);
        EDiceResult atkResult = (CurrentResult = _CalcCombatRoll(_skillRollAtkVaule, _checkData.CheckValue));
        _defPointTarAngel = _CalcBigPointAngle(defResult, _skillRollDefVaule);
        _defPointTarAngel -= 180f;
        _atkPointTarAngel = _CalcBigPointAngle(atkResult, _skillRollAtkVaule);
        _SetSkillRollsText(_skillRollAtkVaule, _skillRollDefVaule);
        _CalcCombatResult(atkResult, defResult);
        _SetResultText(IsCombatVec);
        _SwitchRangeImg(_panelType);
        Debug.Log("玩家：" + _skillRollAtkVaule + "投掷结果：" + atkResult + "NPC:" + _skillRollDefVaule + "投掷结果：" + defResult + "结果：" + IsCombatVec);
        if (_checkData.Source != null)
        {
            if (_restartCount == 0)
            {
                _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.FirstAgainLuck);
            }
            _checkData.Source.TriggerEquipItemsEffect(ESkillTriggerType.AgainLuckRoll);
        }
    }

    /// <summary>
    /// Ends the check. It unregisters the panel, hides the content and reward UI, returns the
    /// pooled dice, resets the needles and flags, and clears the helper's reroll and combat data.
    /// Setting IsOpen false releases the waiting roll task.
    /// </summary>
    public void Close()
    {
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(base.gameObject);
        Anim_Content.gameObject.SetActive(value: false);
        Button_RewadInfoSwitch.gameObject.SetActive(value: false);
        Button_FirstSelectBtn.gameObject.SetActive(value: false);
        ActiveRewardInfo(active: false);
        _ClearAllRewardDice();
        _RestAllPointRota();
        _isSanCheck = false;
        Anim_Content.transform.Find("Image_maskBg").gameObject.SetActive(value: false);
        IsOpen = false;
        _upAtkResult = EDiceResult.None;
        _consumeMode = EConsumeMode.None;
        Trans_PointRota3.localRotation = Quaternion.identity;
        Trans_PointRota4.localRotation = Quaternion.identity;
        BattleDiceHelper.ClearAgainData();
        BattleDiceHelper.ClearCombatData();
    }

    /// <summary>
    /// Classifies a roll with the stored thresholds. With great success 3, difficult 30, skill 60
    /// and great fail 96: 2 is a great success, 20 difficult, 45 success, 70 fail and 97 a great
    /// fail. A roll at or below the skill value counts as success even when it is past the
    /// great-fail threshold.
    /// </summary>
    private EDiceResult _CalcCombatRoll(int rollVaule, int skillVaule)
    {
        EDiceResult result = EDiceResult.None;
        if (rollVaule <= _greatSucVaule)
        {
            result = EDiceResult.GreatSuccess;
        }
        else if (rollVaule > _greatSucVaule && rollVaule <= _difSucVaule)
        {
            result = EDiceResult.DiffSuc;
        }
        else if (rollVaule > _difSucVaule && rollVaule <= skillVaule)
        {
            result = EDiceResult.Success;
        }
        else if (rollVaule > skillVaule && rollVaule < _greatFailVaule)
        {
            result = EDiceResult.Fail;
        }
        else
        {
            result = EDiceResult.GreatFail;
        }
        return result;
    }

    /// <summary>
    /// The attacker wins only on a strictly higher level, so equal levels go to the defender.
    /// </summary>
    private void _CalcCombatResult(EDiceResult atkResult, EDiceResult defResult)
    {
        int atkLevel = BattleHelper.GetLevel(atkResult);
        int defLevel = BattleHelper.GetLevel(defResult);
        if (atkLevel > defLevel)
        {
            IsCombatVec = true;
        }
        else
        {
            IsCombatVec = false;
        }
    }

    /// <summary>
    /// True when the roll's level reaches the required level. For example, a Success roll against a
    /// Success difficulty passes.
    /// </summary>
    private bool _CalcNoneResult(EDiceResult rollResult, EDiceResult checkResult)
    {
        int rollLevel = BattleHelper.GetLevel(rollResult);
        int checkLevel = BattleHelper.GetLevel(checkResult);
        if (rollLevel >= checkLevel)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pointer-enter and pointer-exit handlers for the reroll button, registered in
    /// _RegisterAgainBtn.
    /// </summary>
    private void _EnterAgainClick()
    {
        _canShowTips = true;
    }

    private void _ExitAgainClick()
    {
        _canShowTips = false;
    }

    /// <summary>
    /// Reroll tooltip text. In mode None it shows current luck and luck after the cost, floored at
    /// 0; for example, luck 10 and cost 3 show 10 and 7, while cost 12 shows 10 and 0. The other
    /// modes show a fixed message. A null role gives an empty string.
    /// </summary>
    private string _GetLuckTipStr(RoleData role)
    {
        string result = "";
        if (role != null)
        {
            int currentLuck = role.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
            switch (_consumeMode)
            {
                case EConsumeMode.None:
                    {
                        string luckChangeFormat = Singleton<LocalizationHandler>.Instance.GetGlobalValue("投点幸运变化");
                        int luckAfterCost = currentLuck - _againConsume;
                        if (luckAfterCost <= 0)
                        {
                            luckAfterCost = 0;
                        }
                        result = string.Format(luckChangeFormat, currentLuck, luckAfterCost);
                        break;
                    }
                case EConsumeMode.NotLoop:
                    result = Singleton<LocalizationHandler>.Instance.GetGlobalValue("投点无法孤注一掷");
                    break;
                case EConsumeMode.NotLuck:
                    result = Singleton<LocalizationHandler>.Instance.GetGlobalValue("投点幸运不足");
                    break;
            }
        }
        return result;
    }

    private void _ShowLuckTipsText(RoleData role)
    {
        string text = _GetLuckTipStr(role);
        Text_TipsAgainText.text = text;
    }

    /// <summary>
    /// Recomputes the single-check pass flag from CurrentResult, for use after CurrentResult has
    /// been changed from outside.
    /// </summary>
    public void UpdateCheckResult()
    {
        IsCheckVec = _CalcNoneResult(CurrentResult, _checkDiff);
    }

    /// <summary>
    /// Returns the check value stored on the current check data.
    /// </summary>
    public int GetCheckValue()
    {
        if (_checkData != null)
        {
            return _checkData.CheckValue;
        }
        return BattleHelper.GetCheckValue(_checkData.Source, _checkData.CheckSkill, _checkData.RoleAttr, _checkData.HeroAttr);
    }

    /// <summary>
    /// True when any non-None argument matches the corresponding field of the current check. For
    /// example, passing only an attribute that equals RoleAttr returns true.
    /// </summary>
    public bool CheckDataSkill(GamePlayEvent.EExploreSkill skillType = GamePlayEvent.EExploreSkill.None, EHeroAttribute attrType = EHeroAttribute.None, ERoleExtraAttribute extraType = ERoleExtraAttribute.None)
    {
        if (skillType == _checkData.CheckSkill && skillType != GamePlayEvent.EExploreSkill.None)
        {
            return true;
        }
        if (attrType == _checkData.RoleAttr && attrType != EHeroAttribute.None)
        {
            return true;
        }
        if (extraType == _checkData.HeroAttr && extraType != ERoleExtraAttribute.None)
        {
            return true;
        }
        return false;
    }

    public bool CheckIsSkillPanel()
    {
        if (_panelType == EDiceShowType.DarkSkillCompare || _panelType == EDiceShowType.SkillCompare)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forces an opposed outcome: true gives the attacker 1 and the defender 100, and false the
    /// reverse. RollCompare reclassifies when these fields change during the equipment trigger.
    /// </summary>
    public void SetSkillRollValue(bool tarReult)
    {
        if (tarReult)
        {
            _skillRollAtkVaule = 1;
            _skillRollDefVaule = 100;
        }
        else
        {
            _skillRollAtkVaule = 100;
            _skillRollDefVaule = 1;
        }
    }

    /// <summary>
    /// Activating either highlight frame records that the player navigated, which stops
    /// ShowFirstSelectUI from choosing continue for them.
    /// </summary>
    public void ActiveAgainFrame(bool active)
    {
        if (active)
        {
            UseKeySelectBtn = true;
        }
        Image_AgainFrame.gameObject.SetActive(active);
    }

    public void ActiveCountinueFrame(bool active)
    {
        if (active)
        {
            UseKeySelectBtn = true;
        }
        Image_ContinueFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Key navigation onto the reroll button: its frame is shown and the continue frame hidden.
    /// </summary>
    public void OnAgainSelect()
    {
        ActiveAgainFrame(active: true);
        ActiveCountinueFrame(active: false);
    }

    public void OnContinueSelect()
    {
        ActiveAgainFrame(active: false);
        ActiveCountinueFrame(active: true);
    }

    /// <summary>
    /// Resolves every widget by its hierarchy path before the base Awake runs. A renamed or moved
    /// prefab node makes Find return null, so GetComponent then throws.
    /// </summary>
    protected override void Awake()
    {
        Pool_MainDice = base.gameObject.transform.Find("Pool_MainDice").GetComponent<FastPrefabPool>();
        Pool_StartDice = base.gameObject.transform.Find("Pool_StartDice").GetComponent<FastPrefabPool>();
        Pool_EndDice = base.gameObject.transform.Find("Pool_EndDice").GetComponent<FastPrefabPool>();
        Anim_Content = base.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_maskBg = base.gameObject.transform.Find("Anim_Content/Image_maskBg").GetComponent<Image>();
        Trans_DiceCheckBg = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckBg").GetComponent<Transform>();
        Trans_DiceCheckPointer3 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckBg/Trans_DiceCheckPointer3").GetComponent<Transform>();
        Trans_PointRota3 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckBg/Trans_DiceCheckPointer3/Trans_PointRota3").GetComponent<Transform>();
        Trans_DiceCheckPointer4 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckBg/Trans_DiceCheckPointer4").GetComponent<Transform>();
        Trans_PointRota4 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckBg/Trans_DiceCheckPointer4/Trans_PointRota4").GetComponent<Transform>();
        Trans_DiceCheckFrame = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame").GetComponent<Transform>();
        Trans_MainFrame = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_MainFrame").GetComponent<Transform>();
        Image_BlueFrame = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_MainFrame/Image_BlueFrame").GetComponent<Image>();
        Image_BlackFrame = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_MainFrame/Image_BlackFrame").GetComponent<Image>();
        Trans_SubFrame1 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubFrame1").GetComponent<Transform>();
        Image_BlueSubFrameLeft = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubFrame1/Image_BlueSubFrameLeft").GetComponent<Image>();
        Image_BlackSubFrameLeft = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubFrame1/Image_BlackSubFrameLeft").GetComponent<Image>();
        Trans_SubFrame2 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubFrame2").GetComponent<Transform>();
        Image_BlueSubFrameRight = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubFrame2/Image_BlueSubFrameRight").GetComponent<Image>();
        Image_BlackSubFrameRight = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubFrame2/Image_BlackSubFrameRight").GetComponent<Image>();
        Trans_HardCheckFrame = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_HardCheckFrame").GetComponent<Transform>();
        Image_BlueFrame_1 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_HardCheckFrame/Image_BlueFrame_1").GetComponent<Image>();
        Image_BlueFrame_2 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_HardCheckFrame/Image_BlueFrame_2").GetComponent<Image>();
        Image_BlackFrame_1 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_HardCheckFrame/Image_BlackFrame_1").GetComponent<Image>();
        Image_BlackFrame_2 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_HardCheckFrame/Image_BlackFrame_2").GetComponent<Image>();
        Trans_SubCountState1 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubCountState1").GetComponent<Transform>();
        Text_MaxCountLeftTwo = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubCountState1/Text_MaxCountLeftTwo").GetComponent<Text>();
        Text_MinCountRightTwo = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubCountState1/Text_MinCountRightTwo").GetComponent<Text>();
        Trans_SubCountState2 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubCountState2").GetComponent<Transform>();
        Text_MaxCountLeftOne = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubCountState2/Text_MaxCountLeftOne").GetComponent<Text>();
        Text_MinCountRightOne = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubCountState2/Text_MinCountRightOne").GetComponent<Text>();
        Trans_SubCountState3 = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubCountState3").GetComponent<Transform>();
        Text_HardCount = base.gameObject.transform.Find("Anim_Content/Trans_DiceCheckFrame/Trans_SubCountState3/Text_HardCount").GetComponent<Text>();
        Trans_CheckDiceContent = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent").GetComponent<Transform>();
        Trans_CheckAlone = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAlone").GetComponent<Transform>();
        Trans_AloneDice1 = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAlone/Trans_AloneDice1").GetComponent<Transform>();
        Text_AloneCountLeft = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAlone/Trans_AloneDice1/Text_AloneCountLeft").GetComponent<Text>();
        Trans_AloneDice2 = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAlone/Trans_AloneDice2").GetComponent<Transform>();
        Text_AloneCountRight = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAlone/Trans_AloneDice2/Text_AloneCountRight").GetComponent<Text>();
        Trans_CheckAgainst = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst").GetComponent<Transform>();
        Trans_MyDice = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst/Trans_MyDice").GetComponent<Transform>();
        Trans_MyAgainstDice1 = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst/Trans_MyDice/Trans_MyAgainstDice1").GetComponent<Transform>();
        Text_AgainstCountLeft = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst/Trans_MyDice/Trans_MyAgainstDice1/Text_AgainstCountLeft").GetComponent<Text>();
        Trans_MyAgainstDice2 = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst/Trans_MyDice/Trans_MyAgainstDice2").GetComponent<Transform>();
        Text_AgainstCountRight = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst/Trans_MyDice/Trans_MyAgainstDice2/Text_AgainstCountRight").GetComponent<Text>();
        Trans_EnemyDice = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst/Trans_EnemyDice").GetComponent<Transform>();
        Trans_NpcAgainstDice1 = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst/Trans_EnemyDice/Trans_NpcAgainstDice1").GetComponent<Transform>();
        Text_AgainstCountOne = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst/Trans_EnemyDice/Trans_NpcAgainstDice1/Text_AgainstCountOne").GetComponent<Text>();
        Trans_NpcAgainstDice2 = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst/Trans_EnemyDice/Trans_NpcAgainstDice2").GetComponent<Transform>();
        Text_AgainstCountTwo = base.gameObject.transform.Find("Anim_Content/Trans_CheckDiceContent/Trans_CheckAgainst/Trans_EnemyDice/Trans_NpcAgainstDice2/Text_AgainstCountTwo").GetComponent<Text>();
        Trans_CheckInfoContent = base.gameObject.transform.Find("Anim_Content/Trans_CheckInfoContent").GetComponent<Transform>();
        Trans_CheckTargetBg = base.gameObject.transform.Find("Anim_Content/Trans_CheckInfoContent/Trans_CheckTargetBg").GetComponent<Transform>();
        Text_CheckTarget = base.gameObject.transform.Find("Anim_Content/Trans_CheckInfoContent/Trans_CheckTargetBg/Vertical/Text_CheckTarget").GetComponent<Text>();
        Text_CheckDiff = base.gameObject.transform.Find("Anim_Content/Trans_CheckInfoContent/Trans_CheckTargetBg/Vertical/Text_CheckDiff").GetComponent<Text>();
        Trans_SanCheckLayout = base.gameObject.transform.Find("Anim_Content/Trans_CheckInfoContent/Trans_CheckTargetBg/Vertical/Trans_SanCheckLayout").GetComponent<Transform>();
        Text_SanCheckSucText = base.gameObject.transform.Find("Anim_Content/Trans_CheckInfoContent/Trans_CheckTargetBg/Vertical/Trans_SanCheckLayout/Text_SanCheckSucText").GetComponent<Text>();
        Text_SanCheckFailText = base.gameObject.transform.Find("Anim_Content/Trans_CheckInfoContent/Trans_CheckTargetBg/Vertical/Trans_SanCheckLayout/Text_SanCheckFailText").GetComponent<Text>();
        Trans_CheckResultBg = base.gameObject.transform.Find("Anim_Content/Trans_CheckInfoContent/Trans_CheckResultBg").GetComponent<Transform>();
        Text_CheckResult = base.gameObject.transform.Find("Anim_Content/Trans_CheckInfoContent/Trans_CheckResultBg/Text_CheckResult").GetComponent<Text>();
        Trans_PlayerSkillAnchorPoint = base.gameObject.transform.Find("Anim_Content/Trans_PlayerSkillAnchorPoint").GetComponent<Transform>();
        Trans_PlayerSkillCount = base.gameObject.transform.Find("Anim_Content/Trans_PlayerSkillAnchorPoint/Trans_PlayerSkillCount").GetComponent<Transform>();
        Text_RoleSkillCount = base.gameObject.transform.Find("Anim_Content/Trans_PlayerSkillAnchorPoint/Trans_PlayerSkillCount/Text_RoleSkillCount").GetComponent<Text>();
        Trans_EnemySkillAnchorPoint = base.gameObject.transform.Find("Anim_Content/Trans_EnemySkillAnchorPoint").GetComponent<Transform>();
        Trans_EnemySkillCount = base.gameObject.transform.Find("Anim_Content/Trans_EnemySkillAnchorPoint/Trans_EnemySkillCount").GetComponent<Transform>();
        Text_CombatSkillCount = base.gameObject.transform.Find("Anim_Content/Trans_EnemySkillAnchorPoint/Trans_EnemySkillCount/Text_CombatSkillCount").GetComponent<Text>();
        Trans_ButtonContent = base.gameObject.transform.Find("Anim_Content/Trans_ButtonContent").GetComponent<Transform>();
        Button_CheckAgain = base.gameObject.transform.Find("Anim_Content/Trans_ButtonContent/Button_CheckAgain").GetComponent<Button>();
        Image_CheckAgain = base.gameObject.transform.Find("Anim_Content/Trans_ButtonContent/Button_CheckAgain/Image_CheckAgain").GetComponent<Image>();
        Text_AgainTxt = base.gameObject.transform.Find("Anim_Content/Trans_ButtonContent/Button_CheckAgain/Text_AgainTxt").GetComponent<Text>();
        Text_TipsAgainText = base.gameObject.transform.Find("Anim_Content/Trans_ButtonContent/Button_CheckAgain/Text_TipsAgainText").GetComponent<Text>();
        Image_AgainFrame = base.gameObject.transform.Find("Anim_Content/Trans_ButtonContent/Button_CheckAgain/Image_AgainFrame").GetComponent<Image>();
        Button_CheckContinue = base.gameObject.transform.Find("Anim_Content/Trans_ButtonContent/Button_CheckContinue").GetComponent<Button>();
        Text_ContiueTxt = base.gameObject.transform.Find("Anim_Content/Trans_ButtonContent/Button_CheckContinue/Text_ContiueTxt").GetComponent<Text>();
        Image_ContinueFrame = base.gameObject.transform.Find("Anim_Content/Trans_ButtonContent/Button_CheckContinue/Image_ContinueFrame").GetComponent<Image>();
        Trans_LeftReward = base.gameObject.transform.Find("Anim_Content/Trans_LeftReward").GetComponent<Transform>();
        Trans_RightReward = base.gameObject.transform.Find("Anim_Content/Trans_RightReward").GetComponent<Transform>();
        Button_RewadInfoSwitch = base.gameObject.transform.Find("Anim_Content/Button_RewadInfoSwitch").GetComponent<Button>();
        Text_DiceNameTxt = base.gameObject.transform.Find("Anim_Content/Button_RewadInfoSwitch/Text_DiceNameTxt").GetComponent<Text>();
        Trans_RewadDiceInfo = base.gameObject.transform.Find("Anim_Content/Trans_RewadDiceInfo").GetComponent<Transform>();
        Trans_MainDicePoint = base.gameObject.transform.Find("Anim_Content/Trans_RewadDiceInfo/Trans_MainDicePoint").GetComponent<Transform>();
        Trans_StartGroup = base.gameObject.transform.Find("Anim_Content/Trans_RewadDiceInfo/Trans_StartGroup").GetComponent<Transform>();
        Trans_EndGroup = base.gameObject.transform.Find("Anim_Content/Trans_RewadDiceInfo/Trans_EndGroup").GetComponent<Transform>();
        Button_FirstSelectBtn = base.gameObject.transform.Find("Anim_Content/Button_FirstSelectBtn").GetComponent<Button>();
        base.Awake();
    }
}
