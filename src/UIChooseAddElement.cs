/// <summary>
/// Shows one choosable entry in the interlude panel, built from a vacation config, a study config
/// or a dynamic trait. Each Fresh overload clears the previous source through _Init, stores the new
/// one with the role and scroll view, and rebinds the click to the panel. It then derives a cost
/// record, _curExtra, which UpdataCustomDisplay turns into gold, time and space-point badges,
/// reddening any cost the role cannot pay. UpdateDisplay replays the stored source, and
/// SetSelctState recolors the texts before redrawing the costs so the red marks survive selection
/// changes. Drag and scroll over the button pass on to the ScrollRect.
/// </summary>
public class UIChooseAddElement : UnityEngine.MonoBehaviour
{
  public UnityEngine.Color32 DefaultColor;
  public MOD.InterludeVacationConfig vacatData;
  public MOD.InterludeStudyConfig studyData;
  public MOD_Dynamic_Trait SpecTrait;
  public HeroRoleData EleRole;
  /// <summary>
  /// Cost kept for later redraws. It is null when the source has no cost or the trait config is
  /// missing, and then the badges keep whatever visibility they already had.
  /// </summary>
  private MOD.InterludeExtraData _curExtra;
  private UnityEngine.UI.ScrollRect _scrollRect;
  /// <summary>
  /// Last value given to SetSelctState. UpdateDisplay re-applies it because _Init hides the
  /// selection background.
  /// </summary>
  private bool _isSelect;
  public UnityEngine.UI.Image Image_SelectBg;
  public UnityEngine.UI.Image Image_Frame;
  public UnityEngine.UI.Text Text_Title;
  public UnityEngine.Transform Trans_TokenGroup;
  public UnityEngine.Transform Trans_GoldTrans;
  public UnityEngine.UI.Text Text_GoldTxt;
  public UnityEngine.Transform Trans_TimeTrs;
  public UnityEngine.UI.Text Text_TimeTxt;
  public UnityEngine.Transform Trans_PointTrs;
  public UnityEngine.UI.Text Text_TransPoint;
  public UnityEngine.UI.Image Image_SelectFrame;
  public UnityEngine.UI.Button Button_Click;
  public UnityEngine.UI.Image Image_ExtraLine;
  /// <summary>
  /// The vacation cost is shown as configured, with no career discount. _Init runs first, so no
  /// other source survives and repeated calls do not stack click listeners.
  /// </summary>
  public void Fresh(MOD.InterludeVacationConfig vactConfig, HeroRoleData tarRole, UnityEngine.UI.ScrollRect tarScroll)
  {
    this._Init();
    this.vacatData = vactConfig;
    this.EleRole = tarRole;
    this._scrollRect = tarScroll;
    this.Button_Click.onClick.AddListener((UnityEngine.Events.UnityAction) (() => this.OnClickElement()));
    GameHelper.SetLocalization(this.Text_Title, (LocalizationKeyData) this.vacatData.TitleTxt);
    this._curExtra = this.vacatData.Consume;
    if (this._curExtra == null)
      return;
    this.UpdataCustomDisplay(this.vacatData.Consume, this.EleRole);
  }

