/*
 * One row of the mod manager list, showing a workshop item's name, an active toggle and an
 * editable priority. Awake finds the child widgets by fixed paths before Start wires the select
 * button and priority field, and FreshView binds a UGCItemData and hooks up its toggle. Toggle and
 * priority edits write into the item's LocalData and ask UGCManager to save the record. The
 * selected row is held by UIMODManagerPanel, and Update repaints colors and the selection marker
 * every frame from that panel's current selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class UIMODElement : MonoBehaviour
{
    public UGCItemData Data;
    public Transform Trans_Select;
    public Transform Trans_Info;
    public Text Text_Name;
    public Button Button_Select;
    public InputField InputField_Priority;
    public Text Text_Priority;
    public Toggle Toggle_IsOn;
    public UIImageSwitch ImageSwitch_IsOn;
    /// <summary>
    /// Index 0 is the text color for unselected rows and index 1 for the selected row, as read in
    /// Update.
    /// </summary>
    public Color[] FrontColorArr = new Color[2];

    public void Start()
    {
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            // The previous row's marker is hidden before this row takes over the selection.
            if (PrefabSingleton<UIMODManagerPanel>.Instance.CurrentSelectModItemElement != null)
            {
                PrefabSingleton<UIMODManagerPanel>.Instance.CurrentSelectModItemElement.Trans_Select.gameObject.SetActive(false);
            }
            PrefabSingleton<UIMODManagerPanel>.Instance.SetCurrentSelectModItem(this);
            Trans_Select.gameObject.SetActive(true);
        });
        InputField_Priority.onValueChanged.RemoveAllListeners();
        InputField_Priority.onValueChanged.AddListener((o) =>
        {
            int value = 0;
            // Empty or non-numeric input is ignored, so the stored priority stays unchanged until
            // a valid integer is typed.
            if (int.TryParse(o, out value))
            {
                FreshModPriority(value);
            }
        });
    }

    /// <summary>
    /// 根据数据刷新视图
    /// </summary>
    /// <param name="data"></param>
    public void FreshView(UGCItemData data)
    {
        Data = data;
        Text_Name.text = data.Name;
        // Listeners are removed before isOn is set, so this programmatic change plays no sound;
        // the FreshModActive call below then sees an equal value and returns without saving.
        Toggle_IsOn.onValueChanged.RemoveAllListeners();
        Toggle_IsOn.isOn = data.LocalData.IsActive;
        FreshModActive(data.LocalData.IsActive);
        Toggle_IsOn.onValueChanged.AddListener((o) =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            FreshModActive(o);
        });
        // The image is set here because the FreshModActive call above returns early on the
        // unchanged value and so leaves it untouched.
        ImageSwitch_IsOn.SetImage(data.LocalData.IsActive ? 0 : 1);
        // Changing the text can fire the priority field's listener, which plays the button sound,
        // while FreshModPriority returns without saving since the value matches.
        InputField_Priority.text = data.LocalData.Priority.ToString();
    }

    /// <summary>
    /// 刷新MOD有效显示
    /// </summary>
    /// <param name="isActive"></param>
    public void FreshModActive(bool isActive)
    {
        // Same-value calls return before touching the image or saving, keeping redundant refreshes
        // from writing the record.
        if (isActive == Data.LocalData.IsActive)
        {
            return;
        }
        Data.LocalData.IsActive = isActive;
        ImageSwitch_IsOn.SetImage(isActive ? 0 : 1);
        MonoSingleton<UGCManager>.Instance.SaveRecord();
    }

    /// <summary>
    /// 刷新MOD优先级
    /// </summary>
    /// <param name="priority"></param>
    public void FreshModPriority(int priority)
    {
        // The sound plays before the equality check, so an unchanged value still produces it.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        if (priority == Data.LocalData.Priority)
        {
            return;
        }
        Data.LocalData.Priority = priority;
        MonoSingleton<UGCManager>.Instance.SaveRecord();
    }

    public void Clear()
    {
        Data = null;
    }

    private void Update()
    {
        // Recomputed every frame, so a row changes color as soon as the panel's selection moves
        // elsewhere.
        Text_Name.color = PrefabSingleton<UIMODManagerPanel>.Instance.CurrentSelectModItemElement == this ? FrontColorArr[1] : FrontColorArr[0];
        Text_Priority.color = PrefabSingleton<UIMODManagerPanel>.Instance.CurrentSelectModItemElement == this ? FrontColorArr[1] : FrontColorArr[0];
        Trans_Select.gameObject.SetActive(PrefabSingleton<UIMODManagerPanel>.Instance.CurrentSelectModItemElement == this);
    }

    public void Awake()
    {
        // Children are found by fixed names, so a renamed or missing child makes Find return null
        // and the GetComponent call throw.
        Trans_Select = this.gameObject.transform.Find("Trans_Select").GetComponent<Transform>();
        Trans_Info = this.gameObject.transform.Find("Trans_Info").GetComponent<Transform>();
        Text_Name = this.gameObject.transform.Find("Trans_Info/Text_Name").GetComponent<Text>();
        Button_Select = this.gameObject.transform.Find("Button_Select").GetComponent<Button>();
        InputField_Priority = this.gameObject.transform.Find("InputField_Priority").GetComponent<InputField>();
        Text_Priority = this.gameObject.transform.Find("InputField_Priority/Text_Priority").GetComponent<Text>();
        Toggle_IsOn = this.gameObject.transform.Find("Toggle_IsOn").GetComponent<Toggle>();
        ImageSwitch_IsOn = this.gameObject.transform.Find("Toggle_IsOn/ImageSwitch_IsOn").GetComponent<UIImageSwitch>();
    }
}
