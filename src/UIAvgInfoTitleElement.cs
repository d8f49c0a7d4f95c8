/*
 * Shows a localized title with a row of cost markers taken from a pool, and fades the title in
 * unless told to skip. Fresh sets the text and then rebuilds the markers through
 * _UpdataCoseDisplay. That rebuild, CaclRectHeight and Clear all send the previous markers back to
 * the pool first, so markers never pile up across refreshes. ElementGroup is fetched from this
 * object on first use when it was not assigned. Awake fills the pool, text and cost-group
 * references by child name.
 */
using System; using System.Collections; using System.Collections.Generic; using System.Linq; using System.Threading.Tasks; using Cysharp.Threading.Tasks; using DG.Tweening; using UnityEngine; using UnityEngine.
UI; using UnityEngine.Rendering.PostProcessing; 
/// <summary>
/// _costEles holds only markers allocated from Pool_ActionCostElement, because Clear recycles every
/// entry into that same pool. CaclRectHeight ignores its text argument: it recycles the markers and
/// returns the rect's current sizeDelta.y.
/// </summary>
public class UIAvgInfoTitleElement: MonoBehaviour, IAvgPreCalc  {  public CanvasGroup ElementGroup;  public int Index;  public List<UnityEngine.
Transform> _costEles = new List<UnityEngine.Transform>();  public FastPrefabPool Pool_ActionCostElement;  public Text Text_TitTxt;  public UnityEngine.
Transform Trans_CostGroup;  void Start() {} void Update() {}  public float CaclRectHeight(string text = default)  {  Clear();  return(base.transform
as RectTransform).sizeDelta.y;} public void SetElementShow(bool isShow)  {if(ElementGroup == null) {ElementGroup = base.transform.GetComponent<
CanvasGroup>(); } if(isShow) {ElementGroup.alpha = 1f; }else {ElementGroup.alpha = 0f; } }  public void SetElementShowState(bool isOldEle){} public void SetElementDir(GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir dir){} public void ClearSpeakAnim(){}
 /// <summary>
 /// With the default costCount of -1, the cost group is hidden. Without skip, alpha starts at 0,
 /// DOFade runs for 0.5 s, and the method waits the same 0.5 s, so the caller resumes only after
 /// the fade.
 /// </summary>
 public async Task Fresh(string contentKey, bool isSkip = false, int costCount = -1)  {if(ElementGroup == null) {ElementGroup = base.transform.GetComponent<
CanvasGroup>(); }  GameHelper.SetLocalization(Text_TitTxt, contentKey);  _UpdataCoseDisplay(costCount);if(! isSkip) {ElementGroup.alpha = 0f;
 // When skipping, alpha jumps straight to 1 and nothing is awaited. _UpdataCoseDisplay clears
 // first, so a call with 3 after an earlier 5 leaves 3 markers, not 8.
 ElementGroup.DOFade(1f, 0.5f);  await new WaitForSeconds(0.5f); }else {ElementGroup.alpha = 1f; } }  private void _UpdataCoseDisplay
(int costCount)  {  Clear();if(costCount <= 0) {Trans_CostGroup.gameObject.SetActive(false);
// For costCount 3, the group is shown and three markers are allocated. Clear recycles them all and
// then empties the list.
return;} Trans_CostGroup.gameObject.SetActive(true);for(int i = 0; i < costCount; i++) {UnityEngine.Transform ob = Pool_ActionCostElement.Alloc<
UnityEngine.Transform>();  _costEles.Add(ob); } }  private void Clear()  {for(int i = 0; i < _costEles.Count; i++) {Pool_ActionCostElement.
Recycle(_costEles[i]); }  _costEles.Clear(); }  public void Awake()  {    this.Pool_ActionCostElement = this.gameObject.transform.Find("Pool_ActionCostElement")
.GetComponent<FastPrefabPool>();    this.Text_TitTxt = this.gameObject.transform.Find("Text_TitTxt").GetComponent<Text>();    this.Trans_CostGroup
 = this.gameObject.transform.Find("Trans_CostGroup").GetComponent<UnityEngine.Transform>(); }  }
