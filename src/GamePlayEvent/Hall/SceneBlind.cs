/*
 * Declares hall event options for the scene blind panel and for hall functions. Only
 * OpenSceneBlindPanelOption has behaviour of its own: it opens the scene blind panel and passes
 * IsYog. The other seven classes declare no members, so everything they do comes from BaseOption.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace GamePlayEvent.Hall
{
    /// <summary>
    /// 开启遮罗
    /// </summary>
    [LabelText("打开场景交互界面")]
    public class OpenSceneBlindPanelOption : BaseOption
    {
        public bool IsYog = true;
        public override async Task Enter(MOD_Entity_BaseUnit element, bool isBlock = true)
        {
            // Open's result is not awaited, so the option returns as soon as the call does.
            PrefabSingleton<UISceneBlindPanel>.Instance.Open(IsYog);
        }
    }
    
    /// <summary>
    /// 主神空间的功能开关
    /// </summary>
    [LabelText("主神空间的功能开关")]
    public class OpenAndCloseHallFunction : BaseOption
    {
    }
    
    /// <summary>
    /// 增减时空点数
    /// </summary>
    [LabelText("增减时空点数")]
    public class ChangeSpacePoint : BaseOption
    {
    }
    
    /// <summary>
    /// 增减神话物品
    /// </summary>
    [LabelText("增减神话物品")]
    public class AddAndReduceMythologicalItem : BaseOption
    {
    }

    /// <summary>
    /// 解锁新角色
    /// </summary>
    [LabelText("解锁新角色")]
    public class UlockNewRole : BaseOption
    {
    }
    
    
    
    /// <summary>
    /// 解锁幕间模组
    /// </summary>
    [LabelText("解锁幕间模组")]
    public class UlockTextModule : BaseOption
    {
    }
    
    /// <summary>
    /// 解锁时空模组
    /// </summary>
    [LabelText("解锁时空模组")]
    public class UlockModule : BaseOption
    {
    }
    
    /// <summary>
    /// 主神空间检测
    /// </summary>
    [LabelText("主神空间检测")]
    public class HallCheckOption : BaseOption
    {
    }
}
