using System; using System.Collections; using System.Collections.Generic; using System.Linq; using System.Threading.Tasks; using Cysharp.
Threading.Tasks; using DG.Tweening; using UnityEngine; using UnityEngine.Events; using UnityEngine.UI; 
/// <summary>
/// Pads the grid to whole rows of 10 cells. For example, 13 items make 20 cells and 7 of them are
/// empty.
/// </summary>
public class UIAvgRecordItemGridElement: MonoBehaviour  {  public List<UIAvgRecordItemElement> uIItems = new List<UIAvgRecordItemElement>(
);  public FastPrefabPool Pool_Item;  public UnityEngine.Transform Trans_GetItemGird;  public async Task Fresh(List<int>ItemDatas, UnityAction<
GameObject>action)  {  if(ItemDatas == null || ItemDatas.Count <= 0) {return;}  Clear();  int itemCount = Mathf.CeilToInt(ItemDatas.Count / 10f) * 10;
// A zero id skips the rest of the loop, so that cell is returned to the pool at once and is never
// passed to the callback or added to uIItems.
for(int i = 0; i < itemCount; i++) {var tarIndex = i;var items=Pool_Item.Alloc<
UIAvgRecordItemElement>();if(tarIndex < ItemDatas.Count) {var itemId = ItemDatas[tarIndex];if(itemId == 0) {Pool_Item.Recycle(items.transform); continue;}  await items.Fresh(itemId);
 }else {items.FrestEmpty(); }action?.Invoke(items.gameObject);  uIItems.Add(items); } }  public void Clear()  {for(int i = 0; i < uIItems.Count;
 i++) {Pool_Item.Recycle(uIItems[i].transform); }  uIItems.Clear(); }  public void Awake()  {    this.Pool_Item = this.gameObject.transform.Find("Pool_Item")
.GetComponent<FastPrefabPool>();    this.Trans_GetItemGird = this.gameObject.transform.Find("Trans_GetItemGird").GetComponent<UnityEngine.Transform>();
 }  }
