/*
 * Groups dynamic items with token type and count pairs; both lists start empty, so callers can add
 * to them without null checks.
 */
using System.Collections.Generic;

public class BuffTranferItemData
{
    public List<MOD_Dynamic_Item> Items = new List<MOD_Dynamic_Item>();
    public List<TokenTransferData> Tokens = new List<TokenTransferData>();
    public class TokenTransferData
    {
        public ERoleExtraAttribute TokenType;
        public int Count;
    }
}
