/*
 * Drives one selectable option in a choice list. FreshData resets the highlight, lock and NPC
 * panels. It rebuilds paired normal and grey cost markers, works out the lock state, sets the
 * label, and loads the icon before wiring the button. FreshActionCostState must run before
 * FreshOptLimitShow, because the grey group's visibility depends on how many grey markers were
 * allocated. On pointer enter, UIAvgPanel is told first, even when the option is locked; unless
 * locked, it goes on to show the bound NPC's relation image and notify AvgPresenter. A click sends
 * Data to AvgPresenter, at most once per FreshData and never while locked.
 */
using System; using System.Collections; using System.Collections.Generic; using System.Linq; using System.Threading.Tasks; using Cysharp.Threading.Tasks; using DG.Tweening; using UnityEngine; using UnityEngine.
Events; using UnityEngine.EventSystems; using UnityEngine.UI; 
/// <summary>
/// _actionCostElements and _greyActionCostElements grow together, one grey marker per normal
/// marker, so their counts match. _lockedByOptLimit is set only by FreshOptLimitShow. It stops
/// clicks and presenter notifications. _isOnClick is reset by FreshData and blocks repeat clicks in
/// between.
/// </summary>
public class UIAvgOptionElement: MonoBehaviour  {  public OperationViewData.OptionViewData Data;  private string _showNpcKey;  public bool IsLock;  public bool IsSelect;  private List<UnityEngine.
Transform> _actionCostElements = new List<UnityEngine.Transform>();  private List<UnityEngine.Transform> _greyActionCostElements = new System.
Collections.Generic.List<UnityEngine.Transform>();  private bool _isInit;  public Animator Anim_Self;  private bool _lockedByOptLimit;  private bool
 _isOnClick;  public FastPrefabPool Pool_ActionCostElement;  public FastPrefabPool Pool_GreyActionCostElement;  public UnityEngine.Transform Trans_Content;
  /// <summary>
  /// Trans_Select is the hover highlight that SetSelectState toggles. Image_Select shows the option
  /// icon that FreshButtonActive loads.
  /// </summary>
  public UnityEngine.Transform Trans_Select;  public UnityEngine.Transform Trans_Arrow;  public Image Image_Select;  public UnityEngine.Transform Trans_ActionCost;
  /// <summary>
  /// Trans_OptLimit and Trans_ActionCost_Grey appear only while the option is locked.
  /// ImageSwitch_OptLimitBG uses image 1 when locked and 0 when unlocked. On hover,
  /// ImageSwitch_StateImg uses Trust 1, Normal 0, Fear 2 and Hatred 3.
  /// </summary>
  public UnityEngine.Transform Trans_OptLimit;  public Text Text_ClueLock;  public UnityEngine.Transform Trans_ActionCost_Grey;  public UIImageSwitch
 ImageSwitch_OptLimitBG;  public Image Image_OptLimitIcon;  public UnityEngine.Transform Trans_Lock;  public Text Text_Lock_Tip;  public Image
 Image_ReSort;  public UnityEngine.Transform Trans_NpcInfo;  public Text Text_RoleName;  public Image Image_HeadIcon;  public UIImageSwitch ImageSwitch_StateImg;
  /// <summary>
  /// _Init only sets the flag on its first call; later calls return at once. Button_Click's
  /// listeners are replaced on every FreshData.
  /// </summary>
  public Text Text_InfoTxt;  public Text Text_Select;  public Button Button_Click;  private void _Init()  {  if(_isInit) {return;}  _isInit = true;}
 private void _ClearActionCostElements()  {  if(_actionCostElements != null&&_actionCostElements.Count > 0) {_actionCostElements.ForEach(o =>
 {Pool_ActionCostElement.Recycle(o); });  _actionCostElements.Clear(); }  if(_greyActionCostElements != null&&_greyActionCostElements.Count > 
0) {_greyActionCostElements.ForEach(o => {Pool_GreyActionCostElement.Recycle(o); });  _greyActionCostElements.Clear(); } }  public async Task
 FreshData(OperationViewData.OptionViewData data)  {  _Init();  Data = data;  _showNpcKey = data.BindNpcKey;  Trans_Select.gameObject.SetActive(
false);  Trans_Lock.gameObject.SetActive(false);  Trans_NpcInfo.gameObject.SetActive(false);  _isOnClick = false;  FreshActionCostState();
  // Listeners are removed before the awaited icon load and OnClickElement is added back only after
  // it. Clicks during loading do nothing, and handlers don't pile up when the element is reused.
  // An empty icon key gets a default chosen by AvgPresenterHelper.IsAvgMode, and that default is
  // written back into Data.OptionIcon. The loaded sprite is assigned in the load callback.
  FreshOptLimitShow();  SetSelectState(false);string s = data.OptionNameKey.GetValue();  SetButtonText(s);  IsLock = false;  Button_Click.gameObject.SetActive(
true);  Button_Click.onClick.RemoveAllListeners();  await FreshButtonActive();  Button_Click.onClick.AddListener(OnClickElement); }  public
 async Task FreshButtonActive()  {  Image_Select.gameObject.SetActive(true);if(string.IsNullOrEmpty(Data.OptionIcon.Key)) {if(AvgPresenterHelper.
IsAvgMode) {Data.OptionIcon.Key = "optionPanel_actionMark"; }else {Data.OptionIcon.Key = "optionPanel_chatMark"; } }await ResourceLibraryHelper.GetResLoad
(Data.OptionIcon,o => {Image_Select.sprite = o; }); }  public void SetButtonText(string tarStr)  {if(tarStr.Contains("|")) {string[]strs = tarStr.Split('|');
// A label containing "|" is split. With exactly two parts, both go to GameHelper.SetLocalization:
// "a|b" gives strs[0]="a" and strs[1]="b". "a|b|c" sets nothing and returns, so the old text
// stays. FreshActionCostState uses Data.ActionCost.ActionCost only when MapContent exists, its
// rule check passes, and the optional callback returns true (true when absent); otherwise the
// count is 0.
if(strs.Length == 2) {GameHelper.SetLocalization(Text_Select, strs[0], strs[1]); }return; }  Text_Select.text = tarStr; }  public void SetSelectState(bool
 isSelect)  {Trans_Select.gameObject.SetActive(isSelect); }  public void FreshActionCostState()  {_ClearActionCostElements();Trans_ActionCost.
gameObject.SetActive(false);if(Data != null&&Data.ActionCost != null) {var tarCondition = true;if(Data.CanTriggerActionCostCallback != null) {tarCondition = 
Data.CanTriggerActionCostCallback();}  int tarCount = 0;if(BattleHelper.MapContent != null&&BattleHelper.MapContent.CheckCanTriggerRuleModuleActionCost(Data
.ActionCost)&&tarCondition) {tarCount = Data.ActionCost.ActionCost; }if(tarCount > 0) {Trans_ActionCost.gameObject.SetActive(true);for(int i
 = 0; i < tarCount; i++) {UnityEngine.Transform ob = Pool_ActionCostElement.Alloc<UnityEngine.Transform>();  _actionCostElements.Add(ob);
  // With an ActionCost of 2 and all checks passing, two normal and two grey markers are allocated.
  // FreshOptLimitShow hides everything, then uses Data.CheckLock to decide visibility. Non-null
  // icons show the background whether locked or not. The lock text is the option's own name key
  // when UseNormalLocOnLocked is set, and a fixed key otherwise.
  var greyOb = Pool_GreyActionCostElement.Alloc<UnityEngine.Transform>();  _greyActionCostElements.Add(greyOb); } } } }  public void FreshOptLimitShow()
  {  _lockedByOptLimit = false;  Trans_OptLimit.gameObject.SetActive(false);  ImageSwitch_OptLimitBG.gameObject.SetActive(false);  Trans_ActionCost_Grey.
gameObject.SetActive(false);if(Data!= null) {var isOptLimit = Data.CheckLock();  Text_Select.gameObject.SetActive(!isOptLimit);  _lockedByOptLimit
 = isOptLimit;  Trans_OptLimit.gameObject.SetActive(isOptLimit);  ImageSwitch_OptLimitBG.gameObject.SetActive(isOptLimit);  Trans_ActionCost_Grey.
gameObject.SetActive(_greyActionCostElements.Count > 0);var icon = Data.GetOptLimitIcon();if(icon != null) {ImageSwitch_OptLimitBG.gameObject.SetActive(
true);  ImageSwitch_OptLimitBG.SetImage(isOptLimit ? 1 : 0);  Image_OptLimitIcon.sprite = icon; }if(Data.UseNormalLocOnLocked) {GameHelper.SetLocalization
(Text_ClueLock, Data.OptionNameKey.KeyData, Data.OptionNameKey.Params);return; }  GameHelper.SetLocalization(Text_ClueLock, "选项未解锁"); } }  public
 void OnPointEnter(BaseEventData eventData)  {PrefabSingleton<UIAvgPanel>.Instance.ActiveOptElmentSelect(this);if(_lockedByOptLimit) {return;}if(!string.IsNullOrEmpty
(_showNpcKey)) {var model = BattleHelper.GetTarNpcModel(_showNpcKey);  if(model != null) {switch (model.CurrentRecordData.RelationState.State) 
{case ERelationState.Trust:ImageSwitch_StateImg.SetImage(1);  break; case ERelationState.Normal:ImageSwitch_StateImg.SetImage(0);  break; case 
ERelationState.Fear:ImageSwitch_StateImg.SetImage(2);  break; case ERelationState.Hatred:ImageSwitch_StateImg.SetImage(3);  break; } }Trans_NpcInfo.
gameObject.SetActive(true); }MonoSingleton<AvgPresenter>.Instance.OnBtnElementPointerEnter(this); }  public void OnPointExit(BaseEventData eventData)  {SetSelectState(
false);  Trans_NpcInfo.gameObject.SetActive(false);if(_lockedByOptLimit) {return;}MonoSingleton<AvgPresenter>.Instance.OnBtnElementPointerExit(this); }  public
 async void OnClickElement()  {if(_lockedByOptLimit) {return;}if(_isOnClick) {return;}  _isOnClick = true;  SetSelectState(false);  Trans_NpcInfo.
gameObject.SetActive(false);await MonoSingleton<AvgPresenter>.Instance.OnClickBtnElement(Data); }  public void Awake()  {    this.Pool_ActionCostElement = 
this.gameObject.transform.Find("Pool_ActionCostElement").GetComponent<FastPrefabPool>();    this.Pool_GreyActionCostElement = this.gameObject.transform
.Find("Pool_GreyActionCostElement").GetComponent<FastPrefabPool>();    this.Trans_Content = this.gameObject.transform.Find("Trans_Content").GetComponent
<UnityEngine.Transform>();    this.Trans_Select = this.gameObject.transform.Find("Trans_Content/Trans_Select").GetComponent<UnityEngine.Transform>();
    // Paths are relative to this object. Trans_Arrow sits under Trans_Select, so hiding the
    // highlight hides the arrow too.
    this.Trans_Arrow = this.gameObject.transform.Find("Trans_Content/Trans_Select/Trans_Arrow").GetComponent<UnityEngine.Transform>();    this.Image_Select
 = this.gameObject.transform.Find("Trans_Content/Image_Select").GetComponent<Image>();    this.Trans_ActionCost = this.gameObject.transform.Find
("Trans_Content/Trans_ActionCost").GetComponent<UnityEngine.Transform>();    this.Trans_OptLimit = this.gameObject.transform.Find("Trans_Content/Trans_OptLimit")
.GetComponent<UnityEngine.Transform>();    this.Text_ClueLock = this.gameObject.transform.Find("Trans_Content/Trans_OptLimit/Text_ClueLock").GetComponent
<Text>();    this.Trans_ActionCost_Grey = this.gameObject.transform.Find("Trans_Content/Trans_OptLimit/Trans_ActionCost_Grey").GetComponent<UnityEngine.
Transform>();    this.ImageSwitch_OptLimitBG = this.gameObject.transform.Find("Trans_Content/ImageSwitch_OptLimitBG").GetComponent<UIImageSwitch>();
    // Image_OptLimitIcon is a child of ImageSwitch_OptLimitBG, so it is visible only while that
    // background is active.
    this.Image_OptLimitIcon = this.gameObject.transform.Find("Trans_Content/ImageSwitch_OptLimitBG/Image_OptLimitIcon").GetComponent<Image>();    this.Trans_Lock
 = this.gameObject.transform.Find("Trans_Content/Trans_Lock").GetComponent<UnityEngine.Transform>();    this.Text_Lock_Tip = this.gameObject.transform.Find
("Trans_Content/Text_Lock_Tip").GetComponent<Text>();    this.Image_ReSort = this.gameObject.transform.Find("Trans_Content/Image_ReSort").GetComponent<Image>();
    // The name, head icon, state image and info text all sit under Trans_NpcInfo, so toggling that
    // single node shows or hides them together. Text_Select and Button_Click are direct children,
    // outside Trans_Content.
    this.Trans_NpcInfo = this.gameObject.transform.Find("Trans_Content/Trans_NpcInfo").GetComponent<UnityEngine.Transform>();    this.Text_RoleName
 = this.gameObject.transform.Find("Trans_Content/Trans_NpcInfo/ImageInfoBg/Text_RoleName").GetComponent<Text>();    this.Image_HeadIcon = this.gameObject
.transform.Find("Trans_Content/Trans_NpcInfo/ImageInfoBg/Image_HeadIcon").GetComponent<Image>();    this.ImageSwitch_StateImg = this.gameObject.transform
.Find("Trans_Content/Trans_NpcInfo/ImageInfoBg/ImageSwitch_StateImg").GetComponent<UIImageSwitch>();    this.Text_InfoTxt = this.gameObject.transform.Find
("Trans_Content/Trans_NpcInfo/ImageInfoBg/Text_InfoTxt").GetComponent<Text>();    this.Text_Select = this.gameObject.transform.Find("Text_Select").
GetComponent<Text>();    this.Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<Button>(); }  }
