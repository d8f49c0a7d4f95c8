/*
 * An Easy Save 3 type that saves and restores the mode parameter and active flag of an
 * SCPE.BlackBars scriptable object. Reading matches properties by key, so the stored order does
 * not matter and unknown keys are skipped. The object itself comes from the base scriptable-object
 * type; this class only copies values onto it.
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
	public class ES3UserType_SCPE_BlackBars : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_BlackBars() : base(typeof(SCPE.BlackBars)){Instance = this; priority = 1;}


		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
            var instance = (global::SCPE.BlackBars)obj;
            
			// The nested DirectionParam type has no fixed serializer here, so the type manager
			// looks one up on every write. The read case passes no serializer and leaves
			// resolution to the reader.
			writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.BlackBars.DirectionParam)));
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SCPE.BlackBars)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "mode":
						instance.mode = reader.Read<global::SCPE.BlackBars.DirectionParam>();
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


	public class ES3UserType_SCPE_BlackBarsArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This reads ES3UserType_SCPE_BlackBars.Instance, so that type must already be
		/// constructed.
		/// </summary>
		public ES3UserType_SCPE_BlackBarsArray() : base(typeof(global::SCPE.BlackBars[]), ES3UserType_SCPE_BlackBars.Instance)
		{
			Instance = this;
		}
	}
}
