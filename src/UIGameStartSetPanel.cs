/*
 * Shows the pre-game settings screen with one language row and one voice row and waits
 * asynchronously until the continue button is pressed. Open rebuilds both rows from the pooled
 * button elements each time, and the continue click only sets _isClick. The awaiting loop in Open
 * then closes the panel. The voice choice is stored in PlayerPrefs under "SpeakVoiceType" and
 * mirrored to AudioManager.VoiceEnable, while the real-person voice name is stored through
 * VoiceManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[ResourceConfig("UI/Prefabs/UIGameStartSetPanel/UIGameStartSetPanel")]
public class UIGameStartSetPanel : PrefabSingleton<UIGameStartSetPanel>
{
    public bool IsOpen = false;
    /// <summary>
    /// Set only by the continue button; Open resets it and polls it to decide when to finish and
    /// close.
    /// </summary>
    public bool _isClick = false;
    public FastPrefabPool Pool_Buttons;
    public Animator Anim_Content;
    public Button Button_Continue;
    public Image Image_ButtonFrame;

    protected override void Awake()
    {
        Pool_Buttons = transform.Find("Pool_Buttons").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Button_Continue = transform.Find("Anim_Content/Button_Continue").GetComponent<Button>();
        Image_ButtonFrame = transform.Find("Anim_Content/Button_Continue/Image_ButtonFrame").GetComponent<Image>();
        base.Awake();
    }

    protected override void Initialize()
    {
        Button_Continue.onClick.RemoveAllListeners();
        Button_Continue.onClick.AddListener
        (() =>
        {
            _isClick = true;
        });
    }

    protected override void Uninitialize()
    {
    }

    /// <summary>
    /// Returns at once when already open; otherwise the returned task completes only after the user
    /// presses continue and Close has run.
    /// </summary>
    public async Task Open()
    {
        if (IsOpen)
        {
            return;
        }

        _isClick = false;
        // Elements left by an earlier open are recycled here, because Close hides the panel
        // without releasing them.
        Elements.ForEach(o => { Pool_Buttons.Recycle(o.transform); });
        Elements.Clear();

        var languageList = new List<string>();
        int curIndex = 0;
        for (int j = 0; j < Singleton<LocalizationHandler>.Instance.LanguageTypes.Count; j++)
        {
            var name = Singleton<LocalizationHandler>.Instance.LanguageTypes[j];
            // Empty entries and "Remark" are not offered as choices.
            if (!string.IsNullOrEmpty(name) && name != "Remark")
            {
                languageList.Add(name);
                if (Singleton<LocalizationHandler>.Instance.CurrentLanguage == name)
                {
                    curIndex = j;
                }
            }
        }
        var langeSetButton = Pool_Buttons.Alloc<UIGameSetButtonElement>();
        langeSetButton.Fresh(languageList.Count,languageList,"多语言设置",SetLauguage,curIndex,null,pointEnterCallBack:(o)=>
        {
            ActiveElmentFrame(o);
            ActiveButtonFrame(false);
        },selectedCallBack:(o)=>
        {
            ActiveElmentFrame(o);
            ActiveButtonFrame(false);
        },notLocalization:true);
        Elements.Add(langeSetButton);
        //语音设置
        List<string> voiceTypeStr = new List<string>();
        // The first two entries are the fixed choices, selected by index 0 and 1; every later
        // entry is a real-person voice name taken from VoiceManager when it exists.
        voiceTypeStr.Add("无发音人");
        voiceTypeStr.Add("电子发音人");
        if (Singleton<VoiceManager>.HasInstance)
        {
            var realNameList = Singleton<VoiceManager>.Instance.GetAllRealPersonName();
            voiceTypeStr.AddRange(realNameList);
        }
        var curVoiceTypeIndex = 0;
        var voiceType = _GetVoiceType();
        // For a stored real-person type the saved name is looked up from index 1 onward; a missing
        // or unknown name resets the setting to index 0 and saves that.
        if (voiceType == UIGameSetPanel.EVoiveType.RealPerson)
        {
            var localVoiceName = Singleton<VoiceManager>.Instance.GetRealPersonPrefs();
            if (string.IsNullOrEmpty(localVoiceName))
            {
                curVoiceTypeIndex = 0;
                SetVoiceType(0);
            }
            else
            {
                bool isFind = false;
                for (int j = 1; j < voiceTypeStr.Count; j++)
                {
                    if (voiceTypeStr[j] == localVoiceName)
                    {
                        curVoiceTypeIndex = j;
                        isFind = true;
                        break;
                    }
                }
                if (!isFind)
                {
                    Debug.LogError("未找到对应的真人语音包： " + localVoiceName);
                    curVoiceTypeIndex = 0;
                    SetVoiceType(0);
                }
            }
        }
        else
        {
            curVoiceTypeIndex = (int)voiceType;
        }
        var voiceSetButton = Pool_Buttons.Alloc<UIGameSetButtonElement>();
        voiceSetButton.Fresh(voiceTypeStr.Count,voiceTypeStr, "语音类型",  (selectIndex) =>
        {
            // Indices 0 and 1 are cast directly to the voice type; any higher index stores type 2
            // and remembers the chosen name, e.g. index 3 stores type 2 and voiceTypeStr[3].
            if (selectIndex > 1)
            {
                SetVoiceType(2);
                var localVoiceName = voiceTypeStr[selectIndex];
                Singleton<VoiceManager>.Instance.SetRealPersonPlay(localVoiceName);
            }
            else
            {
                SetVoiceType(selectIndex);
                Singleton<VoiceManager>.Instance.SetRealPersonPlay(string.Empty);
            }
        }, curVoiceTypeIndex,null,pointEnterCallBack:(o)=>
        {
            ActiveElmentFrame(o);
            ActiveButtonFrame(false);
        },selectedCallBack:(o)=>
        {
            ActiveElmentFrame(o);
            ActiveButtonFrame(false);
        },notLocalization:false);
        
        Elements.Add(voiceSetButton);
        
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
        IsOpen = true;
        Anim_Content.gameObject.SetActive(true);
        // Polls once per iteration until the continue click flips _isClick; Close is only reached
        // from here.
        while (!_isClick)
        {
            await new WaitForEndOfFrame();
        }
        Close();
    }

    public void SetLauguage(int index)
    {
        var type = Singleton<LocalizationHandler>.Instance.LanguageTypes[index];
        _SetLanguege(type);
    }
    private void _SetLanguege(string type)
    {
        Singleton<LocalizationHandler>.Instance.ChangeLanguege(type);
    }

    public void SetVoiceType(int index)
    {
        _SetVoiceType((UIGameSetPanel.EVoiveType)index);
    }

    private void _SetVoiceType(UIGameSetPanel.EVoiveType type)
    {
        switch (type)
        {
            case UIGameSetPanel.EVoiveType.None:
                PrefabSingleton<AudioManager>.Instance.VoiceEnable = false;
                break;
            case UIGameSetPanel.EVoiveType.Electronic:
            case UIGameSetPanel.EVoiveType.RealPerson:
                PrefabSingleton<AudioManager>.Instance.VoiceEnable = true;
                break;
            default:
                break;
        }
        // The type is persisted even when the switch leaves VoiceEnable unchanged, and
        // _GetVoiceType reads the same key back.
        PlayerPrefs.SetInt("SpeakVoiceType", (int)type);
    }

    private UIGameSetPanel.EVoiveType _GetVoiceType()
    {
        // With no saved value the type defaults to None.
        int type = PlayerPrefs.GetInt("SpeakVoiceType", (int)UIGameSetPanel.EVoiveType.None);
        return (UIGameSetPanel.EVoiveType)type;
    }

    /// <summary>
    /// Highlights only the element matching the argument and clears the rest, so at most one row
    /// shows its frame.
    /// </summary>
    public void ActiveElmentFrame(UIGameSetButtonElement element)
    {
        for (int i = 0; i < Elements.Count; i++)
        {
            Elements[i].ActiveFrame(Elements[i] == element);
        }
    }

    public void CloseElmentFrame()
    {
        for (int i = 0; i < Elements.Count; i++)
        {
            Elements[i].ActiveFrame(false);
        }
    }
    
    public void ActiveButtonFrame(bool active)
    {
       Image_ButtonFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Holds every row allocated from Pool_Buttons so Open can recycle them on the next open.
    /// </summary>
    public List<UIGameSetButtonElement> Elements = new List<UIGameSetButtonElement>();

    public void Close()
    {
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
    }
}
