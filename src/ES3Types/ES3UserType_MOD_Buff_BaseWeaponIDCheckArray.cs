/*
 * Serializes MOD.Buff_BaseWeaponIDCheck arrays by handing each element to the element serializer
 * captured at construction.
 */
namespace ES3Types
{
    public class ES3UserType_MOD_Buff_BaseWeaponIDCheckArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BaseWeaponIDCheckArray() : base(typeof(MOD.Buff_BaseWeaponIDCheck[]), ES3UserType_MOD_Buff_BaseWeaponIDCheck.Instance)
		{
			Instance = this;
		}
	}
}
