/*
 * Persists SwitchRenderData, which pairs a language enum with a Sprite, for Easy Save 3. The enum
 * is written as a value while the sprite goes through WritePropertyByRef. Reading matches names
 * and assigns fields on an instance made by the creating overload.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("LanguageType", "ImgSprite")]
	public class ES3UserType_SwitchRenderData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SwitchRenderData() : base(typeof(SwitchRenderData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (SwitchRenderData)obj;
			
			writer.WriteProperty("LanguageType", instance.LanguageType, ES3Type_enum.Instance);
			// The sprite is written by reference rather than inline, so loading relies on Easy
			// Save resolving that reference back to a Sprite object.
			writer.WritePropertyByRef("ImgSprite", instance.ImgSprite);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SwitchRenderData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "LanguageType":
						instance.LanguageType = reader.Read<ELanguageType>(ES3Type_enum.Instance);
						break;
					case "ImgSprite":
						// Read back with ES3Type_Sprite, the built-in serializer for
						// UnityEngine.Sprite.
						instance.ImgSprite = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new SwitchRenderData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_SwitchRenderDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_SwitchRenderData.Instance, so that type must be constructed
		/// earlier.
		/// </summary>
		public ES3UserType_SwitchRenderDataArray() : base(typeof(SwitchRenderData[]), ES3UserType_SwitchRenderData.Instance)
		{
			Instance = this;
		}
	}
}
