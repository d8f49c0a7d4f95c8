/*
 * Easy Save 3 converter for HallModuleRecordData_01 that stores only its Data member. The nested
 * ModuleRecordData is handed to ES3UserType_ModuleRecordData.Instance on both write and read.
 * Members of the BaseModuleBranchCheck base are not written by this converter.
 */
using UnityEngine.Rendering;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Data")]
	public class ES3UserType_HallModuleRecordData_01 : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_HallModuleRecordData_01() : base(typeof(HallModuleRecordData_01))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HallModuleRecordData_01)obj;
			writer.WriteProperty("Data", instance.Data, ES3UserType_ModuleRecordData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HallModuleRecordData_01)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						// If the saved data lacks "Data", the field keeps whatever the constructor
						// left in it.
						instance.Data = reader.Read<ModuleRecordData>(ES3UserType_ModuleRecordData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HallModuleRecordData_01();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_HallModuleRecordData_01Array : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built after the element converter, whose Instance it captures.
		/// </summary>
		public ES3UserType_HallModuleRecordData_01Array() : base(typeof(HallModuleRecordData_01[]), ES3UserType_HallModuleRecordData_01.Instance)
		{
			Instance = this;
		}
	}
}
