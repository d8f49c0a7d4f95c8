/*
 * Serializes AddMagicOption arrays by passing each element to the element serializer's Instance,
 * taken when this constructor runs.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_MythicalItemEven_AddMagicOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEven_AddMagicOptionArray() : base(typeof(MOD.MythicalItemEven.AddMagicOption[]), ES3UserType_MOD_MythicalItemEven_AddMagicOption.Instance)
        {
            Instance = this;
        }
    }
}
