/*
 * Saves and loads MOD.TraitEvent.BuffCheck through Easy Save 3 as an integer id and a flag, and
 * adds an array serializer over it. Writing stores both properties by name. Reading fills a new or
 * existing instance from whichever of them the data contains.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"Id", "IsExit"})]
	public class ES3UserType_MOD_TraitEvent_BuffCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Publishes this object through the static Instance so the array type can use it as its
		// element serializer.
		public ES3UserType_MOD_TraitEvent_BuffCheck() : base(typeof(MOD.TraitEvent.BuffCheck)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.BuffCheck)obj;
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.BuffCheck)obj;
            // Names are matched case by case. Any name outside Id and IsExit is skipped, value
            // included.
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IsExit":
                        instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.BuffCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_BuffCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_TraitEvent_BuffCheck.Instance at construction. It is null if
		/// that type was not created first.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_BuffCheckArray() : base(typeof(MOD.TraitEvent.BuffCheck[]), ES3UserType_MOD_TraitEvent_BuffCheck.Instance)
		{
			Instance = this;
		}
	}
}
