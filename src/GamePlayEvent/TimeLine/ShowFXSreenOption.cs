/*
 * Loads a full-screen effect prefab, waits out its delay, then waits the rest of its animation
 * before uninstalling it. Run awaits the load through ResourceLibraryHelper, reads the FXScreenTip
 * component, and after DelayLenth seconds hands it to RecycleObj. With IsUnBlock set, the recycle
 * is not awaited, so the option returns right after the delay while the effect finishes on its
 * own.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using GamePlayEvent.TimeLine;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

namespace GamePlayEvent.TimeLine
{
    /// <summary>
    /// 显示全屏特效
    /// </summary>
    [HelpLink("https://docs.example/option-guide#pISUr")]
    [LabelText("显示全屏特效")]
    public class ShowFXSreenOption : BaseOption
    {
        [LabelText("特效")]
        public PrefabResoureReference FxReference = new PrefabResoureReference() { ReferenceType = EPrefabReferenceType.Effect };

        /// <summary>
        /// Always hidden in the inspector; Run loads only through FxReference.
        /// </summary>
        [ShowIf("@false")]
        [ResourcePath(typeof(FXScreenTip))]
        public string Fx;

        [LabelText("不阻塞线程")]
        public bool IsUnBlock = false;

        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            GameObject loadObj = null;
            await ResourceLibraryHelper.GetResLoad(FxReference, true, (o) => { loadObj = o; }); ;
            var obj = loadObj.GetComponent<FXScreenTip>();
            if (obj != null)
            {
                await new WaitForSeconds(obj.DelayLenth);
                if (IsUnBlock)
                {
                    RecycleObj(obj);
                }
                else
                {
                    await RecycleObj(obj);
                }
            }
        }

        public async Task RecycleObj(FXScreenTip obj)
        {
            // Only the remainder is waited because the delay has already passed in Run; for a 3
            // second animation with a 1 second delay this waits 2 more seconds, so the uninstall
            // lands at the animation's end.
            await new WaitForSeconds(obj.AnimLenth - obj.DelayLenth);
            obj.UnInstall();
        }
    }
}
