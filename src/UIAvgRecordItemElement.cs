/*
 * Fills one item slot in a record grid from an item id. Fresh hides the frame. For a positive id
 * it enables navigation, shows the icon and looks up the item. It awaits the icon load and then
 * assigns the sprite, which is null if the item isn't found. FrestEmpty hides the icon and
 * disables navigation. ActiveDes opens or closes a shared tip panel using the stored item's text.
 */
using System; using System.Collections; using System.Collections.Generic; using System.Linq; using System.Threading.Tasks; using Cysharp.
Threading.Tasks; using DG.Tweening; using UnityEngine; using UnityEngine.UI; 
/// <summary>
/// Data is replaced on every positive-id Fresh, even with null when the lookup fails. For an id of
/// 0 or less, only the frame is hidden, so the icon and navigation keep their earlier state.
/// </summary>
public class UIAvgRecordItemElement: MonoBehaviour  {  public MOD.ItemData Data;  public Button Button_Click;  public Image Image_NormalBG;  public
 Image Image_EmptyBG;  public Image Image_SelectBG;  public Image Image_Icon;  public Image Image_Mask;  public Image Image_Frame;  public async
 Task Fresh(int itemId)  {ActiveFrame(false);if(itemId <= 0) {return;}BattleHelper.EnableNavigation(Button_Click, true);  Image_Icon.gameObject.
SetActive(true);  Sprite rsSprite = null;  var data = Singleton<ResManager>.Instance.ItemFactory.Find(itemId);  Data = data;if(data != null) 
{await ResourceLibraryHelper.GetResLoad(data.IconPathReference,o => {rsSprite = o; }); }  Image_Icon.sprite = rsSprite; }  public void FrestEmpty()
  {  Image_Icon.gameObject.SetActive(false);  BattleHelper.EnableNavigation(Button_Click, false); }  public void ActiveFrame(bool active)  {
// The tip opens 30 units right of and 10 above this slot's world position. It opens only when
// Data, its name and its description are all non-null. Clear only nulls Data; the icon is
// unchanged.
Image_Frame.gameObject.SetActive(active); }  public void Clear()  {Data = null; }  public void ActiveDes(bool active)  {if(! active) {PrefabSingleton<
UIDetailedTipPanel>.Instance.Close();return; }  Vector3 nPos = new Vector3(this.transform.position.x + 30, this.transform.position.y + 10, 
this.transform.position.z);if(Data != null&&Data.ItemName != null&&Data.ItemDes != null) {PrefabSingleton<UIDetailedTipPanel>.Instance.Open(Data
.ItemDes, nPos, Data.ItemName); } }  public void Awake()  {    this.Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<Button>();
    // Every visual part sits under Button_Click.
    this.Image_NormalBG = this.gameObject.transform.Find("Button_Click/Image_NormalBG").GetComponent<Image>();    this.Image_EmptyBG = this.gameObject.
transform.Find("Button_Click/Image_EmptyBG").GetComponent<Image>();    this.Image_SelectBG = this.gameObject.transform.Find("Button_Click/Image_SelectBG")
.GetComponent<Image>();    this.Image_Icon = this.gameObject.transform.Find("Button_Click/Image_Icon").GetComponent<Image>();    this.Image_Mask
 = this.gameObject.transform.Find("Button_Click/Image_Mask").GetComponent<Image>();    this.Image_Frame = this.gameObject.transform.Find("Button_Click/Image_Frame")
.GetComponent<Image>(); }  }
