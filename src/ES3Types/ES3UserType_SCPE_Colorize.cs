/*
 * An Easy Save 3 type for an SCPE.Colorize scriptable object. It saves the blend-mode parameter
 * under the key mode, plus the active flag, and copies both back onto an existing instance on
 * load. Keys with no match are skipped, so properties that are absent keep their current values.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("mode", "active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_Colorize : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_Colorize() : base(typeof(SCPE.Colorize)){Instance = this; priority = 1;}


		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
            var instance = (global::SCPE.Colorize)obj;
            
			// This class has no fixed serializer for BlendModeParameter. The type manager resolves
			// one at write time, and the untyped Read in the mode case resolves it again on load.
			writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Colorize.BlendModeParameter)));
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SCPE.Colorize)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "mode":
						instance.mode = reader.Read<global::SCPE.Colorize.BlendModeParameter>();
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


	public class ES3UserType_SCPE_ColorizeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_SCPE_Colorize must be constructed first so that its Instance is set.
		/// </summary>
		public ES3UserType_SCPE_ColorizeArray() : base(typeof(global::SCPE.Colorize[]), ES3UserType_SCPE_Colorize.Instance)
		{
			Instance = this;
		}
	}
}
