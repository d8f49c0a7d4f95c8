/*
 * Branch check on whether the role library holds data for the current game module's key.
 */
using Newtonsoft.Json;
using Check;
using Game;
using Sirenix.OdinInspector;

namespace Check.Battle
{
    [LabelText("规则模组-进入数据检测")]
    [HelpLink("https://docs.example/mod-guide/checks#rXSQe")]
    public class EnterRuleModuleCheck : BaseBranchCheck
    {
        [LabelText("存在进入数据")]
        public bool IsEnter;
        //获取档案资料
        public override bool IsReach(MOD_Entity_BaseUnit element)
        {
            RoleLibraryData lib = Singleton<HallWorld>.Instance.GetLibRole();
            // Without a library, no data can exist, so only IsEnter false passes.
            if(lib == null)
            {
                if (IsEnter)
                {
                    return false;
                }
                return true;
            }
            string key = Singleton<GameWorld>.Instance.GameInstance.Data.ModuleKey;
            // Data presence is decided by FakeEndingCheck with the running game's ModuleKey.
            bool haveData =  lib.FakeEndingCheck(key);
            //不是进入--有数据
            if (!IsEnter & haveData)
            {
                return false;
            }
            //是进入--无数据
            if (IsEnter && !haveData)
            {
                return false;
            }
            return true;
        }
    }
}
