/*
 * Defines an achievement sheet record: its type, localized name and description, icon reference,
 * hidden-by-default flag and bound module. Easy Save skips IconSprite; FreshIcon fills it from
 * IconReference. SteamId is derived from Id.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class GameAchievementTableData : BaseSheetData
    {
        public static string FolderName = "Game/GameAchievement";

        [ES3NonSerializable]
        public Sprite IconSprite;

        public int Id;

        /// <summary>
        /// Built from Id on every read, so Id 12 gives "ACHIEVEMENT_12". It has no setter or
        /// backing field, so nothing is stored.
        /// </summary>
        [LabelText("steam id")] [ShowInInspector]
        public string SteamId
        {
            get { return "ACHIEVEMENT_" + this.Id; }
        }

        [LabelText("成就类型")]
        public EGameAchievementType AchievementType;

        [LabelText("成就名")]
        public LocalizationGameAchievementKeyData NameLoc = new LocalizationGameAchievementKeyData();

        [LabelText("成就描述")]
        public LocalizationGameAchievementKeyData DescLoc = new LocalizationGameAchievementKeyData();


        [LabelText("icon 配置")] public TextureResourceReference IconReference = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.GameAchievement
        };

        /// <summary>
        /// Copies IconReference.ResSprite into IconSprite only when the reference and its sprite
        /// are both non-null. Otherwise the previous IconSprite stays.
        /// </summary>
        public void FreshIcon()
        {
            if (IconReference != null)
            {
                //  图标
                var res = IconReference.ResSprite;
                if (res != null)
                {
                    IconSprite = res;
                }
            }
        }

        [LabelText("默认隐藏")]
        public bool InitHide;

        [LabelText("绑定模组")]
        [ValueDropdown("@MODHelper.Modules")]
        public string BindingModule;


        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
    }
}
