/*
 * Serializes MythicalItemData arrays, writing each element with the element serializer's Instance
 * as read when this constructor runs.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_MythicalItemDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemDataArray() : base(typeof(MOD.MythicalItemData[]), ES3UserType_MOD_MythicalItemData.Instance)
        {
            Instance = this;
        }
    }
}
