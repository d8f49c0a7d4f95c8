/*
 * Serializes NameToId arrays through the element serializer's Instance, read when this constructor
 * runs.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_NameToIdArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_NameToIdArray() : base(typeof(MOD.NameToId[]), ES3UserType_MOD_NameToId.Instance)
        {
            Instance = this;
        }
    }
}