  /// <summary>
  /// The first discount entry whose CareerId equals the role's ProfessionId replaces the gold cost
  /// rather than subtracting from it. Example: Consume gold 100 and an entry of 60 for the role's
  /// career gives a shown and stored gold of 60, with time and space points copied unchanged.
  /// </summary>
  public void Fresh(MOD.InterludeStudyConfig studyConfig, HeroRoleData tarRole, UnityEngine.UI.ScrollRect tarScroll)
  {
    this._Init();
    this.EleRole = tarRole;
    this.studyData = studyConfig;
    this._scrollRect = tarScroll;
    this.Button_Click.onClick.AddListener((UnityEngine.Events.UnityAction) (() => this.OnClickElement()));
    GameHelper.SetLocalization(this.Text_Title, (LocalizationKeyData) this.studyData.TitleTxt);
    this._curExtra = studyConfig.Consume;
    if (this._curExtra == null)
      return;
    System.Collections.Generic.List<MOD.InterludeCareerDiscount> discounts = studyConfig.discounts;
    int discountGold = 0;
    bool hasDiscount = false;
    // Stops at the first match, so a later entry for the same career is ignored.
    for (int index = 0; index < discounts.Count; ++index)
    {
      MOD.InterludeCareerDiscount interludeCareerDiscount = discounts[index];
      if (interludeCareerDiscount.CareerId == tarRole.ProfessionId)
      {
        discountGold = interludeCareerDiscount.Discount;
        hasDiscount = true;
        break;
      }
    }
    // The discounted cost goes into a new record, so the config's own Consume is not altered.
    // Without a match, the config's record is used as is.
    MOD.InterludeExtraData extraData = new MOD.InterludeExtraData();
    if (hasDiscount)
    {
      extraData.InterludeTime = this._curExtra.InterludeTime;
      extraData.SpaceTimePoint = this._curExtra.SpaceTimePoint;
      // A discount of 0 gives gold 0, and UpdataCustomDisplay then hides the gold badge.
      extraData.Gold = discountGold;
      this._curExtra = extraData;
    }
    else
      extraData = this._curExtra;
    this.UpdataCustomDisplay(extraData, this.EleRole);
  }

  /// <summary>
  /// Shows the cost of switching the trait's state: Wake uses ActiveToHideCustom and any other
  /// state uses HideToActiveCustom. If Config is missing, an error is logged and nothing else is
  /// drawn, leaving _curExtra null.
  /// </summary>
  public void Fresh(MOD_Dynamic_Trait data, HeroRoleData tarRole, UnityEngine.UI.ScrollRect tarScroll)
  {
    this._Init();
    this.EleRole = tarRole;
    this.Button_Click.onClick.AddListener((UnityEngine.Events.UnityAction) (() => this.OnClickElement()));
    this.SpecTrait = data;
    this._scrollRect = tarScroll;
    MOD.TraitData config = data.Config;
    if (config == null)
    {
      UnityEngine.Debug.LogError((object) "特质配置为空");
    }
    else
    {
      GameHelper.SetLocalization(this.Text_Title, (LocalizationKeyData) config.Localization_Name);
      // A role holding this trait pays the configured gold, no interlude time and half the space
      // points rounded up, so 5 becomes 3 and 4 becomes 2. The result goes into a new record and
      // leaves the config untouched.
      if (tarRole != null && tarRole.Role != null && TraitHelper.HaveTrait(tarRole.Role, GameConstants.HIDE_BY_DAY_AND_COMEOUT_BY_NIGHT_TRAIT_ID))
      {
        this._curExtra = new MOD.InterludeExtraData();
        if (data.CurrentState == ETraitState.Wake)
        {
          this._curExtra.Gold = config.ActiveToHideCustom.Gold;
          this._curExtra.InterludeTime = 0;
          this._curExtra.SpaceTimePoint = UnityEngine.Mathf.CeilToInt((float) config.ActiveToHideCustom.SpaceTimePoint * 0.5f);
        }
        else
        {
          this._curExtra.Gold = config.HideToActiveCustom.Gold;
          this._curExtra.InterludeTime = 0;
          this._curExtra.SpaceTimePoint = UnityEngine.Mathf.CeilToInt((float) config.HideToActiveCustom.SpaceTimePoint * 0.5f);
        }
      }
      else if (data.CurrentState == ETraitState.Wake)
        this._curExtra = config.ActiveToHideCustom;
      else
        this._curExtra = config.HideToActiveCustom;
      if (this._curExtra == null)
        return;
      this.UpdataCustomDisplay(this._curExtra, this.EleRole);
    }
  }

