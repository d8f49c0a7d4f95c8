/*
 * Drives one trait slot in the character creation panel: FreshTraits copies a trait list and shows
 * the entry at the given index, and the option switch then calls OnTraitSwitch with each new
 * index. In single mode a trait rejected by the panel's TraitCheck is stepped over. Each switch
 * stores CurTrait, runs the caller's switch callback and reports the trait to the panel singleton.
 * Selection, pointer and deselection events toggle the highlight frame and the left and right
 * arrows. Drag and scroll events go to _scrollRect when one is set.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MOD;

public class UISpecialityElement : MonoBehaviour
{
    public List<TraitData> Traits = new List<TraitData>();
    private ScrollRect _scrollRect = null;
    public TraitData CurTrait;
    private bool _isSingle = false;
    private UnityEngine.Events.UnityAction _switchEvent = null;
    int _curIndex = 0;
    [Header("控制")]
    public LongPressButton LeftPress;
    public LongPressButton RightPress;
    public UISingleOptionSwitch OptionSwitch_Trait;
    public Button Button_Left;
    public Button Button_Right;
    [Header("正常")]
    public Transform Trans_UnSelected;
    public UIImageSwitch ImageSwitch_UnSelect;
    public Text Text_UnSelectedName;
    [Header("选中")]
    public Transform Trans_Selected;
    public UIImageSwitch ImageSwitch_Select;
    public UIImageSwitch ImageSwitch_DeleteSelect;
    public Button Button_Click;
    [Header("上锁")]
    public Transform Trans_Lock;
    public Image Image_Frame;

    public void FreshTraits(List<TraitData> list, UnityEngine.Events.UnityAction switchEvent, bool isSingle = false, int index = 0)
    {
        ActiveOptSwitch(false);
        _switchEvent = switchEvent;
        _isSingle = isSingle;
        _curIndex = index;
        // Registers OnTraitSwitch as the switch callback. The list must hold more than index
        // items, or the Traits[index] lookup below throws ArgumentOutOfRangeException.
        OptionSwitch_Trait.Fresh(index, list.Count, OnTraitSwitch);
        // Works on its own copy, so later changes to the caller's list do not alter the switch
        // contents.
        Traits = new List<TraitData>();
        Traits.AddRange(list);
        TraitData trait = new TraitData();
        trait = Traits[index];
        _FreshInfo(trait);
    }

    public void OnTraitSwitch(int index)
    {
        TraitData info = Traits[index];
        // In single mode, a trait that TraitCheck accepts is skipped one further step in the
        // direction of travel, inferred by comparing with _curIndex. Example with 5 traits: going
        // from 1 to 2 with 2 rejected lands on 3; going from 1 to 0 with 0 rejected gives -1,
        // which wraps to 4. The replacement is not checked again in this call.
        if (_isSingle && PrefabSingleton<UICreateCharacterPanel>.Instance.TraitCheck(info))
        {
            // A wrap from the last item to item 0 compares as smaller, so it takes the backward
            // branch. With 4 traits going from 3 to a rejected 0, index becomes -1 and wraps back
            // to 3.
            if (index > _curIndex)
            {
                index = (index + 1) % Traits.Count;
            }
            else
            {
                index--;
                if (index < 0)
                {
                    index = Traits.Count - 1;
                }
            }
            OptionSwitch_Trait.SelectedIndex = index;
        }

        _curIndex = index;
        CurTrait = Traits[index];
        _switchEvent?.Invoke();
        PrefabSingleton<UICreateCharacterPanel>.Instance.FreshCurTraitInfo(CurTrait);
        // Id 0 hides the name label; any other Id shows it.
        Text_UnSelectedName.gameObject.SetActive(CurTrait.Id != 0);/*特性不是无*/
        if (CurTrait.Localization_Name != null)
        {
            GameHelper.SetLocalization(Text_UnSelectedName, CurTrait.Localization_Name);
        }

        // Puts focus back on Button_Click so keyboard or gamepad navigation stays on this slot
        // after switching.
        if (EventSystem.current != null)
        {
            EventSystem.current.SetSelectedGameObject(Button_Click.gameObject);
        }
    }

    /// <summary>
    /// 刷新详情
    /// </summary>
    private void _FreshInfo(TraitData trait, ScrollRect scrollRect = null)
    {
        // A null trait leaves the slot unchanged. Otherwise _scrollRect takes the argument, so a
        // call without one turns the drag forwarding below into no-ops.
        if (trait == null)
        {
            return;
        }
        _scrollRect = scrollRect;
        // Clearing the lock re-enables the click button and shows the name and option switch.
        ActiveLock(false);
        CurTrait = trait;
        // Types map to image variants 0 to 3. Any other type keeps the previously shown image.
        switch (CurTrait.Type)
        {
            case ETraitType.Encounter:
                _SetImage(0);
                break;
            case ETraitType.Personality:
                _SetImage(1);
                break;
            case ETraitType.Concept:
                _SetImage(2);
                break;
            case ETraitType.Experience:
                _SetImage(3);
                break;
        }
        if (CurTrait.Localization_Name != null)
        {
            GameHelper.SetLocalization(Text_UnSelectedName, CurTrait.Localization_Name);
        }
    }

    private void _SetImage(int index)
    {
        ImageSwitch_Select.SetImage(index);
        ImageSwitch_UnSelect.SetImage(index);
    }

    public void OnSwitchBtnClick()
    {
        Button_Click.Select();
    }

    /// <summary>
    /// 激活左右切换Button
    /// </summary>
    /// <param name="active"></param>
    public void ActiveOptSwitch(bool active)
    {
        // Both arrow buttons need an Animator whose bool parameter "show" drives their visibility.
        // If either component is missing, GetComponent returns null and the SetBool call throws.
        Animator l_animator = Button_Left.GetComponent<Animator>();
        Animator r_animator = Button_Right.GetComponent<Animator>();
        if (!active)
        {/*隐藏*/
            l_animator.SetBool("show", false);
            r_animator.SetBool("show", false);
            return;
        }
        l_animator.SetBool("show", true);
        r_animator.SetBool("show", true);
    }

    /// <summary>
    /// 激活Lock
    /// </summary>
    /// <param name="active"></param>
    public void ActiveLock(bool active)
    {
        // A locked slot cannot be clicked and hides the name and option switch. Locking also hides
        // the arrows, but unlocking does not show them again.
        Button_Click.enabled = !active;
        Trans_Lock.gameObject.SetActive(active);
        Text_UnSelectedName.gameObject.SetActive(!active);
        OptionSwitch_Trait.gameObject.SetActive(!active);
        if (active)
        {
            ActiveOptSwitch(false);
        }
    }

    public void Clear()
    {
        Traits.Clear();
        CurTrait = null;
    }

    public void OnButtonClick()
    {
        _PlayClickSound();
    }

    private void _PlayClickSound()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton, false);
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void OnSelect()
    {
        PrefabSingleton<UICreateCharacterPanel>.Instance.SelectTraitElement(this);
    }

    /// <summary>
    /// Waits until the end of the frame so the long-press state of the arrows is current. While
    /// either arrow is held, focus has gone to that arrow, and the frame and arrows stay visible.
    /// </summary>
    public async void OnDeselect()
    {
        await new WaitForEndOfFrame();
        if (!LeftPress.IsPressed && !RightPress.IsPressed)
        {
            ActiveFrame(false);

            OptionSwitch_Trait.SetSelectState(false);
            ActiveOptSwitch(false);
        }
    }

    /// <summary>
    /// 当选择切换button时触发
    /// </summary>
    public void OnSwitchBtnSelect()
    {
        ActiveOptSwitch(true);
    }

    public void OnPointEnter()
    {
        PrefabSingleton<UICreateCharacterPanel>.Instance.ActiveTraitElementSelect(this);
    }

    /// <summary>
    /// 增大滑动区域
    /// </summary>
    /// <param name="eventData"></param>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        // The cast yields null for events that are not PointerEventData.
        _scrollRect?.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect?.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect?.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect?.OnDrag(eventData as PointerEventData);
    }

    #region Generate
    public void Awake()
    {
        // Looks up children by fixed paths, so renaming a child breaks the lookup with a null
        // reference. These lookups override any inspector assignments. LeftPress and RightPress
        // are not found here and must be assigned in the inspector.
        this.OptionSwitch_Trait = this.gameObject.transform.Find("OptionSwitch_Trait").GetComponent<UISingleOptionSwitch>();
        this.Button_Left = this.gameObject.transform.Find("OptionSwitch_Trait/Button_Left").GetComponent<Button>();
        this.Button_Right = this.gameObject.transform.Find("OptionSwitch_Trait/Button_Right").GetComponent<Button>();
        this.Trans_UnSelected = this.gameObject.transform.Find("Trans_UnSelected").GetComponent<Transform>();
        this.ImageSwitch_UnSelect = this.gameObject.transform.Find("Trans_UnSelected/ImageSwitch_UnSelect").GetComponent<UIImageSwitch>();
        this.Text_UnSelectedName = this.gameObject.transform.Find("Trans_UnSelected/Text_UnSelectedName").GetComponent<Text>();
        this.Trans_Selected = this.gameObject.transform.Find("Trans_Selected").GetComponent<Transform>();
        this.ImageSwitch_Select = this.gameObject.transform.Find("Trans_Selected/ImageSwitch_Select").GetComponent<UIImageSwitch>();
        this.ImageSwitch_DeleteSelect = this.gameObject.transform.Find("Trans_Selected/ImageSwitch_DeleteSelect").GetComponent<UIImageSwitch>();
        this.Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<Button>();
        this.Trans_Lock = this.gameObject.transform.Find("Trans_Lock").GetComponent<Transform>();
        this.Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<Image>();
    }
    #endregion

}
