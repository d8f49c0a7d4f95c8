/*
 * Builds a vertically scrolling feed of story elements (dialog bubbles, titles, close-up images,
 * narrator text and scenario blocks) in a UI scroll view, using per-type prefab pools. Each Show
 * call allocates an element and measures its predicted height. It inserts the element above the
 * bottom spacer, shrinks the spacer or grows the content rect so the element fits, and tweens the
 * scroll to the bottom before filling in the content. Merge calls refill the most recently
 * registered element in place and adjust the spacer by the height difference. Awake must resolve
 * references and Initialize must cache the rects before any Show, Merge or reset call;
 * ShowEmptyScene and ClearAllElement return everything to the pools.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using GamePlayEvent.TimeLine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using VInspector;

public class UIAvgTextContentElement : MonoBehaviour
{
    /// <summary>
    /// Fallback head icon when a dialog's head sprite has no key or fails to load; it is also
    /// handed to every scenario element.
    /// </summary>
    public Sprite DefaultIcon;
    public Color32 EleHideColor;
    
    /// <summary>
    /// 元素间距
    /// </summary>
    public float GroupElementDis = 10;
    
    /// <summary>
    /// 每秒移动距离
    /// </summary>
    public float AnimMoveDurationDist = 200;

    /// <summary>
    /// Bottom spacer inside the content rect; its height is consumed as elements are added and
    /// given back when elements shrink or old entries are dropped, so new elements can land at the
    /// bottom of the viewport.
    /// </summary>
    private RectTransform _downEmptyRect;
    /// <summary>
    /// Viewport of the scroll view; its height is the reference size for the spacer and the minimum
    /// content height.
    /// </summary>
    private RectTransform _viewpointRect;
    /// <summary>
    /// Content rect that parents the elements; its height only grows through _AddContentSize, or is
    /// reset to the viewport height by RestUIPos.
    /// </summary>
    private RectTransform _eleContentRect;

    /// <summary>
    /// The two most recent elements passed to SetNextShowTrs; merges target _nextEleTrs when set,
    /// otherwise _upEleTrs, so they always refill the latest registered element.
    /// </summary>
    private Transform _upEleTrs;
    private Transform _nextEleTrs;

    /// <summary>
    /// Set to true at the start of every Show and Merge call (except a null
    /// MergeParamPlotTxtElement), and back to false only in ClearAllElement.
    /// </summary>
    public bool IsExitElement = false;
    /// <summary>
    /// Current scroll tween, killed before a new one starts so two tweens never drive the scroll
    /// position at once.
    /// </summary>
    private Tween _showEleAnim;
    
    /// <summary>
    /// Every element allocated from a pool is kept in the list for its type so ClearAllElement can
    /// recycle it to the matching pool, whether or not it is still laid out.
    /// </summary>
    private List<UIAvgDialogElement> _dialogEles = new List<UIAvgDialogElement>();
    private List<UIAvgInfoTitleElement> _avgTitleEles = new List<UIAvgInfoTitleElement>();
    private List<UIAvgTextureElement> _avgTextureEles = new List<UIAvgTextureElement>();
    private List<UIAvgTxtNarratorElement> _avgNarratorEles = new List<UIAvgTxtNarratorElement>();
    private List<UIAvgScenarioContentElement> _avgScenarioEles = new List<UIAvgScenarioContentElement>();

    /// <summary>
    /// Elements currently counted in the layout, oldest first; _AddElementToContent caps it and
    /// ShowEmptyScene fades its members. Removing an entry only stops it counting, and the element
    /// stays parented and listed until ClearAllElement.
    /// </summary>
    private List<Transform> _nowDisplayEles = new List<Transform>();
    
    /// <summary>
    /// Every reference in this group is serialized but overwritten by path lookups in Awake, so
    /// scene assignments only matter until Awake runs.
    /// </summary>
    [Foldout("基础引用及预制体引用"), Header("预制体引用"),SerializeField, UnityEngine.Serialization.FormerlySerializedAs("Pool_TxtNarratorElement")]
    public FastPrefabPool Pool_TxtNarratorElement;
    [Foldout("基础引用及预制体引用")] 
    public FastPrefabPool Pool_TitleElement;
    [Foldout("基础引用及预制体引用")] 
    public FastPrefabPool Pool_TextureElement;
    [Foldout("基础引用及预制体引用")] 
    public FastPrefabPool Pool_ChooseBtnElement;
    [Foldout("基础引用及预制体引用")] 
    public FastPrefabPool Pool_ScenarioContentElement;
    [Foldout("基础引用及预制体引用")] 
    public FastPrefabPool Pool_LeftSpeakElement;
    [Foldout("基础引用及预制体引用")] 
    public FastPrefabPool Pool_RightSpeakElement;
    [Foldout("基础引用及预制体引用")] 
    
    public FastPrefabPool Pool_DialogElement;
    
    [Foldout("基础引用及预制体引用"), Header("基础引用")] 
    public ScrollRect ScrollView_Content;
    [Foldout("基础引用及预制体引用")] 
    public Transform Trans_ElementContent;
    [Foldout("基础引用及预制体引用")] 
    public Transform Trans_UpContentEmpty;
    [Foldout("基础引用及预制体引用")] 
    public Transform Trans_DownContentEmpty;
    [Foldout("基础引用及预制体引用")] 
    public Button Button_ContinueClick;
#pragma warning disable 0219
    [Foldout("基础引用及预制体引用")] 
    public Transform Trans_TipAnim;
#pragma warning restore 0219
    [Foldout("基础引用及预制体引用")] 
    public Text Text_Continue;



    /// <summary>
    /// Call after Awake and before showing elements. RemoveAllListeners first means repeated calls
    /// leave exactly one continue handler. With a 600-high viewport both the spacer and the content
    /// start at 600, so the first element takes space out of the spacer.
    /// </summary>
    public void Initialize()
    {
        Button_ContinueClick.onClick.RemoveAllListeners();
        Button_ContinueClick.onClick.AddListener(OnClickContinueBtn);
        
        _downEmptyRect = Trans_DownContentEmpty as RectTransform;
        _eleContentRect = Trans_ElementContent as RectTransform;
        _viewpointRect = ScrollView_Content.viewport;
        
        // sizeDelta is copied, edited and written back because it is a struct; setting a field on
        // the property directly would not compile.
        var emptyRectSize = _downEmptyRect.sizeDelta;
        emptyRectSize.y = _viewpointRect.rect.height;
        _downEmptyRect.sizeDelta = emptyRectSize;
        
        var eleContentSize = _eleContentRect.sizeDelta;
        eleContentSize.y = _viewpointRect.rect.height;
        _eleContentRect.sizeDelta = eleContentSize;
    }
    
    /// <summary>
    /// Forgets tracked elements and scroll listeners but leaves pooled elements in place;
    /// ClearAllElement is what recycles them.
    /// </summary>
    public void Uninitialize()
    {
        ClearNowShowTrsInfo();
        ScrollView_Content.onValueChanged.RemoveAllListeners();
    }

    /// <summary>
    /// Scrolls to the bottom (vertical normalized position 0) so the newest element comes into
    /// view. With isSkip set it returns before killing a running tween, which leaves any current
    /// scroll tween running.
    /// </summary>
    private void _ShowNewElementAnim(float duartion = 0.5f, bool isSkip = false)
    {
        if (isSkip)
            return;
        if (_showEleAnim != null)
        {
            _showEleAnim.Kill();
        }

        _showEleAnim = ScrollView_Content.DOVerticalNormalizedPos(0, duartion);
    }

    /// <summary>
    /// Loads the head sprite, resolves the speaker side, then splits the text into groups. The
    /// first group allocates and lays out a new bubble, and each later group refills that same
    /// bubble with only a height adjustment. Empty text logs an error and returns before anything
    /// is allocated, but after IsExitElement is set and the sprite has been awaited.
    /// </summary>
    public async Task ShowDialogElement(RoleDialogData roleDialog, bool isHorstory, bool isSkip = false)
    {
        IsExitElement = true;
        Sprite headIcon = null;
        if (roleDialog.HeadSprite != null && !String.IsNullOrEmpty(roleDialog.HeadSprite.Key))
        {
            await ResourceLibraryHelper.GetResLoad(roleDialog.HeadSprite, (o) => { headIcon = o; });
        }

        if (headIcon == null)
        {
            headIcon = DefaultIcon;
        }

        string showStr = roleDialog.GetValue();
        if (string.IsNullOrEmpty(showStr))
        {
            Debug.LogError("不存在对话内容,无法显示");
            return;
        }

        // Writes the resolved side back into roleDialog, so an NPC with no side is drawn on the
        // right and any other speaker on the left.
        if (roleDialog.RoleDir == NpcEachDialogOption.EachData.EDir.None)
        {
            if (roleDialog.IsNpc)
            {
                roleDialog.RoleDir = NpcEachDialogOption.EachData.EDir.Right;
            }
            else
            {
                roleDialog.RoleDir = NpcEachDialogOption.EachData.EDir.Left;
            }
        }

        var dialogEle = Pool_DialogElement.Alloc<UIAvgDialogElement>();
        dialogEle.SetElementDir(roleDialog.RoleDir);
        // Kept hidden while it is measured and parented, then toggled around the scroll wait.
        dialogEle.SetElementShow(false);

        var groupStr = AvgPresenterHelper.GetDialogGroupStr(showStr);
        
        for (int i = 0; i < groupStr.Count; i++)
        {
            var str = groupStr[i];
            if (i == 0)
            {
                // The scroll duration here divides by a fixed 320 instead of AnimMoveDurationDist,
                // so a predicted height of 160 scrolls for 0.5 s.
                var calcPreHeight = dialogEle.CaclRectHeight(str);
                _dialogEles.Add(dialogEle);
                var duartion = calcPreHeight / 320;
                _ShowNewElementAnim(duartion);
                dialogEle.SetElementShow(true);
                _AddElementToContent(dialogEle.transform, calcPreHeight, isHorstory);
                // Without skip the bubble stays hidden for the whole scroll, then appears once the
                // new space is in view; with skip it is shown at once.
                if (!isSkip)
                {
                    dialogEle.SetElementShow(false);
                    await new WaitForSeconds(duartion);
                    dialogEle.SetElementShow(true);
                }

                // Registered after layout so later merges refill this bubble.
                SetNextShowTrs(dialogEle.transform);
                await dialogEle.Fresh(str, headIcon, roleDialog.RoleNameKeyData, roleDialog.OverrideSpeaker,
                    roleDialog.IsPsychology, isSkip);
            }
            else
            {
                // The bubble's current rect height against the predicted height for the next group
                // decides the spacer change; 100 then 140 shrinks the spacer by 40.
                var ele = dialogEle;
                var upEleHeight = (ele.transform as RectTransform).rect.height;
                var nextEleHeight = dialogEle.CaclRectHeight(str);
                _ReplaceEleSize(upEleHeight, nextEleHeight);
                await dialogEle.Fresh(str, headIcon, roleDialog.RoleNameKeyData, roleDialog.OverrideSpeaker,
                    roleDialog.IsPsychology, isSkip);
            }
        }
    }

    /// <summary>
    /// The title's height is measured with null text, so its slot size does not depend on the text.
    /// Titles are not passed to SetNextShowTrs, so merges never target them, and they are not
    /// counted toward the two-element limit in _AddElementToContent.
    /// </summary>
    public async Task ShowTitleElement(TextParamPlotViewData textParamData, bool isHorstory, bool isSkip = false, int costCount = -1)
    {
        IsExitElement = true;
        string txt = string.Empty;
        var titleEle = Pool_TitleElement.Alloc<UIAvgInfoTitleElement>();
        txt = textParamData.GetValue();
        var calcPreHeight = titleEle.CaclRectHeight(null);
        
        _AddElementToContent(titleEle.transform, calcPreHeight, isHorstory);
        _avgTitleEles.Add(titleEle);
        var duartion = _GetAnimDuartion(calcPreHeight);
        _ShowNewElementAnim(duartion);
        // Without skip the title is hidden during the scroll wait; showing it again is left to
        // Fresh, which also receives isSkip and costCount.
        if (!isSkip)
        {
            titleEle.SetElementShow(false);
            await new WaitForSeconds(duartion);
        }
        await titleEle.Fresh(txt,isSkip,costCount);
    }

    /// <summary>
    /// Appends dialog groups to the latest registered element in place. With nothing registered it
    /// logs an error and falls back to ShowDialogElement. It reads UIAvgDialogElement from that
    /// transform, so the latest element must be a dialog bubble.
    /// </summary>
    public async Task MergeDialogElement(RoleDialogData roleDialog, bool isHorstory, bool isSkip = false)
    {
        if (_nextEleTrs == null && _upEleTrs == null)
        {
            Debug.LogError("合并出现异常");
            await ShowDialogElement( roleDialog,
                 isHorstory,  isSkip);
            return;
        }

        var eleTsr = _nextEleTrs != null ? _nextEleTrs : _upEleTrs;
        
        IsExitElement = true;
        var dialogEle = eleTsr.GetComponent<UIAvgDialogElement>();
        // Uses roleDialog.RoleDir as given, because only ShowDialogElement replaces a None side.
        dialogEle.SetElementDir(roleDialog.RoleDir);
        
        float calcPreHeight = 0;
        var showStr = roleDialog.GetValue();
        Sprite headIcon = null;
        if (roleDialog.HeadSprite != null && !String.IsNullOrEmpty(roleDialog.HeadSprite.Key))
        {
            await ResourceLibraryHelper.GetResLoad(roleDialog.HeadSprite, (o) => { headIcon = o; });
        }

        if (headIcon == null)
        {
            headIcon = DefaultIcon;
        }

        var groupStr = AvgPresenterHelper.GetDialogGroupStr(showStr);
        
        // Each group resizes from the element's current height to the group's predicted height
        // before refreshing, so the spacer tracks every step.
        for (int i = 0; i < groupStr.Count; i++)
        {
            var str = groupStr[i];
            var ele = dialogEle;
            var upEleHeight = (ele.transform as RectTransform).rect.height;
            calcPreHeight = dialogEle.CaclRectHeight(str);
            _ReplaceEleSize(upEleHeight, calcPreHeight);
            await dialogEle.Fresh(str, headIcon, roleDialog.RoleNameKeyData, roleDialog.OverrideSpeaker,
                roleDialog.IsPsychology, isSkip);
        }
    }
    
    /// <summary>
    /// Seconds to scroll a given height at AnimMoveDurationDist units per second; a height of 300
    /// at 200 per second gives 1.5 s. A zero speed gives an infinite float rather than an
    /// exception.
    /// </summary>
    private float _GetAnimDuartion(float height)
    {
        return height / AnimMoveDurationDist;
    }

    /// <summary>
    /// Lays out a new narrator element for parameterized text, scrolls it into view, registers it
    /// for merges, then fills it with no speaker override and forwards isSkip.
    /// </summary>
    public async Task ShowTxtElement(TextParamPlotViewData textParamData, bool isHorstory, bool isSkip = false)
    {
        IsExitElement = true;
        string txt = string.Empty;
        var txtElement = Pool_TxtNarratorElement.Alloc<UIAvgTxtNarratorElement>();
        txtElement.SetElementShow(true);
        txt = textParamData.GetValue();
        var calcPreHeight = txtElement.CaclRectHeight(txt);
        
        _AddElementToContent(txtElement.transform, calcPreHeight, isHorstory);
        _avgNarratorEles.Add(txtElement);
        var duartion = _GetAnimDuartion(calcPreHeight);
        _ShowNewElementAnim(duartion);
        if (!isSkip)
        {
            txtElement.SetElementShow(false);
            await new WaitForSeconds(duartion);
            txtElement.SetElementShow(true);
        }
        
        SetNextShowTrs(txtElement.transform);
        await txtElement.FreshContent(txt, false, string.Empty,false,false,isSkip);
    }

    /// <summary>
    /// Null data returns before IsExitElement is set. If the latest registered element has no
    /// narrator component, nothing is shown.
    /// </summary>
    public async Task MergeParamPlotTxtElement(TextParamPlotViewData textParamData, bool isHorstory, bool isSkip = false)
    {
        if (textParamData == null)
        {
            return;
        }
        IsExitElement = true;

        if (_nextEleTrs == null && _upEleTrs == null)
        {
            await ShowTxtElement( textParamData, isHorstory, isSkip);
            return;
        }

        var eleTsr = _nextEleTrs != null ? _nextEleTrs : _upEleTrs;
        string txt = string.Empty;
        var txtElement = eleTsr.GetComponent<UIAvgTxtNarratorElement>();
        if (txtElement != null)
        {
            txt = textParamData.GetValue();
            float calcPreHeight = 0;
            var upEleHeight = (txtElement.transform as RectTransform).rect.height;
            calcPreHeight = txtElement.CaclRectHeight(txt);
            _ReplaceEleSize(upEleHeight, calcPreHeight);
            await txtElement.FreshContent(txt, false, string.Empty,false,false,isSkip);
        }
    }
    
    /// <summary>
    /// Same flow as the parameterized overload, but passes true and the speaker override, and the
    /// last FreshContent argument is a literal false, so here isSkip only affects the scroll wait.
    /// </summary>
    public async Task ShowTxtElement(TextContentPlotViewData textContent, bool isHorstory, bool isSkip = false)
    {
        IsExitElement = true;
        string txt = string.Empty;
        var txtElement = Pool_TxtNarratorElement.Alloc<UIAvgTxtNarratorElement>();
        txtElement.SetElementShow(true);
        txt = textContent.GetValue();
        var calcPreHeight = txtElement.CaclRectHeight(txt);
        
        _AddElementToContent(txtElement.transform, calcPreHeight, isHorstory);
        _avgNarratorEles.Add(txtElement);
        var duartion = _GetAnimDuartion(calcPreHeight);
        _ShowNewElementAnim(duartion);
        if (!isSkip)
        {
            txtElement.SetElementShow(false);
            await new WaitForSeconds(duartion);
            txtElement.SetElementShow(true);
        }
        
        SetNextShowTrs(txtElement.transform);
        await txtElement.FreshContent(txt, true,textContent.OverrideSpeaker,false,false,false);
    }
    
    /// <summary>
    /// Refills the latest registered element in place, falling back to ShowTxtElement when nothing
    /// is registered. Unlike the other merge paths, the narrator component is read without a null
    /// check.
    /// </summary>
    public async Task MergeContentPlotTxtElement(TextContentPlotViewData textContent, bool isHorstory, bool isSkip = false)
    {
        IsExitElement = true;
        if (_nextEleTrs == null && _upEleTrs == null)
        {
            await ShowTxtElement( textContent, isHorstory, isSkip);
            return;
        }

        var eleTsr = _nextEleTrs != null ? _nextEleTrs : _upEleTrs;
        string txt = string.Empty;
        var txtElement = eleTsr.GetComponent<UIAvgTxtNarratorElement>();
        txt = textContent.GetValue();
        float calcPreHeight = 0;
        var upEleHeight = (txtElement.transform as RectTransform).rect.height;
        calcPreHeight = txtElement.CaclRectHeight(txt);
        _ReplaceEleSize(upEleHeight, calcPreHeight);
        await txtElement.FreshContent(txt, true,textContent.OverrideSpeaker,false,false,false);
    }

    
    /// <summary>
    /// Fills the element while hidden, then shows it and registers it for merges. It never passes
    /// through _AddElementToContent, so spacer and content sizes stay unchanged, no scroll runs,
    /// and it is not faded by ShowEmptyScene, though ClearAllElement still recycles it.
    /// </summary>
    public async Task ShowScenarioContentElement(TextScenarioContentViewData textContent, bool isHorstory)
    {
        IsExitElement = true;
        var txtElement = Pool_ScenarioContentElement.Alloc<UIAvgScenarioContentElement>();
        txtElement.SetElementShow(false);
        await txtElement.FreshContent(textContent, DefaultIcon);
        txtElement.SetElementShow(true);
        SetNextShowTrs(txtElement.transform);
        _avgScenarioEles.Add(txtElement);
    }

    /// <summary>
    /// The element stays hidden for 0.1 s before its height is measured; the rest follows
    /// ShowTxtElement, including a literal false for the last FreshContent argument.
    /// </summary>
    public async Task ShowTxtNarrElement(TextContentNarratorPlotViewData narratorViewData, bool isHorstory, bool isSkip = false)
    {
        IsExitElement = true;
        var txtElement = Pool_TxtNarratorElement.Alloc<UIAvgTxtNarratorElement>();
        var txt = narratorViewData.GetValue();
        txtElement.SetElementShow(false);
        await new WaitForSeconds(0.1f);
        var calcPreHeight = txtElement.CaclRectHeight(txt);
        txtElement.SetElementShow(true);
        _AddElementToContent(txtElement.transform, calcPreHeight, isHorstory);
        _avgNarratorEles.Add(txtElement);
        var duartion = _GetAnimDuartion(calcPreHeight);
        _ShowNewElementAnim(duartion);
        if (!isSkip)
        {
            txtElement.SetElementShow(false);
            await new WaitForSeconds(duartion);
            txtElement.SetElementShow(true);
        }
        
        SetNextShowTrs(txtElement.transform);
        await txtElement.FreshContent(txt, true, narratorViewData.OverrideSpeaker,false,false,false);
    }

    /// <summary>
    /// Falls back to ShowTxtNarrElement when nothing is registered, and returns silently when the
    /// latest element is not a narrator element.
    /// </summary>
    public async Task MergeNarrElement(TextContentNarratorPlotViewData narratorViewData, bool isHorstory, bool isSkip = false)
    {
        IsExitElement = true;

        if (_nextEleTrs == null && _upEleTrs == null)
        {
            await ShowTxtNarrElement( narratorViewData, isHorstory, isSkip);
            return;
        }

        var eleTsr = _nextEleTrs != null ? _nextEleTrs : _upEleTrs;
        var txtElement = eleTsr.GetComponent<UIAvgTxtNarratorElement>();
        if (txtElement == null)
        {
            return;
        }
        var txt = narratorViewData.GetValue();
        float calcPreHeight = 0;
        var upEleHeight = (txtElement.transform as RectTransform).rect.height;
        calcPreHeight = txtElement.CaclRectHeight(txt);
        _ReplaceEleSize(upEleHeight, calcPreHeight);
        await txtElement.FreshContent(txt, true, narratorViewData.OverrideSpeaker,false,false,false);
    }

    /// <summary>
    /// A sprite that fails to load returns before any element is allocated, though IsExitElement
    /// has already been set.
    /// </summary>
    public async Task ShowTextureElement(TexturePlotViewData texturePlot, bool isHorstory, bool isSkip = false)
    {
        IsExitElement = true;
        Sprite closeUpSpr = null;
        await ResourceLibraryHelper.GetResLoad(texturePlot.CloseupSprite, (o) => { closeUpSpr = o; });
        if (closeUpSpr == null)
        {
            return;
        }
        var texEle = Pool_TextureElement.Alloc<UIAvgTextureElement>();
        texEle.SetElementShow(true);
        var calcPreHeight = texEle.CaclRectHeight(null);
        
        _AddElementToContent(texEle.transform, calcPreHeight, isHorstory);
        _avgTextureEles.Add(texEle);
        var duartion = _GetAnimDuartion(calcPreHeight);
        _ShowNewElementAnim(duartion);
        // Hidden for the scroll wait without skip; the refresh that follows is the next step that
        // can change its visibility.
        if (!isSkip)
        {
            texEle.SetElementShow(false);
            await new WaitForSeconds(duartion);
        }
        
        SetNextShowTrs(texEle.transform);
        await texEle.Fresh(closeUpSpr, false);
    }

    /// <summary>
    /// Replaces the whole feed with an image followed by a narrator block. ShowEmptyScene runs
    /// first, so a failed sprite load leaves an empty feed. Both elements are laid out with
    /// isHorstory false and no scroll tween.
    /// </summary>
    public async Task ShowDoubleElement(TexturePlotViewData texturePlot, TextContentPlotViewData textContent,int sprIndex, int textIndex)
    {
        IsExitElement = true;
        Sprite closeUpSpr = null;
        await ShowEmptyScene();
        await ResourceLibraryHelper.GetResLoad(texturePlot.CloseupSprite, (o) => { closeUpSpr = o; });
        if (closeUpSpr == null)
        {
            return;
        }
        var texEle = Pool_TextureElement.Alloc<UIAvgTextureElement>();
        _avgTextureEles.Add(texEle);
        var calcPreHeight = texEle.CaclRectHeight(null);
        _AddElementToContent(texEle.transform, calcPreHeight, false);

        var contentEle = Pool_TxtNarratorElement.Alloc<UIAvgTxtNarratorElement>();
        _avgNarratorEles.Add(contentEle);
        var txt = textContent.GetValue();
        var contentCalcPreHeight = contentEle.CaclRectHeight(txt);
        texEle.SetElementShow(false);
        contentEle.SetElementShow(false);
        // Both stay hidden for 0.5 s, the image is filled, and only then is the text shown and
        // laid out below it.
        await new WaitForSeconds(0.5f);
        await texEle.Fresh(closeUpSpr, false);
        contentEle.SetElementShow(true);
        _AddElementToContent(contentEle.transform, contentCalcPreHeight, false);
        await contentEle.FreshContent(txt,true, textContent.OverrideSpeaker,false,false,false);
        // Starting from the state ShowEmptyScene leaves, these calls set _upEleTrs to the image
        // and _nextEleTrs to the text, so later merges refill the text.
        SetNextShowTrs(texEle.transform);
        SetNextShowTrs(contentEle.transform);
    }

    /// <summary>
    /// Fades every laid-out element that has a CanvasGroup to zero over 0.5 s, waits the same time,
    /// then recycles every pooled element and forgets all tracking. Elements without a CanvasGroup,
    /// or already dropped from _nowDisplayEles, disappear without fading when recycled.
    /// </summary>
    public async Task ShowEmptyScene()
    {
        for (int i = 0; i < _nowDisplayEles.Count; i++)
        {
            var canval = _nowDisplayEles[i].GetComponent<CanvasGroup>();
            if (canval != null)
            {
                canval.DOFade(0, 0.5f);
            }
        }

        await new WaitForSeconds(0.5f);
        ClearAllElement();
        ClearNowShowTrsInfo();
    }

    /// <summary>
    /// Shifts a two-slot window over registered elements. For A, B, C: after A, up is A; after B, A
    /// gets SetElementShowState(true) and next is B; after C, up becomes B, B gets the call and
    /// next is C.
    /// </summary>
    public void SetNextShowTrs(Transform nextShowEleTrs)
    {
        if (_upEleTrs == null)
        {
            _upEleTrs = nextShowEleTrs;
        }
        else
        {
            if (_nextEleTrs != null)
                _upEleTrs = _nextEleTrs;
            var preEle = _upEleTrs.GetComponent<IAvgPreCalc>();
            if (preEle != null)
            {
                preEle.SetElementShowState(true);
            }

            _nextEleTrs = nextShowEleTrs;
        }
    }

    /// <summary>
    /// Only forgets references; it neither recycles elements nor resizes anything.
    /// </summary>
    public void ClearNowShowTrsInfo()
    {
        _upEleTrs = null;
        _nextEleTrs = null;
        _nowDisplayEles.Clear();
    }
    
    /// <summary>
    /// The presenter is told about the click before the continue flag is disabled.
    /// </summary>
    public void OnClickContinueBtn()
    {
        AvgPresenter.Instance.OnClickPanelContinue();
        AvgPresenter.Instance.EnableContinueFlag(false);
    }

    public void SetContinueButtonDisplay(bool isShow)
    {
        Button_ContinueClick.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Normalized position zero is the bottom-left of the scroll view. Spacer and content return to
    /// one viewport height, as in Initialize, whose cached rects this needs.
    /// </summary>
    public void RestUIPos()
    {
        ScrollView_Content.normalizedPosition = Vector2.zero;
        var emptyRectSize = _downEmptyRect.sizeDelta;
        emptyRectSize.y = _viewpointRect.rect.height;
        _downEmptyRect.sizeDelta = emptyRectSize;
        
        var eleContentSize = _eleContentRect.sizeDelta;
        eleContentSize.y = _viewpointRect.rect.height;
        _eleContentRect.sizeDelta = eleContentSize;
    }
    

    /// <summary>
    /// Parents the element just above the bottom spacer and counts it. When more than two non-title
    /// elements are counted, the oldest entries stop counting, and the spacer and content are
    /// resized for the height they held. Finally, space for the new element is taken from the
    /// spacer, or added to the content when the spacer is too small.
    /// </summary>
    private void _AddElementToContent(Transform eleTrans, float calcPreHeight,bool isHorstory)
    {
        eleTrans.SetParent(Trans_ElementContent);
        // After SetParent the element is the last child, so childCount - 2 places it just before
        // the child that was last before, keeping that child below all elements.
        eleTrans.SetSiblingIndex(Trans_ElementContent.childCount - 2);
        _nowDisplayEles.Add(eleTrans);
        
        var outScreenNum = 0;
        for (int i = 0; i < _nowDisplayEles.Count; i++)
        {
            if (_nowDisplayEles[i].GetComponent<UIAvgInfoTitleElement>() == null)
            {
                outScreenNum++;
            }
        }
        
        var downEmptySize = _downEmptyRect.sizeDelta;
        
        // Example: entries [Title, A, B, C] count 3. The loop collects index 0 (the title) and
        // index 1 (A), reaching 2 and stopping, so the title and A are dropped and [B, C] remain.
        if (outScreenNum > 2)
        {
            List<int> recycleEleIndexs = new List<int>();
            for (int i = 0; i < _nowDisplayEles.Count; i++)
            {
                var preItem = _nowDisplayEles[i];
                recycleEleIndexs.Add(i);
                if (preItem.GetComponent<UIAvgInfoTitleElement>() == null)
                {
                    outScreenNum--;
                    if (outScreenNum <= 2)
                    {
                        break;
                    }
                }
            }
        
            /*被回收元素总高度*/
            float recyceEleWholeHeight = 0;
            // Indexes are removed from the highest down so the lower ones still point at the right
            // entries. Each dropped element adds its height plus GroupElementDis.
            for (int i = recycleEleIndexs.Count - 1; i >= 0; i--)
            {
                var index = recycleEleIndexs[i];
                var recycleEle = _nowDisplayEles[index];
                _nowDisplayEles.RemoveAt(index);
                recyceEleWholeHeight += (recycleEle as RectTransform).rect.height + GroupElementDis;
            }
            //当回收的元素高度比较大时,之前的content块会显示不全
            //所以当前部分底部得补上
            //vp - content - delta == scroll view delet首元素
        
            var eleContentSize = _eleContentRect.sizeDelta;
            downEmptySize = _downEmptyRect.sizeDelta;
            // When the content is shorter than the viewport, the spacer is set to the shortfall
            // and the content to the viewport height. With a viewport of 600 and content of 450,
            // the spacer becomes 150 and the content 600.
            if (eleContentSize.y < _viewpointRect.rect.height)
            {
                float delta = _viewpointRect.rect.height - eleContentSize.y;
                downEmptySize.y = delta;
                eleContentSize.y = _viewpointRect.rect.height;
            }
            //当销毁的高度大于视口高度时,对当前首个剩余的元素计算差值
            if (recyceEleWholeHeight > _viewpointRect.rect.height)
            {
                // With a viewport of 600, a first remaining element of 150 and a spacer of 100,
                // the amount becomes 600 - 260 = 340. With a first element of 550 it becomes -60,
                // which is then lowered by another 600 to -660.
                recyceEleWholeHeight = _viewpointRect.rect.height -
                                       ((_nowDisplayEles[0].transform as RectTransform).rect.height + GroupElementDis + downEmptySize.y);
                if (recyceEleWholeHeight < 0)
                {
                    recyceEleWholeHeight -= _viewpointRect.rect.height;
                }
            }
        
            // The same amount is added to both the spacer and the content, so the dropped space is
            // kept below the elements instead of removed.
            downEmptySize.y += recyceEleWholeHeight;
            //显示回收的元素多出来的部分
            eleContentSize.y += recyceEleWholeHeight;
            _eleContentRect.sizeDelta = eleContentSize;
            _downEmptyRect.sizeDelta = downEmptySize;
        }
        
        // Example: a spacer of 600 and an element of 100 give a spacer of 490. With a spacer of 50
        // the spacer is left alone and the content grows by 110.
        var calcHeight = calcPreHeight + GroupElementDis;
        if (downEmptySize.y > calcHeight)
        {
            downEmptySize.y -= calcHeight;
            _downEmptyRect.sizeDelta = downEmptySize;
        }
        else
        {
            _AddContentSize(calcHeight);
        }
        
    }

    /// <summary>
    /// Used by every merge path and by later dialog groups, so an element refilled in place changes
    /// the layout only by its height difference instead of being laid out again.
    /// </summary>
    private void _ReplaceEleSize(float upEleHight, float nextEleHight)
    {
        float height = 0;
        // The spacer changes by up - next: it grows when the element shrinks and shrinks when the
        // element grows. For example, heights of 80 and 120 give -40, so the spacer shrinks by
        // 40. A spacer shorter than the growth is emptied and the content grows by the rest.
        height = upEleHight - nextEleHight;
        var emptySizeDelta = _downEmptyRect.sizeDelta;
        if(emptySizeDelta.y + height >= 0)
        {
            emptySizeDelta.y += height;
        }
        else
        {
            _AddContentSize(-(emptySizeDelta.y + height));
            emptySizeDelta.y = 0;
        }
        _downEmptyRect.sizeDelta = emptySizeDelta;
    }

    /// <summary>
    /// Changes only the content rect's height; both callers pass a positive amount.
    /// </summary>
    private void _AddContentSize(float addSize)
    {
        var eleContentSize = _eleContentRect.sizeDelta;
        eleContentSize.y += addSize;
        _eleContentRect.sizeDelta = eleContentSize;
    }

    /// <summary>
    /// Returns every element in the five typed lists to its own pool and clears the lists, then
    /// resets the scroll and sizes. It leaves _nowDisplayEles and the merge targets untouched, so
    /// callers such as ShowEmptyScene clear those with ClearNowShowTrsInfo.
    /// </summary>
    public void ClearAllElement()
    {
        for (int i = 0; i < _dialogEles.Count; i++)
        {
            Pool_DialogElement.Recycle(_dialogEles[i].transform);
        }
        _dialogEles.Clear();

        for (int i = 0; i < _avgTextureEles.Count; i++)
        {
            Pool_TextureElement.Recycle(_avgTextureEles[i].transform);
        }
        _avgTextureEles.Clear();

        for (int i = 0; i < _avgTitleEles.Count; i++)
        {
            Pool_TitleElement.Recycle(_avgTitleEles[i].transform);
        }
        _avgTitleEles.Clear();
        
        for (int i = 0; i < _avgNarratorEles.Count; i++)
        {
            Pool_TxtNarratorElement.Recycle(_avgNarratorEles[i].transform);
        }
        _avgNarratorEles.Clear();

        for (int i = 0; i < _avgScenarioEles.Count; i++)
        {
            Pool_ScenarioContentElement.Recycle(_avgScenarioEles[i].transform);
        }
        _avgScenarioEles.Clear();

        IsExitElement = false;
        //左右行刷新会出问题,清空时需要回复滚动条位置
        RestUIPos();
    }

    /// <summary>
    /// Resolves every reference by its child path, overwriting inspector values. A missing path
    /// makes Find return null, and the chained GetComponent then throws. This must run before
    /// Initialize, which reads the scroll view, spacer and button found here.
    /// </summary>
    public void Awake()
    {
        Pool_TxtNarratorElement = gameObject.transform.Find("Pools/Pool_TxtNarratorElement").GetComponent<FastPrefabPool>();
        Pool_TitleElement = gameObject.transform.Find("Pools/Pool_TitleElement").GetComponent<FastPrefabPool>();
        Pool_TextureElement = gameObject.transform.Find("Pools/Pool_TextureElement").GetComponent<FastPrefabPool>();
        Pool_ChooseBtnElement = gameObject.transform.Find("Pools/Pool_ChooseBtnElement").GetComponent<FastPrefabPool>();
        Pool_ScenarioContentElement = gameObject.transform.Find("Pools/Pool_ScenarioContentElement").GetComponent<FastPrefabPool>();
        Pool_LeftSpeakElement = gameObject.transform.Find("Pools/Pool_LeftSpeakElement").GetComponent<FastPrefabPool>();
        Pool_RightSpeakElement = gameObject.transform.Find("Pools/Pool_RightSpeakElement").GetComponent<FastPrefabPool>();
        Pool_DialogElement = gameObject.transform.Find("Pools/Pool_DialogElement").GetComponent<FastPrefabPool>();
        ScrollView_Content = gameObject.transform.Find("ScrollView_Content").GetComponent<ScrollRect>();
        Trans_ElementContent = gameObject.transform.Find("ScrollView_Content/Viewport/Trans_ElementContent").GetComponent<Transform>();
        Trans_UpContentEmpty = gameObject.transform.Find("ScrollView_Content/Viewport/Trans_ElementContent/Trans_UpContentEmpty").GetComponent<Transform>();
        Trans_DownContentEmpty = gameObject.transform.Find("ScrollView_Content/Viewport/Trans_ElementContent/Trans_DownContentEmpty").GetComponent<Transform>();
        Button_ContinueClick = gameObject.transform.Find("ScrollView_Content/Button_ContinueClick").GetComponent<Button>();
        Trans_TipAnim = gameObject.transform.Find("ScrollView_Content/Trans_TipAnim").GetComponent<Transform>();
        Text_Continue = gameObject.transform.Find("ScrollView_Content/Trans_TipAnim/Text_Continue").GetComponent<Text>();
    }
}
