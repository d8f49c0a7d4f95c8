/*
 * Maps DisableRewardAndPunishDiceData to five named save properties and back. WriteObject writes
 * an enum, an int, two bools and a string, each through its built-in Easy Save type. The reading
 * side matches each stored name to a field. Fields absent from the data keep whatever the
 * parameterless constructor gives them. The array serializer wraps the element serializer's
 * Instance.
 */
using UnityEngine;
using System;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"DiceValueType", "CheckId", "DisableRewardDice", "DisablePunishDice", "SourceKey"})]
	public class ES3UserType_DisableRewardAndPunishDiceData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_DisableRewardAndPunishDiceData() : base(typeof(DisableRewardAndPunishDiceData))
        {
            Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (DisableRewardAndPunishDiceData)obj;
            
            // These key strings are the names stored in the save. If one is renamed, saves written
            // with the old name fall into the default branch on load, and that field keeps its
            // constructed value.
            writer.WriteProperty("DiceValueType", instance.DiceValueType, ES3Type_enum.Instance);
			writer.WriteProperty("CheckId", instance.CheckId, ES3Type_int.Instance);
			writer.WriteProperty("DisableRewardDice", instance.DisableRewardDice, ES3Type_bool.Instance);
			writer.WriteProperty("DisablePunishDice", instance.DisablePunishDice, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (DisableRewardAndPunishDiceData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "DiceValueType":
						instance.DiceValueType = reader.Read<EDiceValueType>(ES3Type_enum.Instance);
						break;
					case "CheckId":
						instance.CheckId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "DisableRewardDice":
						instance.DisableRewardDice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DisablePunishDice":
						instance.DisablePunishDice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip consumes the value of any key this type does not handle, so the loop
					// moves on to the next stored property.
					default:
						reader.Skip();
						break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The data type needs a parameterless constructor. The new object starts with those
			// defaults, and stored values then overwrite them.
			var instance = new DisableRewardAndPunishDiceData();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}


	public class ES3UserType_DisableRewardAndPunishDiceDataArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_DisableRewardAndPunishDiceDataArray() : base(typeof(DisableRewardAndPunishDiceData[]), ES3UserType_DisableRewardAndPunishDiceData.Instance)
		{
			Instance = this;
		}
	}
}
