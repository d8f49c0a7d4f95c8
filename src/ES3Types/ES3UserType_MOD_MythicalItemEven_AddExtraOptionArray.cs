/*
 * Serializes arrays of AddExtraOption, delegating every element to the element serializer's
 * Instance as read at construction time.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_MythicalItemEven_AddExtraOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEven_AddExtraOptionArray() : base(typeof(MOD.MythicalItemEven.AddExtraOption[]), ES3UserType_MOD_MythicalItemEven_AddExtraOption.Instance)
        {
            Instance = this;
        }
    }
}
