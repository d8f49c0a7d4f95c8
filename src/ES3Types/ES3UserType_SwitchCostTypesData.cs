/*
 * Saves and loads SwitchCostTypesData through Easy Save 3 by storing only its Records list.
 * WriteObject writes the list with a serializer found by the type manager. The fill overload of
 * ReadObject assigns the list by name, and the creating overload runs it on a new instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_switchType", "Records")]
	public class ES3UserType_SwitchCostTypesData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SwitchCostTypesData() : base(typeof(SwitchCostTypesData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (SwitchCostTypesData)obj;
			
			// Records is the only property written; a "_switchType" entry in a stream has no case
			// below and goes to the default branch.
			writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<SwitchCostTypesData.SwitchCostTypesRecord>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SwitchCostTypesData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Records":
						// No ES3Type is passed, so the reader resolves the list serializer from
						// the generic argument; the element type has its own
						// ES3UserType_SwitchCostTypesRecord.
						instance.Records = reader.Read<List<SwitchCostTypesData.SwitchCostTypesRecord>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new SwitchCostTypesData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_SwitchCostTypesDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_SwitchCostTypesData to be constructed first, since its Instance is
		/// read once here.
		/// </summary>
		public ES3UserType_SwitchCostTypesDataArray() : base(typeof(SwitchCostTypesData[]), ES3UserType_SwitchCostTypesData.Instance)
		{
			Instance = this;
		}
	}
}
