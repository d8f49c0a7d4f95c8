/*
 * Saves and restores MOD_Data_MapUnit components for Easy Save 3 through three named properties:
 * Config, the NodeShowData list, and BgRoot, a Transform that is written by reference. Reading
 * matches the stored names, so a missing name leaves its field unchanged and an unknown name is
 * skipped.
 */
using ES3Internal;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Config", "NodeShowData", "BgRoot", "serializationData")]
    public class ES3UserType_MOD_Data_MapUnit : ES3ComponentType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_Data_MapUnit() : base(typeof(MOD_Data_MapUnit)) { Instance = this;priority = 1;}
		
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (MOD_Data_MapUnit)obj;
			
			writer.WriteProperty("Config", instance.Config, ES3UserType_MapConfig.Instance);
			writer.WriteProperty("NodeShowData", instance.NodeShowData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MapNodeShowData>)));
			// BgRoot is a Transform, so it is written by reference and read back with
			// ES3Type_Transform.
			writer.WritePropertyByRef("BgRoot", instance.BgRoot);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Data_MapUnit)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Config":
						instance.Config = reader.Read<MapConfig>(ES3UserType_MapConfig.Instance);
						break;
					case "NodeShowData":
						instance.NodeShowData = reader.Read<System.Collections.Generic.List<MapNodeShowData>>();
						break;
					case "BgRoot":
						instance.BgRoot = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Data_MapUnitArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_MOD_Data_MapUnit.Instance at construction, so that handler must
		/// already exist.
		/// </summary>
		public ES3UserType_MOD_Data_MapUnitArray() : base(typeof(MOD_Data_MapUnit[]), ES3UserType_MOD_Data_MapUnit.Instance)
		{
			Instance = this;
		}
	}
}
