/*
 * Serializes arrays of MythicalItemEvenData, giving each element to the element serializer's
 * Instance as captured at construction.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_MythicalItemEvenDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEvenDataArray() : base(typeof(MOD.MythicalItemEvenData[]), ES3UserType_MOD_MythicalItemEvenData.Instance)
        {
            Instance = this;
        }
    }
}
