/*
 * Shows the result of a dice check, either a single check or an opposed one. ShowNormalDice and
 * ShowSkillCompareDice fill the texts and dice images, raise the canvas sorting order to the given
 * layer and play "CommonDice" or "CompareDice". Animator speed comes from UIGameSetPanel's
 * DiceAnimSpeed when that panel exists and is 1 otherwise, the same rule PlayAnim uses for any
 * named state. The Animator and Canvas are looked up on first use and cached. Awake binds the
 * remaining fields by child paths under Trans_Common.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBattleDiceElement : MonoBehaviour
{
    public int Layer;

    private Animator _anim;
    /// <summary>
    /// Unity's null check treats a missing or destroyed component as null, so GetComponent is
    /// retried on each access until one is found; callers still check for null.
    /// </summary>
    public Animator Anim
    {
        get
        {
            if(_anim == null)
            {
                _anim = this.GetComponent<Animator>();
            }
            return _anim;
        }
    }

    private Canvas _elementCanvas;
    public Canvas ElementCanvas
    {
        get
        {
            if(_elementCanvas == null)
            {
                _elementCanvas = GetComponent<Canvas>();
            }
            return _elementCanvas;
        }
    }

    public Transform Trans_Common;
    public Image Image_CommonBg;
    public Image Image_CommonDice;
    public Text Text_SelfCommonCheckResult;
    public Image Image_RewardDice;
    public Text Text_SelfRewardCheckResult;
    public Image Image_PunishDice;
    public Text Text_SelfPunishCheckResult;
    public Image Image_EnemyDice;
    public Text Text_TargetCheckResultNumber;
    public Transform Trans_TextInfoContent;
    public Text Text_CheckSkillName;
    public Text Text_CheckResult;
    public Text Text_CheckAgainstResult;

    #region AnimEvent
    /// <summary>
    /// Returns without changing anything when data or its Role is null.
    /// </summary>
    public void ShowNormalDice(DiceResultData data,int layer)
    {
        if (data == null || data.Role == null)
        {
            return;
        }

        // Layer is recorded only when a Canvas exists, so without one it keeps its earlier value.
        if (ElementCanvas != null)
        {
            ElementCanvas.sortingOrder = layer;
            Layer = layer;
        }

        // Counts as success when the result level is at least Success's level; background image 0
        // marks success and 1 marks anything lower.
        var isSuccess = data.Result.GetLevel() >= EDiceResult.Success.GetLevel();
        var switchImage = Image_CommonBg.GetComponent<UIImageSwitch>();
        if (switchImage != null)
        {
            switchImage.SetImage(isSuccess ? 0 : 1);
        }

        // In a single check the enemy-number text shows the same ResultValue as the player's own
        // dice.
        Text_TargetCheckResultNumber.text = data.ResultValue.ToString();

        // Without a name key, the skill label keeps whatever text it had from earlier use.
        if (data.CheckNameKey != null)
        {
            Text_CheckSkillName.text = data.CheckNameKey.GetValue();
        }
        Text_CheckResult.gameObject.SetActive(true);
        Text_CheckAgainstResult.gameObject.SetActive(false);

        Text_CheckResult.text = data.Result.GetLocalization().GetValue();

        // One dice image is shown for each known DiceType; any other value hides all three.
        Image_CommonDice.gameObject.SetActive(data.DiceType == EExDiceType.Normal);
        Image_RewardDice.gameObject.SetActive(data.DiceType == EExDiceType.Reward);
        Image_PunishDice.gameObject.SetActive(data.DiceType == EExDiceType.Punish);

        // All three numbers are written, so whichever dice image is visible shows the right value.
        Text_SelfCommonCheckResult.text = data.ResultValue.ToString();
        Text_SelfRewardCheckResult.text = data.ResultValue.ToString();
        Text_SelfPunishCheckResult.text = data.ResultValue.ToString();

        if (Anim != null)
        {
            if (PrefabSingleton<UIGameSetPanel>.HasInstance)
            {
                Anim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
            }
            else
            {
                Anim.speed = 1f;
            }
            Anim.Play("CommonDice");
        }
    }

    /// <summary>
    /// Unlike ShowNormalDice, a null Role is not checked here.
    /// </summary>
    public void ShowSkillCompareDice(DiceResultData sourceData,DiceResultData targetData, int layer)
    {
        if (sourceData == null || targetData == null)
        {
            return;
        }

        if (ElementCanvas != null)
        {
            ElementCanvas.sortingOrder = layer;
            Layer = layer;
        }
        if (sourceData.CheckNameKey != null && targetData.CheckNameKey != null)
        {
            // Names are compared by localized value: differing names show "source-target",
            // matching names show once, and a null key on either side leaves the label unchanged.
            if (sourceData.CheckNameKey.GetValue() != targetData.CheckNameKey.GetValue())
            {
                Text_CheckSkillName.text = $"{sourceData.CheckNameKey.GetValue()}-{targetData.CheckNameKey.GetValue()}";
            }
            else
            {
                Text_CheckSkillName.text = sourceData.CheckNameKey.GetValue();
            }
        }

        var isSuccess = false;
        string checkAgainstResult = "";

        // Strictly greater is required, so equal levels on both sides count as a Fail for the
        // source.
        if (sourceData.Result.GetLevel() > targetData.Result.GetLevel())
        {
            isSuccess = true;
            checkAgainstResult = EDiceResult.Success.GetLocalization().GetValue();
        }
        else
        {
            isSuccess = false;
            checkAgainstResult = EDiceResult.Fail.GetLocalization().GetValue();
        }

        var switchImage = Image_CommonBg.GetComponent<UIImageSwitch>();
        if (switchImage != null)
        {
            switchImage.SetImage(isSuccess ? 0 : 1);
        }
        Text_CheckResult.gameObject.SetActive(false);
        Text_CheckAgainstResult.gameObject.SetActive(true);

        // The global entry under that key acts as a format string, and its {0} receives the
        // localized Success or Fail text.
        Text_CheckAgainstResult.text = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("对抗结果提示", ""), checkAgainstResult);

        Image_CommonDice.gameObject.SetActive(sourceData.DiceType == EExDiceType.Normal);
        Image_RewardDice.gameObject.SetActive(sourceData.DiceType == EExDiceType.Reward);
        Image_PunishDice.gameObject.SetActive(sourceData.DiceType == EExDiceType.Punish);

        Text_SelfCommonCheckResult.text = sourceData.ResultValue.ToString();
        Text_SelfRewardCheckResult.text = sourceData.ResultValue.ToString();
        Text_SelfPunishCheckResult.text = sourceData.ResultValue.ToString();

        var enemySwitchImage = Image_EnemyDice.GetComponent<UIImageSwitch>();
        if (enemySwitchImage != null)
        {
            // Enemy dice image index 0, 1 or 2 follows Normal, Reward or Punish; any other type
            // leaves the current image.
            switch(targetData.DiceType)
            {
                case EExDiceType.Normal:
                    enemySwitchImage.SetImage(0);
                    break;
                case EExDiceType.Reward:
                    enemySwitchImage.SetImage(1);
                    break;
                case EExDiceType.Punish:
                    enemySwitchImage.SetImage(2);
                    break;
            }
        }
        Text_TargetCheckResultNumber.text = targetData.ResultValue.ToString();
        if (Anim != null)
        {
            if (PrefabSingleton<UIGameSetPanel>.HasInstance)
            {
                Anim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
            }
            else
            {
                Anim.speed = 1f;
            }
            Anim.Play("CompareDice");
        }
    }

    #endregion

    /// <summary>
    /// Plays any named state at the same speed the Show methods use; nothing happens without an
    /// Animator.
    /// </summary>
    public void PlayAnim(string name)
    {
        if (Anim != null)
        {
            if (PrefabSingleton<UIGameSetPanel>.HasInstance)
            {
                Anim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
            }
            else
            {
                Anim.speed = 1f;
            }
            Anim.Play(name);
        }
    }

    public void Awake()
    {
        Trans_Common = gameObject.transform.Find("Trans_Common").GetComponent<Transform>();
        Image_CommonBg = gameObject.transform.Find("Trans_Common/Image_CommonBg").GetComponent<Image>();
        Image_CommonDice = gameObject.transform.Find("Trans_Common/Image_CommonDice").GetComponent<Image>();
        Text_SelfCommonCheckResult = gameObject.transform.Find("Trans_Common/Image_CommonDice/Text_SelfCommonCheckResult").GetComponent<Text>();
        Image_RewardDice = gameObject.transform.Find("Trans_Common/Image_RewardDice").GetComponent<Image>();
        Text_SelfRewardCheckResult = gameObject.transform.Find("Trans_Common/Image_RewardDice/Text_SelfRewardCheckResult").GetComponent<Text>();
        Image_PunishDice = gameObject.transform.Find("Trans_Common/Image_PunishDice").GetComponent<Image>();
        Text_SelfPunishCheckResult = gameObject.transform.Find("Trans_Common/Image_PunishDice/Text_SelfPunishCheckResult").GetComponent<Text>();
        Image_EnemyDice = gameObject.transform.Find("Trans_Common/Image_EnemyDice").GetComponent<Image>();
        Text_TargetCheckResultNumber = gameObject.transform.Find("Trans_Common/Image_EnemyDice/Text_TargetCheckResultNumber").GetComponent<Text>();
        Trans_TextInfoContent = gameObject.transform.Find("Trans_Common/Trans_TextInfoContent").GetComponent<Transform>();
        Text_CheckSkillName = gameObject.transform.Find("Trans_Common/Trans_TextInfoContent/Text_CheckSkillName").GetComponent<Text>();
        Text_CheckResult = gameObject.transform.Find("Trans_Common/Trans_TextInfoContent/Text_CheckResult").GetComponent<Text>();
        Text_CheckAgainstResult = gameObject.transform.Find("Trans_Common/Trans_TextInfoContent/Text_CheckAgainstResult").GetComponent<Text>();
    }
}
