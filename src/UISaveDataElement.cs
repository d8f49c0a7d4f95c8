/*
 * Drives one row of the save list, which is either an add-save slot or a save entry showing name,
 * note, date, screenshot and auto flag. FreshData binds a SaveData and resets the row to
 * unselected. ActiveSelect(true) builds a popup of menu entries from Pool_Button through
 * FreshButton, and ActiveSelect(false) recycles them. Each menu entry opens a confirm dialog that
 * loads, overwrites or deletes the save, or opens note input. Most results are reported to the
 * shared UISavePanel singleton, and drag and scroll events on the row are passed on to that
 * panel's scroll view.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UISaveDataElement : MonoBehaviour
{
    public FastPrefabPool Pool_Button;

    public Transform Trans_AddSave;
    public Text Text_AddSave;
    public LimitedButton LimitedButton_Click;
    public Transform Trans_Info;
    public Transform Trans_Common;
    public Transform Trans_CommonBg;
    public Transform Trans_CommonSelect;
    public RawImage RawImage_Screenshot;
    public Text Text_Date;
    public Transform Trans_Auto;
    public Image Image_SelectAuto;
    public Image Image_UnSelectAuto;
    public Text Text_Name;
    public Transform Trans_Button;
    public Text Text_Note;
    public Transform Trans_Frame;

    public int Index;
    public SaveData Data;
    /// <summary>
    /// True when the row stands for the add-save slot. FreshData sets it to the inverse of
    /// IsNormal, and OnButtonClick reads it to choose between creating a save and selecting this
    /// one.
    /// </summary>
    public bool IsAddSave;
    /// <summary>
    /// Assigned only in FreshData, so the drag and scroll forwarders below need FreshData to have
    /// run first.
    /// </summary>
    private ScrollRect _scrollRect;
    /// <summary>
    /// Menu entries currently taken from Pool_Button, in the order FreshButton added them. Clear
    /// returns every one to the pool and empties the list.
    /// </summary>
    public List<UISaveMenuElement> Elements = new List<UISaveMenuElement>();

    public Color ColorSelect;
    /// <summary>
    /// True while the popup menu is built and shown. FreshButton sets it and Clear resets it.
    /// </summary>
    public bool IsOpen;
    private bool _isKeybordActive;

    public void FreshData(SaveData data, bool IsNormal = true)
    {
        _scrollRect = PrefabSingleton<UISavePanel>.Instance.ScrollView_Elements;
        // Listeners are removed before one is added, so a row refreshed several times still runs
        // OnButtonClick once per click.
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener(()=>OnButtonClick());
        IsAddSave = !IsNormal;
        Trans_AddSave.gameObject.SetActive(IsAddSave);
        Trans_Info.gameObject.SetActive(IsNormal);
        Data = data;
        // The add-save slot shows no save details. It returns before the info fields and before
        // ActiveSelect, so any open menu is left as it was.
        if (!IsNormal)
        {
            return;
        }
        // An empty slot clears the name, note, date, screenshot and auto flag the row showed before.
        if (data.IsEmpty)
        {
            Text_Name.text = string.Empty;
            Text_Note.text = string.Empty;
            Text_Date.text = string.Empty;
            RawImage_Screenshot.texture = null;
            RawImage_Screenshot.gameObject.SetActive(false);
            Trans_Auto.gameObject.SetActive(false);
            ActiveSelect(false);
            return;
        }
        // A name the user gave wins. Otherwise the label is localized from the save's location
        // key.
        if (!string.IsNullOrEmpty(data.Name))
        {
            Text_Name.text = data.Name;
        }
        else
        {
            Text_Name.SetLocalization(data.LocationNameKeyData);
        }
        Text_Note.text = data.Note;
        // Month, day, hour and minute are zero-padded to two digits, so month 3 and minute 5 show
        // as 03 and 05.
        Text_Date.text = $"{data.SaveTime.Year}/{_CalculationDate(data.SaveTime.Month)}/{_CalculationDate(data.SaveTime.Day)} {_CalculationDate(data.SaveTime.Hour)}:{_CalculationDate(data.SaveTime.Minute)}";
        var screenshot = data.GetScreenshot();
        RawImage_Screenshot.texture = screenshot;
        // The image object is hidden when the save has no screenshot, instead of showing an empty
        // texture.
        RawImage_Screenshot.gameObject.SetActive(screenshot != null);
        Trans_Auto.gameObject.SetActive(Data.IsAuto);
        // Resets selection, which also recycles any popup menu left from a previous binding.
        ActiveSelect(false);
    }

    /// <summary>
    /// For the add-save slot, the current UI selection and navigation focus are cleared and the end
    /// of the frame is awaited before SaveManager adds a save. A save row instead hands itself to
    /// UISavePanel.OnElementClick.
    /// </summary>
    public async void OnButtonClick()
    {
        PrefabSingleton<UISavePanel>.Instance.NavArea.SetCurElement(LimitedButton_Click);
        _PlayClickSound();
        if (IsAddSave)
        {
            _Clear();
            await new WaitForEndOfFrame();
            Singleton<SaveManager>.Instance.AddSave();
        }
        else
        {
            PrefabSingleton<UISavePanel>.Instance.OnElementClick(this);
        }
    }

    public void Clear()
    {
        // When no entries are out, this only hides the button panel and resets IsOpen.
        ActiveButtonContent(false);
        Elements.ForEach(o => Pool_Button.Recycle(o.transform));
        Elements.Clear();
        IsOpen = false;
    }

    /// <summary>
    /// Rebuilds the popup menu from scratch. Load is always offered. Overwrite and note editing
    /// appear only for a manual save while a GameWorld exists and the module clear panel is closed.
    /// Delete appears only when UISavePanel is not in its IsBegin state, so an auto save on the
    /// begin screen offers load alone.
    /// </summary>
    public async void FreshButton()
    {
        Clear();

        var ele = Pool_Button.Alloc<UISaveMenuElement>();
        ele.Fresh("读取存档", () => LoadEvent("是否载入该存档", "确定", "取消"), this);
        Elements.Add(ele);

        if (!Data.IsAuto && Singleton<GameWorld>.HasInstance && !PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen)
        {
            var save = Pool_Button.Alloc<UISaveMenuElement>();
            save.Fresh("覆盖", () => SaveEvent("点击确认将覆盖该存档", "确定", "取消"), this);
            Elements.Add(save);

            var note = Pool_Button.Alloc<UISaveMenuElement>();
            note.Fresh("修改备注", () => OnButtonNoteClick(), this);
            Elements.Add(note);
        }

        if (!PrefabSingleton<UISavePanel>.Instance.IsBegin)
        {
            var delete = Pool_Button.Alloc<UISaveMenuElement>();
            delete.Fresh("删除", () => DeleteEvent("是否删除存档?", "确定", "取消"), this);
            Elements.Add(delete);
        }

        ActiveButtonContent(true);
        IsOpen = true;

        // The end of the frame is awaited so the newly shown panel has its layout before it is
        // moved to keep a 5f margin inside the scroll view.
        await new WaitForEndOfFrame();
        UIHelper.AdjustToScreenEdge(Trans_Button.GetComponent<RectTransform>(),
            PrefabSingleton<UISavePanel>.Instance.ScrollView_Elements, 5f);
    }

   public void OnBackClick()
    {
        ActiveSelect(false);
    }
    public async void OnButtonNoteClick()
    {
        // The input panel starts with Data.Name as its text, and the entered text goes to
        // SetDataNote.
        await PrefabSingleton<UIInputNumPanel>.Instance.Open("输入修改的备注", Data.Name,
            SetDataNote,
            false, true);
    }
    /// <summary>
    /// Marks the given entry selected and every other entry unselected. Called with no argument, it
    /// deselects all of them.
    /// </summary>
    public void ActiveElementSelect(UISaveMenuElement element = null)
    {
        Elements.ForEach(o =>
        {
            if (o != element)
            {
                o.ActiveSelect(false);
            }
            else
            {
                o.ActiveSelect(true);
            }
        });
    }

    /// <summary>
    /// Pads a value under 10 with a leading zero. For example, 7 gives "07", 0 gives "00" and 12
    /// stays "12".
    /// </summary>
    private string _CalculationDate(int num)
    {
        var result = num.ToString();
        if ((num / 10) < 1)
        {
            result = 0.ToString() + result;
        }

        return result;
    }


    /// <summary>
    /// Updates the bound save's note and its label, then sets UISavePanel.ChangeNoteFlag. Nothing
    /// happens when no save is bound.
    /// </summary>
    public void SetDataNote(string note)
    {
        if (Data != null)
        {
            Data.Note = note;
            Text_Note.text = note;

            PrefabSingleton<UISavePanel>.Instance.ChangeNoteFlag = true;
        }
    }

    /// <summary>
    /// Drops the current UI selection and the panel's navigation focus, so no element from before
    /// an add or delete stays focused.
    /// </summary>
    void _Clear()
    {
        UIHelper.ClearCurObj();
        PrefabSingleton<UISavePanel>.Instance.NavArea.SetCurElement(null);
    }


    /// <summary>
    /// The three strings are the dialog message and the two button labels. Confirm calls Save on
    /// the bound data, and cancel only closes the dialog.
    /// </summary>
    public async void SaveEvent(string des, string confirm, string cancel)
    {
        _PlayAudio();
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(des, confirm, cancel, () =>
        {
            Data?.Save();
        }, () =>
        {
            PrefabSingleton<UIMsgConfirmPanel>.Instance.Close();
        });
    }

    /// <summary>
    /// Confirm loads the save only when one is bound and it is not empty.
    /// </summary>
    public async void LoadEvent(string des, string confirm, string cancel)
    {
        _PlayAudio();
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(des, confirm, cancel, () =>
        {
            if (Data != null && !Data.IsEmpty)
            {
                Data.Load();
            }
        }, () =>
        {
            PrefabSingleton<UIMsgConfirmPanel>.Instance.Close();
        });
    }

    public async void DeleteEvent(string des, string confirm, string cancel)
    {
        _PlayAudio();
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(des, confirm, cancel, () =>
        {
            // Focus is cleared before the save is removed from SaveManager and then from the
            // panel, so navigation does not point at a row that is being deleted.
            _Clear();

            Singleton<SaveManager>.Instance.DeleteData(Data);
            PrefabSingleton<UISavePanel>.Instance.DeleteData();

        }, () =>
        {
            PrefabSingleton<UIMsgConfirmPanel>.Instance.Close();
        });
    }

    public void CloseInput()
    {
        ActiveScreenKeyboard(false);
    }

    /// <summary>
    /// Switches the row between selected and unselected. The highlight, the paired auto-flag images
    /// and the text colour follow the flag, and the popup menu is built when selected and recycled
    /// when not.
    /// </summary>
    public void ActiveSelect(bool active)
    {
        Trans_CommonSelect.gameObject.SetActive(active);
        Image_UnSelectAuto.gameObject.SetActive(!active);
        Image_SelectAuto.gameObject.SetActive(active);
        Color targetColor = Color.white;

        if (!active)
        {
            Clear();
            targetColor = Color.white;
        }
        else
        {
            FreshButton();
            targetColor = ColorSelect;
        }

        Text_Date.color = targetColor;
        Text_Name.color = targetColor;
        Text_Note.color = targetColor;
    }

    private void _PlayClickSound()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
    }
    /// <summary>
    /// Only a change to false is recorded. A request for true returns before _isKeybordActive is
    /// updated.
    /// </summary>
    public void ActiveScreenKeyboard(bool active)
    {
        if (_isKeybordActive == active)
        {
            return;
        }
        if (active)
        {
            return;
        }
        _isKeybordActive = active;
    }

    public void ActiveScreenKeyboard()
    {
        ActiveScreenKeyboard(KeyboardEventManager.Instance.IsJoyStickAccess);
    }

    /// <summary>
    /// Polls the joystick access state every frame and passes it to ActiveScreenKeyboard.
    /// </summary>
    void Update()
    {
        ActiveScreenKeyboard();
    }

    /// <summary>
    /// Pointer events on the row are passed on to the panel's scroll view, so dragging or scrolling
    /// over a row moves the list. Event data that is not pointer data arrives there as null.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        _scrollRect.OnBeginDrag(eventData as UnityEngine.EventSystems.PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as UnityEngine.EventSystems.PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as UnityEngine.EventSystems.PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as UnityEngine.EventSystems.PointerEventData);
    }

    void _PlayAudio()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
    }

    public void ActiveButtonContent(bool active)
    {
        Trans_Button.gameObject.SetActive(active);
    }
    #region Odin自动序列化
    /// <summary>
    /// Resolves every reference by its child path under this object. If a child is renamed or
    /// moved, Find returns null and the GetComponent call throws.
    /// </summary>
    public void Awake()
    {
        Pool_Button = gameObject.transform.Find("Pool_Button").GetComponent<FastPrefabPool>();
        Trans_AddSave = gameObject.transform.Find("Trans_AddSave").GetComponent<Transform>();
        Text_AddSave = gameObject.transform.Find("Trans_AddSave/Text_AddSave").GetComponent<Text>();
        LimitedButton_Click = gameObject.transform.Find("LimitedButton_Click").GetComponent<LimitedButton>();
        Trans_Info = gameObject.transform.Find("Trans_Info").GetComponent<Transform>();
        Trans_Common = gameObject.transform.Find("Trans_Info/Trans_Common").GetComponent<Transform>();
        Trans_CommonBg = gameObject.transform.Find("Trans_Info/Trans_Common/Trans_CommonBg").GetComponent<Transform>();
        Trans_CommonSelect = gameObject.transform.Find("Trans_Info/Trans_Common/Trans_CommonSelect").GetComponent<Transform>();
        RawImage_Screenshot = gameObject.transform.Find("Trans_Info/Trans_Common/RawImage_Screenshot").GetComponent<RawImage>();
        Text_Date = gameObject.transform.Find("Trans_Info/Trans_Common/Text_Date").GetComponent<Text>();
        Trans_Auto = gameObject.transform.Find("Trans_Info/Trans_Common/Trans_Auto").GetComponent<Transform>();
        Image_SelectAuto = gameObject.transform.Find("Trans_Info/Trans_Common/Trans_Auto/Image_SelectAuto").GetComponent<Image>();
        Image_UnSelectAuto = gameObject.transform.Find("Trans_Info/Trans_Common/Trans_Auto/Image_UnSelectAuto").GetComponent<Image>();
        Text_Name = gameObject.transform.Find("Trans_Info/Trans_Common/Text_Name").GetComponent<Text>();
        Trans_Button = gameObject.transform.Find("Trans_Info/Trans_Common/Trans_Button").GetComponent<Transform>();
        Text_Note = gameObject.transform.Find("Trans_Info/Trans_Common/Text_Note").GetComponent<Text>();
        Trans_Frame = gameObject.transform.Find("Trans_Frame").GetComponent<Transform>();
    }
    #endregion
}
