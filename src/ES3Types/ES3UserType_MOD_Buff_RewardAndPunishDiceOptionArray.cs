/*
 * Registers an Easy Save array converter for Buff_RewardAndPunishDiceOption arrays, built from the
 * element converter's Instance, which must exist first.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_MOD_Buff_RewardAndPunishDiceOptionArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RewardAndPunishDiceOptionArray() : base(typeof(MOD.Buff_RewardAndPunishDiceOption[]), ES3UserType_MOD_Buff_RewardAndPunishDiceOption.Instance)      
        {
            Instance = this;
        }
	}
}
