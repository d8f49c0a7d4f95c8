/*
 * Shows one trait in a selectable row and forwards clicks to the singleton panel. The row button
 * selects it, and the switch button or the keyboard switch key asks the panel to change the
 * trait's state. Fresh clears the previous content, registers the key handler, stores the trait
 * and allocates one pooled info element for it; Clear undoes all of that. The switch button stays
 * hidden until the panel calls ActiveSelectedState.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 幕间
/// </summary>
public class UIInterludeTraitElement : MonoBehaviour
{
    private MOD_Dynamic_Trait _traitData;

    public FastPrefabPool Pool_Trait;
    public Button Button_SwitchState;
    public Text Text_SwitchState;
    public Button Button_Click;

    public List<UISpecialityInfoElement> _elements = new List<UISpecialityInfoElement>();
    public void Start()
    {
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnSelected(); });

        Button_SwitchState.onClick.RemoveAllListeners();
        Button_SwitchState.onClick.AddListener(() => { OnSwitchButtonClick(); });
    }

    /// <summary>
    /// 发生特性状态的变化
    /// </summary>
    public void OnSwitchButtonClick()
    {
        UIInterludePanel.Instance.OnTraitSwitchStateClick(_traitData);
    }
    public void OnSelected()
    {
        UIInterludePanel.Instance.SelectTraitElement(this);
    }

    public void ActiveSelectedState()
    {
        Button_SwitchState.gameObject.SetActive(true);
    }
    public void UnActiveSelectedState()
    {
        Button_SwitchState.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unregistering here pairs with the registration in Fresh, so refreshing the same row
    /// repeatedly leaves a single key handler.
    /// </summary>
    public void Clear()
    {
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.SwitchCode, OnKeyDown);

        _elements.ForEach((o) => { Pool_Trait.Recycle(o.transform); });
        _elements.Clear();
        _traitData = null;
        Button_SwitchState.gameObject.SetActive(false);
        UnActiveSelectedState();
    }

    public void Fresh(MOD_Dynamic_Trait trait)
    {
        // A null trait returns before Clear, so the row keeps whatever it showed before.
        if (trait==null)
        {
            return;
        }

        Clear();
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.SwitchCode, OnKeyDown);
        _traitData = trait;
        var element = Pool_Trait.Alloc<UISpecialityInfoElement>();
        element.SetElement(trait, false);
        _elements.Add(element);
    }


    /// <summary>
    /// The switch key acts only while the switch button is visible in the hierarchy, that is, after
    /// ActiveSelectedState has been called on an active row.
    /// </summary>
    public async Task OnKeyDown(KeyCode key)
    {
        if (!Button_SwitchState.gameObject.activeInHierarchy)
        {
            return;
        }
        OnSwitchButtonClick();
    }

    public void Awake()
    {
        Pool_Trait = transform.Find("Pool_Trait").GetComponent<FastPrefabPool>();
        Button_SwitchState = transform.Find("BG/Button_SwitchState").GetComponent<Button>();
        Text_SwitchState = transform.Find("BG/Button_SwitchState/Text_SwitchState").GetComponent<Text>();
        Button_Click = transform.Find("BG/Button_Click").GetComponent<Button>();
    }
}
