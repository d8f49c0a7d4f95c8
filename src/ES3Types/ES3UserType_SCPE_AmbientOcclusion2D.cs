/*
 * An Easy Save 3 type that saves and restores the active flag of an SCPE.AmbientOcclusion2D
 * scriptable object. Only active is written, even though the properties attribute also names the
 * display-name backing field. On load, every stored key other than active is skipped. This class
 * does not create the object; it only fills in an instance the base scriptable-object type
 * provides.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_AmbientOcclusion2D : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_AmbientOcclusion2D() : base(typeof(SCPE.AmbientOcclusion2D)){Instance = this; priority = 1;}


		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
            var instance = (global::SCPE.AmbientOcclusion2D)obj;
            
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SCPE.AmbientOcclusion2D)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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


	public class ES3UserType_SCPE_AmbientOcclusion2DArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type must be constructed before this one, because its Instance is read here.
		/// </summary>
		public ES3UserType_SCPE_AmbientOcclusion2DArray() : base(typeof(global::SCPE.AmbientOcclusion2D[]), ES3UserType_SCPE_AmbientOcclusion2D.Instance)
		{
			Instance = this;
		}
	}
}
