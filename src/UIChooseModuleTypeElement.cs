/// <summary>
/// Builds one filter group of module toggles for an EChooseModuleType. Fresh returns earlier
/// toggles to Pool_State, sets the group title, counts the members of the matching enum by
/// reflection, and allocates one toggle per counted index. Each toggle calls the caller's
/// OnValueChanged with the group type, its index and its new on/off value. ResetElement turns every
/// toggle off but keeps it, while Clear gives them all back to the pool.
/// </summary>
public class UIChooseModuleTypeElement : UnityEngine.MonoBehaviour
{
  public EChooseModuleType type;
  /// <summary>
  /// Toggles currently taken from Pool_State, in display order. Each must be recycled before the
  /// list is cleared.
  /// </summary>
  public System.Collections.Generic.List<UIChooseModuleToggleElement> StateToggleList = new System.Collections.Generic.List<UIChooseModuleToggleElement>();
  public FastPrefabPool Pool_State;
  public UnityEngine.UI.Text Text_Title;
  public UnityEngine.Transform Trans_StateToggles;

  public void DeActiveFrames()
  {
    foreach (UIChooseModuleToggleElement stateToggle in this.StateToggleList)
      stateToggle.ActiveFrame(false);
  }

  /// <summary>
  /// Toggles stay allocated; only their on state and selected marker are cleared.
  /// </summary>
  public void ResetElement()
  {
    this.StateToggleList.ForEach((System.Action<UIChooseModuleToggleElement>) (o =>
    {
      o.LimitedToggle_Condition.isOn = false;
      o.Trans_Select.gameObject.SetActive(false);
    }));
  }

  public void Clear()
  {
    this.StateToggleList.ForEach((System.Action<UIChooseModuleToggleElement>) (o => this.Pool_State.Recycle(o.transform)));
    this.StateToggleList.Clear();
  }

