/*
 * A character-creation tab button showing a localized tab name, optional extra text and an
 * optional count. The count turns red when flagged empty, and clicking plays the button sound and
 * reports the tab's type. SetSelectState switches between the selected and unselected visuals, and
 * SetValue and SetInfo update the texts after Fresh.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharGenTabElement : MonoBehaviour
{
    public ECharGenTabType TabType;

    private UnityAction<ECharGenTabType> _clickCallBack;

    public Transform Trans_UnSelect;

    public Transform Trans_Select;

    public Transform Trans_Info;

    public UnityEngine.UI.Text Text_Name;

    public UnityEngine.UI.Text Text_Other;

    public UnityEngine.UI.Text Text_Num;

    public UnityEngine.UI.Button Button_Click;

    /// <summary>
    /// 刷新数据
    /// </summary>
    public void Fresh(ECharGenTabType type, UnityAction<ECharGenTabType> clickCallBack, string str = "",
        string value = "",
        bool isEmpty = false)
    {
        TabType = type;
        GameHelper.SetLocalization(Text_Name, BattleHelper.GetLocalization(type));
        if (!string.IsNullOrEmpty(str))
        {
            LocalizationGlobalKeyData tempKeyData = new LocalizationGlobalKeyData()
            {
                TarKey = str, InputText = str
            };
            GameHelper.SetLocalization(Text_Other,tempKeyData);
        }
        else GameHelper.SetLocalization(Text_Other, new LocalizationKeyData());
        Text_Other.gameObject.SetActive(!string.IsNullOrEmpty(str));
        SetValue(value, isEmpty);
        Text_Num.gameObject.SetActive(!string.IsNullOrEmpty(value));
        _clickCallBack = clickCallBack;
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnBtnClick(); });
    }

    public void OnBtnClick()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _clickCallBack?.Invoke(TabType);
    }

    /// <summary>
    /// Updates only the text and its colour: red when isEmpty, white otherwise. The label's
    /// visibility is decided solely in Fresh.
    /// </summary>
    public void SetValue(string str, bool isEmpty = false)
    {
        Color color = (isEmpty ? Color.red : Color.white);
        Text_Num.text = str;
        Text_Num.color = color;
    }

    public void SetInfo(LocalizationKeyData keyData)
    {
        GameHelper.SetLocalization(Text_Other, keyData);
    }

    /// <summary>
    /// Exactly one of the two visuals is active after each call.
    /// </summary>
    public void SetSelectState(bool select)
    {
        Trans_UnSelect.gameObject.SetActive(!select);
        Trans_Select.gameObject.SetActive(select);
    }

    public void Awake()
    {
        Trans_UnSelect = this.gameObject.transform.Find("Trans_UnSelect").GetComponent<Transform>();
        Trans_Select = this.gameObject.transform.Find("Trans_Select").GetComponent<Transform>();
        Trans_Info = this.gameObject.transform.Find("Trans_Info").GetComponent<Transform>();
        Text_Name = this.gameObject.transform.Find("Trans_Info/Text_Name").GetComponent<UnityEngine.UI.Text>();
        Text_Other = this.gameObject.transform.Find("Trans_Info/Text_Other").GetComponent<UnityEngine.UI.Text>();
        Text_Num = this.gameObject.transform.Find("Trans_Info/Text_Num").GetComponent<UnityEngine.UI.Text>();
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
    }
}
