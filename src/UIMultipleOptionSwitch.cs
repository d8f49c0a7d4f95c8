/*
 * Manages a row or column of options that the user steps through one at a time, storing the
 * current position in SelectedIndex. When enabled, the component registers with
 * KeyboardEventManager and shows an action tip. Install then gathers the options and links each
 * LimitedButton back to SetIndex. After one frame it fires the first option's select trigger.
 * ChangeIndex moves one step within the list, refuses to land on a non-interactable LimitedButton,
 * deselects the others, then selects the new option. OnDisable undoes the registration and the
 * tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Rewired;
using EventSystem = UnityEngine.EventSystems.EventSystem;
using EventTrigger = UnityEngine.EventSystems.EventTrigger;
using BaseEventData = UnityEngine.EventSystems.BaseEventData;

public class UIMultipleOptionSwitch : BaseListSwitch
{
    public bool IsVertical;
    /// <summary>
    /// When true, moving onto a LimitedButton option also invokes its onClick.
    /// </summary>
    public bool SelectAndInvoke;

    /// <summary>
    /// Controls whether Install fires the Select trigger of the first option.
    /// </summary>
    public bool IsDefultSelect = true;

    /// <summary>
    /// The options in order; SelectedIndex is a position in this list.
    /// </summary>
    public List<Selectable> Links = new List<Selectable>();

    private void Awake()
    {
        if (Button_MoveForward != null && Button_MoveBackward != null)
        {
            // Existing listeners, including any set in the inspector, are removed so each button
            // only steps the switch.
            Button_MoveForward.onClick.RemoveAllListeners();
            Button_MoveBackward.onClick.RemoveAllListeners();
            Button_MoveForward.onClick.AddListener(() => { ChangeIndex(true); });
            Button_MoveBackward.onClick.AddListener(() => { ChangeIndex(false); });
        }
    }

    private void OnEnable()
    {
        Install();
        // OnDisable removes the same ActionId, so the tip and the listener registration come and
        // go with the component's enabled state.
        UIHelper.AddActionTip(new List<int>() { ActionId }, false);

        KeyboardEventManager.Instance.AddListSwitch(this);
    }

    private void OnDisable()
    {
        UIHelper.RemoveActionTip(new List<int>() { ActionId });

        KeyboardEventManager.Instance.RemoveListSwitch(this);
    }

    public async void Install()
    {
        // Every enable restarts at the first option, matching the default selection below.
        SelectedIndex = 0;
        // Children are scanned only when Links is empty, so a list filled in the inspector is used
        // as is.
        if (Links.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Selectable Btn = null;
                Btn = transform.GetChild(i).GetComponent<Selectable>();
                if (Btn == null)
                {
                    UISelectableLink link = transform.GetChild(i).GetComponent<UISelectableLink>();
                    if (link != null)
                    {
                        Btn = link.Linktable;
                    }
                }


                if (Btn != null)
                {
                    // Two children that resolve to the same Selectable through UISelectableLink
                    // are added once.
                    if (!Links.Contains(Btn))
                    {
                        Links.Add(Btn);
                    }
                }
            }
        }

        for (int i = 0; i < Links.Count; i++)
        {
            LimitedButton lBtn = Links[i].GetComponent<LimitedButton>();
            if(lBtn != null)
            {
                // Each LimitedButton learns its list position and can write it back into
                // SelectedIndex through SetIndex.
                lBtn.SelfSwitchEvent = SetIndex;
                lBtn.Index = i;
            }
        }

        // Because Install is async void, OnEnable returns before the code below runs.
        await new WaitForEndOfFrame();

        if (IsDefultSelect)
        {
            if (Links.Count != 0)
            {
                EventTrigger eventtrip = Links[0].GetComponent<EventTrigger>();
                if (eventtrip != null)
                {
                    var p = new BaseEventData(EventSystem.current);
                    // This only runs the trigger's Select entries on Links[0] and does not change
                    // the EventSystem selection.
                    eventtrip.OnSelect(p);
                }
            }
        }
    }
    public void UnInstall()
    {
        // A fresh empty list makes the next Install rebuild the options from the children.
        Links = new List<Selectable>();
    }

    public void SetIndex(int index)
    {
        SelectedIndex = index;
    }

    public async override void ChangeIndex(bool add)
    {
        if (Links == null)
            return;
        try
        {
            LimitedButton lockBtn = null;

            int last = SelectedIndex;
            if (!add)
            {
                SelectedIndex = Mathf.Clamp(SelectedIndex - 1, 0, Links.Count - 1);
            }
            else
            {
                SelectedIndex = Mathf.Clamp(SelectedIndex + 1, 0, Links.Count - 1);
            }

            // At the list edges the clamp keeps the index unchanged: with three options at index
            // 2, moving forward clamps 3 back to 2, and the method returns without touching any
            // selection.
            if(SelectedIndex == last)
                return;

            // A non-interactable LimitedButton restores the previous index before any option is
            // deselected, so the previous option stays selected.
            if (SelectedIndex >= 0 && SelectedIndex < Links.Count)
            {
                LimitedButton nextBtn = Links[SelectedIndex].GetComponent<LimitedButton>();
                if (nextBtn != null && !nextBtn.interactable)
                {
                    SelectedIndex = last;
                    return;
                }
            }

            // Each other option's Deselect trigger fires and its UINavArea is deactivated, so only
            // the new option stays highlighted.
            for (int i = 0; i < Links.Count; i++)
            {
                if (i != SelectedIndex)
                {
                    EventTrigger eventtrip = Links[i].GetComponent<EventTrigger>();
                    if (eventtrip != null)
                    {
                        var p = new BaseEventData(EventSystem.current);
                        eventtrip.OnDeselect(p);
                    }

                    UINavArea navArea = Links[i].GetComponent<UINavArea>();
                    if (navArea != null)
                    {
                        navArea.ActiveSelect(false);
                    }
                }
            }

            if (SelectedIndex >= 0 && SelectedIndex < Links.Count)
            {
                lockBtn = Links[SelectedIndex].GetComponent<LimitedButton>();
                Links[SelectedIndex].Select();

                if (lockBtn != null)
                {
                    if (SelectAndInvoke)
                    {
                        lockBtn.onClick.Invoke();
                    }

                    // The scroll event is raised at the end of the frame, after the selection and
                    // any click.
                    await new WaitForEndOfFrame();
                    lockBtn.ScrollNavigateEvent?.Invoke(lockBtn.GetComponent<RectTransform>(), true);
                }
            }
            lockBtn = null;
        }
        catch (Exception e)
        {
            // Errors are logged here because an async void method has no caller that could observe
            // them.
            UnityEngine.Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }
}
