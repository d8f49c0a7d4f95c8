/*
 * Keeps four groups of voice packages in memory and resolves a voice file name to a path or file
 * record by searching them in a fixed order: creator packages (only while a CreatorProjectManager
 * instance exists), then mod packages, then the real-person package chosen in PlayerPrefs, then
 * the built-in language packages. Install fills the built-in and real-person lists, and the mod
 * list when a UGCManager exists; InstallRTE fills the creator list, and Unstall empties all four.
 * When nothing is found and runtime generation is on, GetAudioClip creates the file, registers it
 * in the current language's built-in config and loads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

public class VoiceManager : Singleton<VoiceManager>
{
    /// <summary>
    /// 内部配音包，只会初始加载一次
    /// </summary>
    public List<VoicePackageData> InterPackage = new List<VoicePackageData>();

    /// <summary>
    /// UGC配音包，每次加载模组都会加载
    /// </summary>
    public List<VoicePackageData> UGCPackages = new List<VoicePackageData>();

    /// <summary>
    /// 实时创造配音包
    /// </summary>
    public List<VoicePackageData> RTEPackages = new List<VoicePackageData>();


    /// <summary>
    /// Real-person groups keyed by PackageName; the real-person lookups pick the group whose name
    /// equals the PlayerPrefs choice and search only its Packages.
    /// </summary>
    public List<RealPersonAudioPackage>  RealPersonPackages = new List<RealPersonAudioPackage>();
    /// <summary>
    /// Rebuilds the built-in list from empty, so repeated calls do not duplicate the two language
    /// packages; UGCPackages is refreshed only when a UGCManager singleton exists, otherwise it
    /// keeps its previous contents.
    /// </summary>
    public void Install()
    {
        InterPackage.Clear();
        InterPackage.Add(GetPackageData("Chinese", true));
        InterPackage.Add(GetPackageData("English", true));
        LoadAllRealPersonPackage();
        
        if(MonoSingleton<UGCManager>.HasInstance)
        {
            LoadUGCVoicePackageData();
        }
    }

    public void InstallRTE()
    {
        LoadRTEVoicePackageData();
    }

    /// <summary>
    /// Empties every list, so lookups return empty strings or null until Install or InstallRTE run
    /// again.
    /// </summary>
    public async Task Unstall()
    {
        InterPackage.Clear();
        UGCPackages.Clear();
        RealPersonPackages.Clear();
        RTEPackages.Clear();
    }


    /// <summary>
    /// Builds a new package on every call and lets its Install load from the given name or path;
    /// nothing is cached, so repeated calls load again.
    /// </summary>
    public VoicePackageData GetPackageData(string pathOrPackgeName, bool isInternal)
    {
        VoicePackageData tarPackageData = new VoicePackageData();
        tarPackageData.Install(pathOrPackgeName, isInternal);
        return tarPackageData;
    }

    /// <summary>
    /// 加载真人配音
    /// </summary>
    public void LoadAllRealPersonPackage()
    {
        // Clearing first keeps exactly one group, holding a single built-in package;
        // SetRealPersonPlay must store this same name for the group to be found.
        RealPersonPackages.Clear();
        RealPersonAudioPackage tarPackage = new RealPersonAudioPackage();
        tarPackage.PackageName = "CVSpeaker";
        tarPackage.Packages = new List<VoicePackageData>();
        tarPackage.Packages.Add(GetPackageData("CVSpeaker", true));
        RealPersonPackages.Add(tarPackage);
    }

    /// <summary>
    /// 加载UGC配音包
    /// </summary>
    public void LoadUGCVoicePackageData()
    {
        UGCPackages.Clear();
        // Voice mods are added before creator projects, in UGCManager order, and lookups take the
        // first match, so an earlier package wins when two share a file name.
        for (var i = 0; i < MonoSingleton<UGCManager>.Instance.VoiceModItems.Count; i++)
        {
            var tarItem = MonoSingleton<UGCManager>.Instance.VoiceModItems[i];
            VoicePackageData tarPackage = GetPackageData(tarItem.SaveFolderPath, false);
            UGCPackages.Add(tarPackage);
        }

        for (int i = 0; i < MonoSingleton<UGCManager>.Instance.CreatorProjectModItems.Count; i++)
        {
            var tarItem = MonoSingleton<UGCManager>.Instance.CreatorProjectModItems[i];
            // Creator projects are loaded from a Voice subfolder under the project's config path
            // rather than from the save folder itself.
            string tarPath = CreatorHelper.GetConfigPath(tarItem.SaveFolderPath);
            tarPath = Path.Combine(tarPath, "Voice");
            VoicePackageData tarPackage = GetPackageData(tarPath, false);
            UGCPackages.Add(tarPackage);
        }    
    }
    
    /// <summary>
    /// 加载RTE引擎的语音数据
    /// </summary>
    public void LoadRTEVoicePackageData()
    {
        RTEPackages.Clear();
        // Creator voice data uses the same Voice subfolder layout, rooted at the shared
        // CreatorHelper.ConfigPath.
        string tarPath = Path.Combine(CreatorHelper.ConfigPath, "Voice");
        VoicePackageData tarPackage = GetPackageData(tarPath, false);
        RTEPackages.Add(tarPackage);
    }
    
    /// <summary>
    /// 获取RTE引擎中的语音数据
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public string GetRTEVoicePath(string fileName)
    {
        // The first package with a non-empty path wins; an empty string means no creator package
        // has the file, and GetVoicePath then searches further.
        for (int i = 0; i < RTEPackages.Count; i++)
        {
            var value = RTEPackages[i].GetVoicePath(fileName);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
        }

        return "";
    }

    /// <summary>
    /// 获取RTE引擎中的语音数据
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public VoicePackageData.FileData GetRTEVoiceFileData(string fileName)
    {
        for (int i = 0; i < RTEPackages.Count; i++)
        {
            var fileData = RTEPackages[i].GetVoiceFileData(fileName);
            if (fileData != null)
            {
                return fileData;
            }
        }

        return null;
    }

    /// <summary>
    /// Same first-match search over mod packages; an empty string signals a miss.
    /// </summary>
    public string GetUGCVoicePath(string fileName)
    {
        for (int i = 0; i < UGCPackages.Count; i++)
        {
            var value = UGCPackages[i].GetVoicePath(fileName);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
        }

        return "";
    }
    
    public VoicePackageData.FileData GetUGCVoiceFileData(string fileName)
    {
        for (int i = 0; i < UGCPackages.Count; i++)
        {
            var fileData = UGCPackages[i].GetVoiceFileData(fileName);
            if (fileData != null)
            {
                return fileData;
            }
        }

        return null;
    }
    
    
    /// <summary>
    /// 获取特定的配音文件
    /// </summary>
    /// <param name="fileName">文件名称</param>
    public string GetVoicePath(string fileName)
    {
        // Creator packages are consulted only while a CreatorProjectManager exists, so RTEPackages
        // left loaded are ignored once that manager is gone.
        string tarValue = "";
        if(MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            tarValue = GetRTEVoicePath(fileName);
        }
        if (string.IsNullOrEmpty(tarValue))
        {
            tarValue = GetUGCVoicePath(fileName);
        }

        // Each later source is tried only while the result is still empty; the real-person choice
        // is checked before the built-in packages, so it overrides them for the same file name.
        if (string.IsNullOrEmpty(tarValue))
        {
            tarValue = GetRealPerson(fileName);
            if (string.IsNullOrEmpty(tarValue))
            {
                //需要从内部查找
                for (int i = 0; i < InterPackage.Count; i++)
                {
                    var value = InterPackage[i].GetVoicePath(fileName);
                    if (!string.IsNullOrEmpty(value))
                    {
                        tarValue = value;
                        break;
                    }
                }
            }
        }

        return tarValue;
    }
    
    
    /// <summary>
    /// 获取特定的配音文件
    /// </summary>
    /// <param name="fileName">文件名称</param>
    public VoicePackageData.FileData GetVoiceFileData(string fileName, bool isDialog)
    {
        // Same order as GetVoicePath, except that the built-in fallback is skipped for dialog
        // lines when a real-person package is selected.
        VoicePackageData.FileData fileData = null;
        if(MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            fileData = GetRTEVoiceFileData(fileName);
        }
        if(fileData == null)
        {
            fileData = GetUGCVoiceFileData(fileName);
        }

        if (fileData == null)
        {
            fileData = GetRealPersonFileData(fileName);
            // A non-empty PlayerPrefs choice turns on the dialog rule below, even if no loaded
            // group carries that name.
            bool loadInternal = false;
            if (!string.IsNullOrEmpty(GetRealPersonPrefs()))
            {
                loadInternal = true;
            }

            // Built-in packages are searched when no real-person choice is set, or when a choice
            // is set, it had no file and isDialog is false. Example: choice set, file missing,
            // isDialog true, so null is returned and GetAudioClip may try runtime generation.
            bool needLoadInter = false;
            if (loadInternal)
            {
                if (fileData == null)
                {
                    if (!isDialog)
                    {
                        needLoadInter = true;
                    }
                }
            }
            else
            {
                needLoadInter = true;
            }
            if (needLoadInter)
            {
                if (fileData == null)
                {
                    //需要从内部查找
                    for (int i = 0; i < InterPackage.Count; i++)
                    {
                        var value = InterPackage[i].GetVoiceFileData(fileName);
                        if (value != null)
                        {
                            fileData = value;
                            break;
                        }
                    }
                }
            }
        }
        return fileData;
    }

    /// <summary>
    /// 从包体中获取对应的品牌配音
    /// </summary>
    /// <param name="fileName">文件名称</param>
    /// <returns></returns>
    public string GetRealPerson(string fileName)
    {
        string tarValue =string.Empty;
        // An empty preference means real-person voicing is off and returns an empty string at
        // once.
        string tarPackageName = GetRealPersonPrefs();
        //没有真人音效
        if (string.IsNullOrEmpty(tarPackageName))
        {
            return tarValue;
        }

        RealPersonAudioPackage tarRealPerson = null;
        // Matches on exact PackageName; a stored name with no loaded group also returns empty.
        for (int i = 0; i < RealPersonPackages.Count; i++)
        {
            if (RealPersonPackages[i].PackageName == tarPackageName)
            {
                tarRealPerson = RealPersonPackages[i];
                break;
            }
        }

        if (tarRealPerson == null)
        {
            return tarValue;
        }
        
        for (int i = 0; i < tarRealPerson.Packages.Count; i++)
        {
            var value = tarRealPerson.Packages[i].GetVoicePath(fileName);
            if (!string.IsNullOrEmpty(value))
            {
                tarValue = value;
                break;
            }
        }
        return tarValue;
    }
    
    /// <summary>
    /// 从包体中获取对应的品牌配音
    /// </summary>
    /// <param name="fileName">文件名称</param>
    /// <returns></returns>
    public VoicePackageData.FileData GetRealPersonFileData(string fileName)
    {
        // Mirrors GetRealPerson but returns the file record; null means no choice, no matching
        // group, or no file.
        VoicePackageData.FileData tarValue =null;
        string tarPackageName = GetRealPersonPrefs();
        //没有真人音效
        if (string.IsNullOrEmpty(tarPackageName))
        {
            return tarValue;
        }

        RealPersonAudioPackage tarRealPerson = null;
        for (int i = 0; i < RealPersonPackages.Count; i++)
        {
            if (RealPersonPackages[i].PackageName == tarPackageName)
            {
                tarRealPerson = RealPersonPackages[i];
                break;
            }
        }

        if (tarRealPerson == null)
        {
            return tarValue;
        }
        
        for (int i = 0; i < tarRealPerson.Packages.Count; i++)
        {
            var value = tarRealPerson.Packages[i].GetVoiceFileData(fileName);
            if (value!=null)
            {
                tarValue = value;
                break;
            }
        }
        return tarValue;
    }

    public List<string> GetAllRealPersonName()
    {
        List<string> tarValues = new List<string>();
        // Display names come back in RealPersonPackages order, so index i matches the package at
        // index i; the stored preference must still be the raw PackageName, not these localized
        // strings.
        if (RealPersonPackages == null || RealPersonPackages.Count <= 0)
        {
            return tarValues;
        }

        for (int i = 0; i < RealPersonPackages.Count; i++)
        {
            string tarPackageName = RealPersonPackages[i].PackageName;
            var nameStr = Singleton<LocalizationHandler>.Instance.GetValue(tarPackageName, "");
            tarValues.Add(nameStr);
        }

        return tarValues;
    }


    /// <summary>
    /// 根据角色名称获取配音
    /// </summary>
    /// <param name="roleName">角色名称</param>
    /// <param name="text">文本</param>
    /// <returns></returns>
    public async Task<AudioClip> GetAudioClip(string roleName, string text,bool isDialog = false)
    {
        // A missing role name stops before any lookup or generation.
        if (string.IsNullOrEmpty(roleName))
        {
            return null;
        }
        
        // The lookup name is built from the original text; after a miss the text is converted and
        // the name rebuilt with the flag set to true, so a generated file can have a different
        // name from the one looked up.
        string fileName = AudioHelper.GetAudioFileName(text, roleName, false);
        Debug.Log(roleName + "播放语音：" + fileName+","+text);
        VoicePackageData.FileData tarFileData = GetVoiceFileData(fileName, isDialog);
        if (tarFileData == null)
        {
            //如果没找到audioClip就用讯飞接口去获取
            if (VoiceConfig.Instance.IsRealGen)
            {
                // Generation runs only when VoiceConfig allows it; the text is converted first,
                // and GameHelper.CheckCanLoadAudio can veto the role and text.
                text = GameHelper.ToVoiceStr(text);
                if (!GameHelper.CheckCanLoadAudio(roleName, text))
                {
                    return null;
                }

                fileName = AudioHelper.GetAudioFileName(text, roleName, true);
                string tarKeyName = GameHelper.ToPinYin(BattleHelper.ModuleData.ModuleKey);
                string sourc = Singleton<LocalizationHandler>.Instance.CurrentLanguage+"/" + VoiceConfig.Instance.CurrentVoiceType+"/"+tarKeyName+"/";
                // Output goes under the project's Resources/Sound/Voice folder, nested by current
                // language, voice type, module key and role, with the key and role converted by
                // GameHelper.ToPinYin.
                string folderPath = Application.dataPath + "/Resources/Sound/Voice/" + sourc+GameHelper.ToPinYin(roleName)+"/";
                
                string tarFilePath = folderPath + "/" + fileName;
                
                // The role's speaker settings are read from Game/Speaker/{role}.txt under the
                // creator asset path; without that file the role has no voice configured and null
                // is returned.
                string tarPath = MODHelper.GetCreateAssetPath(CreatorHelper.CreatorMode) +
                                 $"/Game/Speaker/{GameHelper.ToPinYin(roleName)}.txt";
                //没有配置自己的音色
                SpeakerConfigData tarSpeakParamsData = GameHelper.ESLoad<SpeakerConfigData>("Data", tarPath);
                if (tarSpeakParamsData == null)
                {
                    return null;
                }
                

                DubbingElementData tarDubbingElement = new DubbingElementData()
                    { Content = text, FileName = fileName, Speaker = roleName,SpeakerParams = tarSpeakParamsData.Parames};
                // RTE_VoiceTool writes the file into folderPath; a false result returns null.
                bool value = await RTE_VoiceTool.GetSpeakAudio(folderPath, tarDubbingElement);
                if (value)
                {
                    // The new file is recorded as non-internal, so later lookups load it from disk
                    // with AudioHelper.LoadFromFile instead of Resources.Load.
                    VoicePackageData.FileData fd = new VoicePackageData.FileData();
                    fd.IsInternal = false;
                    fd.FileName = fileName;
                    fd.Path = tarFilePath;
                    
                    // It is registered in the built-in config whose PackgeName equals the current
                    // language, and only when no entry with that file name exists yet, so
                    // generating the same line again adds no duplicate.
                    VoicePackgeConfigData tarInternalPackgeConfig = VoicePackgeConfig.Instance.AllInternalPackgeData.Find(o => o.PackgeName == Singleton<LocalizationHandler>.Instance.CurrentLanguage);

                    var tar = tarInternalPackgeConfig.AllFileDatas
                        .Find(o => o.FileName == fileName);
                    if (tar == null)
                    {
                        tarInternalPackgeConfig.AllFileDatas.Add(fd);
                    }

                    return await AudioHelper.LoadFromFile(tarFilePath);
                }

                return null;
            }
            else
            {
                return null;
            }
        }
        else if (tarFileData.IsInternal)
        {
            // Built-in files load through Resources by their stored path; a failed load is logged
            // and the null clip is still returned.
            AudioClip tarClip = Resources.Load<AudioClip>(tarFileData.Path);

            if (tarClip == null)
            {
                Debug.LogError("加载内部配音文件失败: "+tarFileData.Path+"\n目标文件名称： "+tarFileData.FileName);
            }
            
            return tarClip;
        }
        else
        {
            // Non-internal files are read from disk asynchronously.
            return await AudioHelper.LoadFromFile(tarFileData.Path);    
        }
    }

    /// <summary>
    /// 设置真人配音
    /// </summary>
    /// <param name="packageName"></param>
    public void SetRealPersonPlay(string packageName)
    {
        // The stored value must equal a RealPersonAudioPackage.PackageName, such as CVSpeaker, for
        // the real-person lookups to find a group; an empty string turns real-person voicing off.
        PlayerPrefs.SetString("RealPerson", packageName);
    }

    /// <summary>
    /// 从PlayerPrefs中获取真人配音
    /// </summary>
    /// <returns></returns>
    public string GetRealPersonPrefs()
    {
        return PlayerPrefs.GetString("RealPerson", string.Empty);
    }
}
