/*
 * Saves and loads the mode, quality, debug and active settings of SCPE.TiltShift scriptable
 * objects for Easy Save, and adds a TiltShift array type. The debug value is static on TiltShift,
 * so it is shared by every instance rather than held per object.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("mode", "quality", "debug", "active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_TiltShift : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_TiltShift() : base(typeof(SCPE.TiltShift))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.TiltShift)obj;
			writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.TiltShift.TiltShifMethodParameter)));
			writer.WriteProperty("quality", instance.quality, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.TiltShift.TiltShiftQualityParameter)));
			// debug is read from the class, not from instance, so every TiltShift object writes
			// the same current value.
			writer.WriteProperty("debug", SCPE.TiltShift.debug, ES3Type_bool.Instance);
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.TiltShift)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "mode":
						instance.mode = reader.Read<SCPE.TiltShift.TiltShifMethodParameter>();
						break;
					case "quality":
						instance.quality = reader.Read<SCPE.TiltShift.TiltShiftQualityParameter>();
						break;
					case "debug":
						// Because this assigns the static field, the last TiltShift object loaded
						// decides debug for all of them.
						SCPE.TiltShift.debug = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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

	public class ES3UserType_SCPE_TiltShiftArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance is read when this constructor runs, so construction order
		/// matters.
		/// </summary>
		public ES3UserType_SCPE_TiltShiftArray() : base(typeof(SCPE.TiltShift[]), ES3UserType_SCPE_TiltShift.Instance)
		{
			Instance = this;
		}
	}
}