  /// <summary>
  /// Every Fresh clears the other two sources through _Init, so at most one of these checks finds
  /// data. A null role leaves the element untouched. The selection state is applied last because
  /// _Init hid the selection background.
  /// </summary>
  public void UpdateDisplay()
  {
    if (this.EleRole == null)
      return;
    if (this.vacatData != null)
      this.Fresh(this.vacatData, this.EleRole, this._scrollRect);
    if (this.studyData != null)
      this.Fresh(this.studyData, this.EleRole, this._scrollRect);
    if (this.SpecTrait != null)
      this.Fresh(this.SpecTrait, this.EleRole, this._scrollRect);
    this.SetSelctState(this._isSelect);
  }

  /// <summary>
  /// Must be called after Fresh, since _Init hides the line again.
  /// </summary>
  public void ShowExtraLine() => this.Image_ExtraLine.gameObject.SetActive(true);

  /// <summary>
  /// Hides the selection background, frame and extra line, drops all click listeners, and forgets
  /// every source and cost. It does not reset the role, the scroll view or the text colors.
  /// </summary>
  private void _Init()
  {
    this.Image_SelectBg.gameObject.SetActive(false);
    this.Image_SelectFrame.gameObject.SetActive(false);
    this.Image_ExtraLine.gameObject.SetActive(false);
    this.Button_Click.onClick.RemoveAllListeners();
    this.vacatData = (MOD.InterludeVacationConfig) null;
    this.studyData = (MOD.InterludeStudyConfig) null;
    this.SpecTrait = (MOD_Dynamic_Trait) null;
    this._curExtra = (MOD.InterludeExtraData) null;
  }

  /// <summary>
  /// Each badge appears only for a positive amount, and gold never appears for a PartnerRoleData.
  /// Gold is checked against the role's Gold, time against its InterludeTimePoint, and space points
  /// against the HallWorld singleton. Any shortfall turns that text red, and nothing here turns it
  /// back, so colors return to normal only through SetSelctState.
  /// </summary>
  public void UpdataCustomDisplay(
    MOD.InterludeExtraData extraData,
    HeroRoleData selectRole)
  {
    if (selectRole is PartnerRoleData)
      this.Trans_GoldTrans.gameObject.SetActive(false);
    else if (extraData.Gold > 0)
    {
      this.Trans_GoldTrans.gameObject.SetActive(true);
      this.Text_GoldTxt.text = extraData.Gold.ToString();
      if (selectRole.Gold < extraData.Gold)
        this.SetTxtRedColor(this.Text_GoldTxt);
    }
    else
      this.Trans_GoldTrans.gameObject.SetActive(false);
    if (extraData.InterludeTime > 0)
    {
      this.Trans_TimeTrs.gameObject.SetActive(true);
      this.Text_TimeTxt.text = extraData.InterludeTime.ToString();
      if (selectRole.InterludeTimePoint < extraData.InterludeTime)
        this.SetTxtRedColor(this.Text_TimeTxt);
    }
    else
      this.Trans_TimeTrs.gameObject.SetActive(false);
    if (extraData.SpaceTimePoint > 0)
    {
      this.Trans_PointTrs.gameObject.SetActive(true);
      this.Text_TransPoint.text = extraData.SpaceTimePoint.ToString();
      if (Singleton<HallWorld>.Instance.GetSpacePoint() < extraData.SpaceTimePoint)
      {
        this.SetTxtRedColor(this.Text_TransPoint);
      }
    }
    else
      this.Trans_PointTrs.gameObject.SetActive(false);
  }

  private void SetTxtRedColor(UnityEngine.UI.Text tarText) => tarText.color = UnityEngine.Color.red;

  public void OnClickElement()
  {
    PrefabSingleton<UIInterludePanel>.Instance.OnClickChooseAddEle(this);
  }

  /// <summary>
  /// Selected texts turn white and unselected ones take DefaultColor. The cost redraw must come
  /// after this recolor so that unaffordable amounts end up red again.
  /// </summary>
  public void SetSelctState(bool isSelect)
  {
    this._isSelect = isSelect;
    this.Image_SelectBg.gameObject.SetActive(isSelect);
    if (!isSelect)
    {
      this.Text_GoldTxt.color = (UnityEngine.Color) this.DefaultColor;
      this.Text_TransPoint.color = (UnityEngine.Color) this.DefaultColor;
      this.Text_TimeTxt.color = (UnityEngine.Color) this.DefaultColor;
      this.Text_Title.color = (UnityEngine.Color) this.DefaultColor;
    }
    else
    {
      this.Text_GoldTxt.color = UnityEngine.Color.white;
      this.Text_TransPoint.color = UnityEngine.Color.white;
      this.Text_TimeTxt.color = UnityEngine.Color.white;
      this.Text_Title.color = UnityEngine.Color.white;
    }
    if (this._curExtra == null)
      return;
    this.UpdataCustomDisplay(this._curExtra, this.EleRole);
  }

