/*
 * Serializes the nested SwitchCostTypesData.SwitchCostTypesRecord, the element type of
 * SwitchCostTypesData.Records, as five named properties. Writing and reading use the same ES3Type
 * for each property, so a change to a key or type on one side must be made on the other. The
 * creating ReadObject builds a record and lets the fill overload assign whatever names the stream
 * holds.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SourceKey", "Ratio", "OriginAttr", "TargetAttr", "Type")]
	public class ES3UserType_SwitchCostTypesRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SwitchCostTypesRecord() : base(typeof(SwitchCostTypesData.SwitchCostTypesRecord)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (SwitchCostTypesData.SwitchCostTypesRecord)obj;
			
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
			writer.WriteProperty("Ratio", instance.Ratio, ES3Type_float.Instance);
			// OriginAttr and TargetAttr share the MOD.RoleAttrData serializer through its static
			// Instance, which has to be set before this writes.
			writer.WriteProperty("OriginAttr", instance.OriginAttr, ES3UserType_MOD_RoleAttrData.Instance);
			writer.WriteProperty("TargetAttr", instance.TargetAttr, ES3UserType_MOD_RoleAttrData.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SwitchCostTypesData.SwitchCostTypesRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Ratio":
						instance.Ratio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "OriginAttr":
						instance.OriginAttr = reader.Read<MOD.RoleAttrData>(ES3UserType_MOD_RoleAttrData.Instance);
						break;
					case "TargetAttr":
						instance.TargetAttr = reader.Read<MOD.RoleAttrData>(ES3UserType_MOD_RoleAttrData.Instance);
						break;
					case "Type":
						// ES3Type_enum is shared by all enums; the generic argument
						// ESwitchCostType tells the reader which enum to produce.
						instance.Type = reader.Read<ESwitchCostType>(ES3Type_enum.Instance);
						break;
					default:
						// A name with no case is skipped, so the loop moves on to the next
						// property instead of misreading its value.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new SwitchCostTypesData.SwitchCostTypesRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_SwitchCostTypesRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_SwitchCostTypesRecord having been constructed first, because its
		/// Instance is read once here.
		/// </summary>
		public ES3UserType_SwitchCostTypesRecordArray() : base(typeof(SwitchCostTypesData.SwitchCostTypesRecord[]), ES3UserType_SwitchCostTypesRecord.Instance)
		{
			Instance = this;
		}
	}
}
