/*
 * Interlude option that shows or hides the interlude text background by passing its mode and
 * sprite path to the interlude control.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace InterludeEvent
{
    /// <summary>
    /// SetInterludeTxtBg
    /// 设置幕间流程背景
    /// </summary>
    [LabelText("设置幕间流程背景图片")]
    [HelpLink("https://docs.example/interlude#AI2Ch")]
    public class SetInterludeTxtBg : InterludeBaseOption
    {
        public enum ETxtBgState : int
        {
            None = 0,
            [LabelText("查看")] Show = 1,
            [LabelText("隐藏")] Hide = 2,
        }

        [LabelText("模式设置")] public ETxtBgState SetMode;

        [LabelText("背景图片")]
        [ResourcePath(typeof(UnityEngine.Sprite))]
        [ShowIf("@SetMode == ETxtBgState.Show")]
        public string SpritePath;

        public override async Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            // Runs only when no role data is passed; the control receives SpritePath even for Hide
            // or None, where the editor hides that field.
            if (roleData != null)
                return;
            await interludeCtrl.SetTxtBgImg(SetMode, SpritePath);
        }
    }
}
