/*
 * Shows a panel of four localized development-plan entries, loaded synchronously as a prefab
 * singleton. Awake finds the pool, content animator and close button by child path before the base
 * Awake runs. Initialize wires the close button to the escape handler and hides the content. Open
 * and Close flip IsOpen and return cached elements to the pool, and Open also allocates fresh
 * ones, so a repeated call in the same state does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIAnnouncePanel/UIAnnouncePanel", AsyncLoadEnable = false)]
public class UIAnnouncePanel : PrefabSingleton<UIAnnouncePanel>
{
    public bool IsOpen;
    public FastPrefabPool Pool_PlanElement;
    public Animator Anim_Content;
    public Button Button_Close;
    protected override void Initialize()
    {
        base.Initialize();
        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(OnKeyDownEscape);
        Anim_Content.gameObject.SetActive(false);
    }

    public void OnKeyDownEscape()
    {
        if (IsOpen)
        {
            Close();
        }
    }

    public void Open()
    {
        if (IsOpen)
            return;
        IsOpen = true;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(base.gameObject);
        Anim_Content.gameObject.SetActive(true);

        // Returns any elements left from an earlier open to the pool, so repeated opens do not
        // stack entries.
        for (int i = 0; i < _cacheElements.Count; i++)
        {
            Pool_PlanElement.Recycle(_cacheElements[i].transform);
        }
        _cacheElements.Clear();

        // Keys are suffixed 0 to 3, for example plan_time_2 for the third entry.
        for (int i = 0; i < 4; i++)
        {
            var element = Pool_PlanElement.Alloc<UIAnnouncePlanElement>();
            element.Text_PlanTime.text = Singleton<LocalizationHandler>.Instance.GetValue("DevelopmentPlan", "plan_time_"+i);
            element.Text_PlanName.text = Singleton<LocalizationHandler>.Instance.GetValue("DevelopmentPlan", "plan_name_"+i);
            element.Text_PlanContent.text = Singleton<LocalizationHandler>.Instance.GetValue("DevelopmentPlan", "plan_planContent_" + i);
            _cacheElements.Add(element);
        }
    }

    public void Close()
    {
        if (!IsOpen)
            return;
        IsOpen = false;
        for (int i = 0; i < _cacheElements.Count; i++)
        {
            Pool_PlanElement.Recycle(_cacheElements[i].transform);
        }
        _cacheElements.Clear();
        Anim_Content.gameObject.SetActive(false);
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();
    }

    protected override void Awake()
    {
        // Paths must match the prefab hierarchy, since a missing child makes Find return null and
        // GetComponent throw.
        Pool_PlanElement = base.gameObject.transform.Find("Pool_PlanElement").GetComponent<FastPrefabPool>();
        Anim_Content = base.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Button_Close = base.gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        base.Awake();
    }
    private List<UIAnnouncePlanElement> _cacheElements = new List<UIAnnouncePlanElement>();
}
