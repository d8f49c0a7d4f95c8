/*
 * Registers an Easy Save serializer for RoleValueCompareCheck arrays. It writes and reads each
 * element through the element type's static Instance, taken at construction.
 */
using UnityEngine;

namespace ES3Types
{
    public class ES3UserType_MOD_TraitEvent_RoleValueCompareCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_TraitEvent_RoleValueCompareCheckArray() : base(typeof(MOD.TraitEvent.RoleValueCompareCheck[]), ES3UserType_MOD_TraitEvent_RoleValueCompareCheck.Instance)
        {
            Instance = this;
        }
    }
}
