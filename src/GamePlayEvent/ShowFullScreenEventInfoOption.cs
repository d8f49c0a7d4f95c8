/*
 * Plays a full-screen text sequence. Run loads the close-up image named by SpriteReference, builds
 * a BranchContent with one ShowContent page per text entry, and awaits BattleHelper.Action. Texts,
 * which carries its own speaker override per entry, takes precedence. DesKeyList and its parallel
 * OverrideRoleSpeaks list are used only when Texts is null or empty. Only the final page closes on
 * confirm.
 */
using Game;
using Sirenix.Utilities;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using static GamePlayEvent.ShowContent;

namespace GamePlayEvent
{
    [LabelText("显示全屏信息界面")]
    [HelpLink("https://docs.example/mod-guide#pfK1v")]
    public class ShowFullScreenEventInfoOption : BaseOption
    {
   
        /// <summary>
        /// 标题名
        /// </summary>
        [LabelText("标题名")]
        public LocalizationKeyData Localization_Name = new LocalizationKeyData();

        /// <summary>
        /// 内容
        /// </summary>
        [LabelText("内容")]
        public List<MOD.SpeakerTextData> Texts = new List<MOD.SpeakerTextData>();

        /// <summary>
        /// 内容
        /// </summary>
        [LabelText("内容")]
        [ShowIf("@(Texts==null||Texts.Count<=0)&&DesKeyList!=null&&DesKeyList.Count!=0")]
        public List<LocalizationKeyData> DesKeyList = new List<LocalizationKeyData>();

        /// <summary>
        /// Entries are matched by index to DesKeyList. Pages beyond the end of this list leave the
        /// speaker unset.
        /// </summary>
        [LabelText("覆写语音")]
        [ShowIf("@Texts==null&&OverrideRoleSpeaks!=null&&OverrideRoleSpeaks.Count!=0")]
        [ValueDropdown("@MODHelper.AllSpeakers")]
        public List<string> OverrideRoleSpeaks = new List<string>();

        [ShowIf("@false")]
        public Sprite ShowSprite;

        [ShowIf("@false")]
        public string SpritePath;

        /// <summary>
        /// 特写配置
        /// </summary>
        [LabelText("特写")]
        public TextureResourceReference SpriteReference = new TextureResourceReference { ReferenceType = ETextureReferenceType.CloseUp };
   
        public override async Task Run(MOD_Entity_BaseUnit element)
        {

            BranchContent content = new BranchContent();
            content.IsNoMoveCamera = true;

            // Without a title, the branch name stays as BranchContent was created.
            if (Localization_Name != null && !string.IsNullOrEmpty(Localization_Name.InputText))
            {
                content.Localization_Name = Localization_Name;
            }

            Sprite loadSpr = null;
            // The callback assigns the sprite. If it never runs, loadSpr stays null and the pages
            // are built without screen text mode.
            await ResourceLibraryHelper.GetResLoad(SpriteReference, (o) =>
            {
                loadSpr = o;
            });
            if (loadSpr != null)
            {
                // The loaded sprite itself is not stored. Its presence only selects this fixed
                // backdrop path and, below, sets IsScreenTextShow.
                content.SceneSprite = "UI/Textures/Icon/Backdrop/dialogue_god_common_bg";
            }
            if (Texts != null && Texts.Count>0)
            {
                for(int i = 0; i < Texts.Count; i++)
                {
                    // IsConfirmClose is true only for the last page. For example, with three texts
                    // only index 2 gets it.
                    ShowContent tmp = new ShowContent
                    {
                        IsConfirmClose = i == Texts.Count - 1,
                        IsScreenTextShow = loadSpr != null,

                    };

                    // Each page carries the reference's type and key, not the loaded sprite.
                    tmp.TrackReference.ReferenceType = SpriteReference.ReferenceType;
                    tmp.TrackReference.Key = SpriteReference.Key;
                    tmp.Localization_ShowDesList.Add(Texts[i].Localization_Desc);
                    tmp.OverrideSpeaker= Texts[i].OverrideSpeaker;
                    content.Contents.Add(tmp);
                }
            }
            else
            {
                // This branch runs when Texts is null or empty, and DesKeyList is expected to be
                // non-null here.
                for (int i = 0; i < DesKeyList.Count; i++)
                {
                    ShowContent tmp = new ShowContent
                    {
                        IsConfirmClose = i == DesKeyList.Count - 1,
                        IsScreenTextShow = loadSpr != null,

                    };

                    tmp.TrackReference.ReferenceType = SpriteReference.ReferenceType;
                    tmp.TrackReference.Key = SpriteReference.Key;
                    tmp.Localization_ShowDesList.Add(DesKeyList[i]);
                    // With two keys and one speaker, page 0 gets that speaker and page 1 keeps
                    // none.
                    if (OverrideRoleSpeaks != null && i < OverrideRoleSpeaks.Count)
                    {
                        tmp.OverrideSpeaker = OverrideRoleSpeaks[i];
                    }
                    content.Contents.Add(tmp);
                }
            }
     

            await BattleHelper.Action(content, element);
     
    
    
     
        }
    }

}
