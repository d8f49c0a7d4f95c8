/*
 * A list entry for item processing. FreshView fills it from an ItemProcessData: icon, names, count
 * badges, new mark and free-make marks. It also stores the caller's scroll view and callbacks.
 * Awake binds the child widgets by path, and Start wires the button to OnClick, which plays a
 * sound and raises the clicked callback. The pointer and selection methods pass this entry to the
 * stored callbacks. Drag and scroll events go to the stored ScrollRect, but only once Data and a
 * scroll view are set, and Reset turns that off by clearing Data.
 */
using System.Threading.Tasks;
using Cinemachine;
using DG.Tweening;
using MOD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIItemProcessElement3 : MonoBehaviour
{
    /// <summary>
    /// Set by FreshView. While it is null the entry counts as unbound and the drag and scroll
    /// forwarders do nothing.
    /// </summary>
    public ItemProcessData Data;
    /// <summary>
    /// Rebuilt on every FreshView from the config looked up by Data.Id.
    /// </summary>
    public MOD_Dynamic_Item ItemData;
    
    private ScrollRect _scrollRect;
    /// <summary>
    /// Each callback receives this entry. Any of them may be null, and then the matching event is
    /// ignored.
    /// </summary>
    private UnityAction<UIItemProcessElement3> _onSelected;
    private UnityAction<UIItemProcessElement3> _deSelected;
    private UnityAction<UIItemProcessElement3> _onPointerEnter;
    private UnityAction<UIItemProcessElement3> _onPointerExit;
    private UnityAction<UIItemProcessElement3> _onClicked;

    /// <summary>
    /// Clears only Data. The widgets, ItemData, scroll view and callbacks keep their last values.
    /// </summary>
    public void Reset()
    {
        Data = null;
    }
    
    /// <summary>
    /// Null data returns before anything changes, so a reused entry keeps its old contents and
    /// callbacks. The scroll view and callbacks are stored only after the awaited icon load, so
    /// events raised during the load still reach the previous ones.
    /// </summary>
    public async Task FreshView(ItemProcessData data, ScrollRect scroll,UnityAction<UIItemProcessElement3> onSelected = null, UnityAction<UIItemProcessElement3> deSelected = null, UnityAction<UIItemProcessElement3> onPointerEnter = null, UnityAction<UIItemProcessElement3> onPointerExit = null, UnityAction<UIItemProcessElement3> onClicked = null)
    {
        if (data == null)
        {
            return;
        }
        
        Data = data;
        // When no config matches data.Id, the icon and both names keep whatever they showed
        // before.
        var tmpCfg = ResManager.Instance.ItemFactory.Find(data.Id);
        Sprite loadSpr = null;
        if (tmpCfg!=null)
        {
            // The load callback captures the sprite into loadSpr, which is assigned only after the
            // await completes.
            await ResourceLibraryHelper.GetResLoad(tmpCfg.IconPathReference, (o) =>
            {
                loadSpr = o;
            });
            
            Image_Icon.sprite = loadSpr;
            Text_SelectedName.text = tmpCfg.ItemName.GetValue();
            Text_UnSelectedName.text = tmpCfg.ItemName.GetValue();
        }

        // Counts above 9 show "x9+", zero or less show nothing, and otherwise the count is shown
        // as is (3 gives "x3"). The badge image is hidden whenever the text is empty.
        Text_TargetItemNum_Select.text = data.CountCanBeProcess > 9
            ? "x9+"
            : data.CountCanBeProcess <= 0
                ? ""
                : $"x{data.CountCanBeProcess}";
        Image_TargetItemNum_Select.gameObject.SetActive(!string.IsNullOrEmpty(Text_TargetItemNum_Select.text));
        
        // Same rule for the unselected layout, so both layouts show the same badge.
        Text_TargetItemNum_UnSelect.text = data.CountCanBeProcess > 9
            ? "x9+"
            : data.CountCanBeProcess <= 0
                ? ""
                : $"x{data.CountCanBeProcess}";
        Image_TargetItemNum_UnSelect.gameObject.SetActive(!string.IsNullOrEmpty(Text_TargetItemNum_UnSelect.text));
        
        ItemData = new MOD_Dynamic_Item();
        ItemData.Install(tmpCfg);

        // Hidden first so a reused entry never keeps an earlier mark. It is shown again only if
        // the hero's ProcessDataIds contain this Id.
        Image_New.gameObject.SetActive(false);
        if (BattleHelper.SceneHeroData != null && BattleHelper.SceneHeroData.ProcessDataIds != null)
        {
            foreach (var processId in BattleHelper.SceneHeroData.ProcessDataIds)
            {
                if (processId == data.Id)
                {
                    Image_New.gameObject.SetActive(true);         
                    break;
                }
            }
        }


        // True as soon as any scheme has CanMakeDirectly. A null scheme list leaves both free-make
        // marks hidden.
        var canFreeMake = false;

        if (Data.ItemProcessSchemes != null)
        {
            foreach (var itemProcessScheme in Data.ItemProcessSchemes)
            {
                if (itemProcessScheme.CanMakeDirectly)
                {
                    canFreeMake = true;
                    break;
                }
            }
        }
        
        Image_FreeMakeMark_Select.gameObject.SetActive(canFreeMake);
        Image_FreeMakeMark_UnSelect.gameObject.SetActive(canFreeMake);
        
        _scrollRect =  scroll;
        
        _onSelected = onSelected;
        _deSelected = deSelected;
        _onPointerEnter = onPointerEnter;
        _onPointerExit = onPointerExit;
        _onClicked = onClicked;

    }

    /// <summary>
    /// Only the frame image changes. No selection callback is raised.
    /// </summary>
    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void OnTargetPointerEnter()
    {
        _onPointerEnter?.Invoke(this);
    }

    public void OnTargetPointerExit()
    {
        
        _onPointerExit?.Invoke(this);
    }

    public void OnSelected()
    {
        _onSelected?.Invoke(this);
    }

    public void DeSelected()
    {
        _deSelected?.Invoke(this);
    }

    //Editor处理
    //.......下面是Editor约定的部分.......

    public Animator Anim_Content;
    public Image Image_Frame;
    public Transform Trans_Selected;
    public Image Image_BG_choose;
    public Image Image_FreeMakeMark_Select;
    public Image Image_TargetItemNum_Select;
    public Text Text_TargetItemNum_Select;
    public Text Text_SelectedName;
    public Image Image_SelectedStar;
    public Transform Trans_UnSelected;
    public Image Image_BG_unchoose;
    public Image Image_FreeMakeMark_UnSelect;
    public Image Image_TargetItemNum_UnSelect;
    public Text Text_TargetItemNum_UnSelect;
    public Text Text_UnSelectedName;
    public Image Image_UnSelectedStar;
    public Image Image_Icon;
    public Image Image_New;
    public Button Button_Select;

    //.......上面是Editor约定的部分.......

#pragma warning disable 1998
    //.......下面是自动化生成的代码.......
    public void Start()
    {
        // Clears listeners already on the button so a click leads only to OnClick.
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(OnClick);
    }
    public void OnClick()
    {
        // The sound plays before the clicked callback runs.
        _PlayAudio();
        _onClicked?.Invoke(this);
    }

    private void _PlayAudio()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
    }

    /// <summary>
    /// Passes a drag start on this entry to the ScrollRect so the list scrolls. Event data that is
    /// not PointerEventData is passed on as null.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        if (Data != null && _scrollRect != null)
        {
            var eventdata = (eventData as PointerEventData);
            _scrollRect.OnBeginDrag(eventdata);
        }
    }
    /// <summary>
    /// Ends the drag on the ScrollRect under the same conditions as the drag start.
    /// </summary>
    public void OnButtonEndDrag(BaseEventData eventData)
    {
        if (Data != null && _scrollRect != null)
        {
            var eventdata = (eventData as PointerEventData);
            _scrollRect.OnEndDrag(eventdata);
        }
    }
    /// <summary>
    /// Passes wheel scrolling over the entry on to the list.
    /// </summary>
    public void OnButtonScroll(BaseEventData eventData)
    {
        if (Data != null && _scrollRect != null)
        {
            var eventdata = (eventData as PointerEventData);
            _scrollRect.OnScroll(eventdata);
        }
    }
    /// <summary>
    /// Passes each drag movement to the ScrollRect while the entry is bound.
    /// </summary>
    public void OnButtonDrag(BaseEventData eventData)
    {
        if (Data != null && _scrollRect != null)
        {
            var eventdata = (eventData as PointerEventData);
            _scrollRect.OnDrag(eventdata);
        }
    }
    public void Awake()
    {
        // Each widget is found by its path under this object. If a child is renamed or moved, Find
        // returns null and the GetComponent call throws. FreshView and ActiveFrame rely on these
        // fields, so Awake must have run before either is called.
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_Frame = this.gameObject.transform.Find("Anim_Content/Image_Frame").GetComponent<Image>();
        Trans_Selected = this.gameObject.transform.Find("Anim_Content/Trans_Selected").GetComponent<Transform>();
        Image_BG_choose = this.gameObject.transform.Find("Anim_Content/Trans_Selected/Image_BG_choose").GetComponent<Image>();
        Image_FreeMakeMark_Select = this.gameObject.transform.Find("Anim_Content/Trans_Selected/Image_FreeMakeMark_Select").GetComponent<Image>();
        Image_TargetItemNum_Select = this.gameObject.transform.Find("Anim_Content/Trans_Selected/Image_TargetItemNum_Select").GetComponent<Image>();
        Text_TargetItemNum_Select = this.gameObject.transform.Find("Anim_Content/Trans_Selected/Image_TargetItemNum_Select/Text_TargetItemNum_Select").GetComponent<Text>();
        Text_SelectedName = this.gameObject.transform.Find("Anim_Content/Trans_Selected/Text_SelectedName").GetComponent<Text>();
        Image_SelectedStar = this.gameObject.transform.Find("Anim_Content/Trans_Selected/Text_SelectedName/Image_SelectedStar").GetComponent<Image>();
        Trans_UnSelected = this.gameObject.transform.Find("Anim_Content/Trans_UnSelected").GetComponent<Transform>();
        Image_BG_unchoose = this.gameObject.transform.Find("Anim_Content/Trans_UnSelected/Image_BG_unchoose").GetComponent<Image>();
        Image_FreeMakeMark_UnSelect = this.gameObject.transform.Find("Anim_Content/Trans_UnSelected/Image_FreeMakeMark_UnSelect").GetComponent<Image>();
        Image_TargetItemNum_UnSelect = this.gameObject.transform.Find("Anim_Content/Trans_UnSelected/Image_TargetItemNum_UnSelect").GetComponent<Image>();
        Text_TargetItemNum_UnSelect = this.gameObject.transform.Find("Anim_Content/Trans_UnSelected/Image_TargetItemNum_UnSelect/Text_TargetItemNum_UnSelect").GetComponent<Text>();
        Text_UnSelectedName = this.gameObject.transform.Find("Anim_Content/Trans_UnSelected/Text_UnSelectedName").GetComponent<Text>();
        Image_UnSelectedStar = this.gameObject.transform.Find("Anim_Content/Trans_UnSelected/Text_UnSelectedName/Image_UnSelectedStar").GetComponent<Image>();
        Image_Icon = this.gameObject.transform.Find("Anim_Content/Image_Icon").GetComponent<Image>();
        Image_New = this.gameObject.transform.Find("Anim_Content/Image_New").GetComponent<Image>();
        Button_Select = this.gameObject.transform.Find("Anim_Content/Button_Select").GetComponent<Button>();

    }
    //.......上面是自动化生成的代码.......
#pragma warning restore 1998
}
