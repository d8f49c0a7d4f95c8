/// <summary>
/// Shows one tag label and, when a description key is given, a button whose pointer and selection
/// events pass the resolved description to callbacks supplied by the caller. Fresh replaces all
/// four callbacks on every call, so any left out become null.
/// </summary>
public class UIChooseModuleTagElement : UnityEngine.MonoBehaviour
{
  public UnityEngine.Events.UnityAction<string, UnityEngine.Transform> PointEnterCallBack;
  public UnityEngine.Events.UnityAction PointExitCallBack;
  public UnityEngine.Events.UnityAction<string, UnityEngine.Transform> SelectCallBack;
  public UnityEngine.Events.UnityAction DeselectCallBack;
  public LocalizationKeyData DesKey;
  public UnityEngine.UI.Image Image_Bg;
  public UnityEngine.UI.Image Image_Tip;
  public UnityEngine.UI.Text Text_Tag;
  public UnityEngine.UI.Button Button_Tag;

  public void Fresh(
    string str,
    bool activeTip = false,
    LocalizationKeyData des = null,
    UnityEngine.Events.UnityAction<string, UnityEngine.Transform> pointEnterCallBack = null,
    UnityEngine.Events.UnityAction pointExitCallBack = null,
    UnityEngine.Events.UnityAction<string, UnityEngine.Transform> selectCallBack = null,
    UnityEngine.Events.UnityAction deselectCallBack = null)
  {
    // The button shows only when there is a description. Without one, the enter and select
    // handlers return before calling back.
    this.Button_Tag.gameObject.SetActive(des != null);
    this.PointEnterCallBack = pointEnterCallBack;
    this.PointExitCallBack = pointExitCallBack;
    this.SelectCallBack = selectCallBack;
    this.DeselectCallBack = deselectCallBack;
    this.DesKey = des;
    this.Text_Tag.text = str;
    this.Image_Tip.gameObject.SetActive(activeTip);
  }

  /// <summary>
  /// Resolves the key to text and passes it along with this element's transform. Nothing happens
  /// without a key or a callback.
  /// </summary>
  public void OnPointEnter()
  {
    if (this.DesKey == null)
      return;
    string str = this.DesKey.GetValue();
    UnityEngine.Events.UnityAction<string, UnityEngine.Transform> pointEnterCallBack = this.PointEnterCallBack;
    if (pointEnterCallBack == null)
      return;
    pointEnterCallBack(str, this.transform);
  }

  /// <summary>
  /// Unlike enter and select, this does not check DesKey; only a null callback stops it.
  /// </summary>
  public void OnPointExit()
  {
    UnityEngine.Events.UnityAction pointExitCallBack = this.PointExitCallBack;
    if (pointExitCallBack == null)
      return;
    pointExitCallBack();
  }

  public void OnSelected()
  {
    if (this.DesKey == null)
      return;
    string str = this.DesKey.GetValue();
    UnityEngine.Events.UnityAction<string, UnityEngine.Transform> selectCallBack = this.SelectCallBack;
    if (selectCallBack == null)
      return;
    selectCallBack(str, this.transform);
  }

  public void OnDeselected()
  {
    UnityEngine.Events.UnityAction deselectCallBack = this.DeselectCallBack;
    if (deselectCallBack == null)
      return;
    deselectCallBack();
  }

  /// <summary>
  /// Each child path must exist, or the lookup fails on a null Transform.
  /// </summary>
  public void Awake()
  {
    this.Image_Bg = this.gameObject.transform.Find("Image_Bg").GetComponent<UnityEngine.UI.Image>();
    this.Image_Tip = this.gameObject.transform.Find("Image_Tip").GetComponent<UnityEngine.UI.Image>();
    this.Text_Tag = this.gameObject.transform.Find("Text_Tag").GetComponent<UnityEngine.UI.Text>();
    this.Button_Tag = this.gameObject.transform.Find("Button_Tag").GetComponent<UnityEngine.UI.Button>();
  }
}
