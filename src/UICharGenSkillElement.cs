/*
 * Shows one skill row in character creation: a localized name, a good-at marker, a numeric value
 * and a strip of point slots. Fresh reads the allowed range from the peripheral config and wires
 * each slot to ChangeSkillValue. Slot clicks and the step overload both end in the int overload,
 * which clamps the value, asks ValueChange how much of the change is accepted, applies that
 * amount, plays a sound and repaints the slots through FreshElemens. Selection is reported outward
 * through SelectCallBack and shown with the arrow image.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharGenSkillElement : MonoBehaviour
{
    public CharGenSkillData SkillData;

    public UnityAction<GamePlayEvent.EExploreSkill, int> InitCallBack;

    /// <summary>
    /// Receives the skill and the requested change (target minus CurValue) and returns the change
    /// actually granted, which is what gets added to CurValue.
    /// </summary>
    public Func<GamePlayEvent.EExploreSkill, int, int> ValueChange;

    public UnityAction ChangeCallBack;

    public UnityAction<UICharGenSkillElement> SelectCallBack;

    public UnityAction<UICharGenSkillElement> AfterChange;

    /// <summary>
    /// Bounds come from config in Fresh: MinValue depends on IsAtLeast and MaxValue on IsGoodAt.
    /// </summary>
    public int CurValue;

    public int MinValue;

    public int MaxValue;

    public InputResponseData InputResponse;

    public UnityEngine.UI.Image Image_Arrow;

    public Transform Trans_Title;

    public UnityEngine.UI.Image Image_GoodAt;

    public UnityEngine.UI.Text Text_Name;

    public UnityEngine.UI.Text Text_Value;

    public UnityEngine.UI.Button Button_Click;


    public Transform Trans_Element;


    /// <summary>
    /// FreshElemens writes exactly ten entries of this list, so it must hold at least ten slots.
    /// </summary>
    public List<UICharGenSkillPointElement> Elements = new List<UICharGenSkillPointElement>();

    /// <summary>
    /// Must run before any value change, since it stores SkillData, the callbacks and the bounds
    /// that ChangeSkillValue and FreshElemens read.
    /// </summary>
    public void Fresh(CharGenSkillData data, Func<GamePlayEvent.EExploreSkill, int, int> valueChange,
        UnityAction<GamePlayEvent.EExploreSkill, int> initCallBack, UnityAction<UICharGenSkillElement> selectCallBack,
        UnityAction<UICharGenSkillElement> afterChange)
    {
        InputResponse.SetRootPanel(PrefabSingleton<UICharGenPanel>.Instance.gameObject);
        GameHelper.SetLocalization(Text_Name, BattleHelper.GetLocalizationKeyData(data.Skill));
        ValueChange = valueChange;
        AfterChange = afterChange;
        SkillData = data;
        MinValue = data.IsAtLeast
            ? Singleton<ResManager>.Instance.PeripheralFactory.Data.AtLeastSkillPoint
            : Singleton<ResManager>.Instance.PeripheralFactory.Data.OriginalSkillPoint;
        // A stored value of 0 means the skill has not been set yet, so it starts at the minimum;
        // initCallBack then reports that starting value once.
        CurValue = data.Value == 0 ? MinValue : data.Value;
        if (initCallBack != null)
        {
            initCallBack.Invoke(data.Skill, CurValue);
        }

        MaxValue = data.IsGoodAt
            ? Singleton<ResManager>.Instance.PeripheralFactory.Data.GoodAtSkillMaxPoint
            : Singleton<ResManager>.Instance.PeripheralFactory.Data.NormalSkillMaxPoint;
        Text_Value.text = CurValue.ToString();
        Image_GoodAt.gameObject.SetActive(data.IsGoodAt);
        // Slot i is bound to the total it stands for: with SkillElementPoint 10, the third slot
        // (index 2) sends 30 when clicked.
        for (int index = 0; index < Elements.Count; index++)
        {
            Elements[index].Fresh(ChangeSkillValue,
                (index + 1) * Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillElementPoint);
        }

        SelectCallBack = selectCallBack;
        FreshElemens();
    }

    /// <summary>
    /// Central change path: the target is clamped to the range, the difference from CurValue is
    /// offered to ValueChange, and only the returned delta is applied. Example: Min 20, Max 70,
    /// CurValue 40, target 90 clamps to 70, requesting +30; if ValueChange returns 10, CurValue
    /// becomes 50.
    /// </summary>
    public void ChangeSkillValue(int value)
    {
        value = Mathf.Clamp(value, MinValue, MaxValue);
        // ValueChange is invoked without a null check, so Fresh must have supplied it first.
        int delta = ValueChange.Invoke(SkillData.Skill, value - CurValue);
        CurValue += delta;
        Text_Value.text = CurValue.ToString();
        // A zero granted delta, whether from clamping or from the callback refusing, plays the
        // failure sound instead of the button sound.
        AudioClipData clip = delta != 0
            ? BattleConfig.Instance.SoundFxCfg.NormalButton
            : BattleConfig.Instance.SoundFxCfg.Roll_Fail;
        ChangeCallBack?.Invoke();
        PrefabSingleton<AudioManager>.Instance.PlaySound(clip);
        FreshElemens();
        AfterChange?.Invoke(this);
    }

    /// <summary>
    /// Moves one slot's worth up or down; the int overload does the clamping.
    /// </summary>
    public void ChangeSkillValue(bool isAdd = true)
    {
        int delta = isAdd
            ? Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillElementPoint
            : -Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillElementPoint;
        ChangeSkillValue(CurValue + delta);
    }


    /// <summary>
    /// 根据数值刷新格的显示
    /// </summary>
    public void FreshElemens()
    {
        // A zero step size skips the repaint entirely, which also keeps the divisions below from
        // dividing by zero.
        int elementValue = Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillElementPoint;
        if (elementValue != 0)
        {
            // Indices use integer division. Example with step 10, Min 20, Cur 40, Max 70: minIndex
            // 2, nowIndex 2, maxIndex 7, emptyCount 3, so slots 0-1 show the base image, 2-3 the
            // added image, 4-6 the still-available image and 7-9 the empty image.
            int minIndex = MinValue / elementValue;
            int nowIndex = (CurValue - MinValue) / elementValue;
            int maxIndex = MaxValue / elementValue;
            int emptyCount = 10 - maxIndex;
            // Slots below the minimum use image 3 for good-at skills and 2 otherwise.
            for (int index = 0; index < minIndex; index++)
            {
                var me = Elements[index];
                var tarImage = SkillData.IsGoodAt ? 3 : 2;
                me.SetImage(
                    tarImage);
            }

            for (int index = minIndex; index < nowIndex + minIndex; index++)
            {
                Elements[index].SetImage(4);
            }

            // Slots still available between the current value and the maximum.
            int zCount = maxIndex - minIndex - nowIndex;
            for (int index = nowIndex + minIndex; index < nowIndex + minIndex + zCount; index++)
            {
                Elements[index].SetImage(1);
            }

            // The four ranges together span minIndex + nowIndex + zCount + emptyCount, which
            // equals 10 for any inputs.
            for (int index = nowIndex + minIndex + zCount;
                 index < nowIndex + minIndex + zCount + emptyCount;
                 index++)
            {
                Elements[index].SetImage(0);
            }
        }
    }

    public void SetSelectedState(bool active)
    {
        Image_Arrow.gameObject.SetActive(active);
    }

    public void OnSelectTrigger()
    {
        SelectCallBack?.Invoke(this);
    }

    /// <summary>
    /// Child lookups use fixed hierarchy paths; renaming a child in the prefab makes the matching
    /// GetComponent call fail.
    /// </summary>
    public void Awake()
    {
        Image_Arrow = this.gameObject.transform.Find("Image_Arrow").GetComponent<UnityEngine.UI.Image>();
        Trans_Title = this.gameObject.transform.Find("Trans_Title").GetComponent<Transform>();
        Image_GoodAt = this.gameObject.transform.Find("Trans_Title/Image_GoodAt").GetComponent<UnityEngine.UI.Image>();
        Text_Name = this.gameObject.transform.Find("Trans_Title/Text_Name").GetComponent<UnityEngine.UI.Text>();
        Text_Value = this.gameObject.transform.Find("Text_Value").GetComponent<UnityEngine.UI.Text>();
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
        Trans_Element = this.gameObject.transform.Find("Trans_Element").GetComponent<Transform>();
    }
}
