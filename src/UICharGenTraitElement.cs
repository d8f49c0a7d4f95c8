/*
 * A dropdown selector for one trait slot, identified by Key. Fresh resets the slot, places the
 * list above or below, picks a background by key, copies the options and chooses the first
 * selection. SetTraitData records CurId, shows the trait's localized name, reports (Key, id)
 * through OnValueChangeCallBack and closes the list. Opening the list adds an override-sorting
 * Canvas and a GraphicRaycaster, and rebuilds the rows from pooled UICharGenTraitSwitchElement
 * objects. Closing, picking a row or calling Clear removes those components again.
 */
using System;
using System.Collections.Generic;
using MOD;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class UICharGenTraitElement : MonoBehaviour{
    public string Key;
    public UnityAction<string, int> OnValueChangeCallBack;
    public UnityAction<bool> ActiveCallBack;
    public UnityAction<int, bool> ActiveInfoCallBack;
    public Func<string, List<TraitData>> GetValue;
    /// <summary>
    /// When GetValue is set, its result is used even if it is null, and Datas is ignored.
    /// </summary>
    public List<TraitData> GetList {
        get {
            if (GetValue != null) {
                return GetValue(Key);
            }

            return Datas;
        }
    }

    public List<TraitData> Datas = new List<TraitData>();
    public int CurId;
    public bool IsLock;
    /// <summary>
    /// When true, Fresh resets the selection to 0 and the open list starts with a default TraitData
    /// row.
    /// </summary>
    private bool _inherit;
    public bool IsOpen;

    public FastPrefabPool Pool_Elements;
    public Transform Trans_Arrow;
    public UIImageSwitch ImageSwitch_Bg;
    public Text Text_Name;
    public Button Button_Trait;
    public ScrollRect ScrollView_Trait;
    public Transform Trans_Down;
    public Transform Trans_Up;
    public Transform Trans_Lock;

    public List<UICharGenTraitSwitchElement> Elements = new List<UICharGenTraitSwitchElement>();

    public void Fresh(string key, UnityAction<string, int> valueChange, List<TraitData> datas = null, int curId = 0, Func<string, List<TraitData>> getValue = null, bool isDown = true, UnityAction<bool> activeCallBack = null, UnityAction<int, bool> activeInfoCallBack = null, bool inherit = false){
        IsOpen = false;
        _inherit = inherit;

        ActiveCallBack = activeCallBack;
        ActiveInfoCallBack = activeInfoCallBack;

        if(!isDown){
            ScrollView_Trait.transform.position = Trans_Up.position;
        }
        else{
            ScrollView_Trait.transform.position = Trans_Down.position;
        }
        
        var bgId = 0;
        Key = key;
        // Any key not listed here keeps bgId 0, the same background as "Encounter".
        switch(Key){
            case "Encounter":
                bgId = 0;
                break;
            case "Personality":
                bgId = 1;
                break;
            case "Concept":
                bgId = 2;
                break;
            case "ExpA":
            case "ExpB":
                bgId = 3;
                break;
            case "Inherit":
                bgId = 4;
                break;
        }
        ImageSwitch_Bg.SetImage(bgId);
        
        OnValueChangeCallBack = valueChange;
        // Copies into a new list, so later changes to the caller's list do not reach Datas.
        Datas = new List<TraitData>();
        if(datas != null){
            Datas.AddRange(datas);
        }
        GetValue = getValue;

        var trail = GetList;
        // The slot is locked when there are no options. SetTraitData(0) runs, then the method
        // returns before a click listener is added, so the button does nothing.
        IsLock = trail == null || trail.Count == 0;
        Trans_Lock.gameObject.SetActive(IsLock);
        Button_Trait.onClick.RemoveAllListeners();
        if(IsLock){
            SetTraitData(0);
            return;
        }

        // A nonzero curId that is not in the list falls back to the first entry, as id 0 does.
        if(trail != null && trail.Count != 0){
            // For option ids 5 and 7, a curId of 7 selects 7, while a curId of 9 or 0 selects 5.
            TraitData resultTrait = new TraitData();
            if(curId != 0){
                resultTrait = trail.Find(o => o.Id == curId) ?? trail[0];
            }
            else{
                resultTrait = trail[0];
            }
            SetTraitData(resultTrait.Id);
        }

        // This runs after the selection above. The callback therefore fires twice, the second time
        // with id 0.
        if(inherit){
            SetTraitData(0);
        }

        Button_Trait.onClick.AddListener(() => {
            OnButtonClick();
        });
    }

    public void OnButtonClick(){
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // Toggles the list, using whether the scroll view is currently active in the hierarchy.
        ActiveScrollRect(!ScrollView_Trait.gameObject.activeInHierarchy);
    }

    public void ActiveScrollRect(bool active){
        IsOpen = active;
        ActiveCallBack?.Invoke(active);
        if (!active){
            GraphicRaycaster gr = GetComponent<GraphicRaycaster>();
            if (gr != null){
                Destroy(gr);
            }
            Canvas canvas = GetComponent<Canvas>();
            if (canvas != null){
                Destroy(canvas);
            }
            ActiveInfoCallBack?.Invoke(0, false);
        }
        else{
            // The nested Canvas draws the popup at sorting order 15 on the "UI" layer. It needs
            // its own GraphicRaycaster to receive clicks.
            Canvas canvas = gameObject.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 15;
            canvas.sortingLayerName = "UI";
            gameObject.AddComponent<GraphicRaycaster>();
                
            var list = new List<TraitData>();
            list.AddRange(GetList);
            // Rows from the previous opening go back to the pool before the list is rebuilt.
            Elements.ForEach(o => { Pool_Elements.Recycle(o.transform); });
            Elements.Clear();

            if(_inherit && list.Count > 0){
                list.Insert(0, new TraitData());
            }

            // Every row except the last shows its separator line. With three options, rows 0 and 1
            // get a line and row 2 does not.
            for (int i = 0; i < list.Count; i++){
                var pool = Pool_Elements.Alloc<UICharGenTraitSwitchElement>();
                Elements.Add(pool);
                // A row click reports false through ActiveCallBack, applies the trait (which also
                // closes the list and reports info (0, false)), removes the popup components,
                // hides the list and refocuses the trait button.
                pool.Fresh(list[i].Id, o => {
                    ActiveCallBack?.Invoke(false);
                    SetTraitData(o);
                    GraphicRaycaster gr = GetComponent<GraphicRaycaster>();
                    if (gr != null){
                        Destroy(gr);
                    }
                    Canvas canvas = GetComponent<Canvas>();
                    if (canvas != null){
                        Destroy(canvas);
                    }
                    ScrollView_Trait.gameObject.SetActive(false);
                    SelectSelf();
                }, ActiveInfoCallBack, i != list.Count - 1, ScrollView_Trait);
            }
        }

        // Runs last, so on opening the list becomes visible only after its rows are built.
        ScrollView_Trait.gameObject.SetActive(active);
    }

    /// <summary>
    /// Waits until the end of the current frame before selecting the trait button. This returns
    /// focus to it after the list closes.
    /// </summary>
    public async void SelectSelf(){
        await new WaitForEndOfFrame();
        Button_Trait.Select();
    }

    public void SetTraitData(int id){
        CurId = id;
        // An id with no config, such as 0, shows an empty localization key. The change is still
        // reported.
        var cfg = ResManager.Instance.Data.TraitFactory.Find(CurId);
        if(cfg != null){
            GameHelper.SetLocalization(Text_Name, cfg.Localization_Name);
            OnValueChangeCallBack?.Invoke(Key, id);
        }
        else{
            GameHelper.SetLocalization(Text_Name, new LocalizationKeyData());
            OnValueChangeCallBack?.Invoke(Key, id);
        }

        // Every selection closes the list, which also clears the info display through
        // ActiveInfoCallBack.
        ActiveScrollRect(false);
        SelectSelf();
    }

    /// <summary>
    /// Drops the value callbacks, so no later selection is reported. ActiveCallBack and
    /// ActiveInfoCallBack are kept.
    /// </summary>
    public void Clear(){
        OnValueChangeCallBack = null;
        GetValue = null;
        ScrollView_Trait.gameObject.SetActive(false);
        GraphicRaycaster gr = GetComponent<GraphicRaycaster>();
        if (gr != null){
            Destroy(gr);
        }
        Canvas canvas = GetComponent<Canvas>();
        if (canvas != null){
            Destroy(canvas);
        }
    }

    /// <summary>
    /// Finds each child by name. A missing child causes an exception when its component is read.
    /// </summary>
    public void Awake() {
        Transform tempV;
        tempV = gameObject.transform.Find("Pool_Elements");
        Pool_Elements = tempV.GetComponent<FastPrefabPool>();
        tempV = gameObject.transform.Find("Trans_Arrow");
        Trans_Arrow = tempV.GetComponent<Transform>();
        tempV = gameObject.transform.Find("ImageSwitch_Bg");
        ImageSwitch_Bg = tempV.GetComponent<UIImageSwitch>();
        tempV = gameObject.transform.Find("Text_Name");
        Text_Name = tempV.GetComponent<Text>();
        tempV = gameObject.transform.Find("Button_Trait");
        Button_Trait = tempV.GetComponent<Button>();
        tempV = gameObject.transform.Find("ScrollView_Trait");
        ScrollView_Trait = tempV.GetComponent<ScrollRect>();
        tempV = gameObject.transform.Find("Trans_Down");
        Trans_Down = tempV.GetComponent<Transform>();
        tempV = gameObject.transform.Find("Trans_Up");
        Trans_Up = tempV.GetComponent<Transform>();
        tempV = gameObject.transform.Find("Trans_Lock");
        Trans_Lock = tempV.GetComponent<Transform>();
    }
}
