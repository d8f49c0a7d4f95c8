/*
 * Editor panel, built with Odin Inspector attributes, that drives localization and voice
 * generation for game modules and config sheets. Install fills three nested groups: module keys
 * for the two module groups and table names for the sheet group. It also copies the stored
 * language type into both language fields. Each group keeps a private list of source objects plus
 * a public Names list shown in the inspector. Its buttons act only on objects whose name is still
 * in Names, so deleting an entry there leaves that object out. The chosen language reaches
 * EditorBuildTool.CustomLocalizationType through ChangeLocalizationType, and the voice methods
 * read it from there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using File = System.IO.File;

/// <summary>
/// The OnStateUpdate expression forces the inspector foldout open on every state update, so the
/// panel cannot stay collapsed.
/// </summary>
[LabelText("生成工具")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class RTE_BuildTool : MOD_ES3Data
{
    /// <summary>
    /// Selects which of the two language fields is shown and which one ChangeLocalizationType
    /// reads.
    /// </summary>
    [LabelText("是否自定义语言类型")]
    public bool IsCustomLocalizationType;
    /// <summary>
    /// Dropdown choices come from LocalizationHandler.Instance.LanguageTypes; hidden while a custom
    /// type is in use.
    /// </summary>
    [LabelText("选择语言类型")]
    [ShowIf("@IsCustomLocalizationType==false")]
    [ValueDropdown("@LocalizationHandler.Instance.LanguageTypes"), OnValueChanged("ChangeLocalizationType")]
    public string LocalizationType;
    [LabelText("自定义语言类型")]
    [ShowIf("@IsCustomLocalizationType==true")]
    [OnValueChanged("ChangeLocalizationType")]
    public string CustomLocalizationType;

    //模组多语言
    [TabGroup("多语言")]
    public AllModuleLocalization ModuleLocalization = new AllModuleLocalization();
    
    //配置表多语言
    [TabGroup("多语言")]
    public AllSheetLocalization SheetLocalization = new AllSheetLocalization();

    //模组语音
    [TabGroup("语音")]
    public AllModuleVoice ModuleVoice = new AllModuleVoice();
    
    #region 方法
    
    /// <summary>
    /// 安装
    /// </summary>
    public async Task Install()
    {
        // Busy is raised before the short wait, so the flag is already set while the module, voice
        // and sheet lists are rebuilt.
        CreatorHelper.IsBusy = true;
        await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(0.1f));
        
        //基本
        CustomLocalizationType = LocalizationType = EditorBuildTool.CustomLocalizationType;
        // The same list object goes to both module groups, so each holds a reference to it rather
        // than its own copy.
        List<ModuleConfig> modules = MODHelper.GetModuleByMode(ECreatorMode.External);

        // The two module groups take the external-mode modules, while the sheet group finds its
        // own types, so the three calls do not depend on each other's order.
        ModuleLocalization.Install(modules);
        ModuleVoice.Install(modules);
        SheetLocalization.Install();
        CreatorHelper.IsBusy = false;
    }
    
    /// <summary>
    /// 打开多语言文件夹
    /// </summary>
    [Button("打开多语言文件夹")]
    public async void OpenLocalization()
    {
        // Opens the GameModules config folder only if it exists: Explorer on Windows, "open" on
        // macOS, and nothing on any other platform.
        string modulePath = CreatorHelper.AssetsPath + "/Resources/Config/GameModules/";

        if (Directory.Exists(modulePath))
        {
            DirectoryInfo dir = new DirectoryInfo(modulePath);

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                await Process.Start("explorer.exe", dir.FullName);
            }
            //MacOS
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                await Process.Start("open", dir.FullName);
            }
        }
    }

    /// <summary>
    /// 切换语言
    /// </summary>
    public void ChangeLocalizationType()
    {
        // Example: with IsCustomLocalizationType true and CustomLocalizationType "xx", "xx" is
        // stored even if the dropdown holds another value.
        string changeType = LocalizationType;
        if (IsCustomLocalizationType)
        {
            changeType = CustomLocalizationType;
        }
        EditorBuildTool.CustomLocalizationType = changeType;
    }
    #endregion

    #region 内部类

    /// <summary>
    /// 模组多语言
    /// </summary>
    [LabelText("模组")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class AllModuleLocalization
    {
        /// <summary>
        /// Set only by Install; until then it is empty, so the buttons pass an empty list.
        /// </summary>
        private List<ModuleConfig> Modules = new List<ModuleConfig>();
        /// <summary>
        /// 名称数组
        /// </summary>
        [LabelText("模组列表")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<string> Names = new List<string>();
        
        /// <summary>
        /// Names is rebuilt with every module key, so any entries removed in the inspector come
        /// back on the next Install.
        /// </summary>
        public void Install(List<ModuleConfig> modules)
        {
            Modules = modules;
            Names = Modules.Select(o => o.ModuleKey).ToList();
        }

        /// <summary>
        /// 生成翻译
        /// </summary>
        [Button("生成多语言")]
        public async void BuildLocalization()
        {
            CreatorHelper.IsBusy = true;
            //位置分离
            List<object> modules = new List<object>();
            // Filters by key. If two modules share a key that is in Names, both are included.
            for (int i = 0; i < Modules.Count; i++)
            {
                if (Names.Contains(Modules[i].ModuleKey))
                {
                    modules.Add(Modules[i]);
                }
            }

            // The list is typed as object so the same generator entry point also takes the sheet
            // tables below.
            await EditorBuildTool.GenLocalizationByClass(modules);
            // Called after module generation; the sheet path below does not call it.
            MonoSingleton<CreatorProjectManager>.Instance.BackPlayerPrefsRoom();
            
            // After generating, opens the same folder as OpenLocalization.
            string modulePath = CreatorHelper.AssetsPath + "/Resources/Config/GameModules/";
            
            if (Directory.Exists(modulePath))
            {
                DirectoryInfo dir = new DirectoryInfo(modulePath);
            
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    await Process.Start("explorer.exe", dir.FullName);
                }
                //MacOS
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    await Process.Start("open", dir.FullName);
                }
            }
            
            CreatorHelper.IsBusy = false;
        }

        /// <summary>
        /// 同步翻译
        /// </summary>
        [Button("同步多语言")]
        public async void SyncLocalization()
        {
            CreatorHelper.IsBusy = true;
            //位置分离
            List<object> modules = new List<object>();
            for (int i = 0; i < Modules.Count; i++)
            {
                if (Names.Contains(Modules[i].ModuleKey))
                {
                    modules.Add(Modules[i]);
                }
            }
            // Unlike BuildLocalization, sync neither opens the folder nor calls
            // BackPlayerPrefsRoom.
            await EditorBuildTool.SyncLocalizationByClass(modules);
            CreatorHelper.IsBusy = false;
        }
        
        
    }
    
    
    /// <summary>
    /// 配置表多语言
    /// </summary>
    [LabelText("配置表")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class AllSheetLocalization
    {
        /// <summary>
        /// Filled by Install with one fresh instance per sheet type.
        /// </summary>
        private List<VE_BaseTable> Sheets = new List<VE_BaseTable>();
        
        /// <summary>
        /// 名称数组
        /// </summary>
        [LabelText("配置列表")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<string> Names = new List<string>();
        
        public void Install()
        {
            List<Type> types = CreatorHelper.GetAllSheetTypes();
            // Cleared first so that calling Install again does not add duplicate tables.
            Sheets.Clear();

            for (int i = 0; i < types.Count; i++)
            {
                // The module table is left out of this group.
                if (types[i] == typeof(VE_ModuleTable)){continue;}

                // Each type from GetAllSheetTypes needs a public parameterless constructor and
                // must derive from VE_BaseTable for Fresh to be callable on the result.
                VE_BaseTable item = Activator.CreateInstance(types[i]) as VE_BaseTable;
                // Loads each table's data for external mode before its name is read.
                item.Fresh(ECreatorMode.External);
                Sheets.Add(item);
            }

            // These names are the keys that BuildLocalization and SyncLocalization match against
            // later, so a table is selected by this same GetTableName().GetValue() string.
            Names = Sheets.Select(o => o.GetTableName().GetValue()).ToList();
        }
        
        /// <summary>
        /// 生成翻译
        /// </summary>
        [Button("生成多语言")]
        public async void BuildLocalization()
        {
            CreatorHelper.IsBusy = true;
            //位置分离
            await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(0.1f));
            
            List<object> sheets = new List<object>();
            for (int i = 0; i < Sheets.Count; i++)
            {
                // Table names are matched, so two tables with the same name are both sent when
                // that name is listed.
                if (Names.Contains(Sheets[i].GetTableName().GetValue()))
                {
                    sheets.Add(Sheets[i]);
                }
            }
            await EditorBuildTool.GenLocalizationByClass(sheets);
            string modulePath = CreatorHelper.AssetsPath + "/Resources/Config/GameModules/";
            
            if (Directory.Exists(modulePath))
            {
                DirectoryInfo dir = new DirectoryInfo(modulePath);
            
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    await Process.Start("explorer.exe", dir.FullName);
                }
                //MacOS
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    await Process.Start("open", dir.FullName);
                }
            }
            
            CreatorHelper.IsBusy = false;
            // The tip appears only after the folder step finishes.
            CreatorHelper.ShowTip("生成完成");
        }

        /// <summary>
        /// 同步翻译
        /// </summary>
        [Button("同步多语言")]
        public async void SyncLocalization()
        {
            CreatorHelper.IsBusy = true;
            //位置分离
            await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(0.1f));
            
            List<object> sheets = new List<object>();
            for (int i = 0; i < Sheets.Count; i++)
            {
                if (Names.Contains(Sheets[i].GetTableName().GetValue()))
                {
                    sheets.Add(Sheets[i]);
                }
            }
            await EditorBuildTool.SyncLocalizationByClass(sheets);
            
            CreatorHelper.IsBusy = false;
            // The completion tip is shown after the busy flag is cleared.
            CreatorHelper.ShowTip("同步完成");
        }
    }

    

    /// <summary>
    /// 模组语音
    /// </summary>
    [LabelText("模组语音生成")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class AllModuleVoice
    {
        /// <summary>
        /// Set only by Install. Here the entries in Names are matched against each form's
        /// ModuleName rather than against these objects.
        /// </summary>
        private List<ModuleConfig> Modules = new List<ModuleConfig>();
        /// <summary>
        /// 名称数组
        /// </summary>
        [LabelText("模组列表")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<string> Names = new List<string>();
        
        /// <summary>
        /// Same rebuild as the module localization group: every key is listed again, and earlier
        /// removals are lost.
        /// </summary>
        public void Install(List<ModuleConfig> modules)
        {
            Modules = modules;
            Names = Modules.Select(o => o.ModuleKey).ToList();
        }
        
        /// <summary>
        /// 生成语音配置
        /// </summary>
        [Button("生成配置")]
        public async void BuildConfig()
        {
            CreatorHelper.IsBusy = true;
            //位置分离
            await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(0.1f));
            
            // Builds the config for all roles in the current language, without filtering by Names;
            // the selection only applies in BuildVoice.
            await RTE_VoiceTool.BatchAllGameRoleAudio(EditorBuildTool.CustomLocalizationType,true);
            // Called after config generation, as in module BuildLocalization; BatchVoice does not
            // call it.
            MonoSingleton<CreatorProjectManager>.Instance.BackPlayerPrefsRoom();
            
            CreatorHelper.IsBusy = false;
            CreatorHelper.ShowTip("生成完成");
        }
        
        /// <summary>
        /// 生成语音
        /// </summary>
        [Button("生成语音")]
        public async void BuildVoice(){
            CreatorHelper.IsBusy = true;
            //位置分离
            await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(0.1f));
            
            // Example: with creator path "P" and language "en", the list is read under the key
            // "VoiceDubbingForm" from "P/Voice/en/Config/All.txt". BatchVoice runs
            // BatchAllGameRoleAudio before this same load.
            List<VoiceDubbingForm> allList = GameHelper.ESLoad<List<VoiceDubbingForm>>("VoiceDubbingForm", $"{MODHelper.GetCurrentModeCreatorPath()}/Voice/{EditorBuildTool.CustomLocalizationType}/Config/All.txt");
            
            for (int i = 0; i < allList.Count; i++)
            {
                VoiceDubbingForm data = allList[i];
                string moduleName = data.ModuleName;
                // Only forms whose module is still listed in Names are voiced.
                if (Names.Contains(moduleName))
                {
                    // Forms are processed one at a time; each call is awaited before the next
                    // starts.
                    await RTE_VoiceTool.CreatModuleVoice(EditorBuildTool.CustomLocalizationType,data);
                }
            }
            
            CreatorHelper.IsBusy = false;
            CreatorHelper.ShowTip("生成完成");
        }
        
        /// <summary>
        /// 一键生成
        /// </summary>
        [Button("一键生成")]
        public async void BatchVoice()
        {
            // Runs BuildConfig's generation and then BuildVoice's loop in one pass, with a single
            // busy period and one completion tip.
            CreatorHelper.IsBusy = true;
            //位置分离
            await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(0.1f));
            
            //生成配置
            await RTE_VoiceTool.BatchAllGameRoleAudio(EditorBuildTool.CustomLocalizationType,true);
            // The same file and key as BuildVoice, read right after the config step above.
            List<VoiceDubbingForm> allList = GameHelper.ESLoad<List<VoiceDubbingForm>>("VoiceDubbingForm", $"{MODHelper.GetCurrentModeCreatorPath()}/Voice/{EditorBuildTool.CustomLocalizationType}/Config/All.txt");

            for (int i = 0; i < allList.Count; i++)
            {
                if (Names.Contains(allList[i].ModuleName))
                {
                    await RTE_VoiceTool.CreatModuleVoice(EditorBuildTool.CustomLocalizationType,allList[i]);
                }
            }
            
            CreatorHelper.IsBusy = false;
            // Shown after every listed module has been voiced.
            CreatorHelper.ShowTip("生成完成");
        }
    }
    #endregion
}
