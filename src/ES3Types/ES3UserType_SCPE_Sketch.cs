/*
 * Persists the projection mode, blend mode and active flag of an SCPE.Sketch scriptable object
 * through Easy Save, and defines the matching array type. Write and read must use the same three
 * keys, but the reader matches by name, so write order does not matter on load.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("projectionMode", "blendMode", "active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_Sketch : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_Sketch() : base(typeof(SCPE.Sketch))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Sketch)obj;
			// Both parameter fields are written with the type ES3TypeMgr resolves for their
			// declared classes, and read with reader.Read left to resolve the type itself.
			writer.WriteProperty("projectionMode", instance.projectionMode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Sketch.SketchProjectionParameter)));
			writer.WriteProperty("blendMode", instance.blendMode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Sketch.SketchModeParameter)));
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Sketch)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "projectionMode":
						instance.projectionMode = reader.Read<SCPE.Sketch.SketchProjectionParameter>();
						break;
					case "blendMode":
						instance.blendMode = reader.Read<SCPE.Sketch.SketchModeParameter>();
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

	public class ES3UserType_SCPE_SketchArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element type's Instance, which must already be set.
		/// </summary>
		public ES3UserType_SCPE_SketchArray() : base(typeof(SCPE.Sketch[]), ES3UserType_SCPE_Sketch.Instance)
		{
			Instance = this;
		}
	}
}
