/*
 * Persists LightTypeData with Easy Save 3. Intensity, the SetColor flag and a Color32 are written
 * as values, while the Transform and GameObject fields are written by reference. Reading assigns
 * each stored name back to its field.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"LightIntenstey", "SetColor", "LightColor", "LightChildNode", "VolumeObj"})]
	public  class ES3UserType_LightTypeData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LightTypeData() : base(typeof(global::LightTypeData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LightTypeData)obj;
			
			writer.WriteProperty("LightIntenstey", instance.LightIntenstey, ES3Type_float.Instance);
			writer.WriteProperty("SetColor", instance.SetColor, ES3Type_bool.Instance);
			// LightColor is a Color32 here, unlike the Color used in Light2DConfig, so it uses the
			// Color32 handler.
			writer.WriteProperty("LightColor", instance.LightColor, ES3Type_Color32.Instance);
			// LightChildNode and VolumeObj are written with WritePropertyByRef, which stores a
			// reference to each Unity object instead of serializing its contents.
			writer.WritePropertyByRef("LightChildNode", instance.LightChildNode);
			writer.WritePropertyByRef("VolumeObj", instance.VolumeObj);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LightTypeData)obj;
			// Only the five names below are assigned; anything else is skipped, and missing names
			// leave their fields as they were.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "LightIntenstey":
						instance.LightIntenstey = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "SetColor":
						instance.SetColor = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "LightColor":
						instance.LightColor = reader.Read<UnityEngine.Color32>(ES3Type_Color32.Instance);
						break;
					case "LightChildNode":
						// The stored references are handed to the Transform and GameObject
						// handlers to produce the objects assigned to these fields.
						instance.LightChildNode = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "VolumeObj":
						instance.VolumeObj = reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::LightTypeData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_LightTypeDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_LightTypeData.Instance, so that handler has to be constructed before
		/// this array handler.
		/// </summary>
		public ES3UserType_LightTypeDataArray() : base(typeof(global::LightTypeData[]), ES3UserType_LightTypeData.Instance)
		{
			Instance = this;
		}
	}
}
