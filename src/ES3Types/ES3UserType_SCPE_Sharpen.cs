/*
 * Writes and reads the mode and active fields of an SCPE.Sharpen scriptable object for Easy Save,
 * and provides a Sharpen array type.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("mode", "active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_Sharpen : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_Sharpen() : base(typeof(SCPE.Sharpen))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Sharpen)obj;
			// The Easy Save type for MethodParam is fetched from ES3TypeMgr on every write rather
			// than kept in a field.
			writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Sharpen.MethodParam)));
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Sharpen)obj;
			// Reading fills the existing object in place: each known key overwrites its field,
			// other keys are skipped, and keys absent from the data leave their fields untouched.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "mode":
						instance.mode = reader.Read<SCPE.Sharpen.MethodParam>();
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

	public class ES3UserType_SCPE_SharpenArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_SharpenArray() : base(typeof(SCPE.Sharpen[]), ES3UserType_SCPE_Sharpen.Instance)
		{
			Instance = this;
		}
	}
}
