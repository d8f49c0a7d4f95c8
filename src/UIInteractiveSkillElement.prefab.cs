/*
 * Draws one option in the option panel's skill list and reports clicks, hover and selection to the
 * OptionOperationPresenter singleton. Fresh binds the option data and wires the click to play a
 * sound and pass Data to SetActionData. It then loads the icon through SetIcon and switches to the
 * normal look. SetEmpty marks the slot empty so clicks do nothing, and hides its content. Scroll
 * events go to the panel's skill scroll view.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIInteractiveSkillElement : MonoBehaviour
{
    public OperationViewData.OptionViewData Data;
    public bool IsActive;
    private ScrollRect _scrollRect;
    private bool _isEmpty;
    public Animator Anim_Content;
    public Transform Trans_Normal;
    public Image Image_NormalBG;
    public Transform Trans_BeSelect;
    public Transform Trans_UnAcitive;
    public Transform Trans_UnActiveBeSelect;
    public Image Image_UnActiveBG;
    public LimitedButton LimitedButton_Click;

    public void Fresh(object data)
    {
        if(data == null)
            return;
        // Data that is not an OptionViewData casts to null, which the typed Fresh ignores.
        OperationViewData.OptionViewData optionData = data as OperationViewData.OptionViewData;
        Fresh(optionData);
    }

    /// <summary>
    /// Because this is async void, callers return at the icon await, before the background and the
    /// normal and inactive views are switched, and cannot wait for that.
    /// </summary>
    public async void Fresh(OperationViewData.OptionViewData data)
    {
        if (data == null)
        {
            return;
        } 
        
        _scrollRect = PrefabSingleton<UIOptionOperationPanel>.Instance.ScrollView_Skill;
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener(() =>
        {
            // The handler reads _isEmpty, IsActive and Data when clicked, not when wired, so later
            // SetEmpty or Clear calls change what a click does.
            if (!_isEmpty && IsActive)
            {
                PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                Singleton<OptionOperationPresenter>.Instance.SetActionData(Data);
            }
        });
        
        _isEmpty = false;
        Data = data;
        OptionSkillData skillData = data.SkillData;
        IsActive = true;

        if (skillData.Icon != null)
        {
            await skillData.Icon.GetRes(SetIcon);
        }

        Image_UnActiveBG.enabled = false;
            
        Trans_Normal.gameObject.SetActive(true);
        Trans_UnAcitive.gameObject.SetActive(false);
    }

    public void SetIcon(object obj)
    {
        if (obj == null)
        {
            Image_NormalBG.enabled = false;
            return;
        } 
        
        // Only a Sprite keeps the image enabled; any other object type disables it, the same as
        // null.
        Sprite tSprite = obj as Sprite;
        Image_NormalBG.sprite = tSprite;
        Image_NormalBG.enabled = tSprite != null;
    }

    public void SetSelectState(bool active)
    {
        // Each look has its own selection frame, so the frame that is toggled depends on IsActive
        // at call time.
        if (!IsActive)
        {
            Trans_UnActiveBeSelect.gameObject.SetActive(active);
        }
        else
        {
            Trans_BeSelect.gameObject.SetActive(active);
        }
    }

    public void Clear()
    {
        ActiveFrame(false);
        SetSelectState(false);
        Data = null;
    }

    /// <summary>
    /// Reads only the normal-look frame, so an element whose IsActive is false reports false even
    /// when its inactive frame is shown.
    /// </summary>
    public bool GetSelectState()
    {
        return Trans_BeSelect.gameObject.activeSelf;
    }

    public void OnPointEnter()
    {
        Singleton<OptionOperationPresenter>.Instance.OnSkillPointEnter(this);
    }

    public void OnPointExit()
    {
        Singleton<OptionOperationPresenter>.Instance.ActiveSkillDes(false);
        ActiveFrame(false);
    }

    public void OnSelected()
    {
        Singleton<OptionOperationPresenter>.Instance.OnSelectElement(this);
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventSwitchElement);
    }

    public void OnDeselected()
    {
        Singleton<OptionOperationPresenter>.Instance.OnDeselectElement(this);
    }

    /// <summary>
    /// Drag events are not forwarded, unlike scrolling.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {

    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {

    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        // _scrollRect is assigned only in Fresh, so Fresh must have run with non-null data before
        // scroll events arrive.
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {

    }

    public void ActiveFrame(bool active)
    {
        Trans_BeSelect.gameObject.SetActive(active);
    }

    public void SetEmpty()
    {
        _isEmpty = true;
        Anim_Content.gameObject.SetActive(false);
    }

    public void Awake()
    {
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Normal = this.gameObject.transform.Find("Anim_Content/Trans_Normal").GetComponent<Transform>();
        Image_NormalBG = this.gameObject.transform.Find("Anim_Content/Trans_Normal/BG/Image_NormalBG").GetComponent<Image>();
        Trans_BeSelect = this.gameObject.transform.Find("Anim_Content/Trans_Normal/BG/Trans_BeSelect").GetComponent<Transform>();
        Trans_UnAcitive = this.gameObject.transform.Find("Anim_Content/Trans_UnAcitive").GetComponent<Transform>();
        Trans_UnActiveBeSelect = this.gameObject.transform.Find("Anim_Content/Trans_UnAcitive/BG/Trans_UnActiveBeSelect").GetComponent<Transform>();
        Image_UnActiveBG = this.gameObject.transform.Find("Anim_Content/Trans_UnAcitive/BG/Image_UnActiveBG").GetComponent<Image>();
        LimitedButton_Click = this.gameObject.transform.Find("Anim_Content/LimitedButton_Click").GetComponent<LimitedButton>();
    }
}
