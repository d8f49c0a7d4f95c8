/*
 * Fills one reusable row in a scrolling list of role changes from a BaseChangeData. Refesh resets
 * the row, then branches on the change type. Value changes go through the four-argument
 * SetElementDisplay, which shows before and after numbers. Clues, items, specialities, magic,
 * buffs and tasks go through the three-argument form, which sets title, description and an icon
 * index. Items also load an icon and wire hover and select callbacks to an item tip, while clues
 * wire the button to a clue detail panel. Drag and scroll events on the row are passed on to the
 * owning ScrollRect so the list still scrolls.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Rendering.Universal;
using Cinemachine;
using DG.Tweening;
using MOD;

public class UIRoleChangeElement : MonoBehaviour
{
    public bool IsRefesh;
    /// <summary>
    /// Guards Init so the UIImageSwitch lookup runs once per instance.
    /// </summary>
    [SerializeField] private bool _isInit;
    private UIImageSwitch _imageSwitch;
    /// <summary>
    /// The data last shown, or null after SetEmpty. OpenClueDes and OpenItemDes read it at click
    /// time, and Refesh compares against it after its await to detect a newer call.
    /// </summary>
    public BaseChangeData CurChangeData;
    /// <summary>
    /// The four callbacks are cleared on every Refesh and only the item branch sets them, so for
    /// every other change type the pointer and select handlers below do nothing.
    /// </summary>
    public UnityEngine.Events.UnityAction SelectCallBack;
    public UnityEngine.Events.UnityAction PointEnterCallBack;
    public UnityEngine.Events.UnityAction DeselectCallBack;
    public UnityEngine.Events.UnityAction PointExitCallBack;
    /// <summary>
    /// Set by Refesh; the drag and scroll forwarders dereference it, so they need Refesh to have
    /// run first.
    /// </summary>
    private ScrollRect _scrollRect;
    [HideInInspector] public Image Image_EmptyBg;
    [HideInInspector] public Transform Trans_Content;
    [HideInInspector] public Image Image_InfoImgBg;
    [HideInInspector] public Image Image_ChangeIconImg;
    [HideInInspector] public Text Text_Title;
    [HideInInspector] public Text Text_Des;
    [HideInInspector] public Image Image_Item;
    [HideInInspector] public Text Text_OtherDes;
    [HideInInspector] public Transform Trans_ValueChange;
    [HideInInspector] public Text Text_VauleChangeLeft;
    [HideInInspector] public Transform Trans_ArrowImg;
    [HideInInspector] public Text Text_VauleChangeRight;
    [HideInInspector] public Text Text_ChainClueDes;
    [HideInInspector] public Transform Trans_ClueTip;
    [HideInInspector] public Button Button_Click;
    /// <summary>
    /// Caches the UIImageSwitch on the change icon, which both SetElementDisplay overloads use; it
    /// needs Image_ChangeIconImg, which Awake finds.
    /// </summary>
    void Init()
    {
        if (_isInit) return;
        _isInit = true;
        _imageSwitch = Image_ChangeIconImg.GetComponent<UIImageSwitch>();
    }
    /// <summary>
    /// Shows the empty background and hides the content. Callbacks and button listeners stay
    /// attached, but they read CurChangeData, so with it null OpenClueDes and OpenItemDes do
    /// nothing.
    /// </summary>
    public void SetEmpty()
    {
        CurChangeData = null;
        Image_EmptyBg.gameObject.SetActive(true);
        Trans_Content.gameObject.SetActive(false);
    }

    /// <summary>
    /// async void, so callers cannot await it. For item changes, everything after the icon await
    /// runs a frame or more later. If a later Refesh or SetEmpty changes the data during that wait,
    /// the earlier call stops without writing.
    /// </summary>
    public async void Refesh(BaseChangeData changeData, ScrollRect scrollRect)
    {
        Image_EmptyBg.gameObject.SetActive(false);
        Trans_Content.gameObject.SetActive(true);
        // Init runs before any branch calls SetElementDisplay, which needs _imageSwitch.
        Init();
        _scrollRect = scrollRect;
        // Must be set before the switch: SetElementDisplay reads it to pick the description text,
        // and the item branch compares against it after its await.
        CurChangeData = changeData;
        // Optional parts are reset each time because the row is reused, and a previous item or
        // clue may have shown them.
        Trans_ClueTip.gameObject.SetActive(false);
        Text_OtherDes.gameObject.SetActive(false);
        Image_Item.gameObject.SetActive(false);
        // Drops handlers from the previous data so an old item tip or clue panel cannot fire for
        // the new data.
        SelectCallBack = null;
        PointEnterCallBack = null;
        DeselectCallBack = null;
        PointExitCallBack = null;
        Button_Click.onClick.RemoveAllListeners();
        switch (changeData.Type)
        {
            // Attr data may be either a RoleAttrChange or a RoleExtraChange; both casts are tried,
            // and whichever matches supplies the before and after values.
            case EChangeType.Attr:
                var roleAttrChange = changeData as RoleAttrChange;
                if (roleAttrChange != null)
                {
                    _RefeshData(roleAttrChange);
                }

                var roleExtraChange = changeData as RoleExtraChange;
                if (roleExtraChange != null)
                {
                    _RefeshData(roleExtraChange);
                }

                break;
            case EChangeType.Skill:
                var skillChange = changeData as SkillChange;
                _RefeshData(skillChange);
                break;
            case EChangeType.Clue:
                // The clue tip marker shows only when the clue carries a ClueDes; the click
                // listener is added either way, and OpenClueDes itself checks for a non-empty
                // description.
                bool isShowValue = false;
                if (changeData is ClueChange)
                {
                    var clueChange = changeData as ClueChange;
                    if (clueChange != null)
                    {
                        if (clueChange.ClueDes != null)
                        {
                            isShowValue = true;
                        }
                    }
                }
                else if (changeData is RuleModuleClueChange)
                {
                    var ruleModuleClueChange = changeData as RuleModuleClueChange;
                    if (ruleModuleClueChange != null)
                    {
                        if (ruleModuleClueChange.ClueDes != null)
                        {
                            isShowValue = true;
                        }
                    }
                }

                Trans_ClueTip.gameObject.SetActive(isShowValue);
                Button_Click.onClick.AddListener(() =>
                { 
                    OpenClueDes();
                });
                // Index 3 is used here and for tasks; clue types also route their text to
                // Text_ChainClueDes inside SetElementDisplay.
                SetElementDisplay(changeData.title, changeData.DecStr, 3);
                break;
            case EChangeType.Item:
                // Both item extras start visible and empty, then are hidden again below if no text
                // or sprite turns up.
                Text_OtherDes.gameObject.SetActive(true);
                Image_Item.gameObject.SetActive(true);
                Text_OtherDes.text = "";
                var itemChange = changeData as ItemChange;
                if (itemChange != null)
                {
                    Sprite sprite = null;
                    // An unknown ItemId leaves itemCfg null, which means no icon load, no hover or
                    // select tip, and both extras end hidden.
                    var itemCfg = Singleton<ResManager>.Instance.ItemFactory.Find(itemChange.ItemId);
                    if (itemCfg != null)
                    {
                        if (itemCfg.IconPathReference != null &&
                            !string.IsNullOrEmpty(itemCfg.IconPathReference.Key))
                        {
                            // The load callback only stores the sprite. The sprite is applied
                            // after the identity check below, so a slow load cannot write into a
                            // row that has since been refreshed.
                            await ResourceLibraryHelper.GetResLoad(itemCfg.IconPathReference, (o) =>
                            {
                                sprite = o;
                            });
                            if (!ReferenceEquals(CurChangeData, changeData)) return;
                        }

                        // Hover and selection open the item tip; leaving or deselecting closes it.
                        PointEnterCallBack = new UnityEngine.Events.UnityAction(OpenItemDes);
                        SelectCallBack = new UnityEngine.Events.UnityAction(OpenItemDes);
                        DeselectCallBack = new UnityEngine.Events.UnityAction(_CloseDes);
                        PointExitCallBack = new UnityEngine.Events.UnityAction(_CloseDes);
                        
                        string otherDes = "";
                        if (itemCfg.ItemAttrValue != null)
                        {
                            LocalizationKeyData data = new LocalizationKeyData();
                            // StoryProp is checked first, so an item carrying both attributes
                            // shows the story label.
                            if (itemCfg.ItemAttrValue.Contains(EItemAttr.StoryProp))
                            {
                                data = new LocalizationKeyData()
                                {
                                    TarKey = "剧情道具",
                                    InputText = "剧情道具"
                                };
                            }
                            else if (itemCfg.ItemAttrValue.Contains(EItemAttr.Mythical))
                            {
                                data = new LocalizationKeyData()
                                {
                                    TarKey = "神话物品",
                                    InputText = "神话物品"
                                };
                            }

                            otherDes = data.GetValue();
                        }
                        Text_OtherDes.text = otherDes;
                    }
                    // Hidden when otherDes came out empty, including when ItemAttrValue is null.
                    Text_OtherDes.gameObject.SetActive(!string.IsNullOrEmpty(Text_OtherDes.text));
                    
                    Image_Item.sprite = sprite;
                    // Hidden when the config had no icon key or the load gave no sprite.
                    Image_Item.gameObject.SetActive(sprite != null);
                }
                
                SetElementDisplay(changeData.title, changeData.DecStr, 2);
                break;
            case EChangeType.Speciality:
                // Specialities, magic gains and added buffs use index 0; removed buffs use index
                // 1.
                SetElementDisplay(changeData.title, changeData.DecStr, 0);
                break;
            case EChangeType.SkillGrow:
                var growChange = changeData as SkillGrowChange;
                _RefeshData(growChange);
                break;
            case EChangeType.MagicGet:
                SetElementDisplay(changeData.title, changeData.DecStr, 0);
                break;
            case EChangeType.Buff:
                var buffChange = changeData as BuffChangeData;
                if (buffChange != null)
                {
                    if (buffChange.IsRemove)
                    {
                        SetElementDisplay(changeData.title, changeData.DecStr, 1);
                    }
                    else
                    {
                        SetElementDisplay(changeData.title, changeData.DecStr, 0);
                    }
                }

                break;
            case EChangeType.RuleActionPower:
                var ruleAPChangeData = changeData as RuleAPChangeData;
                if (ruleAPChangeData != null)
                {
                    // Action power shows upCost to nextCost as a value change, like attributes and
                    // skills.
                    SetElementDisplay(changeData.title, ruleAPChangeData.DecStr, ruleAPChangeData.upCost,
                        ruleAPChangeData.nextCost);
                }

                break;
            case EChangeType.Task:
                SetElementDisplay(changeData.title, changeData.DecStr, 3);
                break;
        }
    }

    /// <summary>
    /// Builds clue detail data from the current clue, with DecStr as the name, ClueDes as the
    /// description and a new LocalizationKeyData as the stage. The panel opens only when ClueDes
    /// resolves to a non-empty string, so a clue without a description does nothing on click.
    /// </summary>
    public void OpenClueDes()
    {
        if (CurChangeData != null)
        {
            UIClueDetailPanelData data = null;
            if (CurChangeData is ClueChange)
            {
                var clueChange = CurChangeData as ClueChange;
                if (clueChange != null)
                {
                    if (clueChange.ClueDes != null)
                    {
                        data = new UIClueDetailPanelData();
                        data.ClueName = clueChange.DecStr;
                        data.ClueDes = clueChange.ClueDes;
                    }
                }
            }
            else if (CurChangeData is RuleModuleClueChange)
            {
                var ruleModuleClueChange = CurChangeData as RuleModuleClueChange;
                if (ruleModuleClueChange != null)
                {
                    if (ruleModuleClueChange.ClueDes != null)
                    {
                        data = new UIClueDetailPanelData();
                        data.ClueName = ruleModuleClueChange.DecStr;
                        data.ClueDes = ruleModuleClueChange.ClueDes;
                    }
                }
            }

            if (data != null)
            {
                data.ClueStage = new LocalizationKeyData();
                if (data.ClueDes != null)
                {
                    if (!string.IsNullOrEmpty(data.ClueDes.GetValue()))
                    {
                        PrefabSingleton<UIClueDetailPanel>.Instance.Open(data, 2005);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks the item config up again at hover time, wraps it in a MOD_Dynamic_Item through
    /// Install, and opens the detailed tip centred on UIRoleChangeInfoTipPanel's Trans_TipPos
    /// rather than on this row.
    /// </summary>
    public void OpenItemDes()
    {
        if (CurChangeData != null)
        {
            var itemChange = CurChangeData as ItemChange;
            if (itemChange != null)
            {
                var itemCfg = Singleton<ResManager>.Instance.ItemFactory.Find(itemChange.ItemId);
                if (itemCfg != null)
                {
                    var itemdd = new MOD_Dynamic_Item();
                    itemdd.Install(itemCfg);
                    PrefabSingleton<UIDetailedTipPanel>.Instance.Open(itemdd, PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Trans_TipPos.position, Vector3.zero, ETipAlignmentType.Center, false);
                }
            }
        }
    }

    /// <summary>
    /// Closes the shared detailed tip, whichever row opened it.
    /// </summary>
    private void _CloseDes()
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }

    /// <summary>
    /// Each _RefeshData overload forwards a change's title, description and before and after values
    /// to the value-change display.
    /// </summary>
    private void _RefeshData(RoleAttrChange roleChange)
    {
        SetElementDisplay(roleChange.title, roleChange.DecStr, roleChange.UpVaule, roleChange.NextVaule);
    }

    private void _RefeshData(RoleExtraChange extraChange)
    {
        SetElementDisplay(extraChange.title, extraChange.DecStr, extraChange.UpVaule, extraChange.NextVaule);
    }

    private void _RefeshData(SkillChange skillChange)
    {
        SetElementDisplay(skillChange.title, skillChange.DecStr, skillChange.UpVaule, skillChange.NextVaule);
    }

    private void _RefeshData(SkillGrowChange growChange)
    {
        SetElementDisplay(growChange.title, growChange.DecStr, growChange.UpVaule, growChange.NextVaule);
    }

    /// <summary>
    /// Text-only display. Clue, rule-module clue, task and the two trait-trigger show types write
    /// their description into Text_ChainClueDes and hide Text_Des, while every other type does the
    /// reverse. The value-change row is always hidden here. Any exception, such as one from a null
    /// title, is logged rather than thrown, so Refesh still finishes.
    /// </summary>
    public void SetElementDisplay(LocalizationKeyData title, LocalizationKeyData desStr, int imageSwitchIndex)
    {
        try
        {
            bool needShowChainClue = false;
            if (CurChangeData != null)
            {
                if (CurChangeData is ClueChange || CurChangeData is RuleModuleClueChange ||
                    CurChangeData is TaskChange || CurChangeData is ConceptTraitTriggerShowData ||
                    CurChangeData is SpecialTraitTriggerShowData)
                {
                    needShowChainClue = true;
                }
            }

            Text_Des.gameObject.SetActive(!needShowChainClue);
            Text_ChainClueDes.gameObject.SetActive(needShowChainClue);

            Trans_ValueChange.gameObject.SetActive(false);
            string text = "";
            // A null description shows as an empty string; the title has no such guard.
            if (desStr != null)
            {
                text = desStr.GetValue();
            }

            Text_Title.text = title.GetValue();
            if (!needShowChainClue)
            {
                Text_Des.text = text;
            }
            else
            {
                Text_ChainClueDes.text = text;
            }

            _imageSwitch.SetImage(imageSwitchIndex);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>
    /// Value-change display: both numbers are shown, and the icon index is 1 when the value drops
    /// and 0 otherwise. For 10 to 7, upVaule &gt; nextVaule gives 1; for 7 to 10 or 7 to 7 it gives
    /// 0. Unlike the other overload, it always uses Text_Des and does not catch exceptions.
    /// </summary>
    public void SetElementDisplay(LocalizationKeyData title, LocalizationKeyData desStr, int upVaule,
        int nextVaule)
    {
        Text_Des.gameObject.SetActive(true);
        Text_ChainClueDes.gameObject.SetActive(false);
        Trans_ValueChange.gameObject.SetActive(true);

        int targetValue = 0;
        if (upVaule > nextVaule)
        {
            targetValue = 1;
        }
        else
        {
            targetValue = 0;
        }

        string text = "";
        if (desStr != null)
        {
            text = desStr.GetValue();
        }

        Text_Des.text = text;
        Text_Title.text = title.GetValue();
        Text_Des.text = text;
        _imageSwitch.SetImage(targetValue);
        Text_VauleChangeLeft.text = upVaule.ToString();
        Text_VauleChangeRight.text = nextVaule.ToString();
    }

    /// <summary>
    /// Shortens a string for display. Without a LocalizationHandler instance, or for empty input,
    /// the string is returned unchanged. Otherwise it is cut to 26 characters for non-letter
    /// languages or 34 for letter languages, with "..." appended, so a 40-character string in a
    /// letter language ends up 37 characters long.
    /// </summary>
    private string ReplaceStr(string tarStr)
    {
        if (Singleton<LocalizationHandler>.HasInstance && !string.IsNullOrEmpty(tarStr))
        {
            if (!Singleton<LocalizationHandler>.Instance.IsLetterLanguage)
            {
                if (tarStr.Length > 26)
                {
                    tarStr = tarStr.Substring(0, 26) + "...";
                }
            }
            else
            {
                if (tarStr.Length > 34)
                {
                    tarStr = tarStr.Substring(0, 34) + "...";
                }
            }
        }

        return tarStr;
    }

    /// <summary>
    /// These forwarders pass drag and scroll events from the row's button to the ScrollRect set by
    /// Refesh, so the list still scrolls. The cast yields null for event data that is not a
    /// PointerEventData.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    /// <summary>
    /// Pointer and selection events run whichever callbacks Refesh set; the null-conditional makes
    /// them no-ops on non-item rows.
    /// </summary>
    public void OnPointEnter()
    {
        PointEnterCallBack?.Invoke();
    }

    public void OnPointExit()
    {
        PointExitCallBack?.Invoke();
    }

    public void OnSelected()
    {
        SelectCallBack?.Invoke();
    }

    public void OnDeselected()
    {
        DeselectCallBack?.Invoke();
    }

    /// <summary>
    /// Finds each child by its fixed path under this object; a renamed or moved child makes Find
    /// return null, and the GetComponent call then throws.
    /// </summary>
    public void Awake()
    {
        this.Image_EmptyBg = this.gameObject.transform.Find("Image_EmptyBg").GetComponent<Image>();
        this.Trans_Content = this.gameObject.transform.Find("Trans_Content").GetComponent<Transform>();
        this.Image_InfoImgBg = this.gameObject.transform.Find("Trans_Content/Image_InfoImgBg").GetComponent<Image>();
        this.Image_ChangeIconImg = this.gameObject.transform.Find("Trans_Content/Image_ChangeIconImg").GetComponent<Image>();
        this.Text_Title = this.gameObject.transform.Find("Trans_Content/Text_Title").GetComponent<Text>();
        this.Text_Des = this.gameObject.transform.Find("Trans_Content/DesContent/Text_Des").GetComponent<Text>();
        this.Image_Item = this.gameObject.transform.Find("Trans_Content/DesContent/Text_Des/Image_Item").GetComponent<Image>();
        this.Text_OtherDes = this.gameObject.transform.Find("Trans_Content/DesContent/Text_OtherDes").GetComponent<Text>();
        this.Trans_ValueChange = this.gameObject.transform.Find("Trans_Content/DesContent/Trans_ValueChange").GetComponent<Transform>();
        this.Text_VauleChangeLeft = this.gameObject.transform.Find("Trans_Content/DesContent/Trans_ValueChange/Text_VauleChangeLeft").GetComponent<Text>();
        this.Trans_ArrowImg = this.gameObject.transform.Find("Trans_Content/DesContent/Trans_ValueChange/Trans_ArrowImg").GetComponent<Transform>();
        this.Text_VauleChangeRight = this.gameObject.transform.Find("Trans_Content/DesContent/Trans_ValueChange/Text_VauleChangeRight").GetComponent<Text>();
        this.Text_ChainClueDes = this.gameObject.transform.Find("Trans_Content/Text_ChainClueDes").GetComponent<Text>();
        this.Trans_ClueTip = this.gameObject.transform.Find("Trans_Content/Trans_ClueTip").GetComponent<Transform>();
        this.Button_Click = this.gameObject.transform.Find("Trans_Content/Button_Click").GetComponent<Button>();
    }

}
