/*
 * Serializes arrays of OverrideBattleSkillNameData, with every element handled by the element
 * serializer's Instance as captured when this constructor runs.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_OverrideBattleSkillNameDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_OverrideBattleSkillNameDataArray() : base(typeof(MOD.OverrideBattleSkillNameData[]), ES3UserType_MOD_OverrideBattleSkillNameData.Instance)
        {
            Instance = this;
        }
    }
}
