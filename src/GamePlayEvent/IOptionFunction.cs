/*
 * Describes what an explore-event option runs against a unit, asynchronously, plus a key string
 * identifying it.
 */
using System.Threading.Tasks;
using MOD;

namespace GamePlayEvent
{
    #region 修改属性

    /// <summary>
    /// 探索事件 选项功能接口
    /// </summary>
    public interface IOptionFunction
    {
        Task Enter(MOD_Entity_BaseUnit element, bool isBlock = true);

        string GetKey();
    }
    #endregion
}
