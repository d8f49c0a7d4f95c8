/*
 * An Easy Save 3 type for an SCPE.Blur scriptable object. It stores the blur-method parameter
 * under the key mode, together with the active flag. Loading assigns each stored property to its
 * matching field and skips any other key, so fields missing from the data keep their current
 * values.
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
	public class ES3UserType_SCPE_Blur : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_Blur() : base(typeof(SCPE.Blur)){Instance = this; priority = 1;}


		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
            var instance = (global::SCPE.Blur)obj;
            
			// mode is serialized with whatever ES3 type the manager resolves for
			// BlurMethodParameter. The key must stay "mode" to match the read case.
			writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Blur.BlurMethodParameter)));
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SCPE.Blur)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "mode":
						instance.mode = reader.Read<global::SCPE.Blur.BlurMethodParameter>();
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


	public class ES3UserType_SCPE_BlurArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance must already be set when this constructor runs.
		/// </summary>
		public ES3UserType_SCPE_BlurArray() : base(typeof(global::SCPE.Blur[]), ES3UserType_SCPE_Blur.Instance)
		{
			Instance = this;
		}
	}
}
