/*
 * Shows a modal tip overlay in one of three layouts: an attribute-change list, a trait-obtained
 * notice, or a trait-state flip card. Each Show method recycles old pooled elements, registers the
 * panel with UIRoot, turns on the matching layout and fades the CanvasGroup in. It then allocates
 * elements from one of three FastPrefabPools and records each in a matching list so ClearAllEle
 * can return them. IsOpen and IsTimeAnim are the shared state: IsOpen makes ShowAttChangeTip and
 * ShowTipInfoDatas do nothing while a tip is up, and IsTimeAnim blocks the continue click while a
 * tween runs. A click calls HideTipsPanel to fade out and then Close to unregister and reset.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using GamePlayEvent;
using MOD;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIInterludeTipPanel/UIInterludeTipPanel", false)]
[AsyncLoadEnable(false)]
public class UIInterludeTipPanel : PrefabSingleton<UIInterludeTipPanel>
{
    /// <summary>
    /// Set by every Show method and cleared only by Close; the wait loop in ShowAttChangeTip ends
    /// once it turns false.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// True while a fade-in, flip or fade-out tween is running; OnClickTipContiue ignores clicks
    /// until that tween's completion callback resets it.
    /// </summary>
    public bool IsTimeAnim;

    public Color32 AddColor;

    public Color32 ReduceColor;

    /// <summary>
    /// Fetched from Trans_TipsPanel in Initialize; its alpha goes from 0 to 1 on show and back to 0
    /// on hide, 0.5s each way.
    /// </summary>
    public CanvasGroup TipPanelGroup;

    /// <summary>
    /// The three pools supply the element instances, and every instance taken from them is also
    /// added to its list below so the Clear methods can hand it back.
    /// </summary>
    public FastPrefabPool Pool_SpecialityTipElement;

    public FastPrefabPool Pool_AttrTipElement;

    public FastPrefabPool Pool_InterludeTimeTipElement;

    public Animator Anim_Content;

    public Button Button_TipsCountiue;

    public Transform Trans_TipsPanel;

    public Transform Trans_SpcSwitchMode;

    public Transform Trans_SpecPoint;

    public Text Text_SpcSwitchTxt;

    public Transform Trans_SwitchPoint;

    public Transform Trans_AttrChangeMode;

    public Text Text_TipDecNames;

    public Transform Trans_AttrPoint;

    public Transform Trans_GroupAttrPoint;

    public Transform Trans_SpecGetMode;

    public Text Text_GetDecTxt;

    public Text Text_GetNameTxt;

    public Transform Trans_GetPoint;

    public Transform Trans_GroupGetPoint;

    public Transform Trans_Group;

    public Text Text_TipContiue;

    /// <summary>
    /// Each list mirrors what is currently allocated from its pool; a Clear method recycles every
    /// entry and then empties the list, so the next clear does not recycle the same element again.
    /// </summary>
    public List<UISpecialityInfoElement> TipSpecElements = new List<UISpecialityInfoElement>();

    public List<UIInterludeTimeAttrElement> TimeElements = new List<UIInterludeTimeAttrElement>();

    public List<UIInterludeTipAttrElement> AttrElements = new List<UIInterludeTipAttrElement>();

    /// <summary>
    /// Hides the content and sets alpha to 0 so the first DOFade(1f) visibly fades in.
    /// RemoveAllListeners before AddListener keeps a repeated Initialize from attaching
    /// OnClickTipContiue more than once.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        Anim_Content.gameObject.SetActive(false);
        TipPanelGroup = Trans_TipsPanel.GetComponent<CanvasGroup>();
        TipPanelGroup.alpha = 0f;
        GameHelper.SetLocalization(Text_TipContiue, "点击任意位置继续");
        Button_TipsCountiue.onClick.RemoveAllListeners();
        Button_TipsCountiue.onClick.AddListener(OnClickTipContiue);
    }

    /// <summary>
    /// Handler for the full-panel button; ignored while IsTimeAnim is set, so a tip cannot be
    /// dismissed mid-animation. Close runs right after HideTipsPanel starts its fade, so IsOpen is
    /// cleared and elements are recycled at once, and the fade's completion callback deactivates
    /// the layout objects later.
    /// </summary>
    public void OnClickTipContiue()
    {
        if (IsTimeAnim)
        {
            return;
        }
        HideTipsPanel();
        Close();
    }

    public void OnKeyDownEscape()
    {
    }
    /// <summary>
    /// Shows one attribute change in the attribute layout and lets the caller await its dismissal.
    /// If the panel is already open nothing is shown and the task completes at once. Otherwise the
    /// task completes only after Close clears IsOpen, or Anim_Content or this GameObject is
    /// deactivated, checked once per frame.
    /// </summary>
    public async Task ShowAttChangeTip(string decStr, ERoleExtraAttribute extraAttribute, int changeValue)
    {
        
        if (!IsOpen)
        {
            // DOKill(true) completes any running fade first, so a pending fade-out callback
            // deactivates its objects now instead of after the layout below has been switched back
            // on.
            TipPanelGroup.DOKill(true);
            ClearAllEle();
            PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
            IsOpen = true;
            IsTimeAnim = true;
            Trans_TipsPanel.gameObject.SetActive(true);
            Anim_Content.gameObject.SetActive(true);
            Trans_AttrChangeMode.gameObject.SetActive(true);
            Trans_Group.gameObject.SetActive(true);
            // Trans_Group and the continue text are moved to anchor points inside the chosen
            // layout, which is how each layout places the shared group differently.
            Trans_Group.position = Trans_GroupAttrPoint.position;
            Text_TipDecNames.text = decStr;
            Text_TipContiue.transform.position = Trans_AttrPoint.transform.position;
            // IsTimeAnim set just above stays true for this 0.5s fade, so the first click is
            // accepted only after the panel is fully visible.
            TipPanelGroup.DOFade(1f, 0.5f).OnComplete(delegate
            {
                IsTimeAnim = false;
            });
            Text_TipDecNames.text = decStr;
            UIInterludeTipAttrElement item = Pool_AttrTipElement.Alloc<UIInterludeTipAttrElement>();
            item.Fresh(extraAttribute, changeValue);
            AttrElements.Add(item);

            // Yields once per frame; this loop is what keeps the returned task pending until the
            // tip is closed.
            while (IsOpen && Anim_Content.gameObject.activeSelf && base.gameObject.activeSelf)
            {
                // 等待一帧的结束
                await new WaitForEndOfFrame();
            }
        }
        
        
    }

    /// <summary>
    /// Plays a card flip for a trait whose state switched. It does not check IsOpen, so it clears
    /// and replaces whatever tip is showing. The element first shows its reversed face; the
    /// sequence then fades in for 0.5s, turns edge-on to 90° Y in 0.3s, swaps to the current face,
    /// and turns back to 0° in another 0.3s, blocking clicks for the full 1.1s.
    /// </summary>
    public void ShowSpecSwitchTip(MOD_Dynamic_Trait trait)
    {
        // Same completion-before-activation order as in ShowAttChangeTip.
        TipPanelGroup.DOKill(true);
        IsOpen = true;
        IsTimeAnim = true;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(base.gameObject);
        Anim_Content.gameObject.SetActive(true);
        ClearAllEle();
        Trans_TipsPanel.gameObject.SetActive(true);
        Trans_SpcSwitchMode.gameObject.SetActive(true);
        GameHelper.SetLocalization(Text_SpcSwitchTxt, "特质状态已切换");
        Text_TipContiue.transform.position = Trans_SwitchPoint.position;
        UISpecialityInfoElement infoEle = Pool_SpecialityTipElement.Alloc<UISpecialityInfoElement>();
        TipSpecElements.Add(infoEle);
        infoEle.SetElement(trait);
        infoEle.ReverseUpdataShow(trait.CurrentState, true);
        Sequence seq = DOTween.Sequence();
        seq.Append(TipPanelGroup.DOFade(1f, 0.5f));
        seq.Append(infoEle.transform.DORotate(new Vector3(0f, 90f, 0f), 0.3f).SetEase(Ease.Linear));
        seq.AppendCallback(delegate
        {
            infoEle.ReverseUpdataShow(trait.CurrentState, Reverse: false);
            // Jumping to -90° places the card edge-on from the opposite side, so the second 0.3s
            // turn reads as the back half of a single flip.
            infoEle.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
        });
        seq.Append(infoEle.transform.DORotate(new Vector3(0f, 0f, 0f), 0.3f).SetEase(Ease.Linear));
        seq.AppendCallback(delegate
        {
            IsTimeAnim = false;
        });
        seq.Play();
    }

    /// <summary>
    /// Builds the attribute or trait-obtained layout from an interlude result. A nonzero traitId
    /// picks the trait layout; otherwise the attribute layout shows decStr. Elements are added in a
    /// fixed order: space-time points, gold, time, then per-entry changes. Space-time, gold and
    /// per-entry amounts are shown negated, e.g. extraData.Gold = 30 appears as -30, while
    /// timeChange is passed through unchanged.
    /// </summary>
    public void ShowTipInfoDatas(string decStr, List<InterludeInfoTipData> datas, int traitId, InterludeExtraData extraData, int timeChange)
    {
        if (IsOpen)
        {
            return;
        }
        TipPanelGroup.DOKill(true);
        ClearAllEle();
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(base.gameObject);
        IsOpen = true;
        IsTimeAnim = true;
        Trans_TipsPanel.gameObject.SetActive(true);
        Anim_Content.gameObject.SetActive(true);
        Trans_Group.gameObject.SetActive(true);
        TipPanelGroup.DOFade(1f, 0.5f).OnComplete(delegate
        {
            IsTimeAnim = false;
        });
        if (traitId != 0)
        {
            Trans_AttrChangeMode.gameObject.SetActive(false);
            Trans_SpecGetMode.gameObject.SetActive(true);
            Trans_Group.position = Trans_GroupGetPoint.position;
            Text_TipContiue.transform.position = Trans_GetPoint.transform.position;
            Text_GetDecTxt.text = decStr;
            TraitData traitData = Singleton<ResManager>.Instance.TraitFactory.Find(traitId);
            // The localized text is used as a format string with the trait name as its only
            // argument.
            string tex = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("获得特质提示"), traitData.GetName());
            Text_GetNameTxt.text = tex;
        }
        else
        {
            Trans_SpecGetMode.gameObject.SetActive(false);
            Trans_AttrChangeMode.gameObject.SetActive(true);
            Trans_Group.position = Trans_GroupAttrPoint.position;
            Text_TipDecNames.text = decStr;
            Text_TipContiue.transform.position = Trans_AttrPoint.transform.position;
        }
        if (extraData.SpaceTimePoint != 0)
        {
            UIInterludeTipAttrElement ele = Pool_AttrTipElement.Alloc<UIInterludeTipAttrElement>();
            string spaceTimeName = Singleton<LocalizationHandler>.Instance.GetGlobalValue("时空点数");
            ele.Fresh(spaceTimeName, extraData.SpaceTimePoint * -1);
            AttrElements.Add(ele);
        }
        if (extraData.Gold != 0)
        {
            UIInterludeTipAttrElement goldEle = Pool_AttrTipElement.Alloc<UIInterludeTipAttrElement>();
            goldEle.Fresh(ERoleExtraAttribute.Gold, extraData.Gold * -1);
            AttrElements.Add(goldEle);
        }
        if (timeChange != 0)
        {
            UIInterludeTimeAttrElement timeEle = Pool_InterludeTimeTipElement.Alloc<UIInterludeTimeAttrElement>();
            timeEle.Fresh(timeChange);
            TimeElements.Add(timeEle);
        }
        // This check comes after the extras are added, so with an empty list the panel is already
        // open and those elements stay visible; only the per-entry loop is skipped.
        if (datas.Count <= 0)
        {
            Debug.LogError("不存在属性变化数据，无法显示");
            return;
        }

        for (int i = 0; i < datas.Count; i++)
        {
            InterludeInfoTipData dataE = datas[i];
            // An entry with both AttrType and ExtraType nonzero yields two elements sharing the
            // negated ChangeValue, and ChangeValue 0 yields none. Example: AttrType set, ExtraType
            // 0, ChangeValue 5 gives one element showing -5 under the attribute's localized name.
            if (dataE.AttrType != 0 && dataE.ChangeValue != 0)
            {
                UIInterludeTipAttrElement attrEle = Pool_AttrTipElement.Alloc<UIInterludeTipAttrElement>();
                attrEle.Fresh(BattleHelper.GetLocalizationKeyData(dataE.AttrType, false).GetValue(), dataE.ChangeValue * -1);
                AttrElements.Add(attrEle);
            }
            if (dataE.ExtraType != 0 && dataE.ChangeValue != 0)
            {
                UIInterludeTipAttrElement extraEle = Pool_AttrTipElement.Alloc<UIInterludeTipAttrElement>();
                extraEle.Fresh(dataE.ExtraType, dataE.ChangeValue * -1);
                AttrElements.Add(extraEle);
            }
        }
    }

    /// <summary>
    /// Appends elements in the order gold, space-time points, interlude time, negating all three,
    /// so InterludeTime = 2 shows as -2. It changes no layout, open state or fade.
    /// </summary>
    private void ShowExtraTips(InterludeExtraData extraData)
    {
        if (extraData.Gold != 0)
        {
            UIInterludeTipAttrElement ele = Pool_AttrTipElement.Alloc<UIInterludeTipAttrElement>();
            ele.Fresh(ERoleExtraAttribute.Gold, extraData.Gold * -1);
            AttrElements.Add(ele);
        }
        if (extraData.SpaceTimePoint != 0)
        {
            UIInterludeTipAttrElement spaceTimeEle = Pool_AttrTipElement.Alloc<UIInterludeTipAttrElement>();
            string spaceTimeName = Singleton<LocalizationHandler>.Instance.GetGlobalValue("时空点数");
            spaceTimeEle.Fresh(spaceTimeName, extraData.SpaceTimePoint * -1);
            AttrElements.Add(spaceTimeEle);
        }
        if (extraData.InterludeTime != 0)
        {
            UIInterludeTimeAttrElement timeEle = Pool_InterludeTimeTipElement.Alloc<UIInterludeTimeAttrElement>();
            timeEle.Fresh(extraData.InterludeTime * -1);
            TimeElements.Add(timeEle);
        }
    }

    /// <summary>
    /// Recycles all three kinds of pooled element; each Show method and Close call it, so elements
    /// from an earlier tip are not left behind.
    /// </summary>
    public void ClearAllEle()
    {
        ClearTipEle();
        ClearAttrEle();
        ClearTimeEle();
    }

    public void ClearTipEle()
    {
        for (int i = 0; i < TipSpecElements.Count; i++)
        {
            Pool_SpecialityTipElement.Recycle(TipSpecElements[i].transform);
        }
        TipSpecElements.Clear();
    }

    public void ClearAttrEle()
    {
        for (int i = 0; i < AttrElements.Count; i++)
        {
            Pool_AttrTipElement.Recycle(AttrElements[i].transform);
        }
        AttrElements.Clear();
    }

    public void ClearTimeEle()
    {
        for (int i = 0; i < TimeElements.Count; i++)
        {
            Pool_InterludeTimeTipElement.Recycle(TimeElements[i].transform);
        }
        TimeElements.Clear();
    }

    /// <summary>
    /// Fades to 0 over 0.5s with IsTimeAnim held true, and only in the completion callback
    /// deactivates the panel and every layout; IsOpen and the elements are left for Close to reset.
    /// </summary>
    public void HideTipsPanel()
    {
        IsTimeAnim = true;
        TipPanelGroup.DOFade(0f, 0.5f).OnComplete(delegate
        {
            IsTimeAnim = false;
            Trans_TipsPanel.gameObject.SetActive(false);
            Trans_SpcSwitchMode.gameObject.SetActive(false);
            Trans_AttrChangeMode.gameObject.SetActive(false);
            Trans_SpecGetMode.gameObject.SetActive(false);
            Trans_Group.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Clears IsOpen, which ends ShowAttChangeTip's wait, recycles all elements, unregisters the
    /// panel from UIRoot and hides Anim_Content, undoing the AddOpenPanel call of each Show method.
    /// </summary>
    public void Close()
    {
        IsOpen = false;
        ClearAllEle();
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(base.gameObject);
        Anim_Content.gameObject.SetActive(false);
    }

    /// <summary>
    /// Binds every reference by hierarchy path under this GameObject; if a child is renamed or
    /// moved, Find returns null and the chained GetComponent throws. Initialize reads Anim_Content,
    /// Trans_TipsPanel and the button, so these must be assigned before it runs.
    /// </summary>
    protected override void Awake()
    {
        Pool_SpecialityTipElement = base.gameObject.transform.Find("Pool_SpecialityTipElement").GetComponent<FastPrefabPool>();
        Pool_AttrTipElement = base.gameObject.transform.Find("Pool_AttrTipElement").GetComponent<FastPrefabPool>();
        Pool_InterludeTimeTipElement = base.gameObject.transform.Find("Pool_InterludeTimeTipElement").GetComponent<FastPrefabPool>();
        Anim_Content = base.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_TipsPanel = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel").GetComponent<Transform>();
        Button_TipsCountiue = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Button_TipsCountiue").GetComponent<Button>();
        Trans_SpcSwitchMode = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_SpcSwitchMode").GetComponent<Transform>();
        Trans_SpecPoint = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_SpcSwitchMode/Trans_SpecPoint").GetComponent<Transform>();
        Text_SpcSwitchTxt = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_SpcSwitchMode/Text_SpcSwitchTxt").GetComponent<Text>();
        Trans_SwitchPoint = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_SpcSwitchMode/Trans_SwitchPoint").GetComponent<Transform>();
        Trans_AttrChangeMode = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_AttrChangeMode").GetComponent<Transform>();
        Text_TipDecNames = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_AttrChangeMode/Text_TipDecNames").GetComponent<Text>();
        Trans_AttrPoint = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_AttrChangeMode/Trans_AttrPoint").GetComponent<Transform>();
        Trans_GroupAttrPoint = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_AttrChangeMode/Trans_GroupAttrPoint").GetComponent<Transform>();
        Trans_SpecGetMode = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_SpecGetMode").GetComponent<Transform>();
        Text_GetDecTxt = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_SpecGetMode/Text_GetDecTxt").GetComponent<Text>();
        Text_GetNameTxt = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_SpecGetMode/Text_GetNameTxt").GetComponent<Text>();
        Trans_GetPoint = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_SpecGetMode/Trans_GetPoint").GetComponent<Transform>();
        Trans_GroupGetPoint = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_SpecGetMode/Trans_GroupGetPoint").GetComponent<Transform>();
        Trans_Group = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Trans_Group").GetComponent<Transform>();
        Text_TipContiue = base.gameObject.transform.Find("Anim_Content/Trans_TipsPanel/Text_TipContiue").GetComponent<Text>();
        base.Awake();
    }
}
