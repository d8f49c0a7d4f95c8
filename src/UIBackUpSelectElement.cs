/*
 * Shows one selectable backup-path row. Fresh binds a BackUpPathData and two callbacks, writes its
 * Key into both the selected and unselected labels, and resets the row to unselected. A click
 * plays the button sound, passes Data to the click callback and this row to the select callback;
 * the click itself never calls SetState.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBackUpSelectElement : MonoBehaviour
{
    public BackUpPathData Data;
    public UnityEngine.Events.UnityAction<BackUpPathData> ClickCallBack;
    public UnityEngine.Events.UnityAction<UIBackUpSelectElement> SelectCallBack;

    public Transform Trans_UnSelect;
    public Text Text_UnSelect;
    public Transform Trans_Select;
    public Text Text_Select;
    public Button Button_Select;

    public void Fresh(BackUpPathData data, UnityEngine.Events.UnityAction<BackUpPathData> callBack, UnityEngine.Events.UnityAction<UIBackUpSelectElement> selectCallBack)
    {
        Data = null;
        SetState(false);
        Data = data;
        ClickCallBack = callBack;
        SelectCallBack = selectCallBack;
        // A null data throws here, after Data and both callbacks have already been assigned.
        Text_UnSelect.text = data.Key;
        Text_Select.text = data.Key;
        // Clearing first keeps one listener on a reused row instead of one more per Fresh call.
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(() =>
        {
            OnSelectBtnClick();
        });
    }

    public void SetState(bool select)
    {
        Trans_UnSelect.gameObject.SetActive(!select);
        Trans_Select.gameObject.SetActive(select);

    }

    public void OnSelectBtnClick()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        ClickCallBack?.Invoke(Data);
        SelectCallBack?.Invoke(this);
    }

    public void Awake()
    {
        Trans_UnSelect = gameObject.transform.Find("Trans_UnSelect").GetComponent<Transform>();
        Text_UnSelect = gameObject.transform.Find("Trans_UnSelect/Text_UnSelect").GetComponent<Text>();
        Trans_Select = gameObject.transform.Find("Trans_Select").GetComponent<Transform>();
        Text_Select = gameObject.transform.Find("Trans_Select/Text_Select").GetComponent<Text>();
        Button_Select = gameObject.transform.Find("Button_Select").GetComponent<Button>();
    }
}
