/*
 * Holds three options that drive the AvgPresenter text presentation. ExploreOpenAVGOption installs
 * a cover made from a texture, a Y offset and a title. It then runs its nested Opts through
 * BattleHelper.TriggerOpts and uninstalls the cover, so the nested options run while the cover is
 * in place. SwitchAvgCoverOption swaps the cover on an existing presenter. ClearAvgShowContent
 * builds a data object holding Title and passes it to AvgPresenterHelper.ShowClearAvgPanel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent.ModuleGamePlay;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("探索模组打开文字表现")]
    [HelpLink("https://mod-guide.example/events#p3zyc")]
    public class ExploreOpenAVGOption : BaseOption
    {
        [LabelText("房间封面")]
        public TextureResourceReference RoomCover = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.TextModScene
        };
        [LabelText("Y轴偏移")]
        public float YAxisOffet;
        [LabelText("封面标题")]
        public LocalizationKeyData CoverTitle = new LocalizationKeyData();
        [LabelText("执行事件")]
        public List<BaseOption> Opts = new List<BaseOption>();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            await MonoSingleton<AvgPresenter>.Instance.OptionInstall(RoomCover, YAxisOffet, CoverTitle);
            await BattleHelper.TriggerOpts(Opts, element);
            // The uninstall waits until every nested option has finished.
            await MonoSingleton<AvgPresenter>.Instance.OptionUnInstall();
        }
    }
    
    [LabelText("替换文字团显示封面")]
    public class SwitchAvgCoverOption : BaseOption
    {
        [LabelText("房间封面")]
        public TextureResourceReference RoomCover = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.TextModScene
        };
        [LabelText("Y轴偏移")]
        public float YAxisOffet;
        [LabelText("封面标题")]
        public LocalizationKeyData CoverTitle = new LocalizationKeyData();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Does nothing if the presenter does not exist yet or the cover has no key, so an
            // empty reference never replaces a shown cover.
            if (MonoSingleton<AvgPresenter>.HasInstance == false || RoomCover==null || string.IsNullOrEmpty(RoomCover.Key))
            {
                return;
            }
            await MonoSingleton<AvgPresenter>.Instance.SwitchRoomCover(RoomCover, YAxisOffet, CoverTitle);
        }
    }
    [LabelText("文字新建页面-已过时")]
    public class ClearAvgShowContent:BaseOption
    {
        [LabelText("标题")]
        [HideInInspector]
        public LocalizationKeyData Title = new LocalizationKeyData();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // The fully qualified name selects the ModuleGamePlay data type, not this option class
            // of the same name. Title is hidden in the inspector but still copied.
            await AvgPresenterHelper.ShowClearAvgPanel(new ModuleGamePlay.ClearAvgShowContent()
            {
                Title = Title
            });
        }
    }
}
