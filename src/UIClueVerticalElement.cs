/*
 * Holds the data and view for one clue entry inside a category row. FreshView stores the data,
 * rebinds the button and sets the name and icon. It then shows or hides the marks according to
 * whether the clue is a rule-module clue and according to its IsAll, IsActive, IsUrgent and State
 * values. A click plays a sound and opens the detail panel only when the description has text.
 * Pointer and selection callbacks invoke OnSelect and toggle the frame. Drag and scroll events go
 * to the scroll view passed into FreshView, and they are ignored while Data is null, which is the
 * case after Reset or before the first FreshView.
 */
using DG.Tweening;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds the values FreshView reads. OnSelect is invoked on pointer enter, pointer exit, select and
/// deselect alike.
/// </summary>
public class UIClueVerticalElementData
{
    public string Key = string.Empty;
    public LocalizationKeyData ClueName;
    public LocalizationKeyData ClueDes;
    public LocalizationKeyData ClueStage;
    public bool IsAchievement;
    public bool IsRuleModuleClue;
    public bool IsUrgent;
    public bool IsAll;
    public bool IsActive;
    public MOD.EModuleProgressEventState State;
    public UnityAction OnSelect;
}

public class UIClueVerticalElement : MonoBehaviour
{
    public UIClueVerticalElementData Data;

    public Sprite Icon;

    /// <summary>
    /// Set by FreshView. The drag and scroll handlers forward events here.
    /// </summary>
    public ScrollRect _scrollRect;

    public Image Image_Frame;
    public Image Image_BG;
    public Image Image_Battle_Mark;
    public Image Image_Complete_Mark;
    public Image Image_Fault_BG;
    public Image Image_Achievement;
    public Text Text_TargetClueName;
    public Image Image_Fault_Line;
    public Image Image_Icon;
    public Image Image_DetailTip;
    public Button Button_Select;

    /// <summary>
    /// With Data cleared, the drag and scroll handlers return without forwarding events.
    /// </summary>
    public void Reset()
    {
        Data = null;
    }

    public void RegisterEvent()
    {
    }

    public void ActiveFrame(bool IsActive)
    {
        Image_Frame.gameObject.SetActive(IsActive);
    }

    /// <summary>
    /// Enter and exit both invoke OnSelect. The only difference between them is whether the frame
    /// is shown.
    /// </summary>
    public void OnTargetPointerEnter()
    {
        Data.OnSelect?.Invoke();
        ActiveFrame(true);
    }

    public void OnTargetPointerExit()
    {
        Data.OnSelect?.Invoke();
        ActiveFrame(false);
    }

    public void OnSelected()
    {
        Data.OnSelect?.Invoke();
        ActiveFrame(true);
    }

    public void OnDeselected()
    {
        Data.OnSelect?.Invoke();
        ActiveFrame(false);
    }


