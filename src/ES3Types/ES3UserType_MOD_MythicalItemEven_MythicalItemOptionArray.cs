/*
 * Serializes arrays of MythicalItemOption by handing each element to the element serializer's
 * Instance, read at construction.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_MythicalItemEven_MythicalItemOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEven_MythicalItemOptionArray() : base(typeof(MOD.MythicalItemEven.MythicalItemOption[]), ES3UserType_MOD_MythicalItemEven_MythicalItemOption.Instance)
        {
            Instance = this;
        }
    }
}
