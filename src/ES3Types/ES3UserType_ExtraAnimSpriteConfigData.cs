/*
 * Saves and loads ExtraAnimSpriteConfigData as six named properties. These are a texture
 * reference, two bools, two strings and a float. WriteObject writes each field with its ES3Type.
 * ReadObject<T>(reader, obj) checks each stored name against the six keys in turn and skips any
 * that match none. The one-argument overload starts from a new instance, so missing keys leave the
 * defaults in place.
 */
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"AnimSprite",
		"IsInternal",
		"ResLoadPath",
		"UseAtals",
		"SpriteName",
		"ShowCount"
	})]
	public class ES3UserType_ExtraAnimSpriteConfigData : ES3ObjectType
	{
		public ES3UserType_ExtraAnimSpriteConfigData() : base(typeof(ExtraAnimSpriteConfigData))
		{
			ES3UserType_ExtraAnimSpriteConfigData.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			ExtraAnimSpriteConfigData extraAnimSpriteConfigData = (ExtraAnimSpriteConfigData)obj;
			// AnimSprite is delegated to ES3UserType_TextureResourceReference.Instance, which must
			// already be set when this runs.
			writer.WriteProperty("AnimSprite", extraAnimSpriteConfigData.AnimSprite, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("IsInternal", extraAnimSpriteConfigData.IsInternal, ES3Type_bool.Instance);
			writer.WriteProperty("ResLoadPath", extraAnimSpriteConfigData.ResLoadPath, ES3Type_string.Instance);
			// The key and the field are both spelled UseAtals; a save written under a different
			// spelling would not load into this field.
			writer.WriteProperty("UseAtals", extraAnimSpriteConfigData.UseAtals, ES3Type_bool.Instance);
			writer.WriteProperty("SpriteName", extraAnimSpriteConfigData.SpriteName, ES3Type_string.Instance);
			// ShowCount is written and read as a float on both sides; changing it to another
			// ES3Type on one side only would misread existing data.
			writer.WriteProperty("ShowCount", extraAnimSpriteConfigData.ShowCount, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			ExtraAnimSpriteConfigData extraAnimSpriteConfigData = (ExtraAnimSpriteConfigData)obj;
			// Keys may arrive in any order, since each is handled by name rather than by position.
			foreach (string text in reader.Properties)
			{
				// A null name skips the whole chain of checks and goes to Skip.
				if (text != null)
				{
					if (text == "AnimSprite")
					{
						extraAnimSpriteConfigData.AnimSprite = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						continue;
					}
					if (text == "IsInternal")
					{
						extraAnimSpriteConfigData.IsInternal = reader.Read<bool>(ES3Type_bool.Instance);
						continue;
					}
					if (text == "ResLoadPath")
					{
						extraAnimSpriteConfigData.ResLoadPath = reader.Read<string>(ES3Type_string.Instance);
						continue;
					}
					if (text == "UseAtals")
					{
						extraAnimSpriteConfigData.UseAtals = reader.Read<bool>(ES3Type_bool.Instance);
						continue;
					}
					if (text == "SpriteName")
					{
						extraAnimSpriteConfigData.SpriteName = reader.Read<string>(ES3Type_string.Instance);
						continue;
					}
					if (text == "ShowCount")
					{
						extraAnimSpriteConfigData.ShowCount = reader.Read<float>(ES3Type_float.Instance);
						continue;
					}
				}
				// Reached only when no branch continued, so the value is passed over and the next
				// name read.
				reader.Skip();
			}
		}

		// Builds the object before filling it, so absent keys keep constructor values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			ExtraAnimSpriteConfigData extraAnimSpriteConfigData = new ExtraAnimSpriteConfigData();
			this.ReadObject<T>(reader, extraAnimSpriteConfigData);
			return extraAnimSpriteConfigData;
		}

		public static ES3Type Instance;
	}
}
