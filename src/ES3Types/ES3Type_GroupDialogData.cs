/*
 * Converts GroupDialogData for Easy Save 3. Writing emits the key and two lists, and the list
 * converters are looked up at call time through ES3TypeMgr by their List<T> type. Reading iterates
 * the stored property names, assigns the ones it matches and skips the rest. The list reads rely
 * on the reader resolving a converter from the generic argument.
 */
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Key", "ConfigActiveChecks", "DialogueConfigDatas", "ActiveChecks")]
	public class ES3UserType_GroupDialogData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GroupDialogData() : base(typeof(GroupDialogData))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GroupDialogData)obj;
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			// GetES3Type is queried on every write rather than cached in a field.
			writer.WriteProperty("ConfigActiveChecks", instance.ConfigActiveChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
			writer.WriteProperty("DialogueConfigDatas", instance.DialogueConfigDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<DialogueData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GroupDialogData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ConfigActiveChecks":
						// No converter argument is given, so Read<T> picks one for
						// List<BaseBranchCheck> from the type itself.
						instance.ConfigActiveChecks = reader.Read<List<BaseBranchCheck>>();
						break;
					case "DialogueConfigDatas":
						instance.DialogueConfigDatas = reader.Read<List<DialogueData>>();
						break;
					case "ActiveChecks":
						instance.ActiveChecks = reader.Read<List<IBranchCheck>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GroupDialogData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GroupDialogDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GroupDialogDataArray() : base(typeof(GroupDialogData[]), ES3UserType_GroupDialogData.Instance)
		{
			Instance = this;
		}
	}
}
