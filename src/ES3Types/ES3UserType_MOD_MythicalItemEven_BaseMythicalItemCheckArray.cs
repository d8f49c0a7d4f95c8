/*
 * Serializes arrays of BaseMythicalItemCheck. Each element goes to the element serializer's
 * Instance, which must already be set when this constructor reads it.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_MythicalItemEven_BaseMythicalItemCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEven_BaseMythicalItemCheckArray() : base(typeof(MOD.MythicalItemEven.BaseMythicalItemCheck[]), ES3UserType_MOD_MythicalItemEven_BaseMythicalItemCheck.Instance)
        {
            Instance = this;
        }
    }
}
