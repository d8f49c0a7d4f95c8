/*
 * Holds one role animation choice and plays it on a RoleModel. PlayAnim waits the number of
 * seconds PlaySpriteAnim returns, then, if IsEndToDefault is set, switches the model back to its
 * default animation. An empty animation name skips both steps, and UseDefaultAnimInBattle is not
 * read here.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("角色动画配置")]
    public class SpriteAnimData : MOD_ES3Data
    {
        [LabelText("结束到默认动画")] public bool IsEndToDefault = false;
        [LabelText("进入战斗时使用默认动画")] public bool UseDefaultAnimInBattle = false;
        [LabelText("动画名字")]
        [ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
        public string SpriteAnimName;
        [LabelText("动画速度")] public float AnimSpeed = 1;
        public async Task PlayAnim(RoleModel model)
        {
            if (!string.IsNullOrEmpty(SpriteAnimName))
            {
                await new WaitForSeconds(model.PlaySpriteAnim(SpriteAnimName, AnimSpeed));
                if (IsEndToDefault)
                {
                    model.SpriteAnim.PlayDefaultAnim();
                }
            }
        }

    }
}
