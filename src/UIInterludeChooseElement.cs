/*
 * Drives one selectable interlude option: Fresh sets its state, opacity, label, sprite and
 * callback. A click maps the state to a panel mode and hands the element to the panel singleton.
 * The click listener is wired in Start, after the Binder's Awake has filled Button_Click.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class UIInterludeChooseElement : MonoBehaviour
{
    public bool IsLock;

    public ELibInterludeState TouchType;

    private UnityAction _action;

    public void Start()
    {
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnButtonClick(); });
    }


    public void Fresh(ELibInterludeState tarType, UnityAction action, bool isLock = false)
    {
        TouchType = tarType;
        _action = action;
        IsLock = isLock;
        Text_Num.gameObject.SetActive(true);

        // Entrust is never locked: it stays fully opaque and IsLock is cleared, so its clicks
        // always reach the panel.
        if (TouchType != ELibInterludeState.Entrust)
        {
            CanvasGroup_Self.alpha = IsLock ? 0.3f : 1f;
        }
        else
        {
            CanvasGroup_Self.alpha = 1f;
            IsLock = false;
        }

        Text_Num.gameObject.SetActive(false);

        GameHelper.SetLocalization(Text_Name, BattleHelper.GetLocalization(TouchType));
        // Sprite index is the enum value minus one; a state with value 1 uses sprite 0.
        ImageSwitch_bg.SetImage(((int)TouchType) - 1);
    }

    /// <summary>
    /// 根据类型处理
    /// </summary>
    public void OnButtonClick()
    {
        // A locked element ignores clicks and never notifies the panel.
        if (IsLock)
        {
            return;
        }

        // A state with no case below leaves the mode as None, which is still passed on.
        UIInterludePanel.EPanelMode panelMode = UIInterludePanel.EPanelMode.None;
        switch (TouchType)
        {
            case ELibInterludeState.Entrust:
                panelMode = UIInterludePanel.EPanelMode.TextModule;
                break;
            case ELibInterludeState.Vacation:
                panelMode = UIInterludePanel.EPanelMode.Vacation;
                break;
            case ELibInterludeState.Train:
                panelMode = UIInterludePanel.EPanelMode.Study;
                break;
            case ELibInterludeState.Transition:
                //特性
                panelMode = UIInterludePanel.EPanelMode.Trait;
                break;
        }

        PrefabSingleton<UIInterludePanel>.Instance.OnClickStartBtn(this, panelMode);
    }

    public void SelectAcion()
    {
        _action?.Invoke();
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void OnSelected()
    {
        PrefabSingleton<UIInterludePanel>.Instance.ActiveChooseElementFrame(this);
    }
}
