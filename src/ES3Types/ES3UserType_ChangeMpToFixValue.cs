/*
 * Converts MOD.TraitEvent.ChangeMpToFixValue for Easy Save 3 with the same pair of properties as
 * the HP variant, and adds an array serializer for it. The writer emits both under fixed names.
 * Reading walks the stored names, assigns the ones it knows and skips the rest.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"TargetValue", "AddToMax"})]
	public class ES3UserType_MOD_TraitEvent_ChangeMpToFixValue : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_ChangeMpToFixValue() : base(typeof(MOD.TraitEvent.ChangeMpToFixValue)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.ChangeMpToFixValue)obj;
            writer.WriteProperty("TargetValue", instance.TargetValue, ES3Type_int.Instance);
            // The property names written here must match the case labels in ReadObject exactly, or
            // the values will be skipped on load.
            writer.WriteProperty("AddToMax", instance.AddToMax, ES3Type_bool.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.ChangeMpToFixValue)obj;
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

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.ChangeMpToFixValue();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_ChangeMpToFixValueArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from the static Instance at the moment this constructor
		/// runs, so the order of construction matters.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_ChangeMpToFixValueArray() : base(typeof(MOD.TraitEvent.ChangeMpToFixValue[]), ES3UserType_MOD_TraitEvent_ChangeMpToFixValue.Instance)
		{
			Instance = this;
		}
	}
}
