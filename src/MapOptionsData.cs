/*
 * Map event entry: a trigger type, branch checks, and options to run, plus an editor button that
 * prefills a one-time setup.
 */
using Game;
using GamePlayEvent.Record;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;




public class MapOptionsData:MOD_ES3Data
{
    [Button("配置单次事件")]
    public void FreshOnceEvent()
    {
        RecordCheck checkConfig = new RecordCheck();
        checkConfig.ElementKey = "开关";
        checkConfig.Type = GamePlayEvent.Record.ERecordType.Element;
        checkConfig.State = RecordCheck.EState.NoExit;
        Checks.Add(checkConfig);

        SaveRecordOption optionConfig = new SaveRecordOption();
        optionConfig.ElementKey = "开关";
        optionConfig.RecordType = ERecordType.Element;
        Options.Add(optionConfig);

        if (CreatorProjectManager.HasInstance && CreatorProjectManager.Instance.CurClickEditor != null)
        {
            CreatorProjectManager.Instance.CurClickEditor.ReloadDestoryAllChild();
            CreatorProjectManager.Instance.CurClickEditor.Reload(true);
        }
    }

    [LabelText("触发类型")]
    public EMapTrigger EType;
    [LabelText("检测事件")]
    public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
    [LabelText("触发事件")]
    public List<GamePlayEvent.BaseOption> Options = new List<GamePlayEvent.BaseOption>();
}
