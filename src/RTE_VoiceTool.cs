/*
 * Collects the voiced lines of game and creator content, resolves a text-to-speech speaker for
 * each line, and then either saves the resulting dubbing lists or generates the audio files that
 * are missing. BatchAllGameRoleAudio clears the shared static state and loads the speaker configs,
 * localization and resource data. It then has GenVoiceByClass walk the content, and the OnBatch
 * handlers append lines either to AllDubbingDatas by speaker name or to _cacheRoleDubbingDatas by
 * role name. TransCacheRoleSpeakerToAll later maps those role names to speakers through
 * ModelUseSpeakerDatas. CreatModuleVoice picks one module's lines that need audio and sends them
 * through MutiGenVoice, GenVoice and GetSpeakAudio, which limit concurrent requests per key;
 * failures are collected for a retry in CheckGenVoiceFailList. All state is static, so two runs at
 * once would share and reset the same lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Battlehub.UIControls.Dialogs;
using DG.Tweening;
using Newtonsoft.Json;
using Sirenix.Utilities;
using UnityEngine;

public class RTE_VoiceTool
{
    /// <summary>
    /// Output of a batch: one VoiceDubbingForm per module key, filled by SaveAudioSpeakData and
    /// TransCacheRoleSpeakerToAll and saved to All.txt at the end of BatchAllGameRoleAudio.
    /// </summary>
    public static List<VoiceDubbingForm> AllDubbingDatas = new List<VoiceDubbingForm>();

    /// <summary>
    /// One entry per role model name, built by FreshRoleNameToSpeaker; _BatchNpcModelFunc adds the
    /// NPC role keys that use each model, and TransCacheRoleSpeakerToAll reads both to turn role
    /// names into speaker names.
    /// </summary>
    public static List<ModelUseSpeakerData> ModelUseSpeakerDatas = new List<ModelUseSpeakerData>();

    /// <summary>
    /// Lines known only by role name (NPC role key, node key or the hero marker), kept without
    /// duplicates until TransCacheRoleSpeakerToAll can map them to speakers after the whole content
    /// tree has been walked.
    /// </summary>
    public static List<CacheRoleDubbingData> _cacheRoleDubbingDatas = new List<CacheRoleDubbingData>();

    /// <summary>
    /// Localization tables read by FindInputText; BatchAllGameRoleAudio reloads them before walking
    /// content.
    /// </summary>
    public static MODLocalizationData LocalizationData = new MODLocalizationData();

    /// <summary>
    /// Installed game resource data; FreshRoleNameToSpeaker reads its role and hero models and
    /// _BatchNpcModelFunc its character list.
    /// </summary>
    public static ResourceConfigurationData ConfigData = new ResourceConfigurationData();

    /// <summary>
    /// Speaker configuration list used to turn a speaker name into SpeakRoleParames; a count of
    /// zero means it has not been loaded yet, which CreatModuleVoice and
    /// _BatchShowEventSelectOptionAudioFunc both check.
    /// </summary>
    private static List<SpeakerConfigData> SpeakData = new List<SpeakerConfigData>();

    /// <summary>
    /// Resets the per-run collections and context before a batch; LocalizationData and ConfigData
    /// are kept as objects and are reloaded by the caller instead.
    /// </summary>
    public static void Clear()
    {
        CurrentlineCount = 0;
        GenVoiceFailList.Clear();
        _cacheRoleDubbingDatas.Clear();
        AllDubbingDatas.Clear();
        ModelUseSpeakerDatas.Clear();
        _currentNpcObj = null;
        // Exploration is the default so narrator text is not split line by line until a Text
        // module is met.
        _curBatchModuleType = EModuleType.Exploration;
        SpeakData.Clear();
    }

    /// <summary>
    /// Full batch: load configs, walk content, resolve role lines to speakers, then save either the
    /// whole list (built-in) or only the lines that differ from the built-in list (isRTE).
    /// </summary>
    public static async Task BatchAllGameRoleAudio(string language, bool isRTE = false)
    {
        // Set first because FindInputText falls back to this value to choose the localized text
        // column for every line collected below.
        EditorBuildTool.CustomLocalizationType = language;
        Clear();
        MODHelper.LoadCacheErrorPaths.Clear();
        //先获取人物，再获取有效演员,再对应人物游戏数据的演员
        SpeakData = await MODHelper.GetConfigDatas<SpeakerConfigData>("Game/Speaker", "Data");
        LocalizationData.LoadByTool();
        List<object> genList = new List<object>();
        // The main hall is walked only for the built-in batch; in RTE mode only modules and
        // resource data are walked.
        if (!isRTE)
        {
            MOD_Pack_MainHall tarModel = MODHelper.GetMainHallModule();
            genList.Add(tarModel);
        }

        List<ModuleConfig> modules = MODHelper.GetModuleByMode(CreatorHelper.CreatorMode);
        //加载持久化游戏数据，以及主界面
        await ConfigData.Install(EResLoadType.All);
        // Builds ModelUseSpeakerDatas before the walk, because _BatchNpcModelFunc only attaches
        // NPC role keys to models already listed here.
        FreshRoleNameToSpeaker(ConfigData.RoleModelFactory.AllRoleModel, ConfigData.CreationFactory.CharacterCreationDatas);
        genList.Add(modules);
        // With a creator project open, a separate RTE resource set is installed and walked instead
        // of the shared ConfigData.
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            ResourceConfigurationData data = new ResourceConfigurationData();
            await data.Install(EResLoadType.RTE);
            genList.Add(data);
        }
        else
        {
            genList.Add(ConfigData);
        }
        // The whole list is walked in one pass; handlers fill AllDubbingDatas and the role cache
        // as values are visited.
        await GenVoiceByClass(genList);
        // Runs only after the walk, since role names gathered late in the walk may depend on NPC
        // models registered earlier.
        TransCacheRoleSpeakerToAll();
        if (isRTE)
        {
            // The built-in list for this language, used as the baseline that RTE output is
            // compared against; a missing file gives an empty baseline.
            List<VoiceDubbingForm> forms = GameHelper.ESLoad<List<VoiceDubbingForm>>("VoiceDubbingForm",
                MODHelper.GetCreateAssetPath(ECreatorMode.BuiltIn) + "/Voice/" + EditorBuildTool.CustomLocalizationType + "/Config/All.txt");
            if (forms == null)
            {
                forms = new List<VoiceDubbingForm>();
            }

            List<VoiceDubbingForm> newGenData = new List<VoiceDubbingForm>();
            List<DubbingElementData> interDubs = new List<DubbingElementData>();
            // Flattens all built-in modules into one element list, so matching below is by
            // FileName across modules.
            forms.ForEach(o => { interDubs.AddRange(o.DubbingForm); });

            for (int i = 0; i < AllDubbingDatas.Count; i++)
            {
                VoiceDubbingForm curGenData = AllDubbingDatas[i];
                List<DubbingElementData> addLists = new List<DubbingElementData>();
                for (int j = 0; j < curGenData.DubbingForm.Count; j++)
                {
                    DubbingElementData curElement = curGenData.DubbingForm[j];
                    // File names come from AudioHelper.GetAudioFileName(content, speaker, ...), so
                    // a match means the same text for the same speaker already exists in the
                    // built-in list.
                    DubbingElementData interElement = interDubs.Find(o => o.FileName == curElement.FileName);
                    if (interElement != null)
                    {
                        //出现错误：来自内部模组的参数有修改
                        if (curElement.SpeakerParams != null && interElement.SpeakerParams == null)
                        {
                            addLists.Add(curElement);
                        }

                        if (interElement.SpeakerParams != null && !interElement.SpeakerParams.CheckIsEquals(curElement.SpeakerParams))
                        {
                            addLists.Add(curElement);
                        }
                    }
                    else
                    {
                        // No built-in file with this name, so the line is new and kept.
                        addLists.Add(curElement);
                    }
                }

                // Modules with no new or changed lines are left out of the RTE output.
                if (addLists.Count > 0)
                {
                    newGenData.Add(new VoiceDubbingForm()
                    {
                        ModuleName = curGenData.ModuleName,
                        DubbingForm = addLists
                    });
                }
            }
            // The RTE list goes to the current creator path, not the built-in Resources folder.
            string modelPath = MODHelper.GetCurrentModeCreatorPath() + "/Voice/" + language + "/Config/All.txt";
            ES3.Save("VoiceDubbingForm", newGenData, modelPath);
        }
        else
        {
            // Same path that GetLoadPath returns for this language.
            string savePath = UnityEngine.Application.dataPath + "/Resources/Sound/Voice/" + language + "/Config/All.txt";
            ES3.Save("VoiceDubbingForm", AllDubbingDatas, savePath);
        }
    }

    /// <summary>
    /// Generates audio for one module: each line is resolved to speaker params, only lines whose
    /// file is missing or whose params changed since the last record are sent, and afterwards the
    /// full form is saved as the new record.
    /// </summary>
    public static async Task CreatModuleVoice(string language,VoiceDubbingForm dubbingForm)
    {
        if (string.IsNullOrEmpty(dubbingForm.ModuleName))
        {
            return;
        }

        // Loads speaker configs on demand so this can run without a prior batch.
        if (SpeakData.Count == 0)
        {
            SpeakData = await MODHelper.GetConfigDatas<SpeakerConfigData>("Game/Speaker", "Data");
        }
        string m_ModuleName = dubbingForm.ModuleName;
        // Module names that contain Chinese are converted to pinyin so the folder name has no
        // Chinese characters; the same conversion is done in GenVoice so both build matching
        // paths.
        if (GameHelper.CheckStrChinese(dubbingForm.ModuleName))
        {
            m_ModuleName = GameHelper.ToPinYin(dubbingForm.ModuleName);
        }

        // Folder relative to the voice root, e.g. language "Chinese", voice type T and module
        // "abc" give "Chinese/T/abc/".
        string pathPolder = language + "/" + VoiceConfig.Instance.CurrentVoiceType + "/" + m_ModuleName + "/";
        List<VoiceDubbingForm> records_All = new List<VoiceDubbingForm>();
        // Record from the last generation in Resources; a null result means no earlier record.
        VoiceDubbingForm localRecord=GameHelper.ESLoad<VoiceDubbingForm>("Data", UnityEngine.Application.dataPath + "/Resources/Sound/Voice/" + pathPolder + "Record.txt");

        if (localRecord!=null)
        {
            records_All.Add(localRecord);
        }
        // The creator record is added after the local one, so in the lookup below its entries win
        // when both have the same speaker.
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            VoiceDubbingForm mRecord = GameHelper.ESLoad<VoiceDubbingForm>("Data",
                MODHelper.GetCurrentModeCreatorPath() + "/Voice/" + pathPolder + "Record.txt");
            if (mRecord != null)
            {
                records_All.Add(mRecord);
            }
        }

        VoiceDubbingForm newRecordForm = new VoiceDubbingForm();
        newRecordForm.ModuleName = dubbingForm.ModuleName;
        // Elements are updated in place, so the record saved at the end carries the resolved
        // Content, SpeakerParams and Language.
        for (int j = 0; j < dubbingForm.DubbingForm.Count; j++)
        {
            DubbingElementData tmpData = dubbingForm.DubbingForm[j];
            string m_RoleName = dubbingForm.DubbingForm[j].Speaker;
            // A line with no speaker is skipped and never reaches generation.
            if (string.IsNullOrEmpty(m_RoleName))
            {
                continue;
            }

            // Lines whose speaker has no config entry are logged and skipped, which also keeps
            // null params out of MutiGenVoice's grouping.
            SpeakRoleParames param = GameHelper.GetSpeakerParames(SpeakData,dubbingForm.DubbingForm[j].Speaker);
            if (param == null)
            {
                Debug.LogError(dubbingForm.DubbingForm[j].RoleName + "找不到发音人参数配置：" + dubbingForm.DubbingForm[j].Speaker + "," + dubbingForm.DubbingForm[j].Content);
                continue;
            }
            // The folder uses the role name when set and the speaker name otherwise.
            if (!string.IsNullOrEmpty(dubbingForm.DubbingForm[j].RoleName))
            {
                m_RoleName = dubbingForm.DubbingForm[j].RoleName;
            }

            tmpData.Content = GameHelper.ToVoiceStr(tmpData.Content);
            tmpData.SpeakerParams = param;
            // Any language other than "Chinese" is sent as "en".
            tmpData.Language = language == "Chinese" ? "zh" : "en";
            if (GameHelper.CheckStrChinese(m_RoleName))
            {
                m_RoleName = GameHelper.ToPinYin(m_RoleName);
            }
            // Lines rejected by this check for their role name and content are skipped.
            if (!GameHelper.CheckCanLoadAudio(tmpData.RoleName,tmpData.Content))
            {
                continue;
            }

            bool needGen = false;
            string dataPath = UnityEngine.Application.dataPath + "/Resources/Sound/Voice/" + pathPolder + m_RoleName + "/" + tmpData.FileName;
            string mDataPath = MODHelper.GetCreateAssetPath(ECreatorMode.External) + "/Voice/" + pathPolder + m_RoleName + "/" + tmpData.FileName;
            bool isExists = false;
            // Existence is checked in the creator's external asset folder when a creator project
            // is open, otherwise in Resources.
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                isExists = File.Exists(mDataPath);
            }
            else
            {
                isExists = File.Exists(dataPath);
            }

            if (!isExists)
            {
                needGen = true;
            }
            else
            {
                // An existing file with no record at all is treated as current and kept.
                if (records_All.Count == 0)
                {
                    continue;
                }

                DubbingElementData record = null;
                // Matching is by Speaker only, and a later record overwrites an earlier match, so
                // the last record holding that speaker decides.
                records_All.ForEach(r =>
                {
                    DubbingElementData tmpRecord = r.DubbingForm.Find(o => o.Speaker == tmpData.Speaker);
                    if (tmpRecord != null)
                    {
                        record = tmpRecord;
                    }
                });
                // Regenerate when the stored params for that speaker differ from the ones just
                // resolved; a missing record for the speaker leaves the file as is.
                if (record != null && !record.SpeakerParams.CheckIsEquals(tmpData.SpeakerParams))
                {
                    Debug.Log("发音人参数变化：" + tmpData.Speaker + "," + tmpData.Content);
                    needGen = true;
                }
            }

            if (needGen)
            {
                newRecordForm.DubbingForm.Add(tmpData);
            }
        }

        // The character limit is checked on the lines to be generated only; when it fails nothing
        // is generated and no record is written.
        if (!CheckAudioCanGen(newRecordForm.DubbingForm))
        {
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                CreatorHelper.ShowTip("生成语音字符限制");
            }

            Debug.Log("当前模组生成语音,老版发音人使用字符超出限制，请修改后在生成");
            return;
        }

        // The record is written only when something was generated, and after any retries chosen in
        // CheckGenVoiceFailList have finished.
        if (newRecordForm.DubbingForm.Count > 0)
        {
            // Cleared here because GenVoiceByWeb appends failures to this shared list during the
            // run.
            GenVoiceFailList.Clear();
            await MutiGenVoice(language, newRecordForm);
            await CheckGenVoiceFailList(newRecordForm,language);
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                ES3.Save("Data", dubbingForm, MODHelper.GetCurrentModeCreatorPath() + "/Voice/" + pathPolder + "Record.txt");
            }
            else
            {
                ES3.Save("Data", dubbingForm, UnityEngine.Application.dataPath + "/Resources/Sound/Voice/" + pathPolder + "Record.txt");
            }
        }
    }

    /// <summary>
    /// Sums the content length of lines that use the XunFei type with one of three listed x2
    /// speakers and allows generation while that total stays below MaxGenAudioNum; outside a
    /// creator project it always allows generation. Example: 600 + 500 = 1100 characters against a
    /// limit of 1000 fails in a creator project, and the names of the speakers involved are logged.
    /// </summary>
    public static bool CheckAudioCanGen(List<DubbingElementData> elementDatas)
    {
        List<string> names = new List<string>();
        bool isCanGen = false;
        int totalLength = 0;
        for (int i = 0; i < elementDatas.Count; i++)
        {
            DubbingElementData element = elementDatas[i];
            // Lines without params, of other types or of other speakers add nothing to the total.
            if (element == null || element.SpeakerParams == null)
            {
                continue;
            }

            if (element.SpeakerParams.Type != SpeakRoleParames.EType.XunFei)
            {
                continue;
            }

            SpeakRoleParames tmpParam = element.SpeakerParams;
            if (tmpParam.speaker != TTS.ESpeaker.x2_xiaofeng
             && tmpParam.speaker != TTS.ESpeaker.x2_xiaoxi
             && tmpParam.speaker != TTS.ESpeaker.x2_yifei)
            {
                continue;
            }

            // Names are collected only for the error message, without duplicates.
            if (!names.Contains(element.Speaker))
            {
                names.Add(element.Speaker);
            }

            totalLength += element.Content.Length;
        }

        if (totalLength < BattleConfig.Instance.MaxGenAudioNum)
        {
            isCanGen = true;
        }

        // Outside a creator project the length result is overridden, so the limit applies only in
        // the creator.
        if (!MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            isCanGen = true;
        }

        if (!isCanGen)
        {
            string errorMsg = string.Empty;
            for (int i = 0; i < names.Count; i++)
            {
                errorMsg += " 目标发音人： " + names[i];
            }

            Debug.LogError("需要修改的发音人列表 " + errorMsg);
        }

        return isCanGen;
    }

    /// <summary>
    /// Path of the built-in full dubbing list for a language, the same file the non-RTE batch
    /// writes.
    /// </summary>
    public static string GetLoadPath(string language)
    {
        return UnityEngine.Application.dataPath + "/Resources/Sound/Voice/" + language + "/Config/All.txt";
    }

    /// <summary>
    /// Reset to zero by Clear.
    /// </summary>
    public static int CurrentlineCount = 0;

    /// <summary>
    /// Lines whose request returned false in the current run; read by CheckGenVoiceFailList for the
    /// count and the retry.
    /// </summary>
    private static List<DubbingElementData> GenVoiceFailList = new List<DubbingElementData>();

    /// <summary>
    /// One counter per request key (a XunFei AppId or the fixed Tencent key) holding the number of
    /// requests in flight; GenVoice clears it on entry and waits for every counter to reach zero.
    /// </summary>
    private static List<MaxLineData> MaxLines = new List<MaxLineData>();

    /// <summary>
    /// Count of GenVoiceByWeb calls that have started but not finished, including those still
    /// waiting for a free slot.
    /// </summary>
    private static int _pendingVoiceCount = 0;

    /// <summary>
    /// Links one role model to its speaker name; IsHero marks models used by hero character
    /// creation, and UseRoleNames lists NPC role keys that were found to use the model.
    /// </summary>
    public class ModelUseSpeakerData
    {
        public bool IsHero;
        public string ModelName;
        public List<string> UseRoleNames = new List<string>();
        public string SpeakName;
    }

    /// <summary>
    /// A line cached by role name until TransCacheRoleSpeakerToAll resolves its speaker; the three
    /// fields together form its identity for de-duplication.
    /// </summary>
    public class CacheRoleDubbingData
    {
        public string ModuleName;
        public string RoleName;
        public string Content;
    }

    /// <summary>
    /// Concurrency counter for one request key; key is an AppId or a fixed name.
    /// </summary>
    public class MaxLineData
    {
        public string key;
        public int Count;
    }

    /// <summary>
    /// Orders lines by speaker type, then by speaker, then by content before generating, so lines
    /// of the same speaker are sent next to each other. Every element must have SpeakerParams,
    /// since the grouping reads its Type.
    /// </summary>
    public static async Task MutiGenVoice(string languageKey, VoiceDubbingForm form)
    {
        var listSpeakerType = form.DubbingForm.GroupBy(o => o.SpeakerParams.Type).ToList();
        VoiceDubbingForm genForm = new VoiceDubbingForm();
        genForm.ModuleName = form.ModuleName;
        foreach (var target_SpeakerType in listSpeakerType)
        {
            var childList = target_SpeakerType.GroupBy(o => o.Speaker).ToList();
            foreach (var target_SpeakerName in childList)
            {
                genForm.DubbingForm.AddRange(target_SpeakerName.OrderBy(o => o.Content));
            }
        }
        await GenVoice(languageKey, genForm);
    }
    /// <summary>
    /// Builds each line's target folder, starts one request per line without awaiting it, then
    /// waits until all requests have finished.
    /// </summary>
    public static async Task GenVoice(string languageKey, VoiceDubbingForm form)
    {
        MaxLines.Clear();
        for (int i = 0; i < form.DubbingForm.Count; i++)
        {
            DubbingElementData tmpData = form.DubbingForm[i];
            string m_RoleName = tmpData.Speaker;
            // Same folder choice as CreatModuleVoice: role name when set, speaker otherwise, with
            // pinyin for Chinese names.
            if (!string.IsNullOrEmpty(tmpData.RoleName))
            {
                m_RoleName = tmpData.RoleName;
            }

            string tmpRoleName = m_RoleName;
            if (GameHelper.CheckStrChinese(m_RoleName))
            {
                tmpRoleName = GameHelper.ToPinYin(m_RoleName);
            }

            string m_ModuleName = form.ModuleName;
            if (GameHelper.CheckStrChinese(form.ModuleName))
            {
                m_ModuleName = GameHelper.ToPinYin(form.ModuleName);
            }

            //加载网络音频
            string audioPath = string.Empty;
            // The creator path here and the Resources path below mirror the existence checks in
            // CreatModuleVoice.
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                audioPath = MODHelper.GetCurrentModeCreatorPath() + "/Voice/"
                                                                  + languageKey + "/" +
                                                                  VoiceConfig.Instance.CurrentVoiceType + "/" +
                                                                  m_ModuleName + "/" + tmpRoleName;
            }
            else
            {
                audioPath = UnityEngine.Application.dataPath + "/Resources/Sound/Voice/"
                            + languageKey + "/" + VoiceConfig.Instance.CurrentVoiceType + "/" + m_ModuleName + "/" +
                            tmpRoleName;
            }

            // GenVoiceByWeb increments _pendingVoiceCount before its first await, so the counter
            // is already raised when the wait loop below first checks it.
            GenVoiceByWeb(audioPath, tmpData);
        }

        // GenVoiceByWeb is fire-and-forget, so this loop is the only wait for the started
        // requests. It ends once every MaxLines counter is back to zero and no started request is
        // still pending, including requests still waiting for a free slot.
        while (MaxLines.Find(o => o.Count > 0) != null || _pendingVoiceCount > 0)
        {
            // Polls once per frame; Unity's WaitForEndOfFrame is awaited directly here.
            await new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// async void, so callers cannot await it; completion is tracked only through
    /// _pendingVoiceCount and failures only through GenVoiceFailList.
    /// </summary>
    public static async void GenVoiceByWeb(string audioPath, DubbingElementData content)
    {
        _pendingVoiceCount += 1;
        // GetSpeakAudio catches its own exceptions and returns false, so a failed request lands in
        // GenVoiceFailList.
        bool isSuccess = await GetSpeakAudio(audioPath, content);
        _pendingVoiceCount -= 1;
        if (!isSuccess)
        {
            GenVoiceFailList.Add(content);
        }
        else
        {
            Debug.Log("生成语音成功:" + content.SpeakerParams.Type.ToString() + "," + content.Speaker + "," + content.Content);
        }
    }
    /// <summary>
    /// Picks a provider by the line's speaker type, waits for a free slot under that provider's
    /// concurrency limit, runs the request and returns its result; any exception is logged and
    /// gives false.
    /// </summary>
    public static async Task<bool> GetSpeakAudio(string audioPath, DubbingElementData content)
    {
        bool isSuccess = false;
        try
        {
            switch (content.SpeakerParams.Type)
            {
                case SpeakRoleParames.EType.XunFei:
                    // The first credential whose AuthorizeSpeakers list contains the speaker enum
                    // name is used; if none matches, the switch breaks and false is returned.
                    for (int i = 0; i < VoiceConfig.Instance.Voice_XunFeis.Count; i++)
                    {
                        XunFeiCredential tmpData = VoiceConfig.Instance.Voice_XunFeis[i];
                        if (tmpData.AuthorizeSpeakers.Contains(content.SpeakerParams.speaker.ToString()))
                        {
                            // Counters are keyed by AppId, so credentials that share an AppId also
                            // share a limit.
                            MaxLineData tmpLine = MaxLines.Find(o => o.key == tmpData.Credential.AppId);
                            if (tmpLine == null)
                            {
                                tmpLine = new MaxLineData();
                                tmpLine.key = tmpData.Credential.AppId;
                                MaxLines.Add(tmpLine);
                            }
                            // X2 credentials use MaxLineCount_XunFei and other credentials
                            // MaxLineCount_XunFeiLong as the number of requests allowed at once
                            // per key.
                            if (tmpData.IsX2)
                            {
                                while (tmpLine.Count >= VoiceConfig.Instance.MaxLineCount_XunFei)
                                {
                                    await new WaitForEndOfFrame();
                                }
                            }
                            else
                            {
                                while (tmpLine.Count >= VoiceConfig.Instance.MaxLineCount_XunFeiLong)
                                {
                                    await new WaitForEndOfFrame();
                                }
                            }
                            // The slot is taken only after the wait, on the same frame the count
                            // dropped below the limit.
                            tmpLine.Count += 1;
                            try
                            {
                                // A fresh object of the credential target's runtime type handles
                                // each request, so requests do not share an instance.
                                isSuccess = await (Activator.CreateInstance(tmpData.Target.GetType()) as BaseXunFeiVoiceHttps).GetSpeakAudio(tmpData.Credential, content, audioPath);
                            }
                            finally
                            {
                                // The slot is released even if the awaited call throws.
                                tmpLine.Count -= 1;
                            }
                            return isSuccess;
                        }
                    }

                    break;
                case SpeakRoleParames.EType.Tencent:
                    VoiceHttps_Tencent voiceHttps_Tencent = new VoiceHttps_Tencent();
                    // All Tencent requests share this single fixed key and one limit,
                    // MaxLineCount_Tencent.
                    string tencentkey = "VoiceHttps_Tencent";
                    MaxLineData target = MaxLines.Find(o => o.key == tencentkey);
                    if (target == null)
                    {
                        target = new MaxLineData();
                        target.key = tencentkey;
                        MaxLines.Add(target);
                    }
                    while (target.Count >= VoiceConfig.Instance.MaxLineCount_Tencent)
                    {
                        await new WaitForEndOfFrame();
                    }
                    
                    // The slot is held across the awaited call and released right after it
                    // returns.
                    target.Count += 1;
                    isSuccess = await voiceHttps_Tencent.GetSpeakAudio(content, audioPath);
                    target.Count -= 1;
                    voiceHttps_Tencent = null;
                    target = null;
                    break;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }

        return isSuccess;
    }

    /// <summary>
    /// Reports success and failure counts and, in a creator project, asks whether to retry the
    /// failures; retries repeat until nothing fails or the user cancels. Example: 10 lines with 3
    /// failures report 7 successes and 3 failures.
    /// </summary>
    public static async Task CheckGenVoiceFailList(VoiceDubbingForm form, string language)
    {
        string tip = "此次批量生成,成功数量：" + (form.DubbingForm.Count - GenVoiceFailList.Count).ToString() + ",失败数量:" +
                     GenVoiceFailList.Count.ToString();
        // With no failures nothing is shown and the method returns at once.
        if (GenVoiceFailList.Count > 0)
        {
            Debug.Log(tip);

            int isSelectResult = 0;
            // The first dialog callback sets 1 (retry) and the second sets 2 (stop).
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                MonoSingleton<CreatorProjectManager>.Instance.DialogMgr
                    .ShowDialog(null,
                        Singleton<LocalizationHandler>.Instance.GetGlobalValue("存在失败任务", ""),
                        tip,
                        (o, r) => { isSelectResult = 1; },
                        Singleton<LocalizationHandler>.Instance.GetGlobalValue("继续生成", ""),
                        (o, r) => { isSelectResult = 2; },
                        Singleton<LocalizationHandler>.Instance.GetGlobalValue("取消生成", ""),
                        100, 115, 350, 115, false);
            }
            else
            {
                // Outside a creator project failures are only logged and never retried.
                isSelectResult = 2;
            }

            // The busy flag is lowered while waiting for the user and raised again only if a retry
            // starts.
            CreatorHelper.IsBusy = false;
            // Polls every 0.1 s until a dialog button sets the choice.
            while (isSelectResult == 0)
            {
                await Task.Delay(TimeSpan.FromSeconds(0.1f));
            }

            if (isSelectResult == 1)
            {
                CreatorHelper.IsBusy = true;
                // Only the failed lines are regenerated, under the same module name, so the
                // recursive call reports counts for the retry alone.
                VoiceDubbingForm againForm = new VoiceDubbingForm();
                againForm.ModuleName = form.ModuleName;
                againForm.DubbingForm.AddRange(GenVoiceFailList);
                // Cleared before the retry so it collects only the failures of the retry itself.
                GenVoiceFailList.Clear();
                await MutiGenVoice(language, againForm);
                await CheckGenVoiceFailList(againForm, language);
            }
        }
    }

    /// <summary>
    /// Walks the target with EditorBuildTool.SearchObject and hands each non-null value to OnBatch
    /// together with its module key.
    /// </summary>
    public static async Task GenVoiceByClass(object target)
    {
        EditorBuildTool.SearchObjectCallBack callback = async (object value, string moduleKey, string num, string type) =>
        {
            if (value == null)
            {
                return;
            }

            // Visiting the main hall or a ModuleConfig sets the module type that later values are
            // batched under, until the next such object is visited.
            if (value.GetType() == typeof(MOD_Pack_MainHall))
            {
                _curBatchModuleType = EModuleType.Exploration;
            }

            if (value.GetType() == typeof(ModuleConfig))
            {
                _curBatchModuleType = (value as ModuleConfig).Type;
            }

            await OnBatch(moduleKey, value);
        };
        await EditorBuildTool.SearchObject(target, callback);
    }

    /// <summary>
    /// Passes every visited value to all handlers; each casts r to its own type and returns when it
    /// does not match. The role and NPC handlers run first so that the NPC context they set is in
    /// place for dialog handlers that run on later values.
    /// </summary>
    public static async Task OnBatch(string moduleKey, object r)
    {
        _BatchRoleModelFunc(r);
        await _BatchNpcModelFunc(r);
        _BatchBranchContentAudioFunc(moduleKey, r);
        _BatchShowNarratorOptionAudioFunc(moduleKey, r);
        _BatchShowFullScreenEventInfoOptionAudioFunc(moduleKey, r);
        _BatchNpcEachDialogOptionAudioFunc(moduleKey, r);
        _BatchStoryTimeInfoDataAudioFunc(moduleKey, r);
        _BatchSpeakerTextDataAudioFunc(moduleKey, r);
        _BatchShowBlackScreenOptionAudioFunc(moduleKey, r);
        _BatchInterludeNarratorDataAudioFunc(moduleKey, r);
        _BatchShowEventSelectOptionAudioFunc(moduleKey, r);
        _BatchInterludeRoleDialogDataAudioFunc(moduleKey, r);
        _BatchModuleClearOptionAudioFunc(moduleKey, r);
        _BatchShopSpeakOptionAudioFunc(moduleKey, r);
        _BatchTutorialTipOptionFunc(moduleKey, r);
    }

    /// <summary>
    /// Turns the cached role lines into dubbing elements once the walk is complete, then fills
    /// SpeakerParams for every element in AllDubbingDatas.
    /// </summary>
    public static void TransCacheRoleSpeakerToAll()
    {
        for (int i = 0; i < _cacheRoleDubbingDatas.Count; i++)
        {
            CacheRoleDubbingData roleSpeaker = _cacheRoleDubbingDatas[i];

            // The hero marker set by the handlers; hero lines get a fixed speaker in three named
            // modules and one entry per hero model everywhere else.
            if (roleSpeaker.RoleName == "玩家")
            {
                // Finds or creates the module's form, so cached lines can create modules that had
                // no speaker lines.
                VoiceDubbingForm target = AllDubbingDatas.Find(o => o.ModuleName == roleSpeaker.ModuleName);
                if (target == null)
                {
                    target = new VoiceDubbingForm()
                    {
                        ModuleName = roleSpeaker.ModuleName
                    };
                    AllDubbingDatas.Add(target);
                }

                if (target.ModuleName == "万物归一者")
                {
                    target.DubbingForm.Add(new DubbingElementData()
                    {
                        RoleName = "亚南",
                        Speaker = "成年亚南",
                        Content = roleSpeaker.Content,
                        FileName = AudioHelper.GetAudioFileName(roleSpeaker.Content, "成年亚南", true)
                    });
                    target.DubbingForm.Add(new DubbingElementData()
                    {
                        RoleName = "亚南_孩童",
                        Speaker = "童年亚南",
                        Content = roleSpeaker.Content,
                        FileName = AudioHelper.GetAudioFileName(roleSpeaker.Content, "孩童男声_01", true)
                    });
                }
                else if (target.ModuleName == "主神空间")
                {
                    target.DubbingForm.Add(new DubbingElementData()
                    {
                        RoleName = "亚南",
                        Speaker = "成年亚南",
                        Content = roleSpeaker.Content,
                        FileName = AudioHelper.GetAudioFileName(roleSpeaker.Content, "成年亚南", true)
                    });
                }
                else if (target.ModuleName == "教程模组")
                {
                    target.DubbingForm.Add(new DubbingElementData()
                    {
                        RoleName = "亚南",
                        Speaker = "成年亚南",
                        Content = roleSpeaker.Content,
                        FileName = AudioHelper.GetAudioFileName(roleSpeaker.Content, "成年亚南", true)
                    });
                }
                else
                {
                    // Every model marked IsHero gets its own copy of the line, each with its own
                    // speaker and file name.
                    for (int j = 0; j < ModelUseSpeakerDatas.Count; j++)
                    {
                        ModelUseSpeakerData tmpData = ModelUseSpeakerDatas[j];
                        if (tmpData.IsHero)
                        {
                            target.DubbingForm.Add(new DubbingElementData()
                            {
                                RoleName = tmpData.ModelName,
                                Speaker = tmpData.SpeakName,
                                Content = roleSpeaker.Content,
                                FileName = AudioHelper.GetAudioFileName(roleSpeaker.Content, tmpData.SpeakName, true)
                            });
                        }
                    }
                }
            }
            else
            {
                // The first model whose UseRoleNames contains the role key gives the speaker; role
                // keys are added there by _BatchNpcModelFunc during the walk.
                ModelUseSpeakerData curData = ModelUseSpeakerDatas.Find(o => o.UseRoleNames.Contains(roleSpeaker.RoleName));
                if (curData != null)
                {
                    string speakerName =curData.SpeakName;
                    // A model with an empty speaker name drops the line without a log entry.
                    if (!string.IsNullOrEmpty(speakerName))
                    {
                        VoiceDubbingForm target = AllDubbingDatas.Find(o => o.ModuleName == roleSpeaker.ModuleName);
                        if (target == null)
                        {
                            target = new VoiceDubbingForm()
                            {
                                ModuleName = roleSpeaker.ModuleName
                            };
                            AllDubbingDatas.Add(target);
                        }

                        target.DubbingForm.Add(new DubbingElementData()
                        {
                            RoleName = roleSpeaker.RoleName,
                            Speaker = speakerName,
                            Content = roleSpeaker.Content,
                            FileName = AudioHelper.GetAudioFileName(roleSpeaker.Content, speakerName, true)
                        });
                    }
                }
                else
                {
                    // Role keys not attached to any model are logged and dropped.
                    Debug.Log(roleSpeaker.ModuleName + "," + roleSpeaker.RoleName + "没有找到发音人:" + roleSpeaker.Content);
                }
            }
        }

        // Resolves params for all elements at the end, including those added directly by
        // SaveAudioSpeakData during the walk.
        AllDubbingDatas.ForEach(o => { o.DubbingForm.ForEach(r => { r.SpeakerParams = GameHelper.GetSpeakerParames(SpeakData, r.Speaker); }); });
    }

    /// <summary>
    /// Builds or refreshes one ModelUseSpeakerData per role model name. If a model name appears
    /// twice, SpeakName takes the later value and IsHero stays true once set.
    /// </summary>
    private static void FreshRoleNameToSpeaker(List<RoleModelData> roleModels, List<CharacterCreationData> heroModels)
    {
        for (int i = 0; i < roleModels.Count; i++)
        {
            RoleModelData tmpModel = roleModels[i];
            ModelUseSpeakerData speaker = ModelUseSpeakerDatas.Find(o => o.ModelName == tmpModel.ModelName);
            if (speaker == null)
            {
                speaker = new ModelUseSpeakerData();
                ModelUseSpeakerDatas.Add(speaker);
            }

            // A model counts as a hero model when any character creation entry names it through
            // RoleModelName or through its RoleModelReference key.
            if (heroModels.Find(o => o.RoleModelName == tmpModel.ModelName) != null || heroModels.Find(o=>o.RoleModelReference.Key == tmpModel.ModelName)!=null)
            {
                speaker.IsHero = true;
            }

            speaker.ModelName = tmpModel.ModelName;
            speaker.SpeakName = tmpModel.Speaker;
        }
    }

    #region BatchNpc

    /// <summary>
    /// The most recently visited NPC, RoleModel or RoleModelData, used by
    /// _BatchNpcEachDialogOptionAudioFunc for dialogs whose target is the trigger element; Clear
    /// resets it to null.
    /// </summary>
    private static object _currentNpcObj;

    /// <summary>
    /// Records the NPC's role key under the model it uses, so TransCacheRoleSpeakerToAll can map
    /// lines cached by that role key to the model's speaker.
    /// </summary>
    private static async Task _BatchNpcModelFunc(object value)
    {
        MOD_Data_Npc model = value as MOD_Data_Npc;
        if (model == null)
        {
            return;
        }

        // NPCs without a role key or a resolvable model name are skipped and do not become the
        // current NPC context.
        if (string.IsNullOrEmpty(model.RoleKey))
        {
            return;
        }

        string modelName=string.Empty;

        modelName = await model.GetModelName(ConfigData.CharaFactory.Charators);
        if (string.IsNullOrEmpty(modelName))
        {
            return;
        }

        _currentNpcObj = model;
        ModelUseSpeakerData model_speaker = ModelUseSpeakerDatas.Find(o => o.ModelName == modelName);
        if (model_speaker != null)
        {
            // Role keys are added once per model even if several NPCs share the key.
            if (!model_speaker.UseRoleNames.Contains(model.RoleKey))
            {
                model_speaker.UseRoleNames.Add(model.RoleKey);
            }
        }
        else
        {
            // The model name is not among the role models loaded by FreshRoleNameToSpeaker, so its
            // lines cannot be resolved later.
            Debug.LogError("当前模型库中不存在资源名:" + modelName);
        }
    }

    /// <summary>
    /// Sets the NPC context for role models; their dialogs later use the model's Speaker directly
    /// instead of a role key.
    /// </summary>
    private static void _BatchRoleModelFunc(object value)
    {
        RoleModelData roleModelData = value as RoleModelData;
        RoleModel roleModel = value as RoleModel;
        if (roleModelData != null)
        {
            _currentNpcObj = roleModelData;
        }

        if (roleModel != null)
        {
            _currentNpcObj = roleModel;
        }
    }

    #endregion


    /// <summary>
    /// Caches one line by role name for later speaker resolution; the text is localized here, and
    /// the same role, text and module are cached only once.
    /// </summary>
    public static void SaveAudioDataByRoleName(string moduleKey, string roleName, LocalizationKeyData contentKey
    )
    {
        // No role name means no way to find a speaker, so the line is logged and dropped.
        if (string.IsNullOrEmpty(roleName))
        {
            Debug.Log(moduleKey + "," + contentKey.InputText + " 无法获得RoleName");
            return;
        }

        // An empty module key is logged but the line is still cached under it.
        if (string.IsNullOrEmpty(moduleKey))
        {
            Debug.Log("存在空类型" + roleName + "," + contentKey.InputText);
        }

        string content = string.Empty;
        content = FindInputText(contentKey);
        CacheRoleDubbingData optionData =
            _cacheRoleDubbingDatas.Find(o => o.RoleName == roleName && o.Content == content && o.ModuleName == moduleKey);
        if (optionData == null)
        {
            _cacheRoleDubbingDatas.Add(new CacheRoleDubbingData()
            {
                RoleName = roleName,
                Content = content,
                ModuleName = moduleKey,
            });
        }
    }

    /// <summary>
    /// Adds one line with a known speaker to its module's form; lines with the same text and
    /// speaker are not de-duplicated here.
    /// </summary>
    public static void SaveAudioSpeakData(string moduleKey, string speakerName, LocalizationKeyData contentKey,
        string traditionalStr = "")
    {
        string content = string.Empty;

        content = FindInputText(contentKey);
        // Empty localized text produces no line.
        if (string.IsNullOrEmpty(content))
        {
            return;
        }

        if (string.IsNullOrEmpty(moduleKey))
        {
            Debug.Log("存在空类型" + speakerName + "," + content);
        }

        // An empty speaker falls back to the configured default role.
        if (string.IsNullOrEmpty(speakerName))
        {
            speakerName = VoiceConfig.Instance.DefaultSpeakerRole;
        }

        VoiceDubbingForm target = AllDubbingDatas.Find(o => o.ModuleName == moduleKey);
        if (target == null)
        {
            target = new VoiceDubbingForm();
            target.ModuleName = moduleKey;
            AllDubbingDatas.Add(target);
        }

        // RoleName and Speaker are both the speaker name; the file name is derived from the
        // content and speaker, which BatchAllGameRoleAudio later uses to match lines.
        target.DubbingForm.Add(new DubbingElementData()
        {
            FileName = AudioHelper.GetAudioFileName(content, speakerName, true),
            Content = content,
            RoleName = speakerName,
            Speaker = speakerName,
        });
    }

    /// <summary>
    /// Returns the localized text of a key from the column named by localizationType, or by
    /// CustomLocalizationType when empty; with no sheet for TargetKey or no sheet matching
    /// Characteristic, the raw InputText is returned.
    /// </summary>
    public static string FindInputText(LocalizationKeyData contentKey,string localizationType="")
    {
        List<LocalizationSheet> sheets = LocalizationData.GetSheetData(contentKey.TargetKey);
        if (sheets==null || sheets.Count <= 0)
        {
            return contentKey.InputText;
        }
        LocalizationSheet sheet = GameHelper.GetTarSheet(contentKey.Characteristic,sheets);
        if (sheet==null)
        {
            return contentKey.InputText;
        }

        string type = string.IsNullOrEmpty(localizationType) ? EditorBuildTool.CustomLocalizationType : localizationType;
        return sheet.GetValue(type);
    }

    /// <summary>
    /// A key counts only when it exists and has InputText; the localized text is not checked here.
    /// </summary>
    public static bool CheckKeyDataCanSave(LocalizationKeyData keyData)
    {
        if (keyData == null || string.IsNullOrEmpty(keyData.InputText))
        {
            return false;
        }

        return true;
    }

    #region GamePlayEvent

    /// <summary>
    /// Splits each branch content's descriptions into voice groups and saves them under the
    /// content's OverrideSpeaker, or under the branch Speaker when there is no override.
    /// </summary>
    private static void _BatchBranchContentAudioFunc(string moduleKey, object value)
    {
        GamePlayEvent.BranchContent data = value as GamePlayEvent.BranchContent;
        if (data == null)
        {
            return;
        }

        string defaultSpeaker = data.Speaker;
        if (data.Contents == null || data.Contents.Count <= 0)
        {
            return;
        }

        List<GamePlayEvent.ShowContent> contents = data.Contents;
        for (int i = 0; i < contents.Count; i++)
        {
            GamePlayEvent.ShowContent content = contents[i];
            if (content.Localization_ShowDesList != null && content.Localization_ShowDesList.Count > 0)
            {
                string speaker = content.OverrideSpeaker;
                List<LocalizationKeyData> keys = content.Localization_ShowDesList;
                for (int j = 0; j < keys.Count; j++)
                {
                    LocalizationKeyData tarKey = keys[j];
                    if (tarKey != null && !string.IsNullOrEmpty(tarKey.TargetKey))
                    {
                        // Screen-text contents are split on '|', others in pairs of lines; see
                        // _GetContentCroup.
                        List<string> test = _GetContentCroup(tarKey, content.IsScreenTextShow);
                        List<string> traditionalTest = _GetTraditionalContentCroup(tarKey, content.IsScreenTextShow);

                        for (int k = 0; k < test.Count; k++)
                        {
                            if (string.IsNullOrEmpty(test[k]))
                            {
                                continue;
                            }

                            string traditionalStr = "";
                            // Traditional text is matched by index only when both splits give the
                            // same number of groups; otherwise it is left empty.
                            if (traditionalTest.Count == test.Count)
                            {
                                traditionalStr = traditionalTest[k];
                            }

                            if (string.IsNullOrEmpty(speaker))
                            {
                                SaveAudioSpeakData(moduleKey, defaultSpeaker, new LocalizationKeyData()
                                {
                                    InputText = test[k],
                                }, traditionalStr);
                            }
                            else
                            {
                                SaveAudioSpeakData(moduleKey, speaker, new LocalizationKeyData()
                                {
                                    InputText = test[k],
                                }, traditionalStr);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取字段组
    /// </summary>
    /// <param name="tarKey"></param>
    /// <param name="isScreenTip"></param>
    /// <returns></returns>
    private static List<string> _GetContentCroup(LocalizationKeyData tarKey, bool isScreenTip)
    {
        // Screen tips split on '|' with empty pieces dropped, e.g. "a||b" gives ["a","b"]; other
        // text is cut into two-line chunks, e.g. "l1\nl2\nl3" gives ["l1\nl2","l3"].
        List<string> taregtGroup = new List<string>();
        string content = FindInputText(tarKey);
        if (isScreenTip)
        {
            string[] group = content.Split('|');
            group = group.Where(o => !string.IsNullOrEmpty(o)).ToArray();
            for (int i = 0; i < group.Length; i++)
            {
                taregtGroup.Add(group[i]);
            }
        }
        else
        {
            string[] group = content.Split('\n');
            for (int i = 0; i < group.Length; i = i + 2)
            {
                string plot = group[i];
                if (i + 1 < group.Length)
                {
                    plot += ("\n" + group[i + 1]);
                }

                taregtGroup.Add(plot);
            }
        }

        return taregtGroup;
    }

    /// <summary>
    /// Same splitting as _GetContentCroup, applied to the TraditionalChinese column so the two
    /// lists line up by index.
    /// </summary>
    private static List<string> _GetTraditionalContentCroup(LocalizationKeyData tarKey, bool isScreenTip)
    {
        List<string> taregtGroup = new List<string>();
        string content = FindInputText(tarKey, "TraditionalChinese");
        if (isScreenTip)
        {
            string[] group = content.Split('|');
            group = group.Where(o => !string.IsNullOrEmpty(o)).ToArray();
            for (int i = 0; i < group.Length; i++)
            {
                taregtGroup.Add(group[i]);
            }
        }
        else
        {
            string[] group = content.Split('\n');
            for (int i = 0; i < group.Length; i = i + 2)
            {
                string plot = group[i];
                if (i + 1 < group.Length)
                {
                    plot += ("\n" + group[i + 1]);
                }

                taregtGroup.Add(plot);
            }
        }

        return taregtGroup;
    }


    /// <summary>
    /// Saves narrator text unless its voice is closed; in a Text module each line becomes its own
    /// entry, elsewhere the whole text is one entry.
    /// </summary>
    private static void _BatchShowNarratorOptionAudioFunc(string moduleKey, object value)
    {
        GamePlayEvent.ShowNarratorOption data = value as GamePlayEvent.ShowNarratorOption;
        if (data == null)
        {
            return;
        }

        if (!CheckKeyDataCanSave(data.Localization_Des))
        {
            return;
        }

        if (data.IsCloseVoice)
        {
            return;
        }

        string targetStr =FindInputText(data.Localization_Des);
        string traditionalStr =FindInputText(data.Localization_Des, "TraditionalChinese");

        // _curBatchModuleType comes from the last main hall or ModuleConfig visited by
        // GenVoiceByClass.
        if (_curBatchModuleType == EModuleType.Text)
        {
            List<string> contents = GetNarrGenerateTxt(targetStr);
            List<string> traditionalStrs=GetNarrGenerateTxt(traditionalStr);
            for (int i = 0; i < contents.Count; i++)
            {
                string narrStr = contents[i];
                string traditionalTmpStr = "";
                if (traditionalStrs.Count == contents.Count)
                {
                    traditionalTmpStr = traditionalStrs[i];
                }
                if (string.IsNullOrEmpty(data.IsOverrideSpeeker))
                {
                    SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole,
                        new LocalizationKeyData()
                        {
                            InputText = narrStr,
                        },traditionalTmpStr);
                }
                else
                {
                    SaveAudioSpeakData(moduleKey, data.IsOverrideSpeeker,
                        new LocalizationKeyData()
                        {
                            InputText = narrStr,
                        },traditionalTmpStr);
                }
            }

            return;
        }

        if (string.IsNullOrEmpty(data.IsOverrideSpeeker))
        {
            SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole,
                new LocalizationKeyData()
                {
                    InputText = targetStr,
                },traditionalStr);
        }
        else
        {
            SaveAudioSpeakData(moduleKey, data.IsOverrideSpeeker,
                new LocalizationKeyData()
                {
                    InputText = targetStr,
                },traditionalStr);
        }
    }

    /// <summary>
    /// With statue at 1 each line becomes its own entry and no newline is added, e.g. "a\nb" gives
    /// ["a","b"] and "a\n\nb" gives ["a","","b"]. A larger statue would join that many lines with
    /// "\n", with the outer j moved to the last line taken.
    /// </summary>
    public static List<string> GetNarrGenerateTxt(string tarTxt)
    {
        int statue = 1;
        List<string> interContent = new List<string>();
        string[] textGroup = tarTxt.Split('\n');
        interContent.Clear();
        string groupTxt = "";
        for (int j = 0; j < textGroup.Length; j++)
        {
            groupTxt = "";
            int intertempValue = j;
            for (int k = 0; k < statue; k++)
            {
                j = intertempValue + k;
                if (j >= textGroup.Length)
                {
                    break;
                }

                groupTxt += textGroup[j];
                if (k < statue - 1)
                {
                    if (j < textGroup.Length - 1)
                    {
                        groupTxt += "\n";
                    }
                }
            }

            interContent.Add(groupTxt);
        }

        return interContent;
    }

    /// <summary>
    /// Saves description keys and speaker texts, taking the speaker by index from
    /// OverrideRoleSpeaks and falling back to the default role when the list is null or shorter.
    /// DesKeyList is read without a null check, so it must be non-null.
    /// </summary>
    private static void _BatchShowFullScreenEventInfoOptionAudioFunc(string moduleKey, object value)
    {
        GamePlayEvent.ShowFullScreenEventInfoOption data = value as GamePlayEvent.ShowFullScreenEventInfoOption;
        if (data == null)
        {
            return;
        }

        List<LocalizationKeyData> des = data.DesKeyList;
        List<string> defaultSpeakers = data.OverrideRoleSpeaks;
        for (int i = 0; i < des.Count; i++)
        {
            LocalizationKeyData d_data = des[i];

            if (CheckKeyDataCanSave(d_data))
            {
                if (defaultSpeakers != null && i < defaultSpeakers.Count)
                {
                    SaveAudioSpeakData(moduleKey, defaultSpeakers[i], d_data);
                }
                else
                {
                    SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, d_data);
                }
            }
        }

        // Speaker texts use the same index into OverrideRoleSpeaks as the descriptions above.
        List<MOD.SpeakerTextData> interludeTask = data.Texts;
        if (interludeTask == null || interludeTask.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < interludeTask.Count; i++)
        {
            MOD.SpeakerTextData tmpData = interludeTask[i];
            // Null texts, texts without InputText and texts with speaking closed are skipped.
            if (tmpData == null || !CheckKeyDataCanSave(tmpData.Localization_Desc) || tmpData.IsCloseSpeak)
            {
                continue;
            }

            if (string.IsNullOrEmpty(tmpData.OverrideSpeaker) && !tmpData.IsUseHero)
            {
                if (defaultSpeakers != null && i < defaultSpeakers.Count)
                {
                    SaveAudioSpeakData(moduleKey, defaultSpeakers[i], tmpData.Localization_Desc);
                }
                else
                {
                    SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, tmpData.Localization_Desc);
                }
            }
            else if (tmpData.IsUseHero)
            {
                // Hero lines are sent to the role cache as "玩家", so they are matched to hero
                // models.
                SaveAudioDataByRoleName(moduleKey, "玩家", tmpData.Localization_Desc);
            }
            else if (!string.IsNullOrEmpty(tmpData.OverrideSpeaker))
            {
                SaveAudioSpeakData(moduleKey, tmpData.OverrideSpeaker, tmpData.Localization_Desc);
            }
            else
            {
                SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, tmpData.Localization_Desc);
            }
        }
    }

    /// <summary>
    /// Saves every dialog of an NPC timeline option: narrator dialogs by speaker name, role dialogs
    /// by override speaker or by a role name that is resolved later.
    /// </summary>
    private static void _BatchNpcEachDialogOptionAudioFunc(string moduleKey, object value)
    {
        GamePlayEvent.TimeLine.NpcEachDialogOption data = value as GamePlayEvent.TimeLine.NpcEachDialogOption;
        if (data == null)
        {
            return;
        }

        List<GamePlayEvent.TimeLine.NpcEachDialogOption.EachData> dialogs = data.Dialogs;
        if (dialogs == null || dialogs.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < dialogs.Count; i++)
        {
            GamePlayEvent.TimeLine.NpcEachDialogOption.EachData dialogData = dialogs[i];
            //是否是旁白
            if (dialogData.IsNarrator)
            {
                // A narrator dialog needs description text, and its voice must not be closed when
                // box data exists.
                if (!CheckKeyDataCanSave(dialogData.Localization_DesKey))
                {
                    continue;
                }

                if (dialogData.Data != null)
                {
                    if (dialogData.Data.IsCloseVoice)
                    {
                        continue;
                    }
                }

                string targetStr = FindInputText(dialogData.Localization_DesKey);
                string traditionalStr = FindInputText(dialogData.Localization_DesKey, "TraditionalChinese");
                if (_curBatchModuleType == EModuleType.Text)
                {
                    List<string> contents = GetNarrGenerateTxt(targetStr);
                    List<string> traditinalStrs=GetNarrGenerateTxt(traditionalStr);
                    for (int j = 0; j < contents.Count; j++)
                    {
                        string tmpTraditionalStr = "";
                        if (traditinalStrs.Count == contents.Count)
                        {
                            tmpTraditionalStr = traditinalStrs[j];
                        }
                        if (string.IsNullOrEmpty(dialogData.OverrideSpeaker))
                        {
                            SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, new LocalizationKeyData()
                            {
                                InputText = contents[j],
                            },tmpTraditionalStr);
                        }
                        else
                        {
                            SaveAudioSpeakData(moduleKey, dialogData.OverrideSpeaker, new LocalizationKeyData()
                            {
                                InputText = contents[j],
                            },tmpTraditionalStr);
                        }
                    }

                    continue;
                }

                if (string.IsNullOrEmpty(dialogData.OverrideSpeaker))
                {
                    SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, new LocalizationKeyData()
                    {
                        InputText = targetStr,
                    },traditionalStr);
                }
                else
                {
                    SaveAudioSpeakData(moduleKey, dialogData.OverrideSpeaker, new LocalizationKeyData()
                    {
                        InputText = targetStr,
                    },traditionalStr);
                }
            }
            else
            {
                // Role dialogs need both a target and box data; missing either skips the line.
                if (dialogData.Target_Role == null)
                {
                    continue;
                }

                if (dialogData.Data == null)
                {
                    continue;
                }

                GamePlayEvent.TimeLine.DialogBoxData dialogBoxData = dialogData.Data;
                if (!CheckKeyDataCanSave(dialogBoxData.Localization_DesKey))
                {
                    continue;
                }

                if (dialogBoxData.IsCloseVoice)
                {
                    continue;
                }

                GamePlayEvent.TargetData target = dialogData.Target_Role;
                string targetRoleName = string.Empty;
                string overRideSpeaker = dialogBoxData.OverrideSpeaker;
                string targetStr =FindInputText(dialogBoxData.Localization_DesKey);

                // Non-empty lines become separate entries, so each dialog line gets its own audio.
                List<string> soureStr = GetDialogGenerateTxt(targetStr);
                // Without an override, the speaker comes from the target: the current NPC context,
                // the hero marker, an NPC key or a node key, in that order.
                if (string.IsNullOrEmpty(overRideSpeaker))
                {
                    if (target.IsUseTriggerElement)
                    {
                        if (_currentNpcObj != null)
                        {
                            MOD_Data_Npc npc = _currentNpcObj as MOD_Data_Npc;
                            RoleModel roleModel = _currentNpcObj as RoleModel;
                            RoleModelData roleModelData = _currentNpcObj as RoleModelData;
                            // An NPC gives a role key resolved later through the model cache,
                            // while a RoleModel or RoleModelData gives its Speaker directly.
                            if (npc != null)
                            {
                                targetRoleName = npc.RoleKey;
                            }
                            else if (roleModel != null)
                            {
                                overRideSpeaker = roleModel.Speaker;
                            }
                            else if (roleModelData != null)
                            {
                                overRideSpeaker = roleModelData.Speaker;
                            }
                        }
                        else
                        {
                            Debug.LogError("文本无NPCObject：" + targetStr );
                        }
                    }
                    else if (target.IsHero)
                    {
                        targetRoleName = "玩家";
                    }
                    else if (!string.IsNullOrEmpty(target.TargetNpcKey))
                    {
                        targetRoleName = target.TargetNpcKey;
                    }
                    else if (!string.IsNullOrEmpty(target.TargetNodeKey))
                    {
                        targetRoleName = target.TargetNodeKey;
                    }
                }

                for (int j = 0; j < soureStr.Count; j++)
                {
                    string tmpStr = soureStr[j];
                    // Lines with a speaker go straight to AllDubbingDatas; lines known only by
                    // role go to the role cache, where an empty role name is logged and dropped.
                    if (string.IsNullOrEmpty(overRideSpeaker))
                    {
                        SaveAudioDataByRoleName(moduleKey, targetRoleName,
                            new LocalizationKeyData()
                            {
                                InputText = tmpStr,
                            });
                    }
                    else
                    {
                        SaveAudioSpeakData(moduleKey, overRideSpeaker,
                            new LocalizationKeyData()
                            {
                                InputText = tmpStr,
                            });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Splits on '\n' and drops empty lines, e.g. "a\n\nb" gives ["a","b"].
    /// </summary>
    public static List<string> GetDialogGenerateTxt(string desStr)
    {
        List<string> interList = new List<string>();
        string[] dialogGroup = desStr.Split('\n');
        interList.Clear();
        for (int j = 0; j < dialogGroup.Length; j++)
        {
            string tmpStr = dialogGroup[j];
            if (string.IsNullOrEmpty(tmpStr))
            {
                continue;
            }

            interList.Add(tmpStr);
        }

        return interList;
    }


    /// <summary>
    /// Saves one story line under its override speaker or the default role, unless speaking is
    /// closed.
    /// </summary>
    private static void _BatchStoryTimeInfoDataAudioFunc(string moduleKey, object value)
    {
        StoryTimeInfoData data = value as StoryTimeInfoData;
        if (data == null)
        {
            return;
        }

        if (!CheckKeyDataCanSave(data.Localization_Desc))
        {
            return;
        }

        if (!string.IsNullOrEmpty(data.OverrideSpeaker) && !data.IsCloseSpeak)
        {
            SaveAudioSpeakData(moduleKey, data.OverrideSpeaker, data.Localization_Desc);
        }
        else if (string.IsNullOrEmpty(data.OverrideSpeaker) && !data.IsCloseSpeak)
        {
            SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, data.Localization_Desc);
        }
    }

    /// <summary>
    /// IsUseHero is checked before IsCloseSpeak, so a hero line is cached by role name even when
    /// speaking is closed.
    /// </summary>
    private static void _BatchSpeakerTextDataAudioFunc(string moduleKey, object value)
    {
        MOD.SpeakerTextData data = value as MOD.SpeakerTextData;
        if (data == null)
        {
            return;
        }

        if (!CheckKeyDataCanSave(data.Localization_Desc))
        {
            return;
        }

        string traditionalStr = FindInputText(data.Localization_Desc, "TraditionalChinese");

        if (data.IsUseHero)
        {
            SaveAudioDataByRoleName(moduleKey, "玩家", data.Localization_Desc);
        }
        else if (!string.IsNullOrEmpty(data.OverrideSpeaker) && !data.IsCloseSpeak)
        {
            SaveAudioSpeakData(moduleKey, data.OverrideSpeaker, data.Localization_Desc, traditionalStr);
        }
        else if (string.IsNullOrEmpty(data.OverrideSpeaker) && !data.IsCloseSpeak)
        {
            SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, data.Localization_Desc, traditionalStr);
        }
    }

    /// <summary>
    /// Each '|' piece becomes its own entry; empty pieces are not removed here.
    /// </summary>
    private static void _BatchShowBlackScreenOptionAudioFunc(string moduleKey, object value)
    {
        GamePlayEvent.TimeLine.ShowBlackScreenOption data = value as GamePlayEvent.TimeLine.ShowBlackScreenOption;
        if (data == null)
        {
            return;
        }

        if (!CheckKeyDataCanSave(data.Localization_Des))
        {
            return;
        }

        string[] targetGroup = FindInputText(data.Localization_Des).Split('|');
        string[] traditionlaGroup=FindInputText(data.Localization_Des,"TraditionalChinese").Split('|');
        for (int i = 0; i < targetGroup.Length; i++)
        {
            string content = targetGroup[i];
            string traditionalContent = string.Empty;
            if (traditionlaGroup.Length == targetGroup.Length)
            {
                traditionalContent = traditionlaGroup[i];
            }
            if (string.IsNullOrEmpty(data.OverrideSpeakRole))
            {
                SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, new LocalizationKeyData()
                {
                    InputText = content,
                },traditionalContent);
            }
            else
            {
                SaveAudioSpeakData(moduleKey, data.OverrideSpeakRole, new LocalizationKeyData()
                {
                    InputText = content,
                },traditionalContent);
            }
        }
    }

    /// <summary>
    /// Saves the option name with the default role, but only once speaker configs have been loaded.
    /// </summary>
    private static void _BatchShowEventSelectOptionAudioFunc(string moduleKey, object value)
    {
        GamePlayEvent.ShowEventSelectOption data = value as GamePlayEvent.ShowEventSelectOption;
        if (data == null)
        {
            return;
        }

        if (!CheckKeyDataCanSave(data.Localization_Name))
        {
            return;
        }

        if (SpeakData.Count == 0)
        {
            return;
        }

        if (data != null)
        {
            SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, data.Localization_Name);
        }
    }

    #endregion


    #region interlude

    /// <summary>
    /// Groups short narrator lines together before saving, and pairs each group with its
    /// traditional group when both group counts match.
    /// </summary>
    private static void _BatchInterludeNarratorDataAudioFunc(string moduleKey, object value)
    {
        MOD.InterludeNarratorData data = value as MOD.InterludeNarratorData;
        if (data == null)
        {
            return;
        }

        if (!CheckKeyDataCanSave(data.Localization_Des))
        {
            return;
        }

        List<string> groupStr = _GenerateGroup(FindInputText(data.Localization_Des));
        List<string> traditionalGroupStr = _GenerateGroup(FindInputText(data.Localization_Des, "TraditionalChinese"));
        for (int i = 0; i < groupStr.Count; i++)
        {
            var str = groupStr[i];
            string traditionalStr = string.Empty;
            if (groupStr.Count == traditionalGroupStr.Count)
            {
                traditionalStr = traditionalGroupStr[i];
            }
            if (string.IsNullOrEmpty(data.OverrideSpeaker))
            {
                SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, new LocalizationKeyData()
                {
                    InputText = str,
                },traditionalStr);
            }
            else
            {
                SaveAudioSpeakData(moduleKey, data.OverrideSpeaker, new LocalizationKeyData()
                {
                    InputText = str,
                },traditionalStr);
            }
        }
    }

    private static List<string> _GenerateGroup(string content)
    {
        string[] group = content.Split('\n');
        List<string> destinationgroup = new List<string>();
        string targetStr = string.Empty;
        for (int i = 0; i < group.Length; i++)
        {
            targetStr += group[i] + "\n";
            while (true)
            {
                if (i + 1 >= group.Length)
                {
                    break;
                }

                // A line of 42 or more characters always ends its group, and it stands alone when
                // it is the next line.
                if (group[i].Length >= 42 || group[i + 1].Length >= 42)
                {
                    break;
                }

                targetStr += group[i + 1] + "\n";
                i = i + 1;
            }

            destinationgroup.Add(targetStr);

            targetStr = "";
        }

        return destinationgroup;
    }

    /// <summary>
    /// Saves each interlude dialog key that has InputText, all under the option's OverrideSpeaker
    /// or the default role.
    /// </summary>
    private static void _BatchInterludeRoleDialogDataAudioFunc(string moduleKey, object value)
    {
        MOD.InterludeRoleDialogData data = value as MOD.InterludeRoleDialogData;
        if (data == null)
        {
            return;
        }

        List<LocalizationInterludeKeyData> dialogs = data.Dialogs;
        if (dialogs == null || dialogs.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < dialogs.Count; i++)
        {
            LocalizationInterludeKeyData dialogData = dialogs[i];

            if (CheckKeyDataCanSave(dialogData))
            {
                if (string.IsNullOrEmpty(data.OverrideSpeaker))
                {
                    SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, dialogData);
                }
                else
                {
                    SaveAudioSpeakData(moduleKey, data.OverrideSpeaker, dialogData);
                }
            }
        }
    }

    #endregion


    #region ModuleClear

    /// <summary>
    /// Saves the clear description when it has InputText, then every ClearText entry with the
    /// default role, without the InputText check.
    /// </summary>
    private static void _BatchModuleClearOptionAudioFunc(string moduleKey, object value)
    {
        GamePlayEvent.ModuleClearOption data = value as GamePlayEvent.ModuleClearOption;
        if (data == null)
        {
            return;
        }

        if (data.Localization_Des != null)
        {
            if (!string.IsNullOrEmpty(data.Localization_Des.InputText))
            {
                SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, data.Localization_Des);
            }
        }

        ClearTextData clearData = data.ClearText;
        if (clearData == null)
        {
            return;
        }

        if (clearData.Datas == null || clearData.Datas.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < clearData.Datas.Count; i++)
        {
            LocalizationKeyData key = clearData.Datas[i];
            SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole, key);
        }
    }

    #endregion

    #region Shop

    /// <summary>
    /// Saves each line of a shop speech, caching hero lines by role name. Content is read without a
    /// null check, so it must be set.
    /// </summary>
    private static void _BatchShopSpeakOptionAudioFunc(string moduleKey, object value)
    {
        GamePlayEvent.ShopSpeakOption data = value as GamePlayEvent.ShopSpeakOption;
        if (data == null)
        {
            return;
        }

        MOD.SpeakerTextData contentData = data.Content;
        List<string> groupStr = _GetShopGroupStr(contentData.Localization_Desc);
        List<string> traditionalGroupStr=_GetShopGroupStr(contentData.Localization_Desc,"TraditionalChinese");
        for (int i = 0; i < groupStr.Count; i++)
        {
            // IsCloseSpeak is the same for every line, so a closed speech saves nothing.
            if (!contentData.IsCloseSpeak)
            {
                string traditionalStr = string.Empty;
                if (traditionalGroupStr.Count == groupStr.Count)
                {
                    traditionalStr = traditionalGroupStr[i];
                }
                if (contentData.IsUseHero)
                {
                    SaveAudioDataByRoleName(moduleKey, "玩家", new LocalizationKeyData()
                    {
                        InputText = groupStr[i]
                    });
                }
                else if (string.IsNullOrEmpty(contentData.OverrideSpeaker))
                {
                    SaveAudioSpeakData(moduleKey, VoiceConfig.Instance.DefaultSpeakerRole,
                        new LocalizationKeyData()
                        {
                            InputText = groupStr[i]
                        },traditionalStr);
                }
                else
                {
                    SaveAudioSpeakData(moduleKey, contentData.OverrideSpeaker,
                        new LocalizationKeyData()
                        {
                            InputText = groupStr[i]
                        },traditionalStr);
                }
            }
        }
    }

    /// <summary>
    /// The inner loop runs once, so each line becomes its own entry, empty lines included, e.g.
    /// "a\n\nb" gives ["a","","b"].
    /// </summary>
    private static List<string> _GetShopGroupStr(LocalizationKeyData content,string localType = "")
    {
        string tarContent = FindInputText(content,localType);
        List<string> interList = new List<string>();
        string[] dialogGroup = tarContent.Split('\n');
        interList.Clear();
        string interStr = "";
        for (int j = 0; j < dialogGroup.Length; j++)
        {
            interStr = "";
            int temp = j;
            for (int k = 0; k < 1; k++)
            {
                j = temp + k;
                if (j >= dialogGroup.Length)
                {
                    break;
                }

                interStr += dialogGroup[j];
                if (k < 1 - 1)
                {
                    if (j < dialogGroup.Length - 1)
                    {
                        interStr += "\n";
                    }
                }
            }

            interList.Add(interStr);
        }

        return interList;
    }

    #endregion

    #region Tutorial

    /// <summary>
    /// Saves the tutorial tip text under its Speaker, or under the default role when Speaker is
    /// empty.
    /// </summary>
    private static void _BatchTutorialTipOptionFunc(string moduleKey, object value)
    {
        GamePlayEvent.ActiveTutorialTipPanelOption data = value as GamePlayEvent.ActiveTutorialTipPanelOption;
        if (data == null)
        {
            return;
        }

        if (data.Des != null)
        {
            if (!string.IsNullOrEmpty(data.Des.InputText))
            {
                string speaker = string.IsNullOrEmpty(data.Speaker) ? VoiceConfig.Instance.DefaultSpeakerRole : data.Speaker;
                SaveAudioSpeakData(moduleKey, speaker, data.Des);
            }
        }
    }
    #endregion



    #region CreatModuleVoice

    /// <summary>
    /// Type of the module being walked; set by the GenVoiceByClass callback, reset to Exploration
    /// by Clear, and read by the narrator handlers to decide whether text is split line by line.
    /// </summary>
    private static EModuleType _curBatchModuleType;

    #endregion
}
