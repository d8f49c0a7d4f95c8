/*
 * Handles Easy Save 3 persistence of MOD.TraitEvent.CounterOption as a string key and an integer
 * count, plus an array serializer for it. The writer emits both by name. The readers build or fill
 * an instance by matching those names and skip the rest.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"Key", "Count"})]
	public class ES3UserType_MOD_TraitEvent_CounterOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_CounterOption() : base(typeof(MOD.TraitEvent.CounterOption)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.CounterOption)obj;
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            // Key and Count are the exact names the read switch matches. A mismatch would make the
            // value load as skipped.
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.CounterOption)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "Key":
                        instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Count":
                        instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates the instance with its parameterless constructor before filling it, so unmatched
		// fields stay at their defaults.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.CounterOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_CounterOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_MOD_TraitEvent_CounterOption.Instance to be set first, since its value
		/// is captured here.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_CounterOptionArray() : base(typeof(MOD.TraitEvent.CounterOption[]), ES3UserType_MOD_TraitEvent_CounterOption.Instance)
		{
			Instance = this;
		}
	}
}
