/*
 * Decides a branch by whether the scene hero's clue records hold an entry whose ClueKey equals the
 * configured key. Type picks whether a found clue (Exit) or a missing clue (NoExit) passes.
 */
using System.Collections.Generic;
using Game;
using MOD;
using Sirenix.OdinInspector;

/// <summary>
/// 线索检测
/// </summary>
[Sirenix.OdinInspector.LabelText("线索检测")]
[HelpLink("https://docs.example/branch-checks#DDWpD")]
public class ClueCheck : BaseBranchCheck
{
    /// <summary>
    /// 线索Key
    /// </summary>
    [LabelText("线索Key")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo."+ nameof(CreatorHelper.ModuleEditorInfo.ClueRecords))]
    public string ClueKey;

    /// <summary>
    /// 检测类型
    /// </summary>
    [LabelText("获取状态")]
    public EType Type;

    public enum EType
    {
        [LabelText("获取线索")]
        Exit,

        [LabelText("未获取线索")]
        NoExit
    }

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        List<ClueRecord> list = BattleHelper.SceneHeroData.Info.ClueRecords;
        // A null or empty record list means no clue is held, so Exit fails and NoExit passes
        // without searching.
        if (list == null || list.Count <= 0)
        {
            if (Type == EType.Exit)
            {
                return false;
            }
            return true;
        }
        bool isGet = false;
        // Linear scan using ordinal string equality; the first match stops the loop.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].ClueKey == ClueKey)
            {
                isGet = true;
                break;
            }
        }
        if (Type == EType.Exit && isGet)
        {
            return true;
        }
        if (Type == EType.NoExit && !isGet)
        {
            return true;
        }
        return false;
    }


}
