/*
 * Gives Easy Save 3 a serializer for MOD.TraitEvent.ChangeSanToFixValue, storing an integer target
 * and a tip flag, along with an array serializer for the same type. Writing emits both properties
 * by name. Reading assigns each known name to its field and steps over any other.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"TargetValue", "ShowChangeTip"})]
	public class ES3UserType_MOD_TraitEvent_ChangeSanToFixValue : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Sets the static Instance and priority. The array serializer below takes Instance as its
		// element serializer.
		public ES3UserType_MOD_TraitEvent_ChangeSanToFixValue() : base(typeof(MOD.TraitEvent.ChangeSanToFixValue)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.ChangeSanToFixValue)obj;
            writer.WriteProperty("TargetValue", instance.TargetValue, ES3Type_int.Instance);
            // These two names are the keys the read switch expects. Renaming one on either side
            // makes the value load as skipped.
            writer.WriteProperty("ShowChangeTip", instance.ShowChangeTip, ES3Type_bool.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.ChangeSanToFixValue)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "TargetValue":
                        instance.TargetValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "ShowChangeTip":
                        instance.ShowChangeTip = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
						reader.Skip();
						break;
				}
			}
		}

		// The new object comes from the parameterless constructor, so any property missing from
		// the data keeps its default.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.ChangeSanToFixValue();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_ChangeSanToFixValueArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_ChangeSanToFixValueArray() : base(typeof(MOD.TraitEvent.ChangeSanToFixValue[]), ES3UserType_MOD_TraitEvent_ChangeSanToFixValue.Instance)
		{
			Instance = this;
		}
	}
}
