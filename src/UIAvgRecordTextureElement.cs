/*
 * Shows a close-up sprite at native size; RecordFresh sets it synchronously and awaits nothing.
 */
using UnityEngine; using UnityEngine.UI; 
public class UIAvgRecordTextureElement: MonoBehaviour  {  public Image Image_ShowImg;  public async System.Threading.Tasks.Task RecordFresh(
Sprite closeUpSpr)  {  this.Image_ShowImg.sprite = closeUpSpr;  Image_ShowImg.SetNativeSize(); }  public void Awake()  {  this.Image_ShowImg = 
this.gameObject.transform.Find("Image_ShowImg").GetComponent<Image>(); }  }
