using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace InterludeEvent
{
    /// <summary>
    /// Implementations decide whether an interlude branch's condition is met.
    /// </summary>
    public interface IInterludeBranchCheck
    {
        /// <summary>
        /// 是否达成条件
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="roleData">null时 自动取调查员数据</param>
        /// <returns></returns>
        bool IsReach(InterludeControl ctrl, HeroRoleData roleData = null);
    }
}
