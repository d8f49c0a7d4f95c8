/*
 * Drives one spell slot in character creation: a header showing the chosen spell or a placeholder,
 * plus a pooled drop-down list of candidate spells. Fresh resets the slot and stores the owner's
 * callbacks; clicking the header toggles the list through ActiveScrollRect, which rebuilds the
 * rows via FreshElements. Picking a row calls OnValueChange, which may reject the pick through
 * CheckCallBack, otherwise updates the header, reports (UnlockLevel, id) through ValueChange,
 * closes the list and returns focus to the header. Hover and focus on rows are forwarded through
 * ActiveInfoCallBack.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharGenSpellElement : MonoBehaviour
{
    public MagicUnlockData Data;
    public List<UICharGenSpellSwitchElement> Elements = new List<UICharGenSpellSwitchElement>();

    public UnityAction<int, int> ValueChange;

    public UnityAction<bool> ActiveCallBack;

    public UnityAction<int, bool> ActiveInfoCallBack;

    /// <summary>
    /// Optional supplier of candidate ids; GetList falls back to Data.MagicPool when it is not set.
    /// </summary>
    public Func<List<int>> GetValue;

    /// <summary>
    /// Optional check run before a non-zero pick is accepted; returning false rejects the pick.
    /// </summary>
    public Func<bool> CheckCallBack;

    public Func<Task> CheckFailOutput;

    public List<int> GetList
    {
        get
        {
            if (GetValue != null)
            {
                return GetValue.Invoke();
            }

            return Data.MagicPool;
        }
    }

    public bool IsLock;

    /// <summary>
    /// Tracks whether the list is open; set by ActiveScrollRect and reset to false in Fresh.
    /// </summary>
    public bool IsOpen = false;

    public FastPrefabPool Pool_Element;

    public Transform Trans_Arrow;

    public Image Image_IconBg;

    public UIImageSwitch ImageSwitch_Icon;

    public Text Text_Name;

    public Image Image_Lock;

    public Text Text_Lock;

    public Button Button_Click;

    public Transform Trans_Down;

    public Transform Trans_Up;

    public UnityEngine.UI.ScrollRect ScrollView_Elements;

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="unlockData">自身数据</param>
    /// <param name="valueChange">数值改变回调</param>
    /// <param name="getValue">获取当前值回调</param>
    /// <param name="check">检测回调(返回false界面会关闭)</param>
    /// <param name="checkOutput">关闭后界面输出</param>
    /// <param name="orgData">玩家数据</param>
    /// <param name="posDown">位置反转</param>
    public void Fresh(
        MagicUnlockData unlockData, UnityAction<int, int> valueChange, Func<List<int>> getValue = null,
        Func<bool> check = null,
        Func<Task> checkOutput = null, CharGenMagicData orgData = null, bool posDown = true, bool isLock = false,
        UnityAction<bool> activeCallBack = null, UnityAction<int, bool> activeInfoCallBack = null)
    {
        // The list starts closed and is placed at the up or down anchor, so it can open below or
        // above the header.
        IsOpen = false;
        ActiveInfoCallBack = activeInfoCallBack;
        ActiveCallBack = activeCallBack;
        ScrollView_Elements.gameObject.SetActive(false);
        if (!posDown)
            ScrollView_Elements.transform.position = Trans_Up.position;
        else
            ScrollView_Elements.transform.position = Trans_Down.position;
        // Clears the header to the placeholder name and icon before the new data is applied.
        SetEmpty();
        ValueChange = valueChange;
        Data = unlockData;
        GetValue = getValue;
        CheckCallBack = check;
        CheckFailOutput = checkOutput;
        IsLock = isLock;
        Image_Lock.gameObject.SetActive(IsLock);
        Text_Lock.gameObject.SetActive(IsLock);
        LocalizationGlobalKeyData tempKeyData = new LocalizationGlobalKeyData()
        {
            TarKey = "解锁:神秘学{0}",
            InputText = "解锁:神秘学{0}"
        };
        // The lock label is a format string filled with this slot's UnlockLevel.
        Text_Lock.text = string.Format(tempKeyData.GetValue(), Data.UnlockLevel);
        // A non-zero MagicId in the player's data restores that spell in the header; only the
        // display is restored, as ValueChange is not invoked here.
        if (orgData != null && orgData.MagicId != 0)
        {
            SetCurrentInfo(orgData.MagicId);
        }

        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnButtonClick(); });
    }

    /// <summary>
    /// 设置当前信息
    /// </summary>
    public void SetCurrentInfo(int id)
    {
        var instance = Singleton<ResManager>.Instance.Data;
        var data = instance.MagicSkillData.Find(id);
        if (data != null)
        {
            GameHelper.SetLocalization(Text_Name, data.Name);
            int index = 0;
            switch (data.Type)
            {
                case EMagicType.None:
                    index = 0;
                    break;
                case EMagicType.Attack:
                    index = 1;
                    break;
                case EMagicType.Defence:
                    index = 2;
                    break;
                case EMagicType.Gain:
                    index = 3;
                    break;
                case EMagicType.Effect:
                    index = 4;
                    break;
            }

            ImageSwitch_Icon.SetImage(index);
        }
        else
        {
            LocalizationGlobalKeyData tempKeyData = new LocalizationGlobalKeyData()
            {
                TarKey = "无选择", InputText = "无选择"
            };
            GameHelper.SetLocalization(Text_Name, tempKeyData);
            ImageSwitch_Icon.SetImage(0);
        }
    }

    public void OnButtonClick()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // Toggles based on whether the list is actually active in the hierarchy, so the next click
        // closes an open list.
        ActiveScrollRect(!ScrollView_Elements.gameObject.activeInHierarchy);
    }

    /// <summary>
    /// Opening adds a Canvas with override sorting (order 15, layer UI) so the list draws above
    /// sibling UI, plus a GraphicRaycaster so that nested canvas still receives clicks; the rows
    /// are rebuilt before the list is shown. Closing hides the list, removes those components and
    /// sends (0, false) to clear any shown spell info.
    /// </summary>
    public void ActiveScrollRect(bool active)
    {
        IsOpen = active;
        ActiveCallBack?.Invoke(active);
        if (!active)
        {
            ScrollView_Elements.gameObject.SetActive(false);
            GraphicRaycaster graphic = GetComponent<GraphicRaycaster>();
            if (graphic != null)
            {
                UnityEngine.Object.Destroy(graphic);
            }

            Canvas canvas = GetComponent<Canvas>();
            if (graphic != null)
            {
                UnityEngine.Object.Destroy(canvas);
            }

            ActiveInfoCallBack?.Invoke(0, false);
        }
        else
        {
            Canvas canvas = gameObject.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 15;
            canvas.sortingLayerName = "UI";
            gameObject.AddComponent<GraphicRaycaster>();
            FreshElements();
            ScrollView_Elements.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds the rows from the pool each time the list opens. The first row always has id 0 and
    /// stands for no selection; picking it bypasses CheckCallBack in OnValueChange.
    /// </summary>
    public void FreshElements()
    {
        Elements.ForEach(o => { Pool_Element.Recycle(o.transform); });
        Elements.Clear();
        var tempElement = Pool_Element.Alloc<UICharGenSpellSwitchElement>();
        tempElement.Fresh(0, (o) => { OnValueChange(o); }, ActiveInfoCallBack, true, ScrollView_Elements);
        Elements.Add(tempElement);
        List<int> tempList = new List<int>();
        // Only a slot with UnlockLevel 80 takes its candidates from GetList; every other level
        // uses Data.MagicPool directly.
        if (Data.UnlockLevel != 80)
        {
            tempList.AddRange(Data.MagicPool);
        }
        else
        {
            tempList.AddRange(GetList);
        }

        // Every row shows its divider line except the last, which hides the line after the final
        // entry.
        for (int i = 0; i < tempList.Count; i++)
        {
            var element = Pool_Element.Alloc<UICharGenSpellSwitchElement>();
            Elements.Add(element);
            element.Fresh(tempList[i], (o) => { OnValueChange(o); }, ActiveInfoCallBack, i != tempList.Count - 1,
                ScrollView_Elements);
        }
    }


    /// <summary>
    /// Waits until the end of the frame before selecting the header button, so focus returns to it
    /// after the list has closed.
    /// </summary>
    public async void SelectSelf()
    {
        await new WaitForEndOfFrame();
        Button_Click.Select();
    }

    /// <summary>
    /// On rejection the slot reports 0 for its level and awaits CheckFailOutput, and the list stays
    /// open with the header unchanged. CheckFailOutput is awaited without a null check, so an owner
    /// that supplies a check must also supply it.
    /// </summary>
    public async void OnValueChange(int id)
    {
        if (CheckCallBack != null && id != 0)
        {
            if (!CheckCallBack.Invoke())
            {
                ValueChange?.Invoke(Data.UnlockLevel, 0);
                await CheckFailOutput.Invoke();
                return;
            }
        }

        SetCurrentInfo(id);
        ValueChange?.Invoke(Data.UnlockLevel, id);
        ActiveScrollRect(false);
        SelectSelf();
    }

    /// <summary>
    /// Same placeholder key as in SetCurrentInfo; it also reports 0 for this level through whatever
    /// ValueChange is stored at that moment.
    /// </summary>
    public void SetEmpty()
    {
        LocalizationGlobalKeyData tempKeyData = new LocalizationGlobalKeyData()
        {
            TarKey = "无选择", InputText = "无选择"
        };
        GameHelper.SetLocalization(Text_Name, tempKeyData);
        ImageSwitch_Icon.SetImage(0);
        ValueChange?.Invoke(Data.UnlockLevel, 0);
    }

    /// <summary>
    /// Drops the owner's callbacks so a pooled or reused slot keeps no references to the previous
    /// owner.
    /// </summary>
    public void Clear()
    {
        ValueChange = null;
        GetValue = null;
        CheckCallBack = null;
        CheckFailOutput = null;
        GraphicRaycaster graphic = GetComponent<GraphicRaycaster>();
        if (graphic != null)
        {
            UnityEngine.Object.Destroy(graphic);
        }

        Canvas canvas = GetComponent<Canvas>();
        if (graphic != null)
        {
            UnityEngine.Object.Destroy(canvas);
        }
    }

    public void Awake()
    {
        Pool_Element = this.gameObject.transform.Find("Pool_Element").GetComponent<FastPrefabPool>();
        Trans_Arrow = this.gameObject.transform.Find("Trans_Arrow").GetComponent<Transform>();
        Image_IconBg = this.gameObject.transform.Find("Info/Image_IconBg").GetComponent<UnityEngine.UI.Image>();
        ImageSwitch_Icon = this.gameObject.transform.Find("Info/ImageSwitch_Icon").GetComponent<UIImageSwitch>();
        Text_Name = this.gameObject.transform.Find("Info/Text_Name").GetComponent<UnityEngine.UI.Text>();
        Image_Lock = this.gameObject.transform.Find("Info/Image_Lock").GetComponent<UnityEngine.UI.Image>();
        Text_Lock = this.gameObject.transform.Find("Info/Text_Lock").GetComponent<UnityEngine.UI.Text>();
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
        Trans_Down = this.gameObject.transform.Find("Trans_Down").GetComponent<Transform>();
        Trans_Up = this.gameObject.transform.Find("Trans_Up").GetComponent<Transform>();
        ScrollView_Elements = this.gameObject.transform.Find("ScrollView_Elements")
            .GetComponent<UnityEngine.UI.ScrollRect>();
    }
}
