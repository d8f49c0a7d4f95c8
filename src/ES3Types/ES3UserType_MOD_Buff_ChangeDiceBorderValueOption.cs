/*
 * Serializes a MOD.Buff_ChangeDiceBorderValueOption for Easy Save 3. It covers target type and
 * nested target data, a change-type enum, the attribute, skill and extra attribute enums, an
 * integer change value, a removal flag and a source key. WriteObject and ReadObject use the same
 * property names. Reading tolerates any order and unknown names. Nested target data depends on
 * ES3UserType_MOD_BuffTargetAdditionalData.Instance being set, and the array type below depends on
 * this type's Instance.
 */
using UnityEngine;
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] { "TargetType", "TargetAddData", "ChangeType", "Attribute", "Skill", "ExtraAttr", "ChangeValue", "IsRemove", "SourceKey"})]
	public class ES3UserType_MOD_Buff_ChangeDiceBorderValueOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ChangeDiceBorderValueOption() : base(typeof(MOD.Buff_ChangeDiceBorderValueOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_ChangeDiceBorderValueOption)obj;
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            // The nested target data is passed to another serializer's static Instance. That
            // Instance must already exist when this runs.
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            // All five enums share ES3Type_enum.Instance. ReadObject supplies each concrete enum
            // type through its generic argument.
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
            writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Type_int.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_ChangeDiceBorderValueOption)obj;
            // Example: a save holding "ChangeValue" and "Skill" sets those two fields. The other
            // seven keep the object's current values.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {                    
                    case "TargetType":
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
                    case "TargetAddData":
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
                    case "ChangeType":
						// EDiceBorderChangeType is nested in the option class and is named
						// explicitly so the enum serializer can rebuild it.
						instance.ChangeType = reader.Read<MOD.Buff_ChangeDiceBorderValueOption.EDiceBorderChangeType>(ES3Type_enum.Instance);
						break;
                    case "Attribute":
						instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
                    case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
                    case "ExtraAttr":
						instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
                    case "ChangeValue":
						instance.ChangeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Any property absent from the save leaves the parameterless constructor's value in
            // place.
            var instance = new MOD.Buff_ChangeDiceBorderValueOption();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}

	public class ES3UserType_MOD_Buff_ChangeDiceBorderValueOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance at construction. It is null if that type was not
		/// constructed first.
		/// </summary>
		public ES3UserType_MOD_Buff_ChangeDiceBorderValueOptionArray() : base(typeof(MOD.Buff_ChangeDiceBorderValueOption[]), ES3UserType_MOD_Buff_ChangeDiceBorderValueOption.Instance)
		{
			Instance = this;
		}
	}
}
