/*
 * Links a token's ETokenType to an ERoleExtraAttribute. That attribute's integer value is the id
 * used to find the matching global role-attribute entry, its icon, and its description and
 * localization text. Origin maps to Parts, and any type not in the switch maps to None.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class TokenData
{
        [LabelText("数量")]
        public int Num;

        [HideInInspector]
        public Sprite Res;
        
        [LabelText("Token类型")]
        public ETokenType TokenType;
        
        /// <summary>
        /// Because this is async void, callers cannot await it, so Res may still hold its old value
        /// right after the call returns. If no entry matches, Res is left unchanged. If the load
        /// callback never runs, loadSpr stays null and Res is cleared.
        /// </summary>
        public async void FreshTokenRes()
        {
            MOD.GlobalRoleAttrData globalData = null;
            globalData = GetTarGlobalData(GetTokenId());
            if (globalData == null) return;
            Sprite loadSpr = null;
            await ResourceLibraryHelper.GetResLoad(globalData.IconPathReference, (Sprite o) =>
            {
                loadSpr = o;
            });
            Res = loadSpr;
        }


        public int GetTokenId()
        {
            return (int)GetTokenType();
        }

        public string GetTokenDes()
        {
            return BattleHelper.GetDes(GetTokenType()).GetValue();
        }
        
        public string GetTokenLocalization()
        {
            return BattleHelper.GetLocalization(GetTokenType()).GetValue();
        }

        public ERoleExtraAttribute GetTokenType()
        {
            var type = ERoleExtraAttribute.None;
            switch (TokenType)
            {
                case ETokenType.Gold:
                    type = ERoleExtraAttribute.Gold;
                    break;
                case ETokenType.Bullet:
                    type = ERoleExtraAttribute.Bullet;
                    break;
                case ETokenType.Luck:
                    type = ERoleExtraAttribute.Luck;
                    break;
                case ETokenType.Origin:
                    type = ERoleExtraAttribute.Parts;
                    break;
                case ETokenType.MoonLightStone:
                    type = ERoleExtraAttribute.MoonLightStone;
                    break;
            }
            
            return type;
        }

        /// <summary>
        /// Scans RoleAttrs in order and returns the first entry whose Id matches. Returns null when
        /// there is no match, including for the None id.
        /// </summary>
        public MOD.GlobalRoleAttrData GetTarGlobalData(int id)
        {
            MOD.GlobalData globalData = Singleton<ResManager>.Instance.GlobalFactory.Data;
            for (int j = 0; j < globalData.RoleAttrs.Count; j++)
            {
                MOD.GlobalRoleAttrData cn = globalData.RoleAttrs[j];

                if (cn.Id == id)
                    return cn;
            }

            return null;
        }
        
}
