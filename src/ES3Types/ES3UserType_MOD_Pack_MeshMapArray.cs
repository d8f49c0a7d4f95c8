/*
 * Serializes MOD_Pack_MeshMap arrays, giving each element to the element serializer's Instance as
 * read at construction.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_Pack_MeshMapArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Pack_MeshMapArray() : base(typeof(global::MOD_Pack_MeshMap[]), ES3UserType_MOD_Pack_MeshMap.Instance)
        {
            Instance = this;
        }
    }
}
