/*
 * Saves and loads the three settings of a MOD.Buff_BulletOrChargeCheck through Easy Save 3.
 * WriteObject emits each field as a named property, and the two ReadObject overloads rebuild an
 * object by matching those names. The array type below reuses this type's static Instance, so this
 * type must be constructed first.
 */
using UnityEngine;
using GamePlayEvent;

namespace ES3Types
{
	/// <summary>
	/// UnityEngine.Scripting.Preserve stops Unity's managed code stripping from removing this
	/// class. Nothing in this file calls its constructor by name.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] { "CheckByAllEnemyCount", "LeastBulletOrCharge", "OnlyCheckMaterWeapon"})]
	public class ES3UserType_MOD_Buff_BulletOrChargeCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_BulletOrChargeCheck() : base(typeof(MOD.Buff_BulletOrChargeCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_BulletOrChargeCheck)obj;
            writer.WriteProperty("CheckByAllEnemyCount", instance.CheckByAllEnemyCount, ES3Type_bool.Instance);
            writer.WriteProperty("LeastBulletOrCharge", instance.LeastBulletOrCharge, ES3Type_int.Instance);
            writer.WriteProperty("OnlyCheckMaterWeapon", instance.OnlyCheckMaterWeapon, ES3Type_bool.Instance);
        }

		// Properties are matched by name in the order they appear in the save. An unknown name is
		// skipped, so a save with an extra property still loads. A property missing from the save
		// leaves its field at the object's current value.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_BulletOrChargeCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {                    
                    case "CheckByAllEnemyCount":
						instance.CheckByAllEnemyCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "LeastBulletOrCharge":
						instance.LeastBulletOrCharge = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "OnlyCheckMaterWeapon":
						instance.OnlyCheckMaterWeapon = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
		}

		// Creates the object with its parameterless constructor, then fills it through the
		// overload above. Any property absent from the save keeps the constructor's default.
		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new MOD.Buff_BulletOrChargeCheck();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}

	public class ES3UserType_MOD_Buff_BulletOrChargeCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element serializer's Instance as it stands at this moment. If the element
		/// type has not been constructed yet, the value passed is null.
		/// </summary>
		public ES3UserType_MOD_Buff_BulletOrChargeCheckArray() : base(typeof(MOD.Buff_BulletOrChargeCheck[]), ES3UserType_MOD_Buff_BulletOrChargeCheck.Instance)
		{
			Instance = this;
		}
	}
}
