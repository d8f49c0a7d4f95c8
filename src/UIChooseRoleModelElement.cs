/// <summary>
/// One slot in the character-creation model list. Fresh shows a placeholder for a null entry, or
/// the entry's head icon loaded asynchronously. Clicking a filled slot plays the button sound,
/// hands this element to UICreateCharacterPanel and marks it selected. Hover and selection both ask
/// the panel to highlight it, and drag and scroll events go to the panel's model scroll view.
/// </summary>
public class UIChooseRoleModelElement : UnityEngine.MonoBehaviour
{
  public CharacterCreationData Data;
  private UnityEngine.UI.ScrollRect _scrollRect;
  public UnityEngine.UI.Image Image_BG;
  public UnityEngine.UI.Image Image_Null;
  public UnityEngine.Transform Trans_Select;
  public UnityEngine.UI.Image Image_Select;
  public UnityEngine.UI.Image Image_HeadIcon;
  public UnityEngine.UI.Button Button_Click;
  public UnityEngine.UI.Image Image_Frame;

  /// <summary>
  /// Being async void, this returns at the first await, before the icon is set, and callers cannot
  /// wait for it. The scroll view is fetched before the null check, so empty slots forward drags
  /// too.
  /// </summary>
  public async void Fresh(CharacterCreationData data)
  {
    this.Button_Click.onClick.RemoveAllListeners();
    this.Button_Click.onClick.AddListener((UnityEngine.Events.UnityAction) (() =>
    {
      PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
      this.OnClick();
    }));
    this.Data = data;
    // The background and icon show for a real entry, and Image_Null only for a null one.
    this.Image_BG.enabled = data != null;
    this.Image_Null.enabled = data == null;
    this.Image_HeadIcon.enabled = data != null;
    this._scrollRect = PrefabSingleton<UICreateCharacterPanel>.Instance.ScrollView_RoleModel;
    if (data == null)
      return;
    UnityEngine.Sprite loadSpr = (UnityEngine.Sprite) null;
    if (this.Data != null && this.Data.HeadIconReferenece != null)
    {
      // The loader reports the sprite through the callback. The image is sized to the sprite's
      // rect, and it is hidden if nothing loaded.
      await ResourceLibraryHelper.GetResLoad(this.Data.HeadIconReferenece, (UnityEngine.Events.UnityAction<UnityEngine.Sprite>) (o => loadSpr = o));
      if ((UnityEngine.Object) loadSpr != (UnityEngine.Object) null)
        this.Image_HeadIcon.rectTransform.sizeDelta = loadSpr.rect.size;
      this.Image_HeadIcon.sprite = loadSpr;
      this.Image_HeadIcon.enabled = (UnityEngine.Object) loadSpr != (UnityEngine.Object) null;
    }
  }

  /// <summary>
  /// Empty slots ignore clicks. The panel is told before the selected state is shown.
  /// </summary>
  public void OnClick()
  {
    if (this.Data == null)
      return;
    PrefabSingleton<UICreateCharacterPanel>.Instance.SetModelAndHead(this);
    this.SetSelectState(true);
  }

  public void SetSelectState(bool isSelect)
  {
    this.Trans_Select.gameObject.SetActive(true);
    this.Image_Select.enabled = isSelect;
  }

  public void Selected()
  {
    PrefabSingleton<UICreateCharacterPanel>.Instance.ActiveRoleModelElement(this);
  }

  public void OnPointEnter()
  {
    PrefabSingleton<UICreateCharacterPanel>.Instance.ActiveRoleModelElement(this);
  }

  public void ActiveFrame(bool active) => this.Image_Frame.gameObject.SetActive(active);

  /// <summary>
  /// Each forwarder does nothing until Fresh has fetched the scroll view.
  /// </summary>
  public void OnButtonBeginDrag(UnityEngine.EventSystems.BaseEventData eventData)
  {
    if (this._scrollRect == null)
      return;
    this._scrollRect.OnBeginDrag(eventData as UnityEngine.EventSystems.PointerEventData);
  }

  public void OnButtonEndDrag(UnityEngine.EventSystems.BaseEventData eventData)
  {
    if (this._scrollRect == null)
      return;
    this._scrollRect.OnEndDrag(eventData as UnityEngine.EventSystems.PointerEventData);
  }

  public void OnButtonScroll(UnityEngine.EventSystems.BaseEventData eventData)
  {
    if (this._scrollRect == null)
      return;
    this._scrollRect.OnScroll(eventData as UnityEngine.EventSystems.PointerEventData);
  }

  public void OnButtonDrag(UnityEngine.EventSystems.BaseEventData eventData)
  {
    if (this._scrollRect == null)
      return;
    this._scrollRect.OnDrag(eventData as UnityEngine.EventSystems.PointerEventData);
  }

  /// <summary>
  /// Every child path, including the icon under Mask, must exist under this object.
  /// </summary>
  public void Awake()
  {
    this.Image_BG = this.gameObject.transform.Find("Image_BG").GetComponent<UnityEngine.UI.Image>();
    this.Image_Null = this.gameObject.transform.Find("Image_Null").GetComponent<UnityEngine.UI.Image>();
    this.Trans_Select = this.gameObject.transform.Find("Trans_Select").GetComponent<UnityEngine.Transform>();
    this.Image_Select = this.gameObject.transform.Find("Trans_Select/Image_Select").GetComponent<UnityEngine.UI.Image>();
    this.Image_HeadIcon = this.gameObject.transform.Find("Mask/Image_HeadIcon").GetComponent<UnityEngine.UI.Image>();
    this.Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
    this.Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<UnityEngine.UI.Image>();
  }
}
