/*
 * Drives one selectable map-node button in a scrolling list. It shows the node's name, one pooled
 * power icon per point of cost, and an ENodeState that records whether that cost repeats, is
 * pending, or has been taken. Each of the three Refesh overloads binds the element to a different
 * data source: static node data checked against the map hero, a room lookup by transfer node key,
 * or a re-run with the stored MapNode. Clicks go to UIMapViewPanel.OnClickChooseBtn.
 * UpdataPowerDisplay then repaints the icons from State and IsSelect. Drag and scroll events on
 * the button are passed to the list's ScrollRect so the list still scrolls when dragged from the
 * button.
 */
using GamePlayEvent;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MOD;

public class UIMapChooseElement : MonoBehaviour
{
    /// <summary>
    /// Loop marks a repeating cost whose icons always stay Complete. Consume is a cost not yet
    /// taken. NotConsume is reached only through UpdataPowerDisplay(true) from Consume. After that,
    /// icons show None while selected and Consume while not selected.
    /// </summary>
    public enum ENodeState
    {
        Loop = 0,
        Consume = 1,
        NotConsume = 2,
    }

    public MOD_Data_MapNode MapNode;
    public TransferMapNodeData TransferNode;

    /// <summary>
    /// NodeIsDisplay and NodeIsTrigger are set only by the MapNode overload and the parameterless
    /// Refesh, using checks against BattleHelper.MapHero. IsSelect is read by UpdataPower.
    /// </summary>
    public bool NodeIsDisplay;
    public bool NodeIsTrigger;
    public bool IsSelect;

    [Sirenix.OdinInspector.LabelText("节点当前状态")]
    public ENodeState State;


    public UnityEngine.Events.UnityAction<UIMapChooseElement> ClickCallBack;

    /// <summary>
    /// Only the transfer-node Refesh sets this field. While it is null, the four scroll handlers do
    /// nothing.
    /// </summary>
    private ScrollRect _scrollRect;

    public MOD_Entity_Node EntityNode;
    public FastPrefabPool Pool_Power;
    public Button Button_Click;
    public UIImageSwitch ImageSwitch_BtnBg;
    public Text Text_MapNameTxt;
    public Transform Trans_PowerContent;
    public Image Image_Frame;

    /// <summary>
    /// Holds the icons allocated from Pool_Power. ClearPowerElement returns them to the pool and
    /// empties the list before each rebuild.
    /// </summary>
    public List<UIMapPowerElement> powerElements = new List<UIMapPowerElement>();


    /// <summary>
    ///  获得该节点消费队长的力量
    /// </summary>
    public int ConsumePoint
    {
        get
        {
            // The runtime record's cost wins over the static one. For example, a record Consume of
            // 3 with MapNode.Consume 2 gives 3. With no entity record the result is 2, and with
            // neither source it is 0.
            if (EntityNode != null && EntityNode.CurrentRecordData != null && EntityNode.CurrentRecordData.MapPowerData != null)
            {
                return EntityNode.CurrentRecordData.MapPowerData.Consume;
            }
            else if (MapNode != null)
            {
                return MapNode.Consume;
            }
            return 0;
        }
    }
    public string Key
    {
        get
        {
            // Reads from MapNode when one is bound, otherwise from TransferNode.NodeKey.
            return MapNode != null ? MapNode.Key : TransferNode.NodeKey;
        }
    }

    public void Awake()
    {
        // Children are found by exact path name, so renaming a child in the prefab makes Find
        // return null here.
        Pool_Power = gameObject.transform.Find("Pool_Power").GetComponent<FastPrefabPool>();
        Button_Click = gameObject.transform.Find("Button_Click").GetComponent<Button>();
        ImageSwitch_BtnBg = gameObject.transform.Find("ImageSwitch_BtnBg").GetComponent<UIImageSwitch>();
        Text_MapNameTxt = gameObject.transform.Find("Text_MapNameTxt").GetComponent<Text>();
        Trans_PowerContent = gameObject.transform.Find("Trans_PowerContent").GetComponent<Transform>();
        Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
    }

    public void Refesh(MOD_Data_MapNode nodeData)
    {
        // Nulls MapNode, TransferNode and EntityNode first, so a pooled element reused for another
        // node keeps no stale data that ConsumePoint or Key would read.
        Clear();
        // Removing the listeners before adding one keeps reused elements from stacking handlers.
        // This overload's handler does not invoke ClickCallBack.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(async () =>
        {
            await OnClickChoose();
        }
       );
        if (powerElements == null)
        {
            powerElements = new List<UIMapPowerElement>();
        }
        else
        {
            ClearPowerElement();
        }

