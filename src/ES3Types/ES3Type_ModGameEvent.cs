/*
 * Lets the ES3 save system write and read MOD.Buff__ChangeAttackRewardDiceCountOption, a buff
 * option with IsRemove, AddOnce and IsTemp flags, an int Count and a string SourceKey. Each
 * property has a fixed static serializer. Reading matches stored names, skips unknown ones and
 * leaves missing ones unchanged. The array type wraps this type's static Instance.
 */
using UnityEngine;
using UnityEngine.Scripting;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "IsRemove", "AddOnce", "Count", "IsTemp", "SourceKey" })]
	public class ES3UserType_MOD_Buff__ChangeAttackRewardDiceCountOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff__ChangeAttackRewardDiceCountOption() : base(typeof(MOD.Buff__ChangeAttackRewardDiceCountOption)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff__ChangeAttackRewardDiceCountOption)obj;
			
			// The three bool flags go through ES3Type_bool.Instance and are read back as Boolean
			// with that same serializer.
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("AddOnce", instance.AddOnce, ES3Type_bool.Instance);
			// Count is stored as-is; the serializer applies no range check, so negative or zero
			// values round-trip unchanged.
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
			writer.WriteProperty("IsTemp", instance.IsTemp, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff__ChangeAttackRewardDiceCountOption)obj;
			// Names are matched one by one. A save holding only Count and SourceKey leaves
			// IsRemove, AddOnce and IsTemp as they were.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AddOnce":
						instance.AddOnce = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsTemp":
						instance.IsTemp = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown properties are consumed and ignored so the remaining ones still
						// load.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Properties missing from the save keep the values set by the parameterless
			// constructor.
			var instance = new MOD.Buff__ChangeAttackRewardDiceCountOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff__ChangeAttackRewardDiceCountOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type must be constructed first so that its static Instance is non-null here.
		/// </summary>
		public ES3UserType_MOD_Buff__ChangeAttackRewardDiceCountOptionArray() : base(typeof(MOD.Buff__ChangeAttackRewardDiceCountOption[]), ES3UserType_MOD_Buff__ChangeAttackRewardDiceCountOption.Instance)
		{
			Instance = this;
		}
	}
}
