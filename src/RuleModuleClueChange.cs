/*
 * Builds the display entry for a recorded clue. It finds the clue config whose Key equals ClueKey
 * in the current world's record and copies that config's name and description.
 */
using UnityEngine;

/// <summary>
/// 规则模块线索变化对象
/// </summary>
public class RuleModuleClueChange : BaseChangeData
{
    /// <summary>
    /// 线索Key
    /// </summary>
    public string ClueKey;

    /// <summary>
    /// 线索描述
    /// </summary>
    public LocalizationKeyData ClueDes;

    public override void CreatChangeDec()
    {
        base.CreatChangeDec();

        //1.获取线索配置
        RuleModuleClueConfig clueConfig = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.RuleModuleClueConfigs.Find((o) => o.Key.Equals(ClueKey));

        // With no matching config, the key is logged and the method returns before title, DecStr
        // or ClueDes is set here.
        if (clueConfig == null)
        {
            Debug.Log("线索KEY异常： " + ClueKey);
            return;
        }

        title = new LocalizationGlobalKeyData()
        {
            // 记录线索
            TarKey = "记录线索",
            InputText = "记录线索"
        };

        DecStr = clueConfig.Name;

        ClueDes = clueConfig.Desc;
    }
}
