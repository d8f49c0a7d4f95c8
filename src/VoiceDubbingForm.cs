/*
 * Serialized data: a module name with its list of dubbing entries, and a named group of
 * real-person voice packages.
 */
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;


/// <summary>
/// 语音包制作平台制作的
/// </summary>
public class VoiceDubbingForm:MOD_ES3Data
{
    //模块名
    public string ModuleName;
    //配音表
    public List<DubbingElementData> DubbingForm = new List<DubbingElementData>();
}

public class RealPersonAudioPackage
{
    public string PackageName;
    public List<VoicePackageData> Packages = new List<VoicePackageData>();
}
