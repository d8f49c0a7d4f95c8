/*
 * Shows one label in a record list for a trait, magic skill, clue or achievement. Each Fresh*
 * method hides the frame and the selection image before setting the text. The trait, clue and
 * achievement versions also keep their source so ActiveDes can later show a description; the magic
 * version keeps none. The stored sources stay until Clear resets them.
 */
using System; using System.Collections; using System.Collections.Generic; using System.Linq; using System.Threading.Tasks; using Cysharp.
Threading.Tasks; using DG.Tweening; using UnityEngine; using UnityEngine.UI; 
public class UIAvgRecordTipElement: MonoBehaviour  {  private MOD.TraitData _traitData;  private LocalizationKeyData _clueDes;  private MOD.
AchievementData _achieveData;  public Text Text_TipText;  public Image Image_SelectImg;  public Button Button_Tip;  public Image Image_Frame;
  /// <summary>
  /// _traitData is stored even when the lookup returns null. The label is set only when a trait is
  /// found.
  /// </summary>
  public void FreshTrait(int traitId)  {ActiveFrame(false);SetSelectState(false);  var data=Singleton<ResManager>.Instance.TraitFactory.Find(traitId);
  // FreshMagic looks a skill up by Id with a predicate and leaves the text unchanged when none
  // matches. FreshClue stores only the description key, for ActiveDes.
  _traitData = data;if(_traitData != null) {GameHelper.SetLocalization(Text_TipText, data.Localization_Name); } }  public void FreshMagic(int magicId)
  {  ActiveFrame(false);  SetSelectState(false);  var data = Singleton<ResManager>.Instance.MagicSkillData.Find(o =>o.Id == magicId);if(data!= 
null) {GameHelper.SetLocalization(Text_TipText, data.Name); } }  public void FreshClue(LocalizationKeyData clueNameKeyData, LocalizationKeyData
 des)  {ActiveFrame(false);  SetSelectState(false);  GameHelper.SetLocalization(Text_TipText, clueNameKeyData);  _clueDes = des; }  public void
 FreshAchieve(int achieveId)  {ActiveFrame(false);  SetSelectState(false);var data=Singleton<ResManager>.Instance.AchievementFactory.Find(achieveId);
  // Clear nulls all three stored sources, so _GetDes returns "" until another Fresh* call sets
  // one.
  _achieveData = data;GameHelper.SetLocalization(Text_TipText, data.Name); }  public void SetSelectState(bool isShow)  {Image_SelectImg.gameObject.
SetActive(isShow); }  public void ActiveFrame(bool active)  {Image_Frame.gameObject.SetActive(active); }  public void Clear()  {  _traitData
 = null;  _achieveData = null;  _clueDes = null; }

/// <summary>
/// The text goes into a LocalizationGlobalKeyData as raw InputText, and an empty
/// LocalizationKeyData is the title. Nothing opens when _GetDes returns empty. The offset is 30
/// right and 10 up.
/// </summary>
public void ActiveDes(bool active)
{if(!active) {PrefabSingleton<UIDetailedTipPanel>.Instance.Close();return;}  Vector3 nPos = new Vector3(this.transform.position.x+30,this.transform.
position.y+10,this.transform.position.z);string text = _GetDes();if(!String.IsNullOrEmpty(text)) {var data = new LocalizationGlobalKeyData(){ InputText
 = text };PrefabSingleton<UIDetailedTipPanel>.Instance.Open(data, nPos, new LocalizationKeyData ());}}

/// <summary>
/// Sources are checked in a fixed order: achievement, then clue, then trait. If both an achievement
/// and a clue are stored, the achievement text wins. A trait whose description is null or has empty
/// InputText gives "".
/// </summary>
private string _GetDes()  {if(_achieveData != null) {return _achieveData.Des.GetValue(); }if(_clueDes != null) {return _clueDes.GetValue();
 }if(_traitData != null) {if(_traitData.Localization_Des == null || String.IsNullOrEmpty(_traitData.Localization_Des.InputText)) {return"";
 }return _traitData.Localization_Des.GetValue(); }return""; }  public void Awake()  {    this.Text_TipText = this.gameObject.transform.Find("Text_TipText")
.GetComponent<Text>();    this.Image_SelectImg = this.gameObject.transform.Find("Image_SelectImg").GetComponent<Image>();    this.Button_Tip
 = this.gameObject.transform.Find("Button_Tip").GetComponent<Button>();    this.Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<
Image>(); }  }