  public void ActiveFrame(bool active) => this.Image_SelectFrame.gameObject.SetActive(active);

  public void OnSelected() => PrefabSingleton<UIInterludePanel>.Instance.ActiveAddElementFrame(this);

  /// <summary>
  /// The button sits over the scroll view and takes its pointer events. These forwarders hand drags
  /// and scrolls to the ScrollRect stored by Fresh, so the list still scrolls, and they need Fresh
  /// to have run first.
  /// </summary>
  public void OnButtonBeginDrag(UnityEngine.EventSystems.BaseEventData eventData) => this._scrollRect.OnBeginDrag(eventData as UnityEngine.EventSystems.PointerEventData);

  public void OnButtonEndDrag(UnityEngine.EventSystems.BaseEventData eventData) => this._scrollRect.OnEndDrag(eventData as UnityEngine.EventSystems.PointerEventData);

  public void OnButtonScroll(UnityEngine.EventSystems.BaseEventData eventData) => this._scrollRect.OnScroll(eventData as UnityEngine.EventSystems.PointerEventData);

  public void OnButtonDrag(UnityEngine.EventSystems.BaseEventData eventData) => this._scrollRect.OnDrag(eventData as UnityEngine.EventSystems.PointerEventData);

  /// <summary>
  /// Looks up each widget by its child path and replaces any reference set in the inspector. A
  /// missing path fails on a null Transform.
  /// </summary>
  public void Awake()
  {
    this.Image_SelectBg = this.gameObject.transform.Find("Image_SelectBg").GetComponent<UnityEngine.UI.Image>();
    this.Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<UnityEngine.UI.Image>();
    this.Text_Title = this.gameObject.transform.Find("Text_Title").GetComponent<UnityEngine.UI.Text>();
    this.Trans_TokenGroup = this.gameObject.transform.Find("Trans_TokenGroup").GetComponent<UnityEngine.Transform>();
    this.Trans_GoldTrans = this.gameObject.transform.Find("Trans_TokenGroup/Trans_GoldTrans").GetComponent<UnityEngine.Transform>();
    this.Text_GoldTxt = this.gameObject.transform.Find("Trans_TokenGroup/Trans_GoldTrans/Text_GoldTxt").GetComponent<UnityEngine.UI.Text>();
    this.Trans_TimeTrs = this.gameObject.transform.Find("Trans_TokenGroup/Trans_TimeTrs").GetComponent<UnityEngine.Transform>();
    this.Text_TimeTxt = this.gameObject.transform.Find("Trans_TokenGroup/Trans_TimeTrs/Text_TimeTxt").GetComponent<UnityEngine.UI.Text>();
    this.Trans_PointTrs = this.gameObject.transform.Find("Trans_TokenGroup/Trans_PointTrs").GetComponent<UnityEngine.Transform>();
    this.Text_TransPoint = this.gameObject.transform.Find("Trans_TokenGroup/Trans_PointTrs/Text_TransPoint").GetComponent<UnityEngine.UI.Text>();
    this.Image_SelectFrame = this.gameObject.transform.Find("Image_SelectFrame").GetComponent<UnityEngine.UI.Image>();
    this.Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
    this.Image_ExtraLine = this.gameObject.transform.Find("Image_ExtraLine").GetComponent<UnityEngine.UI.Image>();
  }

  public UIChooseAddElement() => this.DefaultColor = new UnityEngine.Color32((byte) 55, (byte) 40, (byte) 28, byte.MaxValue);
}
