/*
 * Serializes MOD.Buff_ConvertToGameBranchCheck for Easy Save 3 by its Check member. Check is
 * written and read through the BaseBranchCheck user type handler rather than a handler found by
 * type lookup. An array handler is included.
 */
using UnityEngine;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Check")]
	public class ES3UserType_MOD_Buff_ConvertToGameBranchCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_ConvertToGameBranchCheck() : base(typeof(MOD.Buff_ConvertToGameBranchCheck))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ConvertToGameBranchCheck)obj;
			
			// ES3UserType_BaseBranchCheck.Instance is passed directly here and in ReadObject, so
			// both the write side and the read side use the same handler.
			writer.WriteProperty("Check", instance.Check, ES3UserType_BaseBranchCheck.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ConvertToGameBranchCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Check":
						// If the save has no Check property, the member keeps whatever the
						// constructor set.
						instance.Check = reader.Read<BaseBranchCheck>(ES3UserType_BaseBranchCheck.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_ConvertToGameBranchCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ConvertToGameBranchCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ConvertToGameBranchCheckArray() : base(typeof(MOD.Buff_ConvertToGameBranchCheck[]), ES3UserType_MOD_Buff_ConvertToGameBranchCheck.Instance)
		{
			Instance = this;
		}
	}
}
