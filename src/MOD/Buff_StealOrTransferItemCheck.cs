/*
 * Examines the BuffTranferItemData passed in args[0] after an item is stolen or transferred. It
 * reports whether that data contains any of the listed item ids, or in token mode any of the
 * listed token types, and Not inverts the answer. Item checking wins when both flags are set. With
 * neither flag set, or with a different argument, the result is false and Not is not applied.
 */
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("偷窃或转移道具检查(仅能和被偷窃和被转移道具后的触发节点使用)")]
    public class Buff_StealOrTransferItemCheck : BaseBuffCheck
    {
        [LabelText("道具id")]
        [ShowIf("@CheckHaveItem == true")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public System.Collections.Generic.List<int> ItemIds = new System.Collections.Generic.List<int>();//检查道具
        [ShowIf("@CheckToken == false")]
        [LabelText("检查道具")]
        public bool CheckHaveItem = false;
        [ShowIf("@CheckToken == true")]
        [LabelText("token 类型")]
        public System.Collections.Generic.List<ERoleExtraAttribute> TokenTypes = new System.Collections.Generic.List<ERoleExtraAttribute>();
        [ShowIf("@CheckHaveItem == false")]
        [LabelText("检查token类")]
        public bool CheckToken = false;
        [LabelText("不包含")]
        public bool Not = false;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (null != args && args.Length > 0 && args[0] is BuffTranferItemData)
            {
                BuffTranferItemData transferData = args[0] as BuffTranferItemData;
                if (CheckHaveItem)
                {
                    bool rs = false;
                    // A null item list or null ItemIds leaves rs false, which Not then turns into
                    // true.
                    if (transferData.Items != null && ItemIds != null)
                    {
                        // Matching any one configured id is enough, e.g. ItemIds 3 and 5 against
                        // transferred items that include 5 gives rs true, or false under Not; an
                        // empty ItemIds never matches.
                        for (int i = 0; i < ItemIds.Count; ++i)
                        {
                            if (transferData.Items.Find(o => o.Id == ItemIds[i]) != null)
                            {
                                rs = true;
                                break;
                            }
                        }
                    }
                    if (Not)
                    {
                        return !rs;
                    }
                    else
                    {
                        return rs;
                    }
                }
                else if (CheckToken)
                {
                    bool rs = false;
                    if (transferData.Tokens != null && TokenTypes != null)
                    {
                        for (int i = 0; i < TokenTypes.Count; ++i)
                        {
                            // Tokens typed None never match, even when None is listed in
                            // TokenTypes.
                            if (transferData.Tokens.Find(o => o.TokenType != ERoleExtraAttribute.None && o.TokenType == TokenTypes[i]) != null)
                            {
                                rs = true;
                                break;
                            }
                        }
                    }
                    if (Not)
                    {
                        return !rs;
                    }
                    else
                    {
                        return rs;
                    }
                }
            }
            return false;
        }
    }
}
