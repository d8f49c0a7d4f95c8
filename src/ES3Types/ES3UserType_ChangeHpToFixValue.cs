/*
 * Converts MOD.TraitEvent.ChangeHpToFixValue to and from Easy Save 3 data as an integer target and
 * a flag, and registers an array serializer for it. Reading fills an existing instance by matching
 * names. The order of stored properties therefore does not matter, and missing ones keep their
 * constructor values.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"TargetValue", "AddToMax"})]
	public class ES3UserType_MOD_TraitEvent_ChangeHpToFixValue : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Stores this object in the static Instance. The array type's constructor depends on that
		// value already being set.
		public ES3UserType_MOD_TraitEvent_ChangeHpToFixValue() : base(typeof(MOD.TraitEvent.ChangeHpToFixValue)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.ChangeHpToFixValue)obj;
            writer.WriteProperty("TargetValue", instance.TargetValue, ES3Type_int.Instance);
            writer.WriteProperty("AddToMax", instance.AddToMax, ES3Type_bool.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.ChangeHpToFixValue)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "TargetValue":
                        instance.TargetValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "AddToMax":
                        instance.AddToMax = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates the object through its parameterless constructor and then hands it to the
		// filling overload above.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.ChangeHpToFixValue();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_ChangeHpToFixValueArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_ChangeHpToFixValueArray() : base(typeof(MOD.TraitEvent.ChangeHpToFixValue[]), ES3UserType_MOD_TraitEvent_ChangeHpToFixValue.Instance)
		{
			Instance = this;
		}
	}
}
