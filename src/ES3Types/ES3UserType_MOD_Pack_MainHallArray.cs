/*
 * Serializes MOD_Pack_MainHall arrays by passing each element to the element serializer's
 * Instance, read at construction.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_Pack_MainHallArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Pack_MainHallArray() : base(typeof(global::MOD_Pack_MainHall[]), ES3UserType_MOD_Pack_MainHall.Instance)
        {
            Instance = this;
        }
    }
}
