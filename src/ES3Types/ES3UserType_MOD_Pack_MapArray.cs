/*
 * Serializes MOD_Pack_Map arrays through the element serializer's Instance, captured when this
 * constructor runs.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_Pack_MapArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Pack_MapArray() : base(typeof(global::MOD_Pack_Map[]), ES3UserType_MOD_Pack_Map.Instance)
        {
            Instance = this;
        }
    }
}
