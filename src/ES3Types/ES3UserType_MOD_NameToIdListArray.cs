/*
 * Serializes arrays of NameToIdList by giving each element to the element serializer's Instance as
 * read at construction time.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_NameToIdListArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_NameToIdListArray() : base(typeof(MOD.NameToIdList[]), ES3UserType_MOD_NameToIdList.Instance)
        {
            Instance = this;
        }
    }
}