        MapNode = nodeData;
        NodeIsDisplay = MapEventHelper.IsReach(MapNode.DisplayChecks, BattleHelper.MapHero);
        // Hiding the object does not stop the rest of the method, so icons and State are still
        // rebuilt for a hidden node.
        gameObject.SetActive(NodeIsDisplay);
        NodeIsTrigger = MapEventHelper.IsReach(MapNode.TriggerChecks, BattleHelper.MapHero);

        GameHelper.SetLocalization(Text_MapNameTxt, MapNode.NodeName);

        // One icon is added per point of static cost. A cost of 0 or below allocates none.
        int power = MapNode.Consume;
        if (power != 0)
        {
            for (int i = 0; i < power; i++)
            {
                UIMapPowerElement element = Pool_Power.Alloc<UIMapPowerElement>(null);
                element.SwitchPowerSpr(UIMapPowerElement.EPowerState.Complete);
                powerElements.Add(element);
            }
        }


        if (MapNode.IsRepeatConsume)
        {
            State = ENodeState.Loop;
        }
        else
        {
            State = ENodeState.Consume;
        }

    }
    public async void Refesh(BattleRoom mapRoom, TransferMapNodeData nodeData, UnityEngine.Events.UnityAction<UIMapChooseElement> clickCallBack, ScrollRect scrollRect)
    {
        _scrollRect = scrollRect;
        Clear();
        ClickCallBack = clickCallBack;
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            OnBtnClick();
        }
        );
        if (powerElements == null)
        {
            powerElements = new List<UIMapPowerElement>();
        }
        else
        {
            ClearPowerElement();
        }

        TransferNode = nodeData;

        // Starts as false, so the element is hidden when mapRoom is null or no node matches. In
        // that case the icons are cleared but State keeps its previous value.
        bool display = false;
        if (mapRoom != null)
        {
            // The node is looked up by key in both the static MapNodes list and the runtime Nodes
            // list. Either lookup may come back null.
            MOD_Data_MapNode nodeData_1 = mapRoom.RoomEntity.MapNodes.Find(o => o.Key == TransferNode.NodeKey);
            MOD_Entity_Node nodeEntity = mapRoom.Nodes.Find(o => o.Data.Key == TransferNode.NodeKey);
            if (nodeData_1 != null)
            {
                // In this overload the display checks run against the node entity, not the hero.
                display = MapEventHelper.IsReach(nodeData_1.DisplayChecks, nodeEntity);
            }

            int power = 0;
            // The cost comes only from the entity record's MapPowerData, never from
            // MapNode.Consume. A node without a record therefore gets zero icons and stays in
            // Consume.
            ENodeState switchState = ENodeState.Consume;
            EntityNode = nodeEntity;
            MapNode = nodeData_1;


            if (nodeEntity != null && nodeEntity.CurrentRecordData != null && nodeEntity.CurrentRecordData.MapPowerData != null)
            {

                if (nodeEntity.CurrentRecordData.MapPowerData.IsRepeatConsume)
                {
                    switchState = ENodeState.Loop;
                }
                power = nodeEntity.CurrentRecordData.MapPowerData.Consume;
            }

            if (power != 0)
            {
                for (int i = 0; i < power; i++)
                {
                    UIMapPowerElement element = Pool_Power.Alloc<UIMapPowerElement>(null);
                    element.SwitchPowerSpr(UIMapPowerElement.EPowerState.Complete);
                    powerElements.Add(element);
                }
            }
            State = switchState;
        }
        gameObject.SetActive(display);

        GameHelper.SetLocalization(Text_MapNameTxt, TransferNode.Name);
    }

    /// <summary>
    /// The panel's choice handling is awaited before the callback runs, so the callback sees the
    /// panel state after the choice.
    /// </summary>
    public async void OnBtnClick()
    {
        await OnClickChoose();
        ClickCallBack?.Invoke(this);
    }

    /// <summary>
    /// Re-runs the MapNode path without touching the button listeners, TransferNode or EntityNode.
    /// It uses ConsumePoint, so a runtime record's cost replaces the static one. It returns at once
    /// when MapNode is null, for example after a transfer lookup found no node.
    /// </summary>
    public void Refesh()
    {
        if (MapNode == null)
        {
            return;
        }
        if (powerElements == null)
        {
            powerElements = new List<UIMapPowerElement>();
        }
        else
        {
            ClearPowerElement();
        }

        NodeIsDisplay = MapEventHelper.IsReach(MapNode.DisplayChecks, BattleHelper.MapHero);
        gameObject.SetActive(NodeIsDisplay);
        NodeIsTrigger = MapEventHelper.IsReach(MapNode.TriggerChecks, BattleHelper.MapHero);

        GameHelper.SetLocalization(Text_MapNameTxt, MapNode.NodeName);

        int power = ConsumePoint;
        if (power != 0)
        {
            for (int i = 0; i < power; i++)
            {
                UIMapPowerElement element = Pool_Power.Alloc<UIMapPowerElement>(null);
                element.SwitchPowerSpr(UIMapPowerElement.EPowerState.Complete);
                powerElements.Add(element);
            }
        }


        if (MapNode.IsRepeatConsume)
        {
            State = ENodeState.Loop;
        }
        else
        {
            State = ENodeState.Consume;
        }
    }
    /// <summary>
    /// 强制只更新显示，用作选择自动回退
    /// </summary>
    public void UpdataPowerDisplay(bool isConsume)
    {
        // The only change made here is Consume to NotConsume when isConsume is true. Passing false
        // never restores Consume; only a Refesh resets State.
        switch (State)
        {
            case ENodeState.Loop:
                {
                    break;
                }
            case ENodeState.Consume:
                {
                    if (isConsume)
                    {
                        State = ENodeState.NotConsume;
                    }

                    break;
                }
            case ENodeState.NotConsume:
                {
                    break;
                }
        }
        // The icons are repainted whether or not State changed.
        UpdataPower();
    }
    /// <summary>
    /// 判断至少有1点力量花费再去更新
    /// </summary>
    private void UpdataPower()
    {
        if (powerElements == null || powerElements.Count <= 0)
        {
            return;
        }
        // Icon choice per pair of IsSelect and State: selected with NotConsume gives None,
        // unselected with NotConsume gives Consume, and every other pair gives Complete. A Loop
        // node's icons are always Complete.
        for (int i = 0; i < powerElements.Count; i++)
        {
            if (IsSelect)
            {
                if (State == ENodeState.NotConsume)
                {
                    powerElements[i].SwitchPowerSpr(UIMapPowerElement.EPowerState.None);
                    continue;
                }
            }
            else
            {
                if (State == ENodeState.NotConsume)
                {
                    powerElements[i].SwitchPowerSpr(UIMapPowerElement.EPowerState.Consume);
                    continue;
                }
            }
            powerElements[i].SwitchPowerSpr(UIMapPowerElement.EPowerState.Complete);
        }
    }
    public void ClearPowerElement()
    {
        for (int i = 0; i < powerElements.Count; i++)
        {
            // Each icon is recycled by its transform, so the same object can be allocated again by
            // a later Refesh.
            Pool_Power.Recycle(powerElements[i].transform);
        }
        powerElements.Clear();
    }
    /// <summary>
    /// Only sets the flag. The icons change at the next UpdataPowerDisplay.
    /// </summary>
    public void SwitchToSelect()
    {
        IsSelect = true;
    }
    public void SwitchToNotState()
    {
        IsSelect = false;
    }
    /// <summary>
    /// Paints every icon the same way, ignoring State and IsSelect, until the next UpdataPower.
    /// </summary>
    public void SetPowerState(UIMapPowerElement.EPowerState powerState)
    {
        if (powerElements == null || powerElements.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < powerElements.Count; i++)
        {
            powerElements[i].SwitchPowerSpr(powerState);
        }
    }
    public async Task OnClickChoose()
    {
        // The second argument passed to the panel is always true from this element.
        await PrefabSingleton<UIMapViewPanel>.Instance.OnClickChooseBtn(this, true);
    }


    public void Clear()
    {
        MapNode = null;
        TransferNode = null;
        EntityNode = null;
    }

    /// <summary>
    /// Focuses the button and then fires onClick. This runs whichever listener the last Refesh
    /// registered, so the transfer overload's version also invokes ClickCallBack.
    /// </summary>
    public void SetSelect()
    {
        Button_Click.Select();
        Button_Click.onClick?.Invoke();
    }

    #region 滚动控制

    /// <summary>
    /// The casts give null for events that are not pointer events, and that null is what ScrollRect
    /// receives.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        if (_scrollRect != null)
        {
            _scrollRect.OnBeginDrag(eventData as PointerEventData);
        }
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        if (_scrollRect != null)
        {
            _scrollRect.OnEndDrag(eventData as PointerEventData);
        }
    }

    /// <summary>
    /// 鼠标滚动
    /// </summary>
    /// <param name="eventData"></param>
    public void OnButtonScroll(BaseEventData eventData)
    {
        if (_scrollRect != null)
        {
            _scrollRect.OnScroll(eventData as PointerEventData);
        }
    }
    public void OnButtonDrag(BaseEventData eventData)
    {
        if (_scrollRect != null)
        {
            _scrollRect.OnDrag(eventData as PointerEventData);
        }
    }
    #endregion
}
