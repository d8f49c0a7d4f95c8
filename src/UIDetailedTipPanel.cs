/*
 * Shows one floating tooltip at a time and keeps it inside the panel bounds. The tip is either
 * plain localized text or an item or attribute detail card. Each Open overload closes any current
 * tip, returns every pooled child to its pool, and sets PanelType to choose one of three visual
 * roots. It then fills that root, raises the canvas sorting order and positions the tip through
 * FreshOriginPos or FreshPos. Both offset the tip by the alignment and pull it back inside with
 * CheckPosCanDisplay and GetDisplayOffset. A touch-down listener registered in Initialize closes
 * the tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Selects which visual root is shown and measured for layout; FreshPos and FreshOriginPos branch
/// on it to decide which rectangle's size drives alignment and clamping.
/// </summary>
public enum EDetailTipType
{
    /// <summary>
    /// Plain text tip drawn on Image_BG, with an optional title and separator line above the
    /// content text.
    /// </summary>
    Common,
    /// <summary>
    /// Item card drawn on Image_ItemTip, without scrolling; selected when an item-style Open gets
    /// isCommonItemTip true.
    /// </summary>
    CommonItem,
    /// <summary>
    /// Item card drawn inside the Trans_ScrollItemDetail scroll view; selected when an item-style
    /// Open gets isCommonItemTip false.
    /// </summary>
    FixedItem,
}

/// <summary>
///  tips弹窗辅助功能
/// </summary>
[ResourceConfig("UI/Prefabs/UIDetailedTipPanel/UIDetailedTipPanel", false)]
[AsyncLoadEnable(false)]
public class UIDetailedTipPanel : PrefabSingleton<UIDetailedTipPanel>
{
    /// <summary>
    /// True between a successful Open and the next Close; Close returns early when it is false, so
    /// calling Close twice is harmless.
    /// </summary>
    public bool IsOpen = false;

    /// <summary>
    /// Set by every Open before positioning; FreshPos and FreshOriginPos read it to pick the
    /// rectangle whose sizeDelta is used, so it must match the root that was actually filled.
    /// </summary>
    public EDetailTipType PanelType = EDetailTipType.Common;

    /// <summary>
    /// Sorting order applied to the panel canvas while a tip is open so it draws above other
    /// canvases with lower orders; _defaultOrder restores the prefab's own value on Close.
    /// </summary>
    private int _maxOrder = 4000;
    private int _defaultOrder;

    /// <summary>
    /// Local position of Image_BG captured once in Initialize; each Open resets the root it is
    /// about to show (Image_BG, Image_ItemTip or Trans_ScrollItemDetail) to this same value before
    /// laying it out.
    /// </summary>
    private Vector2 _originPos = Vector2.zero;

    private Canvas _panelCanvas = null;


    /// <summary>
    /// Each list below holds the pooled children currently spawned for the open tip, one list per
    /// pool; a child must be recycled into the same pool it was allocated from, which the matching
    /// _Clear method does.
    /// </summary>
    private List<UIDetailedTipAdditionalElement> _additionalElements = new List<UIDetailedTipAdditionalElement>();
    private List<Transform> _itemTypeElements = new List<Transform>();
    private List<Transform> _itemDescElements = new List<Transform>();
    private List<Transform> _lineElements = new List<Transform>();
    private List<UIItemDescWithIconElement> _itemDescWithIconElements = new List<UIItemDescWithIconElement>();

    private List<Transform> _chargeElements = new List<Transform>();

    public Animator Anim_Content;
    public FastPrefabPool Pool_AdditionalElement;
    public FastPrefabPool Pool_ItemTypeElement;
    public FastPrefabPool Pool_ItemDescElement;
    public FastPrefabPool Pool_ItemDescWithIconElement;
    public FastPrefabPool Pool_LineElement;
    public FastPrefabPool Pool_ChargeElement;

    public Transform Trans_Content;
    public Image Image_BG;
    public Text Text_NameTitle;
    public Image Image_NameLine;
    public Text Text_NameContent;

    public Image Image_ItemTip;
    public Transform Trans_ItemNameRoot;
    public Text Text_ItemName;
    public Transform Trans_WeaponTypeRoot;
    public Transform Trans_ItemCharge;
    public Text Text_ChargeName;
    public Transform Trans_ChargeElementRoot;
    public Text Text_OutOfRangeCharge;

    public Transform Trans_AdditionalRoot;

    public Transform Trans_ScrollItemDetail;
    public Transform Trans_ScrollItemContent;
    public Transform Trans_ScrollItemDetailInfoRoot;
    public Transform Trans_ScrollItemNameRoot;
    public Text Text_ScrollItemName;
    public Transform Trans_ScrollWeaponTypeRoot;
    public Transform Trans_ScrollItemCharge;
    public Text Text_ScrollItemChargeName;
    public Transform Trans_ScrollItemChargeElementRoot;
    public Text Text_ScrollItemOutOfRangeCharge;

    /// <summary>
    /// Runs before any Open; the content starts hidden, and the canvas reference and default order
    /// cached here are required by _OpenSetOrder and _CloseRestOrder.
    /// </summary>
    protected override void Initialize()
    {
        Trans_Content.gameObject.SetActive(false);
        _originPos = Image_BG.rectTransform.localPosition;

        _panelCanvas = this.GetComponent<Canvas>();
        _defaultOrder = _panelCanvas.sortingOrder;

        _additionalElements = new List<UIDetailedTipAdditionalElement>();
        _itemTypeElements = new List<Transform>();
        _itemDescElements = new List<Transform>();
        _lineElements = new List<Transform>();
        _itemDescWithIconElements = new List<UIItemDescWithIconElement>();

        // Any touch-down reported by InputListenerManager calls Close, so an open tip is dismissed
        // by the next touch anywhere.
        InputListenerManager.RegisterTouchDownEvent(new UnityEngine.Events.UnityAction(Close));

        _chargeElements = new List<Transform>();
    }

    /// <summary>
    /// Returns all spawned children to their pools and removes the touch-down listener registered
    /// in Initialize.
    /// </summary>
    protected override void Uninitialize()
    {
        _ClearAdditionalElements();
        _ClearItemTypeElements();
        _ClearItemDescElements();
        _ClearLineElements();
        _ClearItemDescWithIconElements();

        InputListenerManager.UnRegisterTouchDownEvent(new UnityEngine.Events.UnityAction(Close));

        _ClearChargeElements();
    }

    /// <summary>
    /// Plain text tip placed at an anchor plus offset. Close runs first, then the explicit clears
    /// recycle children even when Close returned early because no tip was open. A null nameStr
    /// becomes an empty LocalizationKeyData so the title check below can read InputText.
    /// </summary>
    public void Open(LocalizationKeyData des, Vector3 tarOriginPos, Vector3 offestPos, LocalizationKeyData nameStr = null, ETipAlignmentType alignmentType = ETipAlignmentType.Center)
    {
        //避免多个tips叠加显示
        Close();
        _ClearAdditionalElements();
        _ClearItemTypeElements();
        _ClearItemDescElements();
        _ClearLineElements();
        _ClearItemDescWithIconElements();
        _ClearChargeElements();
        if (nameStr == null)
        {
            nameStr = new LocalizationKeyData();
        }
        Image_BG.rectTransform.localPosition = _originPos;
        //非道具直接显示
        this.PanelType = EDetailTipType.Common;
        // Close has just set IsOpen to false, so this block runs on every call; it marks the tip
        // open, lifts the sorting order and fills the text root.
        if (!IsOpen)
        {
            IsOpen = true;
            _OpenSetOrder();
            Trans_Content.gameObject.SetActive(true);

            // An empty or null InputText hides both the title and its divider line, leaving only
            // the content text.
            if (string.IsNullOrEmpty(nameStr.InputText))
            {
                Text_NameTitle.gameObject.SetActive(false);
                Image_NameLine.gameObject.SetActive(false);
            }
            else
            {
                Text_NameTitle.gameObject.SetActive(true);
                Image_NameLine.gameObject.SetActive(true);
                GameHelper.SetLocalization(Text_NameTitle, nameStr);
            }
            // The description is written as its resolved string directly, while the title goes
            // through GameHelper.SetLocalization.
            Text_NameContent.text = des.GetValue();
            Image_BG.gameObject.SetActive(true);
            Image_ItemTip.gameObject.SetActive(false);
            Trans_ScrollItemDetail.gameObject.SetActive(false);
        }
        // Positioning runs after the content is filled because FreshOriginPos rebuilds the layout
        // and reads the resulting background size.
        var pos = tarOriginPos + offestPos;
        FreshOriginPos(pos, alignmentType);
    }
    /// <summary>
    /// Same text tip as the overload above, but placed at an absolute world position through
    /// FreshPos instead of FreshOriginPos. FreshPos always rebuilds Image_BG's layout, which suits
    /// this Common-only tip. isLoop stays false, so the result is still clamped to the panel
    /// bounds.
    /// </summary>
    public void Open(LocalizationKeyData des, Vector3 pos, LocalizationKeyData nameStr = null, ETipAlignmentType alignmentType = ETipAlignmentType.Center)
    {
        //避免多个tips叠加显示
        Close();
        _ClearAdditionalElements();
        _ClearItemTypeElements();
        _ClearItemDescElements();
        _ClearLineElements();
        _ClearItemDescWithIconElements();
        _ClearChargeElements();
        if (nameStr == null)
        {
            nameStr = new LocalizationKeyData();
        }
        Image_BG.rectTransform.localPosition = _originPos;
        //非道具直接显示
        this.PanelType = EDetailTipType.Common;
        if (!IsOpen)
        {
            IsOpen = true;
            _OpenSetOrder();
            Trans_Content.gameObject.SetActive(true);

            if (string.IsNullOrEmpty(nameStr.InputText))
            {
                Text_NameTitle.gameObject.SetActive(false);
                Image_NameLine.gameObject.SetActive(false);
            }
            else
            {
                Text_NameTitle.gameObject.SetActive(true);
                Image_NameLine.gameObject.SetActive(true);
                GameHelper.SetLocalization(Text_NameTitle, nameStr);
            }
            Text_NameContent.text = des.GetValue();
            Image_BG.gameObject.SetActive(true);
            Image_ItemTip.gameObject.SetActive(false);
            Trans_ScrollItemDetail.gameObject.SetActive(false);
        }
        FreshPos(pos, alignmentType);
    }

    /// <summary>
    /// Text card on an item root rather than Image_BG. Passing isCommonItemTip explicitly selects
    /// this overload; true uses the fixed Image_ItemTip card, false uses the scrolling
    /// Trans_ScrollItemDetail card. The chosen root is reset to the origin position before layout.
    /// </summary>
    public void Open(LocalizationKeyData des, Vector3 tarOriginPos, Vector3 offestPos, LocalizationKeyData nameStr = null, ETipAlignmentType alignmentType = ETipAlignmentType.Center, bool isCommonItemTip = true)
    {
        //避免多个tips叠加显示
        Close();
        _ClearAdditionalElements();
        _ClearItemTypeElements();
        _ClearItemDescElements();
        _ClearLineElements();
        _ClearItemDescWithIconElements();
        _ClearChargeElements();
        if (isCommonItemTip)
        {
            this.PanelType = EDetailTipType.CommonItem;
            Image_ItemTip.rectTransform.localPosition = _originPos;
        }
        else
        {
            this.PanelType = EDetailTipType.FixedItem;
            Trans_ScrollItemDetail.localPosition = _originPos;
        }
        if (!IsOpen)
        {
            IsOpen = true;
            _OpenSetOrder();
            Trans_Content.gameObject.SetActive(true);
            // nameStr may be null here; it then yields an empty title, which in the scrolling card
            // also hides the name row.
            string titleStr = nameStr != null ? nameStr.GetValue() : "";
            string desStr = des.GetValue();

            Transform itemDescParent = null;
            if (isCommonItemTip)
            {
                Text_ItemName.text = titleStr;
                itemDescParent = Image_ItemTip.transform;
                // The charge row is hidden because a plain text card has no charge data.
                Trans_ItemCharge.gameObject.SetActive(false);
            }
            else
            {
                if (string.IsNullOrEmpty(titleStr))
                {
                    Trans_ScrollItemNameRoot.gameObject.SetActive(false);
                    Text_ScrollItemName.text = "";
                }
                else
                {
                    Trans_ScrollItemNameRoot.gameObject.SetActive(true);
                    Text_ScrollItemName.text = titleStr;
                }
                itemDescParent = Trans_ScrollItemDetailInfoRoot;
                Trans_ScrollItemCharge.gameObject.SetActive(false);
            }
            //Desc
            Transform desObj = Pool_ItemDescElement.Alloc<Transform>(itemDescParent);
            Text desTextComp = desObj.GetComponent<Text>();
            if (desTextComp != null)
            {
                // The text is wrapped in rich-text tags for a fixed color and italics. A literal
                // backslash followed by n in the localized string is then turned into a real line
                // break, e.g. "a\\nb" shows as two lines.
                desTextComp.text = "<color=#896034ff><i>" + desStr + "</i></color>";
                desTextComp.text = desTextComp.text.Replace("\\n", "\n");
            }
            _itemDescElements.Add(desObj);

            // Only the chosen item root stays visible; Image_BG is hidden so the plain-text
            // background does not show behind the card.
            Image_BG.gameObject.SetActive(false);
            Image_ItemTip.gameObject.SetActive(isCommonItemTip);
            Trans_ScrollItemDetail.gameObject.SetActive(!isCommonItemTip);
            // For the scrolling card this rebuilds the layout and scrolls back to the top; for the
            // fixed card it does nothing.
            _UpdateScrollItemScroll(isCommonItemTip);
        }
        var pos = tarOriginPos + offestPos;
        FreshOriginPos(pos, alignmentType);
    }
    /// <summary>
    /// Attribute card for an EHeroAttribute: the title comes from
    /// BattleHelper.GetLocalizationKeyData(extraAttr, false) and the description from
    /// BattleHelper.GetDes. Layout and positioning follow the text-card overload.
    /// </summary>
    public void Open(EHeroAttribute extraAttr, Vector3 tarOriginPos, Vector3 offestPos, ETipAlignmentType alignmentType = ETipAlignmentType.Center, bool isCommonItemTip = true)
    {
        //避免多个tips叠加显示
        Close();
        _ClearAdditionalElements();
        _ClearItemTypeElements();
        _ClearItemDescElements();
        _ClearLineElements();
        _ClearItemDescWithIconElements();
        _ClearChargeElements();

        if (isCommonItemTip)
        {
            this.PanelType = EDetailTipType.CommonItem;
            Image_ItemTip.rectTransform.localPosition = _originPos;
        }
        else
        {
            this.PanelType = EDetailTipType.FixedItem;
            Trans_ScrollItemDetail.localPosition = _originPos;
        }
        if (!IsOpen)
        {
            IsOpen = true;
            _OpenSetOrder();
            Trans_Content.gameObject.SetActive(true);
            string titleStr = BattleHelper.GetLocalizationKeyData(extraAttr, false).GetValue();
            string desStr = BattleHelper.GetDes(extraAttr).GetValue();

            Transform itemDescParent = null;
            if (isCommonItemTip)
            {
                Text_ItemName.text = titleStr;
                itemDescParent = Image_ItemTip.transform;
                Trans_ItemCharge.gameObject.SetActive(false);
            }
            else
            {
                // Unlike the text-card overload, the scrolling name row is always shown here, even
                // if the resolved title is empty.
                Trans_ScrollItemNameRoot.gameObject.SetActive(true);
                Text_ScrollItemName.text = titleStr;
                itemDescParent = Trans_ScrollItemDetailInfoRoot;
                Trans_ScrollItemCharge.gameObject.SetActive(false);
            }
            //Desc
            Transform desObj = Pool_ItemDescElement.Alloc<Transform>(itemDescParent);
            Text desTextComp = desObj.GetComponent<Text>();
            if (desTextComp != null)
            {
                desTextComp.text = "<color=#896034ff><i>" + desStr + "</i></color>";
                desTextComp.text = desTextComp.text.Replace("\\n", "\n");
            }
            _itemDescElements.Add(desObj);

            Image_BG.gameObject.SetActive(false);
            Image_ItemTip.gameObject.SetActive(isCommonItemTip);
            Trans_ScrollItemDetail.gameObject.SetActive(!isCommonItemTip);
            _UpdateScrollItemScroll(isCommonItemTip);
        }
        var pos = tarOriginPos + offestPos;
        FreshOriginPos(pos, alignmentType);
    }
    /// <summary>
    /// Attribute card for an ERoleExtraAttribute, using BattleHelper.GetLocalization for the title.
    /// The charge row of the chosen root is hidden before the open block instead of inside it.
    /// </summary>
    public void Open(ERoleExtraAttribute extraAttr, Vector3 tarOriginPos, Vector3 offestPos, ETipAlignmentType alignmentType = ETipAlignmentType.Center, bool isCommonItemTip = true)
    {
        //避免多个tips叠加显示
        Close();
        _ClearAdditionalElements();
        _ClearItemTypeElements();
        _ClearItemDescElements();
        _ClearLineElements();
        _ClearItemDescWithIconElements();
        _ClearChargeElements();

        if (isCommonItemTip)
        {
            this.PanelType = EDetailTipType.CommonItem;
            Image_ItemTip.rectTransform.localPosition = _originPos;
            Trans_ItemCharge.gameObject.SetActive(false);
        }
        else
        {
            this.PanelType = EDetailTipType.FixedItem;
            Trans_ScrollItemDetail.localPosition = _originPos;
            Trans_ScrollItemCharge.gameObject.SetActive(false);
        }
        if (!IsOpen)
        {
            IsOpen = true;
            _OpenSetOrder();
            Trans_Content.gameObject.SetActive(true);
            string titleStr = BattleHelper.GetLocalization(extraAttr).GetValue();
            string desStr = BattleHelper.GetDes(extraAttr).GetValue();

            Transform itemDescParent = null;
            if (isCommonItemTip)
            {
                Text_ItemName.text = titleStr;
                itemDescParent = Image_ItemTip.transform;
            }
            else
            {
                Trans_ScrollItemNameRoot.gameObject.SetActive(true);
                Text_ScrollItemName.text = titleStr;
                itemDescParent = Trans_ScrollItemDetailInfoRoot;
            }
            //Desc
            Transform desObj = Pool_ItemDescElement.Alloc<Transform>(itemDescParent);
            Text desTextComp = desObj.GetComponent<Text>();
            if (desTextComp != null)
            {
                desTextComp.text = "<color=#896034ff><i>" + desStr + "</i></color>";
                desTextComp.text = desTextComp.text.Replace("\\n", "\n");
            }
            _itemDescElements.Add(desObj);

            Image_BG.gameObject.SetActive(false);
            Image_ItemTip.gameObject.SetActive(isCommonItemTip);
            Trans_ScrollItemDetail.gameObject.SetActive(!isCommonItemTip);
            _UpdateScrollItemScroll(isCommonItemTip);
        }
        var pos = tarOriginPos + offestPos;
        FreshOriginPos(pos, alignmentType);
    }
    /// <summary>
    /// Full item card built from a MOD_Dynamic_Item. Type icons are added by SetItemType; name,
    /// charge icons and description blocks are added by SetItemDescription.
    /// </summary>
    public void Open(MOD_Dynamic_Item itemData, Vector3 tarOriginPos, Vector3 offestPos, ETipAlignmentType alignmentType = ETipAlignmentType.Center, bool isCommonItemTip = true)
    {
        //避免多个tips叠加显示
        Close();
        _ClearAdditionalElements();
        _ClearItemTypeElements();
        _ClearItemDescElements();
        _ClearLineElements();
        _ClearItemDescWithIconElements();
        _ClearChargeElements();

        // SetItemType runs before the open block and clears its own list first, so type icons are
        // rebuilt on every call; a null item leaves no icons.
        SetItemType(itemData, isCommonItemTip);
        if (isCommonItemTip)
        {
            this.PanelType = EDetailTipType.CommonItem;
            Image_ItemTip.rectTransform.localPosition = _originPos;
        }
        else
        {
            this.PanelType = EDetailTipType.FixedItem;
            Trans_ScrollItemDetail.localPosition = _originPos;
        }
        if (!IsOpen)
        {
            IsOpen = true;
            _OpenSetOrder();
            Trans_Content.gameObject.SetActive(true);
            // SetItemDescription returns early for a null item or a null Config, leaving the name
            // and description areas untouched.
            SetItemDescription(itemData, isCommonItemTip);
            Image_BG.gameObject.SetActive(false);
            Image_ItemTip.gameObject.SetActive(isCommonItemTip);
            Trans_ScrollItemDetail.gameObject.SetActive(!isCommonItemTip);
            _UpdateScrollItemScroll(isCommonItemTip);
        }
        var pos = tarOriginPos + offestPos;
        FreshOriginPos(pos, alignmentType);
    }
    /// <summary>
    /// Places the tip at a world position, shifts it by the alignment using the size of the current
    /// PanelType root, then clamps it inside the panel. With isLoop true the aligned position is
    /// applied as is and the bounds check is skipped. Both layout rebuilds run before sizeDelta is
    /// read so newly filled text is measured.
    /// </summary>
    public void FreshPos(Vector3 pos, ETipAlignmentType alignmentType, bool isLoop = false)
    {
        Trans_Content.position = pos;
        LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_Content as RectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(Image_BG.rectTransform);
        RectTransform imageRect = Image_BG.rectTransform;
        if (PanelType == EDetailTipType.CommonItem)
        {
            imageRect = Image_ItemTip.rectTransform;
        }
        else if (PanelType == EDetailTipType.FixedItem)
        {
            imageRect = Trans_ScrollItemDetail as RectTransform;
        }
        Vector2 imageSize = imageRect.sizeDelta;

        // fixVec moves the tip's center by half its size so the chosen corner or edge sits on the
        // target point. For a 400x200 tip, RightTop gives (200, 100), so the tip extends right and
        // up from the point; Center gives (0, 0).
        Vector2 fixVec = Vector2.zero;
        switch (alignmentType)
        {
            case ETipAlignmentType.LeftCenter:
                fixVec.x = imageSize.x * 0.5f * -1f;
                break;
            case ETipAlignmentType.LeftTop:
                fixVec.x = imageSize.x * 0.5f * -1f;
                fixVec.y = imageSize.y * 0.5f;
                break;
            case ETipAlignmentType.LeftBottom:
                fixVec.x = imageSize.x * 0.5f * -1f;
                fixVec.y = imageSize.y * 0.5f * -1f;
                break;
            case ETipAlignmentType.RightCenter:
                fixVec.x = imageSize.x * 0.5f;
                break;
            case ETipAlignmentType.RightTop:
                fixVec.x = imageSize.x * 0.5f;
                fixVec.y = imageSize.y * 0.5f;
                break;
            case ETipAlignmentType.RightBottom:
                fixVec.x = imageSize.x * 0.5f;
                fixVec.y = imageSize.y * 0.5f * -1f;
                break;
            case ETipAlignmentType.TopCenter:
                fixVec.y = imageSize.y * 0.5f;
                break;
            case ETipAlignmentType.BottomCenter:
                fixVec.y = imageSize.y * 0.5f * -1f;
                break;
            case ETipAlignmentType.Center:
                break;
        }
        // Adding minus the current z sets the resulting local z to zero while applying the x and y
        // shift.
        var localPos = Trans_Content.localPosition + new Vector3(fixVec.x, fixVec.y, Trans_Content.localPosition.z * -1f);
        if (isLoop)
        {
            Trans_Content.localPosition = localPos;
            return;
        }
        // When the aligned rectangle already fits, it is used unchanged; otherwise
        // GetDisplayOffset supplies the smallest shift on each axis that brings the overflowing
        // edge back to the bound.
        if (CheckPosCanDisplay(imageSize, localPos, alignmentType))
        {
            Trans_Content.localPosition = localPos;
            return;
        }
        Vector3 offset = GetDisplayOffset(imageSize, localPos, alignmentType);

        Trans_Content.localPosition = localPos + offset;
    }
    //检测图片显示是否完整
    public bool CheckPosCanDisplay(Vector2 imageSize, Vector3 localPos, ETipAlignmentType alignmentType)
    {
        Vector2 parentSize = (transform as RectTransform).sizeDelta;
        float parentLeft = parentSize.x * 0.5f * -1f;
        float parentRight = parentSize.x * 0.5f;
        float parentTop = parentSize.y * 0.5f;
        float parentDown = parentSize.y * 0.5f * -1f;

        float selfLeft = localPos.x - imageSize.x * 0.5f;
        float selfRight = localPos.x + imageSize.x * 0.5f;
        float selfTop = localPos.y + imageSize.y * 0.5f;
        float selfDown = localPos.y - imageSize.y * 0.5f;


        if (selfLeft < parentLeft)
        {
            return false;
        }
        if (selfRight > parentRight)
        {
            return false;
        }
        if (selfTop > parentTop)
        {
            return false;
        }
        if (selfDown < parentDown)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Computes the shift that moves an overflowing tip back inside the same centered box used by
    /// CheckPosCanDisplay. Example with a 1920x1080 box and a 400x200 tip centered at (850, 0): the
    /// right edge is 1050 against a bound of 960, so the offset is (-90, 0). The tip's center moves
    /// to 760 and its right edge lands on 960.
    /// </summary>
    public Vector3 GetDisplayOffset(Vector2 imageSize, Vector3 localPos, ETipAlignmentType alignmentType)
    {
        Vector2 parentSize = (transform as RectTransform).sizeDelta;
        float parentLeft = parentSize.x * 0.5f * -1f;
        float parentRight = parentSize.x * 0.5f;
        float parentTop = parentSize.y * 0.5f;
        float parentDown = parentSize.y * 0.5f * -1f;

        float selfLeft = localPos.x - imageSize.x * 0.5f;
        float selfRight = localPos.x + imageSize.x * 0.5f;
        float selfTop = localPos.y + imageSize.y * 0.5f;
        float selfDown = localPos.y - imageSize.y * 0.5f;


        Vector3 offsetVec = Vector3.zero;
        // Left overflow is checked before right, so a tip wider than the box is aligned to the
        // left edge; likewise top wins over bottom for a tip taller than the box.
        if (selfLeft < parentLeft)
        {
            offsetVec.x = Mathf.Abs(selfLeft - parentLeft);
        }
        else if (selfRight > parentRight)
        {
            offsetVec.x = -Mathf.Abs(selfRight - parentRight);
        }
        if (selfTop > parentTop)
        {
            offsetVec.y = -Mathf.Abs(selfTop - parentTop);
        }
        else if (selfDown < parentDown)
        {
            offsetVec.y = Mathf.Abs(selfDown - parentDown);
        }

        return offsetVec;
    }

    /// <summary>
    /// Same alignment and clamping as FreshPos with isLoop false, but it rebuilds the layout of the
    /// root matching PanelType instead of always Image_BG. For FixedItem it rebuilds the scroll
    /// info root, while the measured size is still taken from the scroll view rectangle.
    /// </summary>
    public void FreshOriginPos(Vector3 pos, ETipAlignmentType alignmentType)
    {
        Trans_Content.position = pos;
        LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_Content as RectTransform);
        if (PanelType == EDetailTipType.CommonItem)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(Image_ItemTip.rectTransform);
        }
        else if (PanelType == EDetailTipType.FixedItem)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_ScrollItemDetailInfoRoot as RectTransform);
        }
        else
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(Image_BG.rectTransform);
        }
        RectTransform imageRect = Image_BG.rectTransform;
        if (PanelType == EDetailTipType.CommonItem)
        {
            imageRect = Image_ItemTip.rectTransform;
        }
        else if (PanelType == EDetailTipType.FixedItem)
        {
            imageRect = Trans_ScrollItemDetail as RectTransform;
        }
        Vector2 imageSize = imageRect.sizeDelta;

        Vector2 fixVec = Vector2.zero;
        switch (alignmentType)
        {
            case ETipAlignmentType.LeftCenter:
                fixVec.x = imageSize.x * 0.5f * -1f;
                break;
            case ETipAlignmentType.LeftTop:
                fixVec.x = imageSize.x * 0.5f * -1f;
                fixVec.y = imageSize.y * 0.5f;
                break;
            case ETipAlignmentType.LeftBottom:
                fixVec.x = imageSize.x * 0.5f * -1f;
                fixVec.y = imageSize.y * 0.5f * -1f;
                break;
            case ETipAlignmentType.RightCenter:
                fixVec.x = imageSize.x * 0.5f;
                break;
            case ETipAlignmentType.RightTop:
                fixVec.x = imageSize.x * 0.5f;
                fixVec.y = imageSize.y * 0.5f;
                break;
            case ETipAlignmentType.RightBottom:
                fixVec.x = imageSize.x * 0.5f;
                fixVec.y = imageSize.y * 0.5f * -1f;
                break;
            case ETipAlignmentType.TopCenter:
                fixVec.y = imageSize.y * 0.5f;
                break;
            case ETipAlignmentType.BottomCenter:
                fixVec.y = imageSize.y * 0.5f * -1f;
                break;
            case ETipAlignmentType.Center:
                break;
        }
        var localPos = Trans_Content.localPosition + new Vector3(fixVec.x, fixVec.y, Trans_Content.localPosition.z * -1f);
        // The aligned position is assigned first and then overwritten with the clamped one only
        // when the tip would not fit.
        Trans_Content.localPosition = localPos;
        if (!CheckPosCanDisplay(imageSize, localPos, alignmentType))
        {
            Vector3 offset = GetDisplayOffset(imageSize, localPos, alignmentType);

            Trans_Content.localPosition = localPos + offset;
        }
    }
    /// <summary>
    /// Maps an alignment to the one on the opposite side, flipping both axes for corners:
    /// LeftBottom becomes RightTop and TopCenter becomes BottomCenter. Center, and any value not
    /// listed, returns Center.
    /// </summary>
    public ETipAlignmentType GetReversalType(ETipAlignmentType alignmentType)
    {
        ETipAlignmentType targetType = ETipAlignmentType.Center;
        switch (alignmentType)
        {
            case ETipAlignmentType.LeftBottom:
                targetType = ETipAlignmentType.RightTop;
                break;
            case ETipAlignmentType.LeftCenter:
                targetType = ETipAlignmentType.RightCenter;
                break;
            case ETipAlignmentType.LeftTop:
                targetType = ETipAlignmentType.RightBottom;
                break;
            case ETipAlignmentType.RightTop:
                targetType = ETipAlignmentType.LeftBottom;
                break;
            case ETipAlignmentType.RightCenter:
                targetType = ETipAlignmentType.LeftCenter;
                break;
            case ETipAlignmentType.RightBottom:
                targetType = ETipAlignmentType.LeftTop;
                break;
            case ETipAlignmentType.TopCenter:
                targetType = ETipAlignmentType.BottomCenter;
                break;
            case ETipAlignmentType.BottomCenter:
                targetType = ETipAlignmentType.TopCenter;
                break;
            case ETipAlignmentType.Center:
                break;
        }
        return targetType;
    }


    /// <summary>
    /// Fills the name, the charge row and the description blocks of an item card under the root
    /// chosen by isCommonItemTip. The fixed card allows up to 15 charge icons and the scrolling
    /// card up to 7. It appends to the pooled-element lists without clearing them, so callers clear
    /// first, as Open does.
    /// </summary>
    public void SetItemDescription(MOD_Dynamic_Item item, bool isCommonItemTip)
    {
        if (item == null || item.Config == null)
            return;
        Transform parent = null;
        Transform chargeRootParent = null;
        int maxChargeElementCount = 0;
        Transform chargeRoot = null;
        Text chargeCountText = null;
        //Name
        if (isCommonItemTip)
        {
            Text_ItemName.text = item.Name;
            // The charge header text is built by formatting one global localized string with
            // another global localized value as its argument.
            Text_ChargeName.text = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"), Singleton<LocalizationHandler>.Instance.GetGlobalValue("充能"));
            parent = Image_ItemTip.transform;
            chargeRootParent = Trans_ChargeElementRoot;
            maxChargeElementCount = 15;
            chargeRoot = Trans_ItemCharge;
            chargeCountText = Text_OutOfRangeCharge;
        }
        else
        {
            Trans_ScrollItemNameRoot.gameObject.SetActive(true);
            Text_ScrollItemName.text = item.Name;
            Text_ScrollItemChargeName.text = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"), Singleton<LocalizationHandler>.Instance.GetGlobalValue("充能"));

            parent = Trans_ScrollItemDetailInfoRoot;
            chargeRootParent = Trans_ScrollItemChargeElementRoot;
            maxChargeElementCount = 7;
            chargeRoot = Trans_ScrollItemCharge;
            chargeCountText = Text_ScrollItemOutOfRangeCharge;
        }
        int chargeCount = item.ChargeCount;
        // The charge row is shown only for a positive ChargeCount with IsShowCharge set; otherwise
        // it is hidden and no charge icons are spawned.
        if (chargeCount > 0 && item.IsShowCharge)
        {
            chargeRoot.gameObject.SetActive(true);
            chargeCountText.gameObject.SetActive(false);
            // Above the icon limit a single lit icon is shown with a count label, e.g. 20 charges
            // on the fixed card (limit 15) shows one icon and "×20".
            if (chargeCount > maxChargeElementCount)
            {
                chargeCountText.gameObject.SetActive(true);
                chargeCountText.text = "×" + chargeCount;
                var element = Pool_ChargeElement.Alloc<Transform>(chargeRootParent);
                UIImageSwitch elementSwitch = element.GetComponent<UIImageSwitch>();
                if (elementSwitch != null)
                {
                    elementSwitch.SetImage((int)EItemChargeImageSwitch.On);
                }
                _chargeElements.Add(element);
            }
            else
            {
                int maxCharged = item.Config.ChargingCount;
                // Below the configured ChargingCount, one icon per possible charge is spawned and
                // only the first chargeCount are lit. For example, ChargingCount 5 with 3 charges
                // shows 3 lit and 2 unlit icons. Otherwise chargeCount lit icons are spawned.
                if (chargeCount < maxCharged)
                {
                    for (int i = 0; i < maxCharged; i++)
                    {
                        var element = Pool_ChargeElement.Alloc<Transform>(chargeRootParent);
                        UIImageSwitch elementSwitch = element.GetComponent<UIImageSwitch>();
                        if (elementSwitch != null)
                        {
                            if (i < chargeCount)
                            {
                                elementSwitch.SetImage((int)EItemChargeImageSwitch.On);
                            }
                            else
                            {
                                elementSwitch.SetImage((int)EItemChargeImageSwitch.Off);
                            }
                        }
                        _chargeElements.Add(element);
                    }
                }
                else
                {
                    for (int i = 0; i < chargeCount; i++)
                    {
                        var element = Pool_ChargeElement.Alloc<Transform>(chargeRootParent);
                        UIImageSwitch elementSwitch = element.GetComponent<UIImageSwitch>();
                        if (elementSwitch != null)
                        {
                            elementSwitch.SetImage((int)EItemChargeImageSwitch.On);
                        }
                        _chargeElements.Add(element);
                    }
                }
            }
        }
        else
        {
            chargeRoot.gameObject.SetActive(false);
        }
        //Desc
        List<ItemDescriptionTipElement> elements = item.ItemDescTipElements;
        // Each entry of ItemDescTipElements becomes an optional icon header plus one text element
        // per non-empty description. A separator line follows every entry except the last, so n
        // entries produce n-1 lines.
        if (elements != null && elements.Count > 0)
        {
            for (int i = 0; i < elements.Count; i++)
            {
                ItemDescriptionTipElement element = elements[i];
                // Entries without a type add no text here, but they still count toward the separator
                // lines below.
                if (element.Type != EItemDescriptionType.None)
                {
                    if (element.Type == EItemDescriptionType.DescWithIcon)
                    {
                        // DescWithIcon entries add a header element built from Title, TitleAddDesc
                        // and IconIndex before their descriptions.
                        var title = Pool_ItemDescWithIconElement.Alloc<UIItemDescWithIconElement>(parent);
                        title.SetElement(element.Title, element.TitleAddDesc, element.IconIndex);
                        _itemDescWithIconElements.Add(title);
                    }
                    if (element.Descriptions.Count > 0)
                    {
                        for (int j = 0; j < element.Descriptions.Count; j++)
                        {
                            var desc = element.Descriptions[j];
                            // Empty or null description strings are skipped, so an entry whose
                            // strings are all empty adds no text but still gets its separator.
                            if (!string.IsNullOrEmpty(desc))
                            {
                                Transform descObj = Pool_ItemDescElement.Alloc<Transform>(parent);
                                Text descTextComp = descObj.GetComponent<Text>();
                                if (descTextComp != null)
                                {
                                    descTextComp.text = desc;
                                    descTextComp.text = descTextComp.text.Replace("\\n", "\n");
                                }
                                _itemDescElements.Add(descObj);
                            }

                        }
                    }
                }
                if (i < elements.Count - 1)
                {
                    Transform lineObj = Pool_LineElement.Alloc<Transform>(parent);
                    _lineElements.Add(lineObj);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the type icons in the name row of the chosen root. The switch index depends on
    /// ItemType: Item uses index 6, and Weapon spawns one icon per entry of WeaponTypes using the
    /// weapon enum value as the index. Equipe uses 8 for Cloth, 9 for Book and 7 otherwise. Other
    /// item types, or a null Config, add no icons.
    /// </summary>
    public void SetItemType(MOD_Dynamic_Item item, bool isCommonItemTip)
    {
        _ClearItemTypeElements();
        if (item == null)
            return;
        Transform parent = null;
        if (isCommonItemTip)
        {
            parent = Trans_WeaponTypeRoot;
        }
        else
        {
            parent = Trans_ScrollWeaponTypeRoot;
        }
        if (item.Config != null)
        {
            switch (item.Config.ItemType)
            {
                case MOD.EItemType.Item:
                    {
                        var element = Pool_ItemTypeElement.Alloc<Transform>(parent);
                        UIImageSwitch elementSwitch = element.GetComponent<UIImageSwitch>();
                        if (elementSwitch != null)
                        {
                            elementSwitch.SetImage(6);
                        }
                        _itemTypeElements.Add(element);
                    }
                    break;
                case MOD.EItemType.Weapon:
                    // A Weapon item with no Weapon config or no WeaponTypes list adds no icons; an
                    // empty list adds none either.
                    if (item.Config.Weapon != null && item.Config.Weapon.WeaponTypes != null)
                    {
                        for (int i = 0; i < item.Config.Weapon.WeaponTypes.Count; i++)
                        {
                            MOD.EWeaponType weaponType = item.Config.Weapon.WeaponTypes[i];
                            var element = Pool_ItemTypeElement.Alloc<Transform>(parent);
                            UIImageSwitch elementSwitch = element.GetComponent<UIImageSwitch>();
                            if (elementSwitch != null)
                            {
                                elementSwitch.SetImage((int)weaponType);
                            }
                            _itemTypeElements.Add(element);
                        }
                    }
                    break;
                case MOD.EItemType.Equipe:
                    if (item.Config.Equip != null)
                    {
                        int imageSwitch = 7;
                        if (item.Config.Equip.EquipType == MOD.EEquipType.Cloth)
                        {
                            imageSwitch = 8;
                        }
                        else if (item.Config.Equip.EquipType == MOD.EEquipType.Book)
                        {
                            imageSwitch = 9;
                        }
                        var element = Pool_ItemTypeElement.Alloc<Transform>(parent);
                        UIImageSwitch elementSwitch = element.GetComponent<UIImageSwitch>();
                        if (elementSwitch != null)
                        {
                            elementSwitch.SetImage(imageSwitch);
                        }
                        _itemTypeElements.Add(element);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Raises the canvas to _maxOrder while a tip is open; _panelCanvas must have been cached by
    /// Initialize.
    /// </summary>
    private void _OpenSetOrder()
    {
        _panelCanvas.sortingOrder = _maxOrder;
    }
    /// <summary>
    /// Restores the sorting order captured from the prefab in Initialize.
    /// </summary>
    private void _CloseRestOrder()
    {
        _panelCanvas.sortingOrder = _defaultOrder;
    }
    /// <summary>
    /// Each _Clear method recycles every tracked child into the pool it came from and then empties
    /// the list; with an empty or null list it does nothing, so calling it repeatedly is harmless.
    /// </summary>
    private void _ClearAdditionalElements()
    {
        if (_additionalElements != null && _additionalElements.Count > 0)
        {
            _additionalElements.ForEach((o) =>
            {
                // These children are stored as their component type, so their transform is what
                // goes back to the pool.
                Pool_AdditionalElement.Recycle(o.transform);
            });
            _additionalElements.Clear();
        }
    }
    private void _ClearItemTypeElements()
    {
        if (_itemTypeElements != null && _itemTypeElements.Count > 0)
        {
            _itemTypeElements.ForEach((o) =>
            {
                Pool_ItemTypeElement.Recycle(o);
            });
            _itemTypeElements.Clear();
        }
    }
    private void _ClearItemDescElements()
    {
        if (_itemDescElements != null && _itemDescElements.Count > 0)
        {
            _itemDescElements.ForEach((o) =>
            {
                Pool_ItemDescElement.Recycle(o);
            });
            _itemDescElements.Clear();
        }
    }
    private void _ClearLineElements()
    {
        if (_lineElements != null && _lineElements.Count > 0)
        {
            _lineElements.ForEach((o) =>
            {
                Pool_LineElement.Recycle(o);
            });
            _lineElements.Clear();
        }
    }
    private void _ClearItemDescWithIconElements()
    {
        if (_itemDescWithIconElements != null && _itemDescWithIconElements.Count > 0)
        {
            _itemDescWithIconElements.ForEach((o) =>
            {
                Pool_ItemDescWithIconElement.Recycle(o.transform);
            });
            _itemDescWithIconElements.Clear();
        }
    }
    private void _ClearChargeElements()
    {
        if (_chargeElements != null && _chargeElements.Count > 0)
        {
            _chargeElements.ForEach((o) =>
            {
                Pool_ChargeElement.Recycle(o);
            });
            _chargeElements.Clear();
        }
    }
    /// <summary>
    /// Only the scrolling card needs this. The inner info root is rebuilt before the scroll content
    /// so the content sees its children's new sizes. When the content is then taller than the
    /// scroll view, verticalNormalizedPosition 1 moves the view to the top so a reused view does
    /// not keep the previous tip's scroll offset.
    /// </summary>
    private void _UpdateScrollItemScroll(bool isCommonTip)
    {
        if (isCommonTip)
            return;
        LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_ScrollItemDetailInfoRoot as RectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_ScrollItemContent as RectTransform);
        ScrollRect scrollRectComp = Trans_ScrollItemDetail.GetComponent<ScrollRect>();
        if (scrollRectComp != null)
        {
            RectTransform scrollContent = scrollRectComp.content;
            var scrollView = Trans_ScrollItemDetail.GetComponent<RectTransform>();
            if (scrollContent != null && scrollView != null && scrollContent.sizeDelta.y > scrollView.sizeDelta.y)
            {
                scrollRectComp.verticalNormalizedPosition = 1f;
            }
        }
    }
    /// <summary>
    /// Passes a step of 10 to UIHelper.OnScrollRectMove, and -10 in OnItemScrollDown; both act only
    /// while the scrolling card is active in the hierarchy and has a ScrollRect.
    /// </summary>
    public void OnItemScrollUp()
    {
        if (Trans_ScrollItemDetail.gameObject.activeInHierarchy)
        {
            ScrollRect scrollRectComp = Trans_ScrollItemDetail.GetComponent<ScrollRect>();
            if (scrollRectComp != null)
            {
                UIHelper.OnScrollRectMove(scrollRectComp, 10f);
            }
        }
    }
    public void OnItemScrollDown()
    {
        if (Trans_ScrollItemDetail.gameObject.activeInHierarchy)
        {
            ScrollRect scrollRectComp = Trans_ScrollItemDetail.GetComponent<ScrollRect>();
            if (scrollRectComp != null)
            {
                UIHelper.OnScrollRectMove(scrollRectComp, -10f);
            }
        }
    }
    /// <summary>
    /// Hides the tip, restores the sorting order and returns all pooled children. It does nothing
    /// when no tip is open, which lets every Open call it unconditionally and lets the touch-down
    /// listener fire on every touch.
    /// </summary>
    public void Close()
    {
        if (!IsOpen)
            return;
        _CloseRestOrder();
        IsOpen = false;
        Trans_Content.gameObject.SetActive(false);
        _ClearAdditionalElements();
        _ClearItemTypeElements();
        _ClearItemDescElements();
        _ClearLineElements();
        _ClearItemDescWithIconElements();
        _ClearChargeElements();
    }

    /// <summary>
    /// Logs the panel root's sizeDelta, the box CheckPosCanDisplay and GetDisplayOffset clamp
    /// against, when the P key is pressed.
    /// </summary>
    void Update()
    {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.P))
        {
            Debug.Log((transform as RectTransform).sizeDelta);
        }
    }
    /// <summary>
    /// Looks up every UI reference by its path under this object before base.Awake runs. The paths
    /// must match the prefab hierarchy exactly: if a node is renamed or moved, Find returns null
    /// and the GetComponent call on it throws NullReferenceException.
    /// </summary>
    protected override void Awake()
    {
        this.Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        this.Pool_AdditionalElement = this.gameObject.transform.Find("Anim_Content/Pool_AdditionalElement").GetComponent<FastPrefabPool>();
        this.Pool_ItemTypeElement = this.gameObject.transform.Find("Anim_Content/Pool_ItemTypeElement").GetComponent<FastPrefabPool>();
        this.Pool_ItemDescElement = this.gameObject.transform.Find("Anim_Content/Pool_ItemDescElement").GetComponent<FastPrefabPool>();
        this.Pool_ItemDescWithIconElement = this.gameObject.transform.Find("Anim_Content/Pool_ItemDescWithIconElement").GetComponent<FastPrefabPool>();
        this.Pool_LineElement = this.gameObject.transform.Find("Anim_Content/Pool_LineElement").GetComponent<FastPrefabPool>();
        this.Pool_ChargeElement = this.gameObject.transform.Find("Anim_Content/Pool_ChargeElement").GetComponent<FastPrefabPool>();
        // Trans_Content is the node that gets moved by FreshPos and FreshOriginPos; it sits under
        // Anim_Content, next to the pools that spawn its children.
        this.Trans_Content = this.gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
        this.Image_BG = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_BG").GetComponent<Image>();
        this.Text_NameTitle = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_BG/Text_NameTitle").GetComponent<Text>();
        this.Image_NameLine = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_BG/Image_NameLine").GetComponent<Image>();
        this.Text_NameContent = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_BG/Text_NameContent").GetComponent<Text>();
        this.Image_ItemTip = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_ItemTip").GetComponent<Image>();
        this.Trans_ItemNameRoot = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_ItemTip/Trans_ItemNameRoot").GetComponent<Transform>();
        this.Text_ItemName = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_ItemTip/Trans_ItemNameRoot/Root/Text_ItemName").GetComponent<Text>();
        this.Trans_WeaponTypeRoot = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_ItemTip/Trans_ItemNameRoot/Root/Trans_WeaponTypeRoot").GetComponent<Transform>();
        this.Trans_ItemCharge = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_ItemTip/Trans_ItemCharge").GetComponent<Transform>();
        this.Text_ChargeName = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_ItemTip/Trans_ItemCharge/Text_ChargeName").GetComponent<Text>();
        this.Trans_ChargeElementRoot = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_ItemTip/Trans_ItemCharge/Trans_ChargeElementRoot").GetComponent<Transform>();
        this.Text_OutOfRangeCharge = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_ItemTip/Trans_ItemCharge/Text_OutOfRangeCharge").GetComponent<Text>();
        this.Trans_AdditionalRoot = this.gameObject.transform.Find("Anim_Content/Trans_Content/Image_ItemTip/Trans_AdditionalRoot").GetComponent<Transform>();
        // The scroll view's Viewport child holds the content and info roots, which is where
        // _UpdateScrollItemScroll and SetItemDescription place and rebuild the scrolling card's
        // elements.
        this.Trans_ScrollItemDetail = this.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ScrollItemDetail").GetComponent<Transform>();
        this.Trans_ScrollItemContent = this.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ScrollItemDetail/Viewport/Trans_ScrollItemContent").GetComponent<Transform>();
        this.Trans_ScrollItemDetailInfoRoot = this.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ScrollItemDetail/Viewport/Trans_ScrollItemContent/Trans_ScrollItemDetailInfoRoot").GetComponent<Transform>();
        this.Trans_ScrollItemNameRoot = this.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ScrollItemDetail/Viewport/Trans_ScrollItemContent/Trans_ScrollItemDetailInfoRoot/Trans_ScrollItemNameRoot").GetComponent<Transform>();
        this.Text_ScrollItemName = this.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ScrollItemDetail/Viewport/Trans_ScrollItemContent/Trans_ScrollItemDetailInfoRoot/Trans_ScrollItemNameRoot/Root/Text_ScrollItemName").GetComponent<Text>();
        this.Trans_ScrollWeaponTypeRoot = this.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ScrollItemDetail/Viewport/Trans_ScrollItemContent/Trans_ScrollItemDetailInfoRoot/Trans_ScrollItemNameRoot/Root/Trans_ScrollWeaponTypeRoot").GetComponent<Transform>();
        this.Trans_ScrollItemCharge = this.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ScrollItemDetail/Viewport/Trans_ScrollItemContent/Trans_ScrollItemDetailInfoRoot/Trans_ScrollItemCharge").GetComponent<Transform>();
        this.Text_ScrollItemChargeName = this.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ScrollItemDetail/Viewport/Trans_ScrollItemContent/Trans_ScrollItemDetailInfoRoot/Trans_ScrollItemCharge/Text_ScrollItemChargeName").GetComponent<Text>();
        this.Trans_ScrollItemChargeElementRoot = this.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ScrollItemDetail/Viewport/Trans_ScrollItemContent/Trans_ScrollItemDetailInfoRoot/Trans_ScrollItemCharge/Trans_ScrollItemChargeElementRoot").GetComponent<Transform>();
        this.Text_ScrollItemOutOfRangeCharge = this.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ScrollItemDetail/Viewport/Trans_ScrollItemContent/Trans_ScrollItemDetailInfoRoot/Trans_ScrollItemCharge/Text_ScrollItemOutOfRangeCharge").GetComponent<Text>();

        base.Awake();
    }
}
