/*
 * Builds the pre-game list of a role's starting items: an optional top row of module items padded
 * to five slots and a bottom row of the starting gold token plus role items padded to ten slots.
 * Open registers the panel with UIRoot, fills both rows through ShowRoleInfo and shows the
 * content; Close releases every element and unregisters the panel. Each element gets two sets of
 * callbacks, one for select and deselect and one for gamepad enter and exit. Both sets open or
 * close the shared UIDetailedTipPanel. BaseItem and ExtraItem record every element taken from the
 * two pools, so _ClearItemElement can unregister input and return all of them.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MOD;

[ResourceConfig("UI/Prefabs/UIGameStartGetItemPanel/UIGameStartGetItemPanel")]
[AsyncLoadEnable(false)]
public class UIGameStartGetItemPanel : PrefabSingleton<UIGameStartGetItemPanel>
{
    /// <summary>
    /// Guard flag set by Open and cleared by Close, so a second Open while shown does nothing
    /// instead of registering the panel with UIRoot twice.
    /// </summary>
    public bool IsOpen;
    public FastPrefabPool Pool_Base;
    public FastPrefabPool Pool_Extra;
    public Animator Anim_Content;
    public Transform Trans_Top;
    public Text Text_Top;
    public Transform Trans_Line;
    public Transform Trans_Bottom;
    public Transform Trans_Button;
    public LimitedButton LimitedButton_Return;
    public Text Text_Return;
    public Transform Trans_ReturnSelect;
    public Text Text_ReturnSelect;
    public Transform Trans_ReturnGraphic;
    public LimitedButton LimitedButton_Determine;
    public Transform Trans_DetermineSelect;
    public Text Text_DetermineSelect;
    public Transform Trans_DetermineGraphic;
    /// <summary>
    /// Every element allocated from Pool_Base, including padding slots; ActiveElementFrame and
    /// _ClearItemElement both walk this list, so an element not added here is never highlighted off
    /// or recycled.
    /// </summary>
    public List<UIItemElement> BaseItem = new List<UIItemElement>();
    public List<UIItemElement> ExtraItem = new List<UIItemElement>();

    protected override void Awake()
    {
        // Children are found by fixed hierarchy paths before base.Awake runs; renaming or moving a
        // node in the prefab makes Find return null and the GetComponent call then throws.
        Pool_Base = transform.Find("Pool_Base").GetComponent<FastPrefabPool>();
        Pool_Extra = transform.Find("Pool_Extra").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Top = transform.Find("Anim_Content/ItemListInfo/Trans_Top").GetComponent<Transform>();
        Text_Top = transform.Find("Anim_Content/ItemListInfo/Trans_Top/Text_Top").GetComponent<Text>();
        Trans_Line = transform.Find("Anim_Content/ItemListInfo/Trans_Line").GetComponent<Transform>();
        Trans_Bottom = transform.Find("Anim_Content/ItemListInfo/Trans_Bottom").GetComponent<Transform>();
        Trans_Button = transform.Find("Anim_Content/ItemListInfo/Trans_Button").GetComponent<Transform>();
        LimitedButton_Return = transform.Find("Anim_Content/ItemListInfo/Trans_Button/LimitedButton_Return").GetComponent<LimitedButton>();
        Text_Return = transform.Find("Anim_Content/ItemListInfo/Trans_Button/LimitedButton_Return/Text_Return").GetComponent<Text>();
        Trans_ReturnSelect = transform.Find("Anim_Content/ItemListInfo/Trans_Button/LimitedButton_Return/Trans_ReturnSelect").GetComponent<Transform>();
        Text_ReturnSelect = transform.Find("Anim_Content/ItemListInfo/Trans_Button/LimitedButton_Return/Trans_ReturnSelect/Text_ReturnSelect").GetComponent<Text>();
        Trans_ReturnGraphic = transform.Find("Anim_Content/ItemListInfo/Trans_Button/LimitedButton_Return/Trans_ReturnGraphic").GetComponent<Transform>();
        LimitedButton_Determine = transform.Find("Anim_Content/ItemListInfo/Trans_Button/LimitedButton_Determine").GetComponent<LimitedButton>();
        Trans_DetermineSelect = transform.Find("Anim_Content/ItemListInfo/Trans_Button/LimitedButton_Determine/Trans_DetermineSelect").GetComponent<Transform>();
        Text_DetermineSelect = transform.Find("Anim_Content/ItemListInfo/Trans_Button/LimitedButton_Determine/Trans_DetermineSelect/Text_DetermineSelect").GetComponent<Text>();
        Trans_DetermineGraphic = transform.Find("Anim_Content/ItemListInfo/Trans_Button/LimitedButton_Determine/Trans_DetermineGraphic").GetComponent<Transform>();
        base.Awake();
    }

    protected override void Initialize()
    {
        // Listeners are removed before adding, so running Initialize again replaces the handlers
        // instead of stacking duplicate clicks.
        LimitedButton_Return.onClick.RemoveAllListeners();
        LimitedButton_Return.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnKeyDownEscape();
        });
        LimitedButton_Determine.onClick.RemoveAllListeners();
        LimitedButton_Determine.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            // The confirm button leaves the panel as it is and hands control to
            // HallWorld.EnterModule.
            Singleton<HallWorld>.Instance.EnterModule();
        });
    }

    protected override void Uninitialize()
    {
    }

    /// <summary>
    /// 激活确认按钮选中框
    /// </summary>
    /// <param name="active"></param>
    public void ActiveDetermineSelect(bool active)
    {
        Trans_DetermineSelect.gameObject.SetActive(active);
    }

    /// <summary>
    /// 激活返回按钮选中框
    /// </summary>
    /// <param name="active"></param>
    public void ActiveReturnSelect(bool active)
    {
        Trans_ReturnSelect.gameObject.SetActive(active);
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    public void OnKeyDownEscape()
    {
        // The tip panel is closed first because an element's tip may still be showing when the
        // panel is dismissed from the keyboard or the return button.
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        this.Close();
    }

    /// <summary>
    /// Fills and shows the panel once; activeButton and title are passed unchanged to ShowRoleInfo,
    /// and a call while IsOpen is already true is ignored even if it has different data.
    /// </summary>
    public void Open(RoleLibraryData data, EGameStartItemState state,bool activeButton = false, string title = "")
    {
        if (IsOpen)
        {
            return;
        }
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
        IsOpen = true;
        //刷新信息
        ShowRoleInfo(data, state, activeButton,title);
        Anim_Content.gameObject.SetActive(true);

        //关闭选中框
        ActiveDetermineSelect(false);
        ActiveReturnSelect(false);
    }

    public void Close()
    {
        // Elements are released before the flag and UIRoot registration change, so their input
        // registrations are gone by the time the panel is hidden.
        _ClearItemElement();
        IsOpen = false;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
        Anim_Content.gameObject.SetActive(false);
    }

    /// <summary>
    /// 展示角色信息
    /// </summary>
    /// <param name="role"></param>
    public void ShowRoleInfo(RoleLibraryData role,EGameStartItemState state,bool activeButton =false, string topTitle = "")
    {
        // With activeButton the confirm button appears and the return button switches to its
        // reselect label; without it only the return button shows, with the confirm label.
        LimitedButton_Determine.gameObject.SetActive(activeButton);
        GameHelper.SetLocalization(Text_Return,  activeButton ? "重新选择角色" : "确定");
        GameHelper.SetLocalization(Text_ReturnSelect,  activeButton ? "重新选择角色" : "确定");

        // Base shows only the top section, Extra only the bottom and All both plus the divider
        // line, matching which of the two fill blocks below run.
        Trans_Top.gameObject.SetActive(state == EGameStartItemState.Base || state == EGameStartItemState.All);
        Trans_Bottom.gameObject.SetActive(state == EGameStartItemState.Extra || state == EGameStartItemState.All);
        Trans_Line.gameObject.SetActive(state == EGameStartItemState.All);
        var curModule = BattleHelper.CurModule;
        // Clearing here makes ShowRoleInfo replace the rows rather than append, so it can be
        // called again on an open panel.
        _ClearItemElement();

        // An empty or null title falls back to the default extra-items label.
        if (string.IsNullOrEmpty(topTitle))
        {
            topTitle = "额外道具";
        }
        GameHelper.SetLocalization(Text_Top, topTitle);


        if (state == EGameStartItemState.Extra || state == EGameStartItemState.All)
        {
            // 额外给一个模组玩法道具
            if (curModule != null)
            {
                // Module items are only requested when a current module exists; otherwise the row
                // consists only of the empty slots added below.
                var gamePlayItems = Singleton<HallWorld>.Instance.GenerateModuleItemsList();
                for (int i = 0; i < gamePlayItems.Count; i++)
                {
                    // data and element are declared inside the loop, so each lambda captures its
                    // own item and tip content is not shared across iterations.
                    MOD_Dynamic_Item data = gamePlayItems[i];
                    UIItemElement element = Pool_Extra.Alloc<UIItemElement>();
                    element.FreshView(data, true);
                    element.SetSelectEventCallBack((target) =>
                    {
                        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(data, target.transform.position, new Vector3(-10, 0, 0), ETipAlignmentType.LeftCenter);
                        ActiveElementFrame(target);
                    }, (target) =>
                    {
                        target.EnableFrame(false);
                        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();

                    });
                    // Added before the gamepad registration, so _ClearItemElement will later
                    // unregister it; gamepad enter only opens the tip and does not move the
                    // highlight frame.
                    ExtraItem.Add(element);

                    //注册手柄按钮
                    InputListenerManager.RegisterSelectEventAdjustPlatform(element.Button_Click.gameObject, new InputCallback()
                    {
                        PointEnterCallBack = () =>
                        {
                            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(data, element.transform.position, new Vector3(-10, 0, 0), ETipAlignmentType.LeftCenter);
                        },
                        PointExitCallBack = () =>
                        {
                            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
                        }
                    });
                }
            }
            // Pads the module row to five slots, e.g. 2 module items gives 3 locked slots; with
            // five or more items nothing is added and nothing is trimmed.
            var maxgamePlayItemsCount = 5;
            if (ExtraItem.Count < maxgamePlayItemsCount)
            {
                //模组不一定给够最大道具，空缺的补空位
                var addEmptyNum = maxgamePlayItemsCount - ExtraItem.Count;
                for (int i = 0; i < addEmptyNum; i++)
                {
                    UIItemElement element = Pool_Extra.Alloc<UIItemElement>();
                    // Padding slots are non-interactable and get no callbacks or input
                    // registration, so they never open a tip or take the frame.
                    element.Button_Click.interactable = false;
                    element.FreshView(null,true);
                    element.SetLocked(true);
                    ExtraItem.Add(element);
                }
            }
          
        }

        if (state == EGameStartItemState.Base || state == EGameStartItemState.All)
        {
            //【开局银币】
            var careerData = Singleton<ResManager>.Instance.CareerFactory.Find(role.BaseData.ProfessionId);
            // The gold token appears only when the role's profession resolves to career data, and
            // its amount is that career's Coin value.
            if (careerData != null)
            {
                var goldData = Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs.Find(o => { return o.Id == 106; });
                UIItemElement goldElement = Pool_Base.Alloc<UIItemElement>();
                goldElement.FreshTokenData((int)ERoleExtraAttribute.Gold, careerData.Coin.ToString());
                goldElement.SetSelectEventCallBack((target) =>
                {
                    ActiveElementFrame(target);
                    PrefabSingleton<UIDetailedTipPanel>.Instance.Open(ERoleExtraAttribute.Gold, target.transform.position, new Vector3(0, -10, 0), ETipAlignmentType.BottomCenter);
                }, (target) =>
                {
                    target.EnableFrame(false);
                    PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
                });
                BaseItem.Add(goldElement);
                //手柄按钮注册
                InputListenerManager.RegisterSelectEventAdjustPlatform(goldElement.Button_Click.gameObject, new InputCallback()
                {
                    PointEnterCallBack = () =>
                    {
                        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(ERoleExtraAttribute.Gold, goldElement.transform.position, new Vector3(0, -10, 0), ETipAlignmentType.BottomCenter);
                    },
                    PointExitCallBack = () =>
                    {
                        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
                    }
                });

            }

            //【开局道具】
            var itemDatas = Singleton<HallWorld>.Instance.GetExtraItemsList(role.BaseData);
            // Role items follow the gold token in the same list, so the token, when present, is
            // always the first base slot.
            for (int i = 0; i < itemDatas.Count; i++)
            {
                MOD_Dynamic_Item data = itemDatas[i];
                UIItemElement element = Pool_Base.Alloc<UIItemElement>();
                element.FreshView(data, true);
                element.SetSelectEventCallBack((target) =>
                {
                    ActiveElementFrame(target);
                    PrefabSingleton<UIDetailedTipPanel>.Instance.Open(data, target.transform.position, new Vector3(0, -10, 0), ETipAlignmentType.BottomCenter);
                }, (target) =>
                {
                    target.EnableFrame(false);
                    PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
                });
                BaseItem.Add(element);

                //手柄按钮注册
                InputListenerManager.RegisterSelectEventAdjustPlatform(element.Button_Click.gameObject, new InputCallback()
                {
                    PointEnterCallBack = () =>
                    {
                        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(data, element.transform.position, new Vector3(0, -10, 0), ETipAlignmentType.BottomCenter);
                    },
                    PointExitCallBack = () =>
                    {
                        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
                    }
                });
            }

            //数量小于最大携带者，补空位
            var maxCarry = 10;
            // Pads the base row to ten slots, e.g. gold plus 3 items is 4, so 6 empty slots are
            // added; more than ten items are all shown without trimming.
            if (BaseItem.Count < maxCarry)
            {
                var addEmptyNum = maxCarry - BaseItem.Count;
                for (int i = 0; i < addEmptyNum ; i++)
                {
                    UIItemElement element = Pool_Base.Alloc<UIItemElement>();
                    element.Button_Click.interactable = false;
                    element.SetEmptyState(UIItemElement.EItemEmptyIconType.None);
                    BaseItem.Add(element);
                }

            }
        }
    }
    
    /// <summary>
    /// 激活道具界面框
    /// </summary>
    /// <param name="target"></param>
    public void ActiveElementFrame(UIItemElement target)
    {
        // Enables the frame only on the element equal to target across both rows, so at most one
        // item is highlighted; passing null clears them all.
        for (int i = 0; i < BaseItem.Count; i++)
        {
            UIItemElement element = BaseItem[i];
            element.EnableFrame(element == target);
        }
        for (int i = 0; i < ExtraItem.Count; i++)
        {
            UIItemElement element = ExtraItem[i];
            element.EnableFrame(element == target);
        }
         // Item and button highlights are kept exclusive by turning the button frames off whenever
         // an item takes focus.
         ActiveReturnSelect(false);
         ActiveDetermineSelect(false);
    }

    /// <summary>
    /// 清理Element
    /// </summary>
    private void _ClearItemElement()
    {
        // Input registrations are removed before the objects go back to the pool, so a reused
        // element does not keep the callbacks of its previous item.
        ExtraItem.ForEach((o) =>
        {
            InputListenerManager.UnSelectRegisterAdjustPlatform(o.Button_Click.gameObject);
        });
        ExtraItem.ForEach(o => { Pool_Extra.Recycle(o.transform); });
        ExtraItem.Clear();
        BaseItem.ForEach((o) =>
        {
            InputListenerManager.UnSelectRegisterAdjustPlatform(o.Button_Click.gameObject);
        });
        BaseItem.ForEach(o => { Pool_Base.Recycle(o.transform); });
        BaseItem.Clear();

    }
}
