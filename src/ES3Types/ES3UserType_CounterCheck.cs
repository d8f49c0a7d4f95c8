/*
 * Lets Easy Save 3 save and load MOD.TraitEvent.CounterCheck as a string key, an integer count and
 * a comparison enum, and supplies an array serializer over it. Writing stores the three properties
 * in a fixed order. Reading accepts them in any order, assigns the known ones and skips others.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"Key", "Count", "Type"})]
	public class ES3UserType_MOD_TraitEvent_CounterCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_CounterCheck() : base(typeof(MOD.TraitEvent.CounterCheck)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.CounterCheck)obj;
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
            // Type goes out through the generic enum serializer and comes back as
            // MOD.ECompareType.
            writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.CounterCheck)obj;
            // Properties missing from the data are not assigned, so they keep the values already
            // on the instance.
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
                    case "Type":
                        instance.Type = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    // Skipping consumes the unknown property's value so the next name is read from
                    // the right position.
                    default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.CounterCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_CounterCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer from the static Instance as it is when this runs.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_CounterCheckArray() : base(typeof(MOD.TraitEvent.CounterCheck[]), ES3UserType_MOD_TraitEvent_CounterCheck.Instance)
		{
			Instance = this;
		}
	}
}
