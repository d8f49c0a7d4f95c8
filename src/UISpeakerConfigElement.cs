/*
 * Displays one VE_SpeakerConfigWrapper as a row listing its name and the speaker, volume, speed
 * and pitch values from SpeakerConfig.Parames, with Import, Editor and Delete buttons that call
 * the wrapper. Awake binds the widgets by path. Fresh fills and wires them without awaiting
 * anything, so the row is complete when Fresh returns. The creator mode passed to Fresh decides
 * which buttons are pressable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UISpeakerConfigElement : MonoBehaviour
{
    public VE_SpeakerConfigWrapper Wrapper;

    public Transform Trans_Left;
    public Text Text_Name;
    public Text Text_SpeakName;
    public Text Text_Volume;
    public Text Text_AudioSpeed;
    public Text Text_AudioPitch;
    public Transform Trans_Right;
    public Button Button_Import;
    public Button Button_Editor;
    public Button Button_Del;
    
    public void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        Wrapper = wrapper as VE_SpeakerConfigWrapper;
        // Each Parames value is shown with its own ToString, with no rounding, units or formatting
        // added.
        var speakerConfig = Wrapper.SpeakerConfig;
        Text_Name.text = Wrapper.Name;
        Text_SpeakName.text = speakerConfig.Parames.speaker.ToString();
        Text_Volume.text = speakerConfig.Parames.volume.ToString();
        Text_AudioSpeed.text = speakerConfig.Parames.speed.ToString();
        Text_AudioPitch.text = speakerConfig.Parames.pitch.ToString();
        
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => _OnClickEditor());
        Button_Del.onClick.RemoveAllListeners();
        // The caller's callback runs after the wrapper's Delete returns, and a null callback is
        // skipped.
        Button_Del.onClick.AddListener(() =>
        {
            _OnClickRemove();
            action?.Invoke();
        });

        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() => _OnClickImport());

        // BuiltIn mode enables only Import; any other mode enables only Editor and Del.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable =  mode == ECreatorMode.BuiltIn;
    }

    async void _OnClickEditor()
    {
        Wrapper.Editor();
    }
    
    async void _OnClickRemove()
    {
        Wrapper.Delete();
    }
    
    void _OnClickImport()
    {
        Wrapper.Import();
    }
    #region 通知UI生成代码

    public void Awake()
    {
        this.Trans_Left = this.gameObject.transform.Find("Trans_Left").GetComponent<Transform>();
        this.Text_Name = this.gameObject.transform.Find("Trans_Left/Name/Text_Name").GetComponent<Text>();
        this.Text_SpeakName = this.gameObject.transform.Find("Trans_Left/SpeakName/Text_SpeakName").GetComponent<Text>();
        this.Text_Volume = this.gameObject.transform.Find("Trans_Left/Volume/Text_Volume").GetComponent<Text>();
        this.Text_AudioSpeed = this.gameObject.transform.Find("Trans_Left/AudioSpeed/Text_AudioSpeed").GetComponent<Text>();
        // The pitch label sits under a child named Name_AudioPitch, unlike the other labels, so
        // this path must keep that name.
        this.Text_AudioPitch = this.gameObject.transform.Find("Trans_Left/Name_AudioPitch/Text_AudioPitch").GetComponent<Text>();
        this.Trans_Right = this.gameObject.transform.Find("Trans_Right").GetComponent<Transform>();
        this.Button_Import = this.gameObject.transform.Find("Trans_Right/Button_Import").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Trans_Right/Button_Editor").GetComponent<Button>();
        this.Button_Del = this.gameObject.transform.Find("Trans_Right/Button_Del").GetComponent<Button>();
    }

    #endregion
}
