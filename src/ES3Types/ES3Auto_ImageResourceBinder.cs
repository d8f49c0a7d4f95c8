/*
 * Saves and restores two members of an ImageResourceBinder component through Easy Save 3.
 * WriteComponent writes IsLocalizedImage and TextureResource, and ReadComponent assigns them back
 * into a component passed in as obj. This component type has no method that constructs the
 * instance. The array type wraps the element serializer through its static Instance.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Of the six names listed, only IsLocalizedImage and TextureResource have write and read code
	/// below; the other four are neither written nor restored here.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsLocalizedImage", "TextureResource", "_imageComponent", "_spriteRenderer", "_languageSprites", "serializationData")]
	public class ES3UserType_ImageResourceBinder : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ImageResourceBinder() : base(typeof(ImageResourceBinder))
		{ Instance = this; priority = 1;}

		
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (ImageResourceBinder)obj;
			
			writer.WriteProperty("IsLocalizedImage", instance.IsLocalizedImage, ES3Type_bool.Instance);
			// TextureResource goes through ES3UserType_TextureResourceReference.Instance, which
			// must be constructed before this call.
			writer.WriteProperty("TextureResource", instance.TextureResource, ES3UserType_TextureResourceReference.Instance);
		}

		
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (ImageResourceBinder)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsLocalizedImage":
						instance.IsLocalizedImage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TextureResource":
						instance.TextureResource = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_ImageResourceBinderArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element Instance is captured here, so ES3UserType_ImageResourceBinder must be
		/// constructed first.
		/// </summary>
		public ES3UserType_ImageResourceBinderArray() : base(typeof(ImageResourceBinder[]), ES3UserType_ImageResourceBinder.Instance)
		{
			Instance = this;
		}
	}
}
