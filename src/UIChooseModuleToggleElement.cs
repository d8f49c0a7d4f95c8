/// <summary>
/// One labelled toggle in the module chooser. Fresh puts the same text on the label, the selected
/// text and the hover text. Each value change swaps which label shows and plays the button sound,
/// and hovering reports this toggle to UIChooseModulePanel and lights its frame.
/// </summary>
public class UIChooseModuleToggleElement : UnityEngine.MonoBehaviour
{
  public LimitedToggle LimitedToggle_Condition;
  public UnityEngine.UI.Text Text_Label;
  public UnityEngine.UI.Text Text_Select;
  public UnityEngine.Transform Trans_Select;
  public UnityEngine.UI.Text Text_PointEnter;
  public UnityEngine.UI.Image Image_Select;
  public UnityEngine.UI.Image Image_Frame;

  /// <summary>
  /// Ends with the frame hidden and the toggle off, so a pooled element starts unselected.
  /// </summary>
  public void Fresh(string str)
  {
    GameHelper.SetLocalization(this.Text_Label, str);
    GameHelper.SetLocalization(this.Text_Select, str);
    GameHelper.SetLocalization(this.Text_PointEnter, str);
    this.ActiveFrame(false);
    this.LimitedToggle_Condition.onValueChanged.RemoveListener((UnityEngine.Events.UnityAction<bool>) (o => this._Select(o)));
    this.LimitedToggle_Condition.onValueChanged.AddListener((UnityEngine.Events.UnityAction<bool>) (o => this._Select(o)));
    this.LimitedToggle_Condition.isOn = false;
  }

  /// <summary>
  /// Text_Label and Text_Select are kept mutually exclusive: off shows the label, on shows the
  /// selected text.
  /// </summary>
  private void _Select(bool active)
  {
    PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
    this.Text_Label.gameObject.SetActive(!active);
    this.Text_Select.gameObject.SetActive(active);
  }

  public void ActiveFrame(bool active) => this.Image_Frame.gameObject.SetActive(active);

  /// <summary>
  /// The frame is lit after the panel call, so it is on when this returns, whatever that call did.
  /// </summary>
  public void PointEnter()
  {
    PrefabSingleton<UIChooseModulePanel>.Instance.ActiveToggleSelect(this);
    this.ActiveFrame(true);
  }

  /// <summary>
  /// Children are found under the toggle's path, and a missing one fails on a null Transform.
  /// </summary>
  public void Awake()
  {
    this.LimitedToggle_Condition = this.gameObject.transform.Find("LimitedToggle_Condition").GetComponent<LimitedToggle>();
    this.Text_Label = this.gameObject.transform.Find("LimitedToggle_Condition/Text_Label").GetComponent<UnityEngine.UI.Text>();
    this.Text_Select = this.gameObject.transform.Find("LimitedToggle_Condition/Text_Select").GetComponent<UnityEngine.UI.Text>();
    this.Trans_Select = this.gameObject.transform.Find("LimitedToggle_Condition/Trans_Select").GetComponent<UnityEngine.Transform>();
    this.Text_PointEnter = this.gameObject.transform.Find("LimitedToggle_Condition/Trans_Select/Text_PointEnter").GetComponent<UnityEngine.UI.Text>();
    this.Image_Select = this.gameObject.transform.Find("LimitedToggle_Condition/Image_Select").GetComponent<UnityEngine.UI.Image>();
    this.Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<UnityEngine.UI.Image>();
  }
}
