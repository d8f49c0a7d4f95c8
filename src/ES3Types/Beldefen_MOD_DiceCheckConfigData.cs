/*
 * Writes and reads MOD.DiceCheckConfigData as two nested DiceCheckElementData values, SelfDiceData
 * and TargetDiceData, both handled by ES3UserType_MOD_DiceCheckElementData. Loading either creates
 * a new config and fills it, or fills one that is passed in, matching keys by string.
 */
using UnityEngine;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SelfDiceData", "TargetDiceData")]
	public class ES3UserType_MOD_DiceCheckConfigData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DiceCheckConfigData() : base(typeof(MOD.DiceCheckConfigData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DiceCheckConfigData)obj;
			// Both values share one element serializer, and only the keys tell them apart.
			// Swapping the strings between write and read would swap self and target on load.
			writer.WriteProperty("SelfDiceData", instance.SelfDiceData, ES3UserType_MOD_DiceCheckElementData.Instance);
			writer.WriteProperty("TargetDiceData", instance.TargetDiceData, ES3UserType_MOD_DiceCheckElementData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DiceCheckConfigData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SelfDiceData":
						instance.SelfDiceData= reader.Read<MOD.DiceCheckElementData>(ES3UserType_MOD_DiceCheckElementData.Instance);
						break;
					case "TargetDiceData":
						instance.TargetDiceData= reader.Read<MOD.DiceCheckElementData>(ES3UserType_MOD_DiceCheckElementData.Instance);
						break;
					default:
						// Keys other than the two above are skipped.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.DiceCheckConfigData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_DiceCheckConfigDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DiceCheckConfigDataArray() : base(typeof(MOD.DiceCheckConfigData[]), ES3UserType_MOD_DiceCheckConfigData.Instance)
		{
			Instance = this;
		}
	}
}
