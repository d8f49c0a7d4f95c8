using UnityEngine;

/// <summary>
/// 配音物体的数据
/// </summary>
public class DubbingElementData : MOD_ES3Data
{
    // 文件名（与Txt配置表中的相同）
    public string FileName;
    // 角色名（可能含中文）
    public string RoleName;
    // 发音人  （可能含中文```）
    public string Speaker;
    //内容
    public string Content;
    //语言类型
    public string Language = "zh";
    //发音特性
    public SpeakRoleParames SpeakerParams;
}