  /// <summary>
  /// Recycles earlier toggles first so repeated calls do not pile up elements. A type outside the
  /// six cases leaves the list empty and the title as it was.
  /// </summary>
  public void Fresh(EChooseModuleType type, UnityEngine.Events.UnityAction<EChooseModuleType, int, bool> OnValueChanged)
  {
    this.StateToggleList.ForEach((System.Action<UIChooseModuleToggleElement>) (o => this.Pool_State.Recycle(o.transform)));
    this.StateToggleList.Clear();
    switch (type)
    {
      case EChooseModuleType.ProgressStates:
        GameHelper.SetLocalization(this.Text_Title, "模组状态");

        // Counting an enum's public static fields gives its member count. The loop starts at 1, so
        // index 0 gets no toggle: an enum with 4 members yields toggles 1, 2 and 3.
        int stateCount = typeof (EModuleProgressState).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Length;
        for (int index = 1; index < stateCount; ++index)
        {
          UIChooseModuleToggleElement toggleElement = this.Pool_State.Alloc<UIChooseModuleToggleElement>();
          // A per-iteration copy is captured because every lambda would otherwise share the loop
          // variable and report its final value.
          int state = index;
          // Pooled toggles may still hold listeners from an earlier group, which would report the
          // wrong type.
          toggleElement.LimitedToggle_Condition.onValueChanged.RemoveAllListeners();
          toggleElement.LimitedToggle_Condition.onValueChanged.AddListener((UnityEngine.Events.UnityAction<bool>) (o => OnValueChanged.Invoke(type, state, o)));
          // The label key is the group key with the index appended.
          toggleElement.Fresh("模组状态" + index.ToString());
          this.StateToggleList.Add(toggleElement);
        }
        break;
      case EChooseModuleType.Years:
        GameHelper.SetLocalization(this.Text_Title, "模组年代");

        int yearCount = typeof (EModuleYear).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Length;
        for (int index = 1; index < yearCount; ++index)
        {
          UIChooseModuleToggleElement toggleElement = this.Pool_State.Alloc<UIChooseModuleToggleElement>();
          int year = index;
          toggleElement.LimitedToggle_Condition.onValueChanged.RemoveAllListeners();
          toggleElement.LimitedToggle_Condition.onValueChanged.AddListener((UnityEngine.Events.UnityAction<bool>) (o => OnValueChanged.Invoke(type, year, o)));
          toggleElement.Fresh("模组年代" + index.ToString());
          this.StateToggleList.Add(toggleElement);
        }
        break;
      case EChooseModuleType.Freedoms:
        GameHelper.SetLocalization(this.Text_Title, "调查员限制");
        int limitCount = typeof (EModuleLimit).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Length;
        for (int index = 1; index < limitCount; ++index)
        {
          UIChooseModuleToggleElement toggleElement = this.Pool_State.Alloc<UIChooseModuleToggleElement>();
          int limit = index;
          toggleElement.LimitedToggle_Condition.onValueChanged.RemoveAllListeners();
          toggleElement.LimitedToggle_Condition.onValueChanged.AddListener((UnityEngine.Events.UnityAction<bool>) (o => OnValueChanged.Invoke(type, limit, o)));
          toggleElement.Fresh("调查员限制" + index.ToString());
          this.StateToggleList.Add(toggleElement);
        }
        break;
      case EChooseModuleType.Durations:
        GameHelper.SetLocalization(this.Text_Title, "模组时长");

        int durationCount = typeof (EModuleDuration).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Length;
        for (int index = 1; index < durationCount; ++index)
        {
          UIChooseModuleToggleElement toggleElement = this.Pool_State.Alloc<UIChooseModuleToggleElement>();
          int duration = index;
          toggleElement.LimitedToggle_Condition.onValueChanged.RemoveAllListeners();
          toggleElement.LimitedToggle_Condition.onValueChanged.AddListener((UnityEngine.Events.UnityAction<bool>) (o => OnValueChanged.Invoke(type, duration, o)));
          toggleElement.Fresh("模组时长" + index.ToString());
          this.StateToggleList.Add(toggleElement);
        }
        break;
      case EChooseModuleType.ModuleTypes:
        GameHelper.SetLocalization(this.Text_Title, "模组类型");

        int typeCount = typeof (EModuleType).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Length;
        // Module types and origins start at 0, so unlike the four groups above, their first member
        // also gets a toggle.
        for (int index = 0; index < typeCount; ++index)
        {
          UIChooseModuleToggleElement toggleElement = this.Pool_State.Alloc<UIChooseModuleToggleElement>();
          int mtype = index;
          toggleElement.LimitedToggle_Condition.onValueChanged.RemoveAllListeners();
          toggleElement.LimitedToggle_Condition.onValueChanged.AddListener((UnityEngine.Events.UnityAction<bool>) (o => OnValueChanged.Invoke(type, mtype, o)));
          toggleElement.Fresh("模组类型" + index.ToString());
          this.StateToggleList.Add(toggleElement);
        }
        break;
      case EChooseModuleType.Origin:
        GameHelper.SetLocalization(this.Text_Title, "模组来源");

        int originCount = typeof (EModuleOrigin).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Length;
        for (int index = 0; index < originCount; ++index)
        {
          UIChooseModuleToggleElement toggleElement = this.Pool_State.Alloc<UIChooseModuleToggleElement>();
          int origin = index;
          toggleElement.LimitedToggle_Condition.onValueChanged.RemoveAllListeners();
          toggleElement.LimitedToggle_Condition.onValueChanged.AddListener((UnityEngine.Events.UnityAction<bool>) (o => OnValueChanged.Invoke(type, origin, o)));
          toggleElement.Fresh("模组来源" + index.ToString());
          this.StateToggleList.Add(toggleElement);
        }
        break;
    }
  }

  /// <summary>
  /// The pool, the title and the toggle container are found by child path, and each must exist.
  /// </summary>
  public void Awake()
  {
    this.Pool_State = this.gameObject.transform.Find("Pool_State").GetComponent<FastPrefabPool>();
    this.Text_Title = this.gameObject.transform.Find("State/Title/Text_Title").GetComponent<UnityEngine.UI.Text>();
    this.Trans_StateToggles = this.gameObject.transform.Find("State/Trans_StateToggles").GetComponent<UnityEngine.Transform>();
  }
}
