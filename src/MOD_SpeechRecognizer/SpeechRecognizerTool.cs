/*
 * A ScriptableObject settings asset that picks a module and a voice language, loads that module's
 * dubbing form from saved data and hands it to a VoiceInfoWrapper shown in the inspector. Access
 * goes through a lazily filled static instance, which is a runtime copy of the asset under
 * Resources. Changing SelectModule or pressing the refresh button both run OnSelected.
 */
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityWeld.Binding;

namespace MOD_SpeechRecognizer
{
    [CreateAssetMenu(fileName = "SpeechRecognizerTool", menuName = "Create/SpeechRecognizerTool")]
    public class SpeechRecognizerTool : SerializedScriptableObject
    {
        public static SpeechRecognizerTool _instance;
        public static SpeechRecognizerTool Instance
        {
            get
            {
                // A missing asset leaves _instance null, so Instance returns null and retries the
                // load on every later access.
                if (_instance == null)
                {
                    Reload();
                }
                return _instance;
            }
        }
        public static void Reload()
        {
            var asset = Resources.Load<SpeechRecognizerTool>("Config/Voice/SpeechRecognizerTool");
            if (asset != null)
            {
                // Instantiate clones the loaded asset, so changes made through Instance stay off
                // the shared resource.
                _instance = Instantiate(asset);
            }
        }
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ModuleKeys")]
        [OnValueChanged("OnSelected"), LabelText("选择模组")]
        public string SelectModule;
        [ValueDropdown("GetInternalLanguageTypes"), LabelText("语音类型")]
        public string TarLanguageType = "Chinese";

        public List<string> GetInternalLanguageTypes()
        {
            var strList = new List<string>() { "Chinese", "English", };
            return strList;
        }
        [LabelText("数据信息")]
        public VoiceInfoWrapper ShowInfo;
        [Button("刷新")]
        public void OnSelected()
        {
            string modText = RTE_VoiceTool.GetLoadPath(TarLanguageType);
            var list = ES3.Load<List<VoiceDubbingForm>>("VoiceDubbingForm", modText);
            // Find returns null when no form has this module name, and the wrapper is then built
            // with a null config.
            VoiceDubbingForm config = list.Find((o) => o.ModuleName == SelectModule);
            ShowInfo = new VoiceInfoWrapper(TarLanguageType, config);
            ShowInfo.GetAudioList();
        }

        [LabelText("通过的语音清单")]
        public List<string> PassVoices = new List<string>();
    }

}
