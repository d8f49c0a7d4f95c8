/*
 * Serializes MOD.TraitEvent.ChangeRandomAttrOption for Easy Save 3 as five named properties: a
 * string, an integer and three flags. WriteObject emits them in one fixed order. The filling
 * ReadObject accepts them in any order and skips names it does not know. An array serializer built
 * on the same element type follows.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"IsAdd", "ChangeValue", "ChangeCount", "TrackSource", "ChangeMinimumAttr"})]
	public class ES3UserType_MOD_TraitEvent_ChangeRandomAttrOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_ChangeRandomAttrOption() : base(typeof(MOD.TraitEvent.ChangeRandomAttrOption)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.ChangeRandomAttrOption)obj;
            writer.WriteProperty("IsAdd", instance.IsAdd, ES3Type_bool.Instance);
            // ChangeValue is written and read through the string serializer, not as a number.
            writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Type_string.Instance);
            writer.WriteProperty("ChangeCount", instance.ChangeCount, ES3Type_int.Instance);
            writer.WriteProperty("TrackSource", instance.TrackSource, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeMinimumAttr", instance.ChangeMinimumAttr, ES3Type_bool.Instance);
        }

		// Each recognised name overwrites one field, so a name that appears twice in the data
		// leaves the value read last.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.ChangeRandomAttrOption)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "IsAdd":
                        instance.IsAdd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ChangeValue":
                        instance.ChangeValue = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "ChangeCount":
                        instance.ChangeCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "TrackSource":
                        instance.TrackSource = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ChangeMinimumAttr":
                        instance.ChangeMinimumAttr = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Any other name has its value skipped. Fields this switch does not know are
                    // dropped on load rather than making it fail.
                    default:
						reader.Skip();
						break;
				}
			}
		}

		// Returns a new instance filled by the overload above. Fields with no stored property keep
		// whatever the constructor gave them.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.ChangeRandomAttrOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_ChangeRandomAttrOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element serializer's static Instance as read at construction time. It is null
		/// if the element type has not been created yet.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_ChangeRandomAttrOptionArray() : base(typeof(MOD.TraitEvent.ChangeRandomAttrOption[]), ES3UserType_MOD_TraitEvent_ChangeRandomAttrOption.Instance)
		{
			Instance = this;
		}
	}
}
