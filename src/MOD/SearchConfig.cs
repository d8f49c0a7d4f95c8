/*
 * Builds the search options that a unit can pick from the configured touch triggers, and counts
 * how many of those options are not locked.
 */
using System;
using System.Collections.Generic;
using GamePlayEvent;
using GamePlayTag;
using MOD;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("搜索调查配置"),OnStateUpdate("@$property.State.Expanded = true")]
    public class SearchConfig : MOD_ES3Data
    {
        [LabelText("搜索触发列表"),OnStateUpdate("@$property.State.Expanded = true")]
        public List<TouchTriggerConfig> SearchTags = new List<TouchTriggerConfig>();
        
        /// <summary>
        /// Each trigger gets its list position through UpdateTagKey before GetOption is called, so
        /// reordering SearchTags changes the keys. Triggers whose GetOption returns null are left
        /// out.
        /// </summary>
        public List<OperationViewData.OptionViewData> GetTagOption(MOD_Entity_BaseUnit element)
        {
            List<OperationViewData.OptionViewData> options = new List<OperationViewData.OptionViewData>();
            for (int i = 0; i < SearchTags.Count; i++)
            {
                SearchTags[i].UpdateTagKey(i);
                var opt = SearchTags[i].GetOption(element);
                if (opt != null)
                {
                    options.Add(opt);
                }
            }

            return options;
        }

        /// <summary>
        /// Rebuilds the options through GetTagOption, which also refreshes the tag keys, then
        /// counts those whose CheckLock returns false.
        /// </summary>
        public int GetCanSearchTagCount(MOD_Entity_BaseUnit element)
        {
            int result = 0;
            var opts = GetTagOption(element);
            for (int i = 0; i < opts.Count; i++)
            {
                if (opts[i].CheckLock()) continue;
                result++;
            }

            return result;
        }

        /// <summary>
        /// 更新所有配置的BaseKey，同时刷新其索引
        /// </summary>
        public void FreshAllConfigBaseKey()
        {
            // A null SearchTags skips the refresh.
            if(SearchTags != null)
                SearchTags.ForEach(o => o.UpdateBaseKey());
        }
        
        public class SearchRecord : MOD_ES3Data
        {
            public List<String> SearchKeys = new List<String>();
        }
    }
}