    /// <summary>
    /// The sound plays on every click. The detail panel opens with the name, description and stage
    /// only when the description has text, and 20 is passed as Open's second argument.
    /// </summary>
    public void OnClickElement()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton, false);
        if (!IsDesNullOrEmpty())
        {
            UIClueDetailPanelData data = new UIClueDetailPanelData();
            data.ClueName = Data.ClueName;
            data.ClueDes = Data.ClueDes;
            data.ClueStage = Data.ClueStage;
            PrefabSingleton<UIClueDetailPanel>.Instance.Open(data, 20);
        }
    }

    /// <summary>
    /// Null data returns and leaves the previous view unchanged. The click listener is re-bound on
    /// every refresh, so a pooled element keeps exactly one handler.
    /// </summary>
    public async Task FreshView(UIClueVerticalElementData data, ScrollRect scroll)
    {
        if (data == null)
        {
            return;
        }

        Data = data;
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(() =>
        {
            OnClickElement();
        });
        Text_TargetClueName.text = Data.ClueName.GetValue();
        _scrollRect = scroll;
        // The icon lookup uses the key and the rule-module flag, and the sprite is assigned below
        // only on the branches that show the icon.
        Icon = BattleHelper.WorldContent.RecordSign.GetClueIcon(Data.Key, data.IsRuleModuleClue);
        
        // Rule-module clues never show the achievement image.
        if(Data.IsRuleModuleClue)
        {
            Image_Achievement.gameObject.SetActive(false);
            // An IsAll clue hides the icon and all the marks, whatever its active state.
            if(!Data.IsAll)
            {
                Image_Icon.gameObject.SetActive(true);
                Image_Icon.sprite = Icon;
                // An inactive clue shows a placeholder name and hides all the marks.
                if(Data.IsActive)
                {
                    // The battle mark follows IsUrgent here, but the On state below hides it
                    // again.
                    if(Data.IsUrgent)
                    {
                        Image_Battle_Mark.gameObject.SetActive(true);
                    }
                    else
                    {
                        Image_Battle_Mark.gameObject.SetActive(false);
                    }
                    switch (Data.State)
                    {
                        // None changes nothing, so the fault and complete marks keep the state
                        // left by the data this pooled element last showed.
                        case MOD.EModuleProgressEventState.None: { break; }
                        case MOD.EModuleProgressEventState.Routine:
                            {
                                Image_Fault_Line.gameObject.SetActive(false);
                                Image_Fault_BG.gameObject.SetActive(false);
                                Image_Complete_Mark.gameObject.SetActive(false);
                                break;
                            }
                        // On shows only the complete mark and hides the battle mark even for an
                        // urgent clue.
                        case MOD.EModuleProgressEventState.On:
                           {
                                Image_Battle_Mark.gameObject.SetActive(false);
                                Image_Fault_Line.gameObject.SetActive(false);
                                Image_Fault_BG.gameObject.SetActive(false);
                                Image_Complete_Mark.gameObject.SetActive(true);
                                break;
                            }
                        // Off shows the fault line and background, and the battle mark stays as
                        // IsUrgent set it.
                        case MOD.EModuleProgressEventState.Off:
                            {
                                Image_Fault_Line.gameObject.SetActive(true);
                                Image_Fault_BG.gameObject.SetActive(true);
                                Image_Complete_Mark.gameObject.SetActive(false);
                                break;
                            }
                    }
                }
                else
                {
                    Text_TargetClueName.text = "？？？";
                    Image_Battle_Mark.gameObject.SetActive(false);
                    Image_Fault_Line.gameObject.SetActive(false);
                    Image_Fault_BG.gameObject.SetActive(false);
                    Image_Complete_Mark.gameObject.SetActive(false);
                }
            }
            else
            {
                Image_Icon.gameObject.SetActive(false);
                Image_Battle_Mark.gameObject.SetActive(false);
                Image_Fault_Line.gameObject.SetActive(false);
                Image_Fault_BG.gameObject.SetActive(false);
                Image_Complete_Mark.gameObject.SetActive(false);
            }
        }
        else
        {
            // A regular clue always shows its icon, shows the achievement image according to
            // IsAchievement and hides every mark.
            Image_Icon.gameObject.SetActive(true);
            Image_Icon.sprite = Icon;
            Image_Achievement.gameObject.SetActive(Data.IsAchievement);
            Image_Battle_Mark.gameObject.SetActive(false);
            Image_Fault_Line.gameObject.SetActive(false);
            Image_Fault_BG.gameObject.SetActive(false);
            Image_Complete_Mark.gameObject.SetActive(false);
        }

        // The detail tip uses the same test as OnClickElement, so it is visible exactly when a
        // click opens the detail panel.
        Image_DetailTip.gameObject.SetActive(!IsDesNullOrEmpty());
    }

    /// <summary>
    /// Reads ClueDes.GetValue(), so Data and ClueDes must both be set.
    /// </summary>
    public bool IsDesNullOrEmpty()
    {
        return String.IsNullOrEmpty(Data.ClueDes.GetValue());
    }
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        if(Data == null)
        {
            return;
        }
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }
    public void OnButtonEndDrag(BaseEventData eventData)
    {
        if(Data == null)
        {
            return;
        }
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        if(Data == null)
        {
            return;
        }
        _scrollRect.OnScroll(eventData as PointerEventData);
    }
    public void OnButtonDrag(BaseEventData eventData)
    {
        if(Data == null)
        {
            return;
        }
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    /// <summary>
    /// Every child sits under Target_Item, except the fault line, which is nested under the name
    /// text.
    /// </summary>
    public void Awake()
    {
        Image_Frame = transform.Find("Target_Item/Image_Frame").GetComponent<Image>();
        Image_BG = transform.Find("Target_Item/Image_BG").GetComponent<Image>();
        Image_Battle_Mark = transform.Find("Target_Item/Image_Battle_Mark").GetComponent<Image>();
        Image_Complete_Mark = transform.Find("Target_Item/Image_Complete_Mark").GetComponent<Image>();
        Image_Fault_BG = transform.Find("Target_Item/Image_Fault_BG").GetComponent<Image>();
        Image_Achievement = transform.Find("Target_Item/Image_Achievement").GetComponent<Image>();
        Text_TargetClueName = transform.Find("Target_Item/Text_TargetClueName").GetComponent<Text>();
        Image_Fault_Line = transform.Find("Target_Item/Text_TargetClueName/Image_Fault_Line").GetComponent<Image>();
        Image_Icon = transform.Find("Target_Item/Image_Icon").GetComponent<Image>();
        Image_DetailTip = transform.Find("Target_Item/Image_DetailTip").GetComponent<Image>();
        Button_Select = transform.Find("Target_Item/Button_Select").GetComponent<Button>();
    }
}
