/*
 * A list entry for one task chain. Fresh stores the record and finds the config with the same
 * ChainKey among the game world's TaskChainConfigs. It fills both the selected and unselected name
 * labels, and shows a status icon only for Started or Completed chains. A click hands the record
 * and that config to the callback passed to Fresh. ActiveSelect toggles the selected visual, and
 * Clear turns it off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MOD;

public class UITaskChainElement : MonoBehaviour
{
    public UnityEngine.Transform Trans_Selected;
    public UnityEngine.UI.Text Text_SelectedName;
    public UnityEngine.Transform Trans_UnSelected;
    public UnityEngine.UI.Text Text_UnSelectedName;
    public UIImageSwitch ImageSwitch_State;
    public UnityEngine.UI.Button Button_Click;
    public TaskChainRecord Data;
    public TaskChainConfig Config;
    public UnityAction<TaskChainRecord, TaskChainConfig> ChainClickCallBack;

    public void Fresh(TaskChainRecord data, UnityAction<TaskChainRecord, TaskChainConfig> chainClickCallBack)
    {
        ChainClickCallBack = chainClickCallBack;
        Data = data;
        // Find returns the first config with a matching ChainKey, or null; a null config leaves
        // the labels untouched and is still passed to the callback.
        Config = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.TaskChainConfigs.Find(o => { return o.ChainKey == Data.ChainKey; });
        if (Config != null && Config.ChainName != null) 
        {
            GameHelper.SetLocalization(Text_SelectedName, Config.ChainName);
            GameHelper.SetLocalization(Text_UnSelectedName, Config.ChainName);
        }
        // Any other status hides the icon, so the default index 0 chosen below is not seen for it.
        ImageSwitch_State.gameObject.SetActive(data.ChainStatus == ETaskChainStatus.Started || data.ChainStatus == ETaskChainStatus.Completed);
        int stateIndex = 0;
        // Started maps to image 0 and Completed to image 1.
        switch (data.ChainStatus)
        {
            case ETaskChainStatus.Started:
                stateIndex = 0;
                break;
            case ETaskChainStatus.Completed:
                stateIndex = 1;
                break;
        }
        ImageSwitch_State.SetImage(stateIndex);
        // Clearing first keeps one handler after repeated Fresh calls. The handler reads Data and
        // Config when clicked, so a later Fresh changes what a click sends.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnBtnClick(); });
    }

    public void OnBtnClick()
    {
        ChainClickCallBack?.Invoke(Data, Config);
    }

    public void ActiveSelect(bool active)
    {
        // Only Trans_Selected is switched; Trans_UnSelected is not touched here.
        Trans_Selected.gameObject.SetActive(active);
    }

    public void Clear()
    {
        ActiveSelect(false);
    }
    
    public void Awake()
    {
        // All parts are found by name under the "Info" child.
        this.Trans_Selected = this.gameObject.transform.Find("Info/Trans_Selected").GetComponent<UnityEngine.Transform>();
        this.Text_SelectedName = this.gameObject.transform.Find("Info/Trans_Selected/Text_SelectedName").GetComponent<UnityEngine.UI.Text>();
        this.Trans_UnSelected = this.gameObject.transform.Find("Info/Trans_UnSelected").GetComponent<UnityEngine.Transform>();
        this.Text_UnSelectedName = this.gameObject.transform.Find("Info/Trans_UnSelected/Text_UnSelectedName").GetComponent<UnityEngine.UI.Text>();
        this.ImageSwitch_State = this.gameObject.transform.Find("Info/ImageSwitch_State").GetComponent<UIImageSwitch>();
        this.Button_Click = this.gameObject.transform.Find("Info/Button_Click").GetComponent<UnityEngine.UI.Button>();
    }
}
