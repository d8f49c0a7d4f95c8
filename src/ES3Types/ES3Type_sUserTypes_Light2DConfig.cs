/*
 * Saves and restores Light2DConfig, a 2D light description, through Easy Save 3. It writes eleven
 * properties: a tag, the light type, colour, intensity, order, a sprite reference, two radii, two
 * spot angles and falloff strength. Reading matches each stored name back to its field. Some
 * handlers are static instances, others are looked up by type, and the sprite depends on another
 * user handler.
 */
#pragma warning disable 414
namespace ES3Types
{
	/// <summary>
	/// The eleven names here match the eleven properties WriteObject writes and the eleven cases
	/// ReadObject handles.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"LightTag", "LightType", "LightColor", "LightIntensity", "LightOrder", "LightSprite", "RadiusInner", "RadiusOuter", "InnerSpotAngle", "OuterSpotAngle", "FalloffStrength"})]
	public  class ES3UserType_Light2DConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Light2DConfig() : base(typeof(global::Light2DConfig)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::Light2DConfig)obj;
			
			writer.WriteProperty("LightTag", instance.LightTag, ES3Type_string.Instance);
			// Light2D.LightType is a Unity URP enum with no static handler referenced here, so its
			// handler is fetched from ES3TypeMgr by type.
			writer.WriteProperty("LightType", instance.LightType, ES3Internal.ES3TypeMgr.GetES3Type(typeof(UnityEngine.Rendering.Universal.Light2D.LightType)));
			// LightColor is a UnityEngine.Color, written through the Color handler as a value.
			writer.WriteProperty("LightColor", instance.LightColor, ES3Type_Color.Instance);
			writer.WriteProperty("LightIntensity", instance.LightIntensity, ES3Type_float.Instance);
			writer.WriteProperty("LightOrder", instance.LightOrder, ES3Type_int.Instance);
			// The sprite goes through ES3UserType_TextureResourceReference.Instance, which is only
			// set once that handler's constructor has run.
			writer.WriteProperty("LightSprite", instance.LightSprite, ES3UserType_TextureResourceReference.Instance);
			// Both radii and both spot angles are plain floats, so they round-trip through the
			// float handler with no range check here.
			writer.WriteProperty("RadiusInner", instance.RadiusInner, ES3Type_float.Instance);
			writer.WriteProperty("RadiusOuter", instance.RadiusOuter, ES3Type_float.Instance);
			writer.WriteProperty("InnerSpotAngle", instance.InnerSpotAngle, ES3Type_float.Instance);
			writer.WriteProperty("OuterSpotAngle", instance.OuterSpotAngle, ES3Type_float.Instance);
			writer.WriteProperty("FalloffStrength", instance.FalloffStrength, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::Light2DConfig)obj;
			// Each stored name selects one case. A config holding only LightTag and LightColor
			// changes those two fields, and the other nine keep their values.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "LightTag":
						instance.LightTag = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "LightType":
						// No handler is passed for LightType, so the reader resolves one for the
						// enum type itself.
						instance.LightType = reader.Read<UnityEngine.Rendering.Universal.Light2D.LightType>();
						break;
					case "LightColor":
						instance.LightColor = reader.Read<UnityEngine.Color>(ES3Type_Color.Instance);
						break;
					case "LightIntensity":
						instance.LightIntensity = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "LightOrder":
						instance.LightOrder = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "LightSprite":
						// LightSprite is read with the same TextureResourceReference handler used
						// to write it, so both sides depend on that static Instance.
						instance.LightSprite = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "RadiusInner":
						instance.RadiusInner = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "RadiusOuter":
						instance.RadiusOuter = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "InnerSpotAngle":
						instance.InnerSpotAngle = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "OuterSpotAngle":
						instance.OuterSpotAngle = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "FalloffStrength":
						instance.FalloffStrength = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh Light2DConfig is populated in place, so properties absent from the data keep
			// the constructor's defaults.
			var instance = new global::Light2DConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Light2DConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_Light2DConfig.Instance must be set before this constructor runs, or the
		/// element handler passed to the base is null.
		/// </summary>
		public ES3UserType_Light2DConfigArray() : base(typeof(global::Light2DConfig[]), ES3UserType_Light2DConfig.Instance)
		{
			Instance = this;
		}
	}
}
