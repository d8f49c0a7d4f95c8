/*
 * Renders one row in the option operation panel from an OptionViewData and passes its input on to
 * OptionOperationPresenter. FreshData must run first. It caches the panel's scroll view, applies
 * the IsLockBtn lock, rebuilds action cost markers from a prefab pool, loads the icon for unlocked
 * rows, sets the label and shows the first trait award that has a localized name. A click applies
 * the option only when touch clicks are enabled, the row is unlocked and IsSelect is set. Clear,
 * which also runs on destroy, plays the close animation, hides the row and deselects it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIOptionOperationElement : MonoBehaviour
{
    public OperationViewData.OptionViewData Data;

    public Animator Anim_Self;
    public bool IsLock;
    public Vector3 Offset;

    public bool IsSelect;

    /// <summary>
    /// Markers allocated from Pool_ActionCostElement; they are returned to the pool before each
    /// rebuild.
    /// </summary>
    private List<Transform> _actionCostElements = new List<Transform>();
    
    private bool _isMove;

    private ScrollRect _scrollRect;

    /// <summary>
    /// True while the pointer is over the row; it suppresses the selection sound in OnSelected.
    /// </summary>
    private bool _isPointEnter;

    public FastPrefabPool Pool_ActionCostElement;
    public Transform Trans_Content;
    public Transform Trans_Select;
    public Transform Trans_Award;
    public Text Text_Award;
    public Transform Trans_ActionCost;
    public Transform Trans_Lock;
    public Text Text_Lock_Tip;
    public Image Image_Select;
    public Image Image_ReSort;
    public Text Text_Select;
    public LimitedButton LimitedButton_Click;

    public void Start()
    {
        // Listeners are cleared so the click handler is bound only once.
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener(() =>
        {
            OnButtonClick();
        });
    }

    public void OnDestroy()
    {
        Clear();
    }

    private void _ClearActionCostElements()
    {
        if (_actionCostElements != null && _actionCostElements.Count > 0)
        {
            _actionCostElements.ForEach(o => Pool_ActionCostElement.Recycle(o));
            _actionCostElements.Clear();
        }
    }
    
    /// <summary>
    /// The frame and marker images change at once, but IsSelect updates only after the end of the
    /// frame. A click in the same frame therefore still sees the previous value, and OnButtonClick
    /// will not apply the option yet.
    /// </summary>
    public async void SetSelectState(bool active)
    {
        if (active)
        {
            Debug.Log("选中按钮");
        }
        ActiveFrame(active);
        await new WaitForEndOfFrame();
        IsSelect = active;
    }

    /// <summary>
    /// Switches the action cost container and each marker to image index 1 when active and 0
    /// otherwise.
    /// </summary>
    public void ActiveFrame(bool active)
    {
        Trans_Select.gameObject.SetActive(active);
        var trans = Trans_ActionCost.GetComponent<UIImageSwitch>();
        if (trans != null)
        {
            trans.SetImage(active ? 1: 0);
        }

        for (int i = 0; i < _actionCostElements.Count; i++)
        {
            var element = _actionCostElements[i].GetComponent<UIImageSwitch>();
            if (element != null)
            {
                element.SetImage(active ? 1 : 0);
            }
           
        }
    }

    public async Task FreshData(OperationViewData.OptionViewData data)
    {
        _scrollRect = PrefabSingleton<UIOptionOperationPanel>.Instance.ScrollView_Vertical;
        Active(true);
        _SetPointState(false);
        Data = data;
        IsLock = false;

        if (data.IsLockBtn)
        {
            IsLock = true;
        }
        else
        {
            IsLock = false;
        }

        // Action cost markers are built before the lock branch, so a locked row still shows its
        // cost.
        FreshActionCostState();
        
        Text_Lock_Tip.gameObject.SetActive(false);
        // Locked rows hide the option icon and skip loading it.
        if (IsLock)
        {
            Trans_Lock.gameObject.SetActive(true);
            Image_Select.gameObject.SetActive(false);
        }
        else
        {
            Trans_Lock.gameObject.SetActive(false);
            await FreshButtonActive();
        }

        SetButtonText(data.OptionNameKey.GetValue());

        Trans_Award.gameObject.SetActive(false);
        
        // Shows only the first trait award that resolves to a localized name. Rows without OptData
        // or awards keep the award hidden.
        if(data.OptData != null && data.OptData.TraitAwards!=null)
        {
            for (int i = 0; i < data.OptData.TraitAwards.Ids.Count; i++)
            {
                var traitId = data.OptData.TraitAwards.Ids[i];
                var trait = TraitHelper.GetTraitData(BattleHelper.SceneHeroData, traitId);
                if (trait != null && trait.Config != null && trait.Config.Localization_Name != null)
                {
                    Trans_Award.gameObject.SetActive(true);
                    GameHelper.SetLocalization(Text_Award, trait.Config.Localization_Name);
                    break;
                }
            }
        }

    }

    public void SetButtonText(string tarStr)
    {
        // A '|' splits the string into a localization key and one argument: "a|b" calls
        // SetLocalization with "a" and "b". Any other number of parts, such as "a|b|c", leaves the
        // text unchanged.
        if (tarStr.Contains("|"))
        {
            var resList = tarStr.Split('|');
            if (resList.Length == 2)
            {
                GameHelper.SetLocalization(Text_Select, resList[0], resList[1]);
            }
        }
        else
        {
            GameHelper.SetLocalization(Text_Select, tarStr);
        }
    }

    public void Clear()
    {
        IsLock = false; 
        Data = null;
       
        Anim_Self.Play("Close", 0, 0);
        transform.GetComponent<CanvasGroup>().alpha = 0;
        SetSelectState(false);
    }

    /// <summary>
    /// Reads the frame's active state, which ActiveFrame changes at once, unlike IsSelect.
    /// </summary>
    public bool GetSelectState()
    {
        return Trans_Select.gameObject.activeSelf;
    }

    public async Task FreshButtonActive()
    {
        Image_Select.gameObject.SetActive(true);
        // An empty icon key is filled in on the shared Data, so the default persists. In AVG mode
        // it becomes the action mark, which also gives the option a ShowPriority of 11. Otherwise
        // it becomes the chat mark, which falls back to 100.
        if (string.IsNullOrEmpty(Data.OptionIcon.Key))
        {
            if (AvgPresenterHelper.IsAvgMode)
            {
                // AVG模式默认用boss图标
                Data.OptionIcon.Key = "optionPanel_actionMark";
            }
            else
            {
                // 去交互icon
                Data.OptionIcon.Key = "optionPanel_chatMark";
            }
        }
        await ResourceLibraryHelper.GetResLoad(Data.OptionIcon, o =>
        {
            Image_Select.sprite = o;
        });
    }
    
    /// <summary>
    /// Accepts an untyped object and forwards it to the typed FreshData through an as-cast.
    /// </summary>
    public async Task FreshData(System.Object obj)
    {
        var data = obj as OperationViewData.OptionViewData;
        await FreshData(data);
    }

    public void FreshActionCostState()
    {
        _ClearActionCostElements();
        Trans_ActionCost.gameObject.SetActive(false);
        if (Data != null && Data.ActionCost != null)
        {
            // 有行动点消耗
            bool canTrigger = true;
            if(Data.CanTriggerActionCostCallback!=null)
            {
                canTrigger = Data.CanTriggerActionCostCallback.Invoke();
            }
            // Markers appear only when the map content exists, the rule module allows this cost
            // and the option's callback agrees (true when no callback is set). For example, an
            // ActionCost of 3 with both checks passing allocates three markers, while a false
            // callback shows none and keeps the container hidden.
            var showActionCost = (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckCanTriggerRuleModuleActionCost(Data.ActionCost)) && canTrigger
                ? Data.ActionCost.ActionCost : 0;
            if (showActionCost > 0)
            {
                Trans_ActionCost.gameObject.SetActive(true);
                for (int i = 0; i < showActionCost; i++)
                {
                    Transform element = Pool_ActionCostElement.Alloc<Transform>();
                    _actionCostElements.Add(element);
                }
            }
        }
    }

    public void Active(bool active)
    {
        Trans_Content.gameObject.SetActive(active);
        LimitedButton_Click.gameObject.SetActive(active);
    }

    public void OnButtonClick()
    {
        // The switch sound plays even for an unselected row, but the option is sent to the
        // presenter only when the row is already selected.
        if (!PrefabSingleton<UIOptionOperationPanel>.Instance.UseTouchClick || IsLock)
        {
            return;
        }

        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventSwitchElement);
        
        if (!IsLock && IsSelect && Data != null)
        {
            AvgPresenterHelper.EnterWaitList = false;
            Singleton<OptionOperationPresenter>.Instance.SetActionData(Data); 
        }
    }

    public void OnSelected()
    {
        Singleton<OptionOperationPresenter>.Instance.OnSelectElement(this);
        if (!_isPointEnter)
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventSwitchElement);
        }
    }

    public void OnDeselected()
    {
        Singleton<OptionOperationPresenter>.Instance.OnDeselectElement(this);
    }

    public void OnPointEnter()
    {
        // Only marks the hover and asks the presenter to highlight the row; OnPointExit clears the
        // frame and hides the description directly.
        _SetPointState(true);

        Singleton<OptionOperationPresenter>.Instance.ActiveOptionFrame(this);
    }

    public void OnPointExit()
    {
        _SetPointState(false);

        ActiveFrame(false);
        Singleton<OptionOperationPresenter>.Instance.ActiveDes(false);
    }

    private void _SetPointState(bool active)
    {
        _isPointEnter = active;
      
    }


    public void OnButtonBeginDrag(BaseEventData eventData)
    {
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        // Forwards wheel events to the panel's ScrollRect so that scrolling over a row still
        // scrolls the list. _scrollRect is set in FreshData.
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
    }

    public void Awake()
    {
        // These lookups rely on the exact child names and paths; renaming or moving any child
        // breaks them.
        Pool_ActionCostElement = transform.Find("Pool_ActionCostElement").GetComponent<FastPrefabPool>();
        Trans_Content = transform.Find("Trans_Content").GetComponent<Transform>();
        Trans_Select = transform.Find("Trans_Content/Trans_Select").GetComponent<Transform>();
        Trans_Award = transform.Find("Trans_Content/Trans_Award").GetComponent<Transform>();
        Text_Award = transform.Find("Trans_Content/Trans_Award/Text_Award").GetComponent<Text>();
        Trans_ActionCost = transform.Find("Trans_Content/Trans_ActionCost").GetComponent<Transform>();
        Trans_Lock = transform.Find("Trans_Content/Trans_Lock").GetComponent<Transform>();
        Text_Lock_Tip = transform.Find("Trans_Content/Trans_Lock/Text_Lock_Tip").GetComponent<Text>();
        Image_Select = transform.Find("Trans_Content/Image_Select").GetComponent<Image>();
        Image_ReSort = transform.Find("Trans_Content/Image_ReSort").GetComponent<Image>();
        Text_Select = transform.Find("Text_Select").GetComponent<Text>();
        LimitedButton_Click = transform.Find("LimitedButton_Click").GetComponent<LimitedButton>();
    }
}
