/*
 * Easy Save type for SCPE.Sunshafts scriptable objects and their arrays, covering blend mode,
 * resolution, sun position and the active flag. The sun position is a static member of Sunshafts,
 * not an instance field, so it is saved with every instance and shared by all of them.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("blendMode", "resolution", "sunPosition", "active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_Sunshafts : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_Sunshafts() : base(typeof(SCPE.Sunshafts))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Sunshafts)obj;
			writer.WriteProperty("blendMode", instance.blendMode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Sunshafts.SunShaftsSourceParameter)));
			writer.WriteProperty("resolution", instance.resolution, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Sunshafts.SunShaftsResolutionParameter)));
			// Reads the static sunPosition, so every saved Sunshafts object records the same
			// value, the one current at save time.
			writer.WriteProperty("sunPosition", SCPE.Sunshafts.sunPosition, ES3Type_Vector3.Instance);
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Sunshafts)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "blendMode":
						instance.blendMode = reader.Read<SCPE.Sunshafts.SunShaftsSourceParameter>();
						break;
					case "resolution":
						instance.resolution = reader.Read<SCPE.Sunshafts.SunShaftsResolutionParameter>();
						break;
					case "sunPosition":
						// Loading any Sunshafts object assigns the static sunPosition, so when
						// several saved objects are read, the last one sets the value for all of
						// them.
						SCPE.Sunshafts.sunPosition = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_SCPE_SunshaftsArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_SCPE_Sunshafts.Instance to be set beforehand.
		/// </summary>
		public ES3UserType_SCPE_SunshaftsArray() : base(typeof(SCPE.Sunshafts[]), ES3UserType_SCPE_Sunshafts.Instance)
		{
			Instance = this;
		}
	}
}
