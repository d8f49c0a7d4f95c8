/*
 * Drives one story-module entry in character creation that opens a dropdown of the module's
 * endings to inherit. Fresh binds the data and callbacks, resets the ending label to a fixed
 * placeholder key, loads the cover and name, and registers navigation content. A click fills the
 * dropdown from a pool when it is hidden and then toggles it. Opening places the dropdown at one
 * of two anchors and adds an overriding Canvas and a GraphicRaycaster to this object. Closing
 * reports the info panel as hidden. Picking an entry updates the label and reports the module key
 * with the chosen ending through SetCallBack. It then closes the dropdown and reselects the button
 * a frame later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GamePlayEvent;

public class UICharGenModuleExpElement : MonoBehaviour
{
    public StoryModuleData Data;
    /// <summary>
    /// Receives Data.Key and the chosen ending; the ending is null when the placeholder entry is
    /// picked.
    /// </summary>
    public UnityAction<string, ModuleEndingData> SetCallBack;
    public UnityAction<ModuleEndingData, bool> ActiveInfoCallBack;
    public UnityAction<bool> ActiveCallBack;
    /// <summary>
    /// Called without a null check whenever the dropdown opens: true places it at Trans_Down, false
    /// at Trans_Up.
    /// </summary>
    public Func<Transform, bool> PosCheck;
    public UnityAction<bool> OpenCallBack;
    /// <summary>
    /// Mirrors the last value passed to ActiveScrollRect.
    /// </summary>
    public bool IsOpen;
    private ScrollRect _scrollRect;
    public FastPrefabPool Pool_Element;
    public Image Image_Module;
    public Text Text_Name;
    public Text Text_Ending;
    public Transform Trans_Arrow;
    public Button Button_Click;
    public Transform Trans_Down;
    public Transform Trans_Up;
    public ScrollRect ScrollView_Exp;
    public List<UICharGenExpSwitchElement> Elements = new List<UICharGenExpSwitchElement>();

    /// <summary>
    /// async void: the name text, button listener and navigation setup run only after the cover
    /// load completes. data, contents and a UINavArea on ScrollView_Exp are all required.
    /// </summary>
    public async void Fresh(StoryModuleData data, UnityAction<string, ModuleEndingData> setCallBack, UnityAction<bool> activeCallBack, Func<Transform,bool> posCheck, UnityAction<ModuleEndingData, bool> activeInfoCallBack, UnityAction<bool> openCallback,List<Transform> contents,ScrollRect scrollRect)
    {
        _scrollRect = scrollRect;
        IsOpen = false;
        OpenCallBack = openCallback;
        // Reset on every Fresh so a reused element doesn't show a previous module's ending.
        Text_Ending.SetLocalization(new LocalizationGlobalKeyData() { TarKey = "未继承", InputText = "未继承" });
        PosCheck = posCheck;
        Data = data;
        SetCallBack = setCallBack;
        ActiveCallBack = activeCallBack;
        ActiveInfoCallBack = activeInfoCallBack;
        // Cover and name are set only when the config has a localized name; otherwise the previous
        // image and text remain.
        if (data.Config!=null&& data.Config.IntroduceConfig!=null&&data.Config.IntroduceConfig.Localization_Name != null)
        {
            Sprite sprite = null;
            if (data.Config.IntroduceConfig.ModuleCoverReference != null)
            {
                await ResourceLibraryHelper.GetResLoad(data.Config.IntroduceConfig.ModuleCoverReference, (o) => { sprite = o; });
            }
            Image_Module.enabled = sprite != null;
            Image_Module.sprite = sprite;
            Text_Name.SetLocalization(data.Config.IntroduceConfig.Localization_Name);
        }
        
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnButtonClick(); });
        // The nav area is cleared and refilled each time, the dropdown's own content first and
        // then the caller's contents, so repeated Fresh calls don't accumulate entries.
        UINavArea navArea = ScrollView_Exp.GetComponent<UINavArea>();
        navArea.Clear();
        navArea.AddContent(ScrollView_Exp.content);
        for(int i = 0; i < contents.Count; i++)
        {
            navArea.AddContent(contents[i]);
        }
    }

    public void OnButtonClick()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // The list is rebuilt only when opening; clicking while it is shown just closes it.
        if (!ScrollView_Exp.gameObject.activeInHierarchy)
        {
            Elements.ForEach(o => { Pool_Element.Recycle(o.transform); });
            Elements.Clear();
            // A "none" entry comes first when any endings exist, then one entry per real ending.
            // For endings [real, not real, real] that gives three entries: none, ending 0 and
            // ending 2. The last argument is true for ending 0 and false for ending 2, since it
            // compares against the full list's last index.
            if (Data.Endings.Count > 0)
            {
                UICharGenExpSwitchElement expSwitchElement = Pool_Element.Alloc<UICharGenExpSwitchElement>();
                // Null data here means picking this entry restores the placeholder label.
                expSwitchElement.Fresh(null, (o) => { SetCurrentData(o); }, ActiveInfoCallBack, true);
                Elements.Add(expSwitchElement);
            }
            for (int i = 0; i < Data.Endings.Count; i++)
            {
                if (Data.Endings[i].IsReal)
                {
                    UICharGenExpSwitchElement expSwitchElement = Pool_Element.Alloc<UICharGenExpSwitchElement>();
                    Elements.Add(expSwitchElement);
                    expSwitchElement.Fresh(Data.Endings[i], (o) => { SetCurrentData(o); },ActiveInfoCallBack, i != Data.Endings.Count - 1);
                }
            }
        }
        // Passes the inverse of the current visibility, so this opens a hidden dropdown and closes
        // a shown one.
        ActiveScrollRect(!ScrollView_Exp.gameObject.activeInHierarchy);
    }

    public async void SelectSelf()
    {
        // Selection is delayed to the end of the frame, after the closing changes made in
        // SetCurrentData.
        await new WaitForEndOfFrame();
        Button_Click.Select();
    }

    public void ActiveScrollRect(bool active)
    {
        IsOpen = active;
        ActiveCallBack?.Invoke(active);       
        if(!active)
        {
            OpenCallBack?.Invoke(true);
            // Closing removes the GraphicRaycaster that opening added.
            GraphicRaycaster graphicRaycaster = GetComponent<GraphicRaycaster>();
            if (graphicRaycaster != null)
            {
                Destroy(graphicRaycaster);
            }
            Canvas canvas = GetComponent<Canvas>();
            if (graphicRaycaster != null)
            {
                Destroy(canvas);
            }
            // An empty ending paired with false tells the info panel to hide.
            ActiveInfoCallBack?.Invoke(new ModuleEndingData(), false);
        }
        else
        {
            OpenCallBack?.Invoke(false);
            Vector3 pos = PosCheck(transform) ? Trans_Down.position:Trans_Up.position;
            ScrollView_Exp.transform.position = pos;
            // The overriding Canvas at sorting order 15 on the "UI" layer draws this element and
            // its dropdown above lower-ordered UI. The added GraphicRaycaster lets that nested
            // canvas receive pointer clicks.
            Canvas canvas =  gameObject.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 15;
            canvas.sortingLayerName = "UI";
            gameObject.AddComponent<GraphicRaycaster>();
        }
        ScrollView_Exp.gameObject.SetActive(active);
    }


    /// <summary>
    /// Called by dropdown entries; null means the "none" entry was picked.
    /// </summary>
    public void SetCurrentData(ModuleEndingData data)
    {
        if (data != null)
        {
            Text_Ending.SetLocalization(data.NameKeyData);
        }
        else
        {
            Text_Ending.SetLocalization(new LocalizationGlobalKeyData() { TarKey = "未继承", InputText = "未继承" });
        }
        // Reported before closing, so the listener sees the choice while the dropdown is still
        // marked open.
        SetCallBack?.Invoke(Data.Key, data);
        ActiveScrollRect(false);
        ActiveCallBack?.Invoke(false);
        SelectSelf();
    }

    /// <summary>
    /// Drops SetCallBack and closes the dropdown; the other callbacks stay bound and are invoked by
    /// the close.
    /// </summary>
    public void Clear()
    {
        SetCallBack = null;
        ActiveScrollRect(false);
    }

    /// <summary>
    /// Requires Fresh to have run, since _scrollRect is only set there.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    /// <summary>
    /// Children are found by fixed paths and override inspector values; a missing child makes
    /// GetComponent throw.
    /// </summary>
    public void Awake()
    {
        Pool_Element = transform.Find("Pool_Element").GetComponent<FastPrefabPool>();
        Image_Module = transform.Find("mask/Image_Module").GetComponent<Image>();
        Text_Name = transform.Find("Text_Name").GetComponent<Text>();
        Text_Ending = transform.Find("Text_Ending").GetComponent<Text>();
        Trans_Arrow = transform.Find("Trans_Arrow").GetComponent<Transform>();
        Button_Click = transform.Find("Button_Click").GetComponent<Button>();
        Trans_Down = transform.Find("Trans_Down").GetComponent<Transform>();
        Trans_Up = transform.Find("Trans_Up").GetComponent<Transform>();
        ScrollView_Exp = transform.Find("ScrollView_Exp").GetComponent<ScrollRect>();
    }
}
