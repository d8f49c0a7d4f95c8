/*
 * Serializes arrays of AddBuff_MythicalItemOption. Each element goes through the element
 * serializer's Instance, which is read when this constructor runs, so that serializer must already
 * exist.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_MythicalItemEven_AddBuff_MythicalItemOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEven_AddBuff_MythicalItemOptionArray() : base(typeof(MOD.MythicalItemEven.AddBuff_MythicalItemOption[]), ES3UserType_MOD_MythicalItemEven_AddBuff_MythicalItemOption.Instance)
        {
            Instance = this;
        }
    }
}
