/*
 * Lets Easy Save 3 persist TexturePlotViewData by saving its single CloseupSprite. The sprite is
 * stored through the TextureResourceReference serializer, so only a reference type and key are
 * written.
 */
using UnityEngine;
using System;
using ES3Types;
using Sirenix.OdinInspector;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"CloseupSprite"})]
	public class ES3UserType_TexturePlotViewData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TexturePlotViewData() : base(typeof(global::TexturePlotViewData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TexturePlotViewData)obj;

			// CloseupSprite is saved as a reference, not as texture data, so loading restores only
			// the reference.
			writer.WriteProperty("CloseupSprite", instance.CloseupSprite, ES3UserType_TextureResourceReference.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TexturePlotViewData)obj;
			// Any stored name other than CloseupSprite is skipped, leaving CloseupSprite the only
			// field a load can change.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CloseupSprite":
						instance.CloseupSprite = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Built with the parameterless constructor, then filled by the overload above.
			var instance = new global::TexturePlotViewData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TexturePlotViewDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_TexturePlotViewDataArray() : base(typeof(global::TexturePlotViewData[]), ES3UserType_TexturePlotViewData.Instance)
		{
			Instance = this;
		}
	}
}
