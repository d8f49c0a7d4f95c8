/*
 * Shows how an item would change a battle role's numeric stats, in a pooled list of rows. Open
 * stores the role and item, places the scroll view at the left or right anchor, and awaits
 * ShowCheckDetailElements. Unless the item is flagged as equipped, that method fills in each
 * entry's start and end values from the role's current skill, hero attribute or extra attribute
 * values and caps them, then allocates one row per entry, or a single empty row. Open, Close and
 * Uninitialize all call Reset, which recycles every allocated row and drops the role and item
 * references.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using GamePlayEvent;

[ResourceConfig("UI/Prefabs/UIItemManagementNumDetailPanel/UIItemManagementNumDetailPanel", false)]
[AsyncLoadEnable(false)]
public class UIItemManagementNumDetailPanel : PrefabSingleton<UIItemManagementNumDetailPanel>
{
    /// <summary>
    /// Set to true by Open only after its null checks pass. Close returns early while this is
    /// false, so calling Close before any successful Open does not hide Trans_Content.
    /// </summary>
    public bool IsOpen = false;

    [SerializeField] private Color _valuePositiveColor;
    [SerializeField] private Color _valueNegativeColor;

    [AutoBind("./Anim_Content", AutoBindAttribute.InitState.NotInit, false)]
    public Animator Anim_Content;

    [AutoBind("./Anim_Content/Pool_DetailElement", AutoBindAttribute.InitState.NotInit, false)]
    public FastPrefabPool Pool_DetailElement;

    [AutoBind("./Anim_Content/Pool_LineElement", AutoBindAttribute.InitState.NotInit, false)]
    public FastPrefabPool Pool_LineElement;

    [AutoBind("./Anim_Content/Trans_Content", AutoBindAttribute.InitState.NotInit, false)]
    public Transform Trans_Content;

    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail", AutoBindAttribute.InitState.NotInit, false)]
    public ScrollRect ScrollView_CheckDetail;

    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent", AutoBindAttribute.InitState.NotInit, false)]
    public Transform Trans_CheckDetailContent;

    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot", AutoBindAttribute.InitState.NotInit, false)]
    public Transform Trans_CheckDetailInfoRoot;

    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot", AutoBindAttribute.InitState.NotInit, false)]
    public Transform Trans_CheckNameAndValueRoot;
    //CheckNameAndValueRoot/Root
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Text_TopName", AutoBindAttribute.InitState.NotInit, false)]
    public Text Text_TopName;
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_ValueRoot", AutoBindAttribute.InitState.NotInit, false)]
    public Transform Trans_ValueRoot;
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_ValueRoot/Text_TopLeftValue_BG", AutoBindAttribute.InitState.NotInit, false)]
    public Text Text_TopLeftValue_BG;
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_ValueRoot/Text_TopLeftValue_BG/Text_TopLeftValue", AutoBindAttribute.InitState.NotInit, false)]
    public Text Text_TopLeftValue;
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_ValueRoot/Text_TopRightValue_BG", AutoBindAttribute.InitState.NotInit, false)]
    public Text Text_TopRightValue_BG;
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_ValueRoot/Text_TopRightValue_BG/Text_TopRightValue", AutoBindAttribute.InitState.NotInit, false)]
    public Text Text_TopRightValue;

    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot", AutoBindAttribute.InitState.NotInit, false)]
    public Transform Trans_FinalSuccessRateRoot;
    //FinalSuccessRateRoot/Root
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/Text_ButtomName", AutoBindAttribute.InitState.NotInit, false)]
    public Text Text_ButtomName;
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/ValueRoot/Text_ButtomLeftValue_BG", AutoBindAttribute.InitState.NotInit, false)]
    public Text Text_ButtomLeftValue_BG;
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/ValueRoot/Text_ButtomLeftValue_BG/Text_ButtomLeftValue", AutoBindAttribute.InitState.NotInit, false)]
    public Text Text_ButtomLeftValue;
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/ValueRoot/Text_BottomRightValue_BG", AutoBindAttribute.InitState.NotInit, false)]
    public Text Text_BottomRightValue_BG;
    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/ValueRoot/Text_BottomRightValue_BG/Text_BottomRightValue", AutoBindAttribute.InitState.NotInit, false)]
    public Text Text_BottomRightValue;


    [AutoBind("./Anim_Content/Trans_Content/ScrollView_CheckDetail/Trans_ScrollContentResponse", AutoBindAttribute.InitState.NotInit, false)]
    public Transform Trans_ScrollContentResponse;

    [AutoBind("./Anim_Content/Trans_Content/Trans_LeftPos", AutoBindAttribute.InitState.NotInit, false)]
    public Transform Trans_LeftPos;
    [AutoBind("./Anim_Content/Trans_Content/Trans_RightPos", AutoBindAttribute.InitState.NotInit, false)]
    public Transform Trans_RightPos;

    /// <summary>
    /// Rows taken from Pool_DetailElement. _ClearElements resets and recycles only what is in this
    /// list, so any row allocated must be added here to be returned on Reset.
    /// </summary>
    private List<UIItemManagementNumDetailElement> _detailElements = new List<UIItemManagementNumDetailElement>();
    private List<Transform> _lineElements = new List<Transform>();
    /// <summary>
    /// Holds the item's entry list once ShowCheckDetailElements runs. Its entries are modified in
    /// place by the value calculation there.
    /// </summary>
    private List<UIItemManagementNumDetailElementData> _itemNumElementData = new List<UIItemManagementNumDetailElementData>();
    /// <summary>
    /// Set by Open and nulled by Reset. ShowCheckDetailElements does nothing while this or
    /// _dynamicItem is null, so it only works between an Open and the next Reset.
    /// </summary>
    private Game.BattleRole _role;
    private MOD_Dynamic_Item _dynamicItem;


    protected override void Initialize()
    {
        
    }

    protected override void Uninitialize()
    {
        // Returns pooled rows when the singleton is torn down, so they are not left allocated.
        Reset();
    }

    /// <summary>
    /// A null role or item returns before anything changes, so a panel that is already open keeps
    /// its old content. isRightPos picks which anchor's local position the scroll view takes.
    /// isEquiped is passed through to skip recomputing values from the role.
    /// </summary>
    public async Task Open(Game.BattleRole role, MOD_Dynamic_Item dynamicItem, bool isRightPos = false, bool isEquiped = false)
    {

        if (role == null || dynamicItem == null)
        {
            return;
        }

        IsOpen = true;

        // Must run before the new role and item are stored, because Reset nulls both fields. It
        // also recycles the rows of a previous Open so they do not pile up.
        Reset();

        _role = role;
        _dynamicItem = dynamicItem;

        // Close hides this same object, so every successful Open has to show it again.
        Trans_Content.gameObject.SetActive(true);
        if (isRightPos)
        {
            ScrollView_CheckDetail.transform.localPosition = Trans_RightPos.localPosition;
        }
        else
        {
            ScrollView_CheckDetail.transform.localPosition = Trans_LeftPos.localPosition;
        }
        // ShowCheckDetailElements contains no await, so all rows are built synchronously before
        // this task completes.
        await ShowCheckDetailElements(isEquiped);
        
    }

    public void Close()
    {
        // Prevents a second Close from running Reset and SetActive again.
        if (!IsOpen)
        {
            return;
        }

        IsOpen = false;
        Trans_Content.gameObject.SetActive(false);

        Reset();
    }

    /// <summary>
    /// Shared by Open, Close and Uninitialize. It leaves IsOpen and Trans_Content's active state
    /// untouched, so calling it alone empties the rows without closing the panel.
    /// </summary>
    public void Reset()
    {
        _ClearElements();
        _itemNumElementData.Clear();
        _role = null;
        _dynamicItem = null;
    }

    private void _ClearElements()
    {
        if (_detailElements != null)
        {
            // Each row is reset before recycling so that a later Alloc gets a row without stale
            // text from this item.
            _detailElements.ForEach(o =>
            {
                o.Reset();
                Pool_DetailElement.Recycle(o.transform);
            });
            _detailElements.Clear();
        }
        if (_lineElements != null)
        {
            _lineElements.ForEach(o =>
            {               
                Pool_LineElement.Recycle(o);
            });
            _lineElements.Clear();
        }
    }

    public async Task ShowCheckDetailElements(bool isEquiped)
    {

        // role.Data is read for every value lookup below, so it is checked here along with the
        // stored references.
        if (_role == null || _role.Data == null || _dynamicItem == null)
        {
            return;
        }

        Text_TopName.text = _dynamicItem.Name;
        
        _itemNumElementData = _dynamicItem.ItemNumElementData;

        // Taken before the loop. The loop changes entry fields but not the list's length, so the
        // choice between real rows and the empty row stays valid.
        bool isNeedElements = _itemNumElementData.Count > 0;


        // For an equipped item, the entries' stored start and end values are shown as they are,
        // with no lookups against the role.
        if (!isEquiped)
        {
            for (int i = 0; i < _itemNumElementData.Count; i++)
            {
                var elementData = _itemNumElementData[i];

                // Max entries get their role maximum and then add changeMaxValue; for example, a
                // start max of 100 and a change of 20 give an end max of 120. The three checks are
                // not exclusive, so if more than one type is set, the last non-None one wins:
                // extra attribute over hero attribute over skill. If all three are None,
                // startMaxValue keeps its previous value.
                if (elementData.isMax)
                {
                
                    if (elementData.eExploreSkill != EExploreSkill.None)
                    {
                        elementData.startMaxValue = _role.Data.GetSkillMaxValue(elementData.eExploreSkill);
                    }
                    if (elementData.eHeroAttribute != EHeroAttribute.None)
                    {
                        elementData.startMaxValue = _role.Data.GetAttributeMaxValue(elementData.eHeroAttribute);
                    }
                    if (elementData.eRoleExtraAttribute != ERoleExtraAttribute.None)
                    {
                        elementData.startMaxValue = _role.Data.GetRoleExtraAttrMaxValue(elementData.eRoleExtraAttribute);
                    }
                    elementData.endMaxValue = elementData.startMaxValue + elementData.changeMaxValue;
                }
                else if (!elementData.isRatio)
                {
           
                    // Flat change: the end value is the role's current value plus changeValue,
                    // capped at the role's maximum raised by a max entry of the same stat kind.
                    // For example, a value of 40 with +50 and a max of 60, plus a max entry of
                    // +10, gives a cap of 70, so 90 becomes 70.
                    if (elementData.eExploreSkill != EExploreSkill.None)
                    {
                        elementData.startValue = _role.Data.GetSkillValue(elementData.eExploreSkill);
                        var startMaxValue = _role.Data.GetSkillMaxValue(elementData.eExploreSkill);

                        // Find returns the first isMax entry in list order whose skill is set,
                        // whichever skill it names. An entry that is not isMax never matches
                        // itself here.
                        var maxElementData = _itemNumElementData.Find(o => o.isMax && o.eExploreSkill != EExploreSkill.None);
                        if (maxElementData != null)
                        {
                            startMaxValue += maxElementData.changeMaxValue;
                        }

                        var endVaule = elementData.startValue + elementData.changeValue;
                        // Clamped only from above. A negative changeValue can take endValue below
                        // zero or below any minimum.
                        elementData.endValue = endVaule > startMaxValue ? startMaxValue : endVaule;
                    }
                    if (elementData.eHeroAttribute != EHeroAttribute.None)
                    {
                        elementData.startValue = _role.Data.GetAttributeValue(elementData.eHeroAttribute);
                        var startMaxValue = _role.Data.GetAttributeMaxValue(elementData.eHeroAttribute);

                        var maxElementData = _itemNumElementData.Find(o => o.isMax && o.eHeroAttribute != EHeroAttribute.None);
                        if (maxElementData != null)
                        {
                            startMaxValue += maxElementData.changeMaxValue;
                        }

                        var endVaule = elementData.startValue + elementData.changeValue;
                        elementData.endValue = endVaule > startMaxValue ? startMaxValue : endVaule;

                    }
                    if (elementData.eRoleExtraAttribute != ERoleExtraAttribute.None)
                    {
                        elementData.startValue = _role.Data.GetRoleExtraAttrValue(elementData.eRoleExtraAttribute);
                        var startMaxValue = _role.Data.GetRoleExtraAttrMaxValue(elementData.eRoleExtraAttribute);

                        var maxElementData = _itemNumElementData.Find(o => o.isMax && o.eRoleExtraAttribute != ERoleExtraAttribute.None);
                        if (maxElementData != null)
                        {
                            startMaxValue += maxElementData.changeMaxValue;
                        }

                        var endVaule = elementData.startValue + elementData.changeValue;
                        elementData.endValue = endVaule > startMaxValue ? startMaxValue : endVaule;

                    }
                }
                else
                {
            
                    // Ratio change: end = start + floor(start × (changeValueRatio − 1)), with the
                    // same cap as the flat case. For example, a start of 50 with a ratio of 1.25
                    // gives 50 + floor(12.5) = 62. A ratio of 0.5 gives 50 + floor(−25) = 25.
                    if (elementData.eExploreSkill != EExploreSkill.None)
                    {
                        elementData.startValue = _role.Data.GetSkillValue(elementData.eExploreSkill);
                        var startMaxValue = _role.Data.GetSkillMaxValue(elementData.eExploreSkill);

                        var maxElementData = _itemNumElementData.Find(o => o.isMax && o.eExploreSkill != EExploreSkill.None);
                        if (maxElementData != null)
                        {
                            startMaxValue += maxElementData.changeMaxValue;
                        }

                        // Mathf.Floor rounds toward negative infinity, so a fractional decrease
                        // removes one more point than truncation would.
                        var endVaule = elementData.startValue + (int)Mathf.Floor(elementData.startValue * (elementData.changeValueRatio - 1f));
                        elementData.endValue = endVaule > startMaxValue ? startMaxValue : endVaule;
                    }
                    if (elementData.eHeroAttribute != EHeroAttribute.None)
                    {
                        elementData.startValue = _role.Data.GetAttributeValue(elementData.eHeroAttribute);
                        var startMaxValue = _role.Data.GetAttributeMaxValue(elementData.eHeroAttribute);

                        var maxElementData = _itemNumElementData.Find(o => o.isMax && o.eHeroAttribute != EHeroAttribute.None);
                        if (maxElementData != null)
                        {
                            startMaxValue += maxElementData.changeMaxValue;
                        }

                        var endVaule = elementData.startValue + (int)Mathf.Floor(elementData.startValue * (elementData.changeValueRatio - 1f));
                        elementData.endValue = endVaule > startMaxValue ? startMaxValue : endVaule;

                    }
                    if (elementData.eRoleExtraAttribute != ERoleExtraAttribute.None)
                    {
                        elementData.startValue = _role.Data.GetRoleExtraAttrValue(elementData.eRoleExtraAttribute);
                        var startMaxValue = _role.Data.GetRoleExtraAttrMaxValue(elementData.eRoleExtraAttribute);

                        var maxElementData = _itemNumElementData.Find(o => o.isMax && o.eRoleExtraAttribute != ERoleExtraAttribute.None);
                        if (maxElementData != null)
                        {
                            startMaxValue += maxElementData.changeMaxValue;
                        }

                        var endVaule = elementData.startValue + (int)Mathf.Floor(elementData.startValue * (elementData.changeValueRatio - 1f));
                        elementData.endValue = endVaule > startMaxValue ? startMaxValue : endVaule;

                    }
                }

            }
        }


        // One row per entry, in list order, with each row drawn from the shared pool.
        if (isNeedElements)
        {
            //有数值数据
            for (int i = 0; i < _itemNumElementData.Count; i++)
            {
                var elementData = _itemNumElementData[i];

                // Alloc may hand back a recycled row. FreshElementView writes that row's contents
                // from the entry just computed or stored.
                var element = Pool_DetailElement.Alloc<UIItemManagementNumDetailElement>();
                element.FreshElementView(elementData);

                _detailElements.Add(element);
            }
        }
        else
        {
            //无数值数据
            var element = Pool_DetailElement.Alloc<UIItemManagementNumDetailElement>();
            // An item with no entries still gets one row, in its empty state. That row is tracked
            // like any other, so Reset returns it to the pool.
            element.SetEmptyShow();
            _detailElements.Add(element);
        }

        // The top value texts are not filled by this method, and their root is hidden on every
        // show.
        Trans_ValueRoot.gameObject.SetActive(false);
        
    }
}
