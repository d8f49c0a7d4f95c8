/*
 * Editor-side config sheet for one named speaker, saved under Game/Speaker with a config name
 * taken from the pinyin of RoleName. Its inspector button synthesizes TestStr into TestVoice.mp3
 * in the persistent data path with RTE_VoiceTool. It then loads that file with
 * AudioHelper.LoadFromFile and plays it through AudioManager, creating the manager first if there
 * is none.
 */
using System.IO;
using Sirenix.OdinInspector;
using UnityEngine;

// 编辑器下的语音数据　宏　

[LabelText("电子发音人配置")]
public class SpeakerConfigData: BaseSheetData
{
    public const string FolderName = "Game/Speaker";
    
    [LabelText("角色名字")]
    public string RoleName;

    /// <summary>
    /// Voice parameters are shown only after a role name has been entered.
    /// </summary>
    [ShowIf("@!string.IsNullOrEmpty(RoleName)")]
    public SpeakRoleParames Parames = new SpeakRoleParames();

    [LabelText("测试文本")]
    public string TestStr = "发音人声音测试";

    public override string GetConfigName()
    {
        return GameHelper.ToPinYin(RoleName);
    }

    public override string GetFolderName()
    {
        return FolderName;
    }

    [Button("播放测试语音")]
    public async void TestPlaySpeaker()
    {
        if (!PrefabSingleton<AudioManager>.HasInstance)
        {
            await PrefabSingleton<AudioManager>.CreateInstance();
        }

        // Empty test text is reset to the default phrase before synthesis.
        if (string.IsNullOrEmpty(TestStr))
        {
            TestStr = "发音人声音测试";
        }
        var content = new DubbingElementData()
        {
            Content = TestStr,
            FileName = "TestVoice.mp3",
            Speaker = RoleName,
            SpeakerParams = Parames
        };
        
        // CreatorHelper.IsBusy stays true across the synthesis and the loading of the clip.
        CreatorHelper.IsBusy = true;
        if (await RTE_VoiceTool.GetSpeakAudio(GameHelper.GetPersistentDataPath(), content))
        {
           // The clip is loaded and played only when GetSpeakAudio reports success.
           AudioClip audioClip = await AudioHelper.LoadFromFile(Path.Combine(GameHelper.GetPersistentDataPath(), content.FileName));
           PrefabSingleton<AudioManager>.Instance.PlayVoice(audioClip);
        }
        CreatorHelper.IsBusy = false;
    }
    
}
