/*
 * Lets Easy Save 3 save and restore the CustomLight2D component by its Config alone.
 * WriteComponent writes Config through the Light2DConfig user type, and ReadComponent assigns it
 * back onto an existing component. Every other stored name, including the other names listed in
 * the properties attribute, is skipped on read.
 */
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Config","curLight","curLightType","curColor","curIntensity","curLightOrder","nowShowSprite","isLoadSpr","curRadiusInner","curRadiusOuter","curInnerSpotAngle","curOuterSpotAngle","curFalloffStrength","flags","canUpdate","serializationData"})]
	public class ES3UserType_CustomLight2D : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CustomLight2D() : base(typeof(global::CustomLight2D)){Instance = this; priority = 1;}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::CustomLight2D)obj;
			
			writer.WriteProperty("Config", instance.Config, ES3UserType_Light2DConfig.Instance);
		}

		// Fills the component passed in rather than creating one; Config is replaced only when the
		// data contains it.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CustomLight2D)obj;
			foreach(var propertiyName in reader.Properties)
			{
				switch(propertiyName)
				{
					
					case "Config":
						instance.Config = reader.Read<global::Light2DConfig>(ES3UserType_Light2DConfig.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_CustomLight2DArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_CustomLight2D constructed first, since its Instance becomes the
		/// element converter here.
		/// </summary>
		public ES3UserType_CustomLight2DArray() : base(typeof(global::CustomLight2D[]), ES3UserType_CustomLight2D.Instance)
		{
			Instance = this;
		}
	}
}
