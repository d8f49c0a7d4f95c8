/*
 * Holds a unit's list of map tags and gathers their options, awakened options and runs for
 * callers. Before any of these, CheckTagUseOldBaseKeyMode fills missing base keys once per
 * instance and flags tags whose base keys collide. Each config then receives its list index
 * through UpdateTagKey right before it is used.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace GamePlayTag;

/// <summary>
/// 标签组件
/// </summary>
[Sirenix.OdinInspector.LabelText("标签配置")]
public class TagsConfig : MOD_ES3Data
{
    /// <summary>
    /// Not saved by ES3, so each loaded instance runs the base key check again once.
    /// </summary>
    [ES3NonSerializable]
    [UnityEngine.HideInInspector]
    private bool IsCheckComplate;

    [LabelText("查看交互")]
    [ShowIf("@BaseContent!=null&&BaseContent.ConfigOpts!=null")]
    public BaseContentData BaseContent;

    [Sirenix.OdinInspector.LabelText("标签列表")]
    public List<GameTag> Tags = new ();

    public async void TriggerTag(bool isHero, MOD_Entity_BaseUnit self, MOD_Entity_BaseUnit target)
    {
        if (Tags == null)
            return;
        
        CheckTagUseOldBaseKeyMode();

        // OnlyTrigger tags are awaited one after another in list order, but the caller does not
        // wait for them, as the method is async void.
        for (int i = 0; i < Tags.Count; i++)
        {
            if (Tags[i].Tag == EMapTag.OnlyTrigger )
            {
                Tags[i].Config.UpdateTagKey(i);
                await (Tags[i].Config as OnlyTriggerConfig).TagAreaTrigger(isHero, self, target);
            }
        }
    }

    public void GetOption(MOD_Entity_BaseUnit element, List<OperationViewData.OptionViewData> opts,
        bool isForce = false)
    {
       opts.AddRange(GetTagOption(element));
    }
    
    
    public List<OperationViewData.OptionViewData> GetTagOption(MOD_Entity_BaseUnit element)
    {
        var opts = new List<OperationViewData.OptionViewData>();
        if(Tags==null)
            return opts;
        
        CheckTagUseOldBaseKeyMode();

        var tags = Tags;
        OperationViewData.OptionViewData loopDialog = null;
        for (var i = 0; i < tags.Count; i++)
        {
            tags[i].Config.UpdateTagKey(i);
            var opt = tags[i].Config.GetOption(element);
            if (opt != null)
            {
                if (tags[i].Tag == EMapTag.LoopDialog)
                    loopDialog = opt;
                else
                    opts.Add(opt);
            }
        }

        // A loop dialog option is offered only when no other tag gave one; with several loop
        // dialog tags the last one's option is kept.
        if (opts.Count <= 0 && loopDialog != null)
        {
            opts.Add(loopDialog);
        }
       
        return opts;
    }

    public void UpdataTagBaseKey()
    {
        if (Tags != null)
        {
            for (int i = 0; i < Tags.Count; i++)
            { 
                // Null tags and configs are skipped.
                if(Tags[i]!=null && Tags[i].Config!=null)
                    Tags[i].Config.UpdateTagKey(i);
            }
        }
    }

    public void GetAwakenOption(MOD_Entity_BaseUnit element, List<OperationViewData.OptionViewData> opts)
    {
        CheckTagUseOldBaseKeyMode();

        var tags = Tags;
        for (var i = 0; i < tags.Count; i++)
        {
            // Only tags whose config reports awakened for this element add options, appended to
            // the caller's list.
            if (tags[i].Config.CheckIsAwaken(element))
            {
                tags[i].Config.UpdateTagKey(i);
                var opt = tags[i].Config.GetOption(element);
                if (opt != null)
                    opts.Add(opt);
            }
        }
    }

    public async Task ActiveTagRun(MOD_Entity_BaseUnit element, string key="")
    {
        if(Tags==null||element==null)
            return;

        CheckTagUseOldBaseKeyMode();
        // An empty key runs nothing; otherwise only the first tag whose TipTitle equals key runs
        // and is awaited.
        if (!string.IsNullOrEmpty(key))
        {
            for (int i = 0; i < Tags.Count; i++)
            {
                if (Tags[i].TipTitle == key)
                {
                    Tags[i].Config.UpdateTagKey(i);
                    await Tags[i].Config.TagRun(element);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 检测标签是否一开始就使用旧baseKey标识
    /// </summary>
    public void CheckTagUseOldBaseKeyMode()
    {
        if(Tags == null || IsCheckComplate)
            return;
        // Set before the scan, so even a scan that finds nothing is not repeated.
        IsCheckComplate = true;
        
        // storeKey collects keys seen once and a key seen again goes to isSameKey; for example
        // keys a, b, a put a there, so tags 0 and 2 both get UseOldBaseKeyMode.
        List<string> storeKey=new List<string>();
        List<string> isSameKey = new List<string>();
        for (int i = 0; i < Tags.Count; i++)
        {
            var tagConfig = Tags[i].Config;
            if (tagConfig != null)
            {
                //确定物的存储标识
                if (String.IsNullOrEmpty(tagConfig._baseKey))
                    tagConfig.UpdateBaseKey();
            
                if (storeKey.Contains(tagConfig._baseKey))
                    isSameKey.Add(tagConfig._baseKey);
                else 
                    storeKey.Add(tagConfig._baseKey);
            }
        }

        if (isSameKey.Count > 0)
        {
            for (int i = 0; i < Tags.Count; i++)
            {
                var tagConfig = Tags[i].Config;
                if(tagConfig!=null && isSameKey.Contains(tagConfig._baseKey))
                    tagConfig.UseOldBaseKeyMode = true;
            }
        }
    }
}
