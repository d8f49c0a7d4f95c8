/*
 * Serializes the distortion mode and active flag of an SCPE.TubeDistortion scriptable object with
 * Easy Save, and supplies the array type for TubeDistortion[].
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("mode", "active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_TubeDistortion : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_TubeDistortion() : base(typeof(SCPE.TubeDistortion))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.TubeDistortion)obj;
			// DistortionModeParam has no fixed Easy Save type here, so its type is resolved
			// through ES3TypeMgr at write time and by the reader at load time.
			writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.TubeDistortion.DistortionModeParam)));
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.TubeDistortion)obj;
			// A save with no mode key still loads: the current mode is kept and only the keys
			// present are applied.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "mode":
						instance.mode = reader.Read<SCPE.TubeDistortion.DistortionModeParam>();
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

	public class ES3UserType_SCPE_TubeDistortionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_TubeDistortionArray() : base(typeof(SCPE.TubeDistortion[]), ES3UserType_SCPE_TubeDistortion.Instance)
		{
			Instance = this;
		}
	}
}
