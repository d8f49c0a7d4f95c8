/*
 * Shows one teammate card in one of two modes: basic info, with HP, sanity and a list of visible
 * effects, or tokens, with bullet, gold, parts and luck values. SetElement waits for the portrait
 * to load and drops the result if the role has changed meanwhile. It then applies the head-icon
 * offset, wires the click callback and switches the mode. Update refreshes the numbers every frame
 * and plays queued change notices one at a time from the front of a list. Each notice recycles
 * itself through its own callback, and the finish callback fires once the queue is empty.
 */
using System.Collections.Generic;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITeammateInfoElement : MonoBehaviour
{
    /// <summary>
    /// Effect elements taken from Pool_BuffElement; UpdateBuffInfo rebuilds this list from scratch
    /// each time it runs.
    /// </summary>
    private List<HUDBuffElement> _buffElements = new List<HUDBuffElement>();
    /// <summary>
    /// Queue of change notices. Update plays index 0, and each notice removes itself from this list
    /// when its callback runs.
    /// </summary>
    private List<UIRoleInfoChangeElement> _infoChangeElements = new List<UIRoleInfoChangeElement>();
    public BattleRole Role;
    public UITeammateInfoPanel.EShowType ShowType;
    /// <summary>
    /// Combined with ShowType to pick the background image index.
    /// </summary>
    public bool Selected;
    public Sprite DefaultIcon;
    
    /// <summary>
    /// Called with this card when the last queued change notice removes itself.
    /// </summary>
    private UnityAction<UITeammateInfoElement> _infoChangeFinishCallback;
    /// <summary>
    /// Largest queue length seen since the queue was last empty, passed to each StartElementShow
    /// call. For example, if 3 notices are queued and one finishes, the value stays 3. It returns
    /// to 0 only in an Update that finds the queue empty.
    /// </summary>
    private int _cacheMaxQueueCount;

    public FastPrefabPool Pool_BuffElement;
    public FastPrefabPool Pool_InfoChangeElement;
    public Image Image_BG;
    public Image Image_IconMask;
    public Image Image_RoleIcon;
    public Transform Trans_BasicInfoContent;
    public Slider Slider_HP;
    public Slider Slider_San;
    public ScrollRect ScrollView_BuffElement;
    public Transform Trans_BuffElementRoot;
    public Image Image_LeftArrow;
    public Image Image_RightArrow;
    public Text Text_CurHp;
    public Text Text_MaxHp;
    public Text Text_CurSan;
    public Text Text_MaxSan;
    public Transform Trans_TokenElement;
    public Image Image_Gold;
    public Text Text_Gold;
    public Image Image_Bullet;
    public Text Text_Bullet;
    public Image Image_Parts;
    public Text Text_Parts;
    public Image Image_Luck;
    public Text Text_Luck;
    public Transform Trans_InfoChangeScroll;
    public Transform Trans_InfoChangeElementRoot;
    public Button Button_RoleBtn;

    /// <summary>
    /// Clearing Role makes any pending SetElement load treat its result as stale. ShowType is set
    /// to None directly, without calling SwitchShowType, so the content roots keep their current
    /// active state. SetSelected then picks background index 0.
    /// </summary>
    public void Reset()
    {
        Role = null;
        Image_RoleIcon.sprite = DefaultIcon;
        ShowType = UITeammateInfoPanel.EShowType.None;
        SetSelected(false);
        SetInfoChangeFinishCallback(null);
        _ClearBuffElements();
        _ClearInfoChangeElements();
    }
    
    //设置元素状态
    public async void SetElement(BattleRole role,UnityAction<UITeammateInfoElement> callback, UITeammateInfoPanel.EShowType showType = UITeammateInfoPanel.EShowType.BasicInfo)
    {
        if (role == null || role.Model == null || role.Data == null)
        {
            Reset();
            return;
        }

        try
        {
            Role = role;
            Sprite loadSpr = null;
            // A new reference is built even when HeadIcon is null, so GetResLoad always receives
            // an object, just with default fields.
            TextureResourceReference roleIconRef = new TextureResourceReference();
            if (role.Data.HeadIcon != null)
            {
                roleIconRef.Key = role.Data.HeadIcon.Key;
                roleIconRef.ReferenceType = role.Data.HeadIcon.ReferenceType;
            }
            await ResourceLibraryHelper.GetResLoad(roleIconRef, spr =>
            {
                loadSpr = spr;
            });
            // After the await, Role may have been replaced by a later call or cleared by Reset; if
            // it is no longer this call's role, this result is stale and is dropped so it cannot
            // overwrite the newer portrait.
            if (Role != role)
            {
                return;
            }
            var icon = loadSpr;
            if (icon == null)
            {
                icon = DefaultIcon;
                Image_RoleIcon.rectTransform.anchoredPosition = new Vector3(0, 14, 0);
            }

            Image_RoleIcon.sprite = icon;
            // The image is sized to the sprite's native size before the anchored offset below is
            // applied.
            Image_RoleIcon.SetNativeSize();

            //获取头像偏移
            HeadIconData iconData = null;
            // The offset is looked up by the head icon key. If there is no data, the default
            // position (0, 14) is used.
            if (role.Model != null && role.Data != null && role.Data.HeadIcon != null)
            {
               iconData = role.Model.GetHeadIconData(role.Data.HeadIcon.Key);
            }

            if (iconData != null)
            {
                Image_RoleIcon.rectTransform.anchoredPosition = iconData.Offset;
            }
            else
            {
                //默认偏移
                Image_RoleIcon.rectTransform.anchoredPosition = new Vector3(0, 14, 0);
            }
            
            Button_RoleBtn.onClick.RemoveAllListeners();
            Button_RoleBtn.onClick.AddListener(() =>
            {
                // Clicks are ignored while the option operation panel is open, and they make no
                // sound.
                if(PrefabSingleton<UIOptionOperationPanel>.Instance.IsOpen) return;

                var audioManager = PrefabSingleton<AudioManager>.Instance;
                audioManager.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton, false, null);
                
                callback?.Invoke(this);
            });
            
            // SwitchShowType returns early when the type is unchanged, so a reused card already in
            // basic-info mode has its effect list rebuilt here; Update refreshes HP, sanity and
            // tokens each frame.
            if (ShowType == showType && showType == UITeammateInfoPanel.EShowType.BasicInfo)
                UpdateBuffInfo();
            SwitchShowType(showType);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + "\n" + ex.StackTrace);
        }
    }

    //切换角色信息显示模式
    public void SwitchShowType(UITeammateInfoPanel.EShowType type)
    {
        // An unchanged type returns at once, with no refresh of content or background. This is why
        // SetElement rebuilds the effect list itself when the mode is already basic info.
        if(ShowType == type) return;
        ShowType = type;
        // Only the content root that matches the mode stays visible; None hides both roots.
        Trans_BasicInfoContent.gameObject.SetActive(type == UITeammateInfoPanel.EShowType.BasicInfo);
        Trans_TokenElement.gameObject.SetActive(type == UITeammateInfoPanel.EShowType.Token);
        var imageSwitch = Image_BG.GetComponent<UIImageSwitch>();
        if (imageSwitch != null)
        {
            // Background index: Token gives 0, or 1 when selected; BasicInfo gives 2, or 3 when
            // selected; any other type gives 0.
            int index = 0;
            if (type == UITeammateInfoPanel.EShowType.Token)
            {
                if(Selected)
                    index = 1;
                else
                    index = 0;
            }
            else if (type == UITeammateInfoPanel.EShowType.BasicInfo)
            {
                if(Selected)
                    index = 3;
                else
                    index = 2;
            }
            imageSwitch.SetImage(index);
        }

        // None refreshes nothing.
        switch (type)
        {
            case UITeammateInfoPanel.EShowType.BasicInfo:
                UpdateHpAndSanInfo();
                UpdateBuffInfo();
                break;
            case UITeammateInfoPanel.EShowType.Token:
                UpdateTokenShow();
                break;
        }
    }

    //设置选中状态
    public void SetSelected(bool select)
    {
        Selected = select;
        var imageSwitch = Image_BG.GetComponent<UIImageSwitch>();
        if (imageSwitch != null)
        {
            int index = 0;
            if (ShowType == UITeammateInfoPanel.EShowType.Token)
            {
                if(select)
                    index = 1;
                else
                    index = 0;
            }
            else if (ShowType == UITeammateInfoPanel.EShowType.BasicInfo)
            {
                if(select)
                    index = 3;
                else
                    index = 2;
            }
            imageSwitch.SetImage(index);
        }
    }
    
    //更新HP、San显示
    public void UpdateHpAndSanInfo()
    {
        // With no role, every value and slider shows zero.
        if (Role == null)
        {
            Text_CurHp.text = "0";
            Text_MaxHp.text = "0";
            Text_CurSan.text = "0";
            Text_MaxSan.text = "0";
            Slider_HP.value = 0;
            Slider_San.value = 0;
            return;
        }
        int curHp = Role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
        int maxHp = Role.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
        Text_CurHp.text = curHp.ToString();
        Text_MaxHp.text = maxHp.ToString();
        // The float cast keeps the fraction; for example, 30 HP of 120 gives 0.25.
        Slider_HP.value = (float) curHp / (float) maxHp;

        int curSan = Role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
        int maxSan = Role.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentSan);
        Text_CurSan.text = curSan.ToString();
        Text_MaxSan.text = maxSan.ToString();
        Slider_San.value = (float) curSan / (float) maxSan;
    }

    //更新buff列表
    public void UpdateBuffInfo()
    {
        // Clearing first keeps repeated calls from adding duplicates. A null BuffList leaves the
        // list empty.
        _ClearBuffElements();
        if (Role != null &&  Role.Data.BuffList != null)
        {
            for (int i = 0; i < Role.Data.BuffList.Count; i++)
            {
                var buffData = Role.Data.BuffList[i];
                // An effect is shown when it has no config, or when its config has IsShowUI set
                // and the effect is not disabled. An effect with IsShowUI true and DisableBuff
                // true is hidden.
                if (buffData.Config == null || (buffData.Config.IsShowUI && !buffData.DisableBuff))
                {
                    var buffElement = Pool_BuffElement.Alloc<HUDBuffElement>();
                    buffElement.UpdateBuffShow(buffData,ScrollView_BuffElement);
                    _buffElements.Add(buffElement);
                }
            }
        }
    }

    //更新代币显示
    public void UpdateTokenShow()
    {
        // With no role, every token value shows zero.
        if (Role == null)
        {
            Text_Bullet.text = "0";
            Text_Gold.text = "0";
            Text_Parts.text = "0";
            Text_Luck.text = "0";
            return;
        }
        Text_Bullet.text = Role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Bullet).ToString();
        Text_Gold.text = Role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Gold).ToString();
        Text_Parts.text = Role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Parts).ToString();
        Text_Luck.text = Role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck).ToString();
    }

    public void SetInfoChangeFinishCallback(UnityAction<UITeammateInfoElement> finishCallback)
    {
        // Passing null, as Reset does, means no notice fires when the queue empties.
        _infoChangeFinishCallback = finishCallback;
    }
    
    //添加角色信息变化
    public void AddAttrChangeInfo(ChangeInfoData changeData)
    {
        // A null argument is ignored. Each entry of a known type gets its own pooled notice
        // appended in list order, and entries of any other type are skipped.
        if (changeData == null) return;
        if (changeData.Datas != null)
        {
            for (int i = 0; i < changeData.Datas.Count; i++)
            {
               var data = changeData.Datas[i];
               // Each notice recycles itself, leaves the queue, and then checks whether it was the
               // last one.
               UnityAction<UIRoleInfoChangeElement> callback = o =>
               {
                   Pool_InfoChangeElement.Recycle(o.transform);
                   _infoChangeElements.Remove(o);
                   _CheckNeedTriggerCallback();
               };
               if (data is RoleAttrChange)
               {
                   var infoChangeElement = Pool_InfoChangeElement.Alloc<UIRoleInfoChangeElement>();
                   infoChangeElement.Init();
                   infoChangeElement.SetAttrChangeInfo(data as RoleAttrChange, callback);
                   _infoChangeElements.Add(infoChangeElement);
               }
               else if (data is RoleExtraChange)
               {
                   var infoChangeElement = Pool_InfoChangeElement.Alloc<UIRoleInfoChangeElement>();
                   infoChangeElement.Init();
                   infoChangeElement.SetExtraAttrChangeInfo(data as RoleExtraChange, callback);
                   _infoChangeElements.Add(infoChangeElement);
               }
               else if(data is SkillChange)
               {
                   var infoChangeElement = Pool_InfoChangeElement.Alloc<UIRoleInfoChangeElement>();
                   infoChangeElement.Init();
                   infoChangeElement.SetSkillChangeInfo(data as SkillChange, callback);
                   _infoChangeElements.Add(infoChangeElement);
               }
            }
        }
    }

    //增加buff变化信息
    public void AddBuffChangeInfo(int id, bool isAdd, int layerChangeCount)
    {
        // An id with no config adds nothing.
        var tConfig = Singleton<ResManager>.Instance.BuffFactory.GetConfig(id);
        if(tConfig == null) return;
        UnityAction<UIRoleInfoChangeElement> callback = o =>
        {
            Pool_InfoChangeElement.Recycle(o.transform);
            _infoChangeElements.Remove(o);
            _CheckNeedTriggerCallback();
        };
        var infoChangeElement = Pool_InfoChangeElement.Alloc<UIRoleInfoChangeElement>();
        infoChangeElement.Init();
        infoChangeElement.SetBuffChangeInfo(tConfig, isAdd, callback, layerChangeCount);
        _infoChangeElements.Add(infoChangeElement);
    }

    private void _CheckNeedTriggerCallback()
    {
        // Only fires when the last notice removes itself; _ClearInfoChangeElements empties the
        // queue without firing it.
        if (_infoChangeElements.Count == 0)
        {
            _infoChangeFinishCallback?.Invoke(this);
        }
    }

    private void _ClearBuffElements()
    {
        if (_buffElements != null)
        {
            _buffElements.ForEach(o =>
            {
                // Each effect element is reset before it goes back to the pool.
                o.Reset();
                Pool_BuffElement.Recycle(o.transform);
            });
            _buffElements.Clear();
        }
    }

    private void _ClearInfoChangeElements()
    {
        if (_infoChangeElements != null)
        {
            _infoChangeElements.ForEach(o =>
            {
                Pool_InfoChangeElement.Recycle(o.transform);
            });
            _infoChangeElements.Clear();
        }
    }

    /// <summary>
    /// Only the front notice is started, and only while it reports that it is not playing, so
    /// notices play one after another in queue order.
    /// </summary>
    private void Update()
    {
        //Info变化信息更新
        if (_infoChangeElements != null && _infoChangeElements.Count > 0)
        {
            if (!_infoChangeElements[0].IsPlayingAnim)
            {
                _cacheMaxQueueCount = Mathf.Max(_infoChangeElements.Count, _cacheMaxQueueCount);
                _infoChangeElements[0].StartElementShow(_cacheMaxQueueCount);
            }
        }
        else
        {
            _cacheMaxQueueCount = 0;
        }
        
        if (gameObject.activeInHierarchy)
        {
            // HP, sanity and token values are re-read from the role's data every frame, so changes
            // appear without any explicit refresh call.
            if (ShowType == UITeammateInfoPanel.EShowType.BasicInfo)
            {
                UpdateHpAndSanInfo();
            }
            else if (ShowType == UITeammateInfoPanel.EShowType.Token)
            {
                UpdateTokenShow();
            }
        }

    }

    /// <summary>
    /// The portrait sits under an Offset child; SetElement moves the image itself by setting
    /// anchoredPosition.
    /// </summary>
    public void Awake()
    {
        Pool_BuffElement = gameObject.transform.Find("Pool_BuffElement").GetComponent<FastPrefabPool>();
        Pool_InfoChangeElement = gameObject.transform.Find("Pool_InfoChangeElement").GetComponent<FastPrefabPool>();
        Image_BG = gameObject.transform.Find("Image_BG").GetComponent<Image>();
        Image_IconMask = gameObject.transform.Find("Image_IconMask").GetComponent<Image>();
        Image_RoleIcon = gameObject.transform.Find("Image_IconMask/Offset/Image_RoleIcon").GetComponent<Image>();
        Trans_BasicInfoContent = gameObject.transform.Find("Trans_BasicInfoContent").GetComponent<Transform>();
        Slider_HP = gameObject.transform.Find("Trans_BasicInfoContent/Slider_HP").GetComponent<Slider>();
        Slider_San = gameObject.transform.Find("Trans_BasicInfoContent/Slider_San").GetComponent<Slider>();
        ScrollView_BuffElement = gameObject.transform.Find("Trans_BasicInfoContent/ScrollView_BuffElement").GetComponent<ScrollRect>();
        Trans_BuffElementRoot = gameObject.transform.Find("Trans_BasicInfoContent/ScrollView_BuffElement/Viewport/Trans_BuffElementRoot").GetComponent<Transform>();
        Image_LeftArrow = gameObject.transform.Find("Trans_BasicInfoContent/Image_LeftArrow").GetComponent<Image>();
        Image_RightArrow = gameObject.transform.Find("Trans_BasicInfoContent/Image_RightArrow").GetComponent<Image>();
        Text_CurHp = gameObject.transform.Find("Trans_BasicInfoContent/HPRoot/Text_CurHp").GetComponent<Text>();
        Text_MaxHp = gameObject.transform.Find("Trans_BasicInfoContent/HPRoot/Text_MaxHp").GetComponent<Text>();
        Text_CurSan = gameObject.transform.Find("Trans_BasicInfoContent/SanRoot/Text_CurSan").GetComponent<Text>();
        Text_MaxSan = gameObject.transform.Find("Trans_BasicInfoContent/SanRoot/Text_MaxSan").GetComponent<Text>();
        Trans_TokenElement = gameObject.transform.Find("Trans_TokenElement").GetComponent<Transform>();
        Image_Gold = gameObject.transform.Find("Trans_TokenElement/Image_Gold").GetComponent<Image>();
        Text_Gold = gameObject.transform.Find("Trans_TokenElement/Image_Gold/Text_Gold").GetComponent<Text>();
        Image_Bullet = gameObject.transform.Find("Trans_TokenElement/Image_Bullet").GetComponent<Image>();
        Text_Bullet = gameObject.transform.Find("Trans_TokenElement/Image_Bullet/Text_Bullet").GetComponent<Text>();
        Image_Parts = gameObject.transform.Find("Trans_TokenElement/Image_Parts").GetComponent<Image>();
        Text_Parts = gameObject.transform.Find("Trans_TokenElement/Image_Parts/Text_Parts").GetComponent<Text>();
        Image_Luck = gameObject.transform.Find("Trans_TokenElement/Image_Luck").GetComponent<Image>();
        Text_Luck = gameObject.transform.Find("Trans_TokenElement/Image_Luck/Text_Luck").GetComponent<Text>();
        Trans_InfoChangeScroll = gameObject.transform.Find("Trans_InfoChangeScroll").GetComponent<Transform>();
        Trans_InfoChangeElementRoot = gameObject.transform.Find("Trans_InfoChangeScroll/Viewport/Trans_InfoChangeElementRoot").GetComponent<Transform>();
        Button_RoleBtn = gameObject.transform.Find("Button_RoleBtn").GetComponent<Button>();
    }
}
