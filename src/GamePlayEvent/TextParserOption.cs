/*
 * Turns the multi-line Content text into a list of options in the editor and runs them during
 * play. ParseScript refreshes editor caches that are empty, splits Content into trimmed lines,
 * converts them through GetOpts using the List of command lines, and reloads the clicked editor
 * node. Run awaits BattleHelper.TriggerOpts on the resulting OptLines.
 */
using Game.TextParser;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;


namespace GamePlayEvent
{
    [LabelText("文本解析")]
    public class TextParserOption : BaseOption
    {
        /// <summary>
        /// 解析的文本文本
        /// </summary>
        [TabGroup("文本"), LabelText("内容")]
        [TextArea(4, 8)]
        public string Content;

        [LabelText("解析效果列表"), TabGroup("文本")]
        public List<BaseOption> OptLines = new List<BaseOption>();

        [LabelText("命令行"), TabGroup("解析数据")]
        public List<BaseLine> List = new List<BaseLine>();

        [Button("解析文本")]
        public void ParseScript()
        {
            // Sheet config and room node keys are refreshed only when their collections are empty.
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0)
            {
                CreatorHelper.ModuleEditorInfo.ManualFresh();
            }

            if (CreatorHelper.ModuleEditorInfo.CurEditorRoom != null)
            {
                if (CreatorHelper.ModuleEditorInfo.CurEditorRoom.Config.NpcKeys.Count == 0)
                {
                    CreatorHelper.ModuleEditorInfo.CurEditorRoom.FreshRoomNodeKeys();
                }
            }



            // Parser config is reloaded only outside play mode.
            if (!Application.isPlaying)
            {
                TextParserConfig.Instance.LoadAndCoverData();
            }

            // Splits on CRLF, CR and LF line endings. Empty lines are kept as empty strings, and
            // Content must be non-null.
            var str = Content.Split(new[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.None).Select(o => o.Trim()).ToList();

            // OptLines is replaced entirely, discarding any earlier options.
            OptLines = str.GetOpts(List);
            // If a clicked editor node exists, its children are destroyed and it is reloaded.
            if(CreatorProjectManager.HasInstance&&CreatorProjectManager.Instance.CurClickEditor != null)
            {
                CreatorProjectManager.Instance.CurClickEditor.ReloadDestoryAllChild();
                CreatorProjectManager.Instance.CurClickEditor.Reload(true);
            }    
        }

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            await BattleHelper.TriggerOpts(OptLines, element);
        }


    }
}
