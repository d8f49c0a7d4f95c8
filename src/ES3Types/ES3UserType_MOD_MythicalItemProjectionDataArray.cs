/*
 * Serializes arrays of MythicalItemProjectionData, writing each element through the element
 * serializer's Instance as captured when this constructor runs.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_MythicalItemProjectionDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemProjectionDataArray() : base(typeof(MOD.MythicalItemProjectionData[]), ES3UserType_MOD_MythicalItemProjectionData.Instance)
        {
            Instance = this;
        }
    }
}
