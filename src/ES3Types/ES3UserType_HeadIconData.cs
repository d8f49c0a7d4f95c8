/*
 * Serializes HeadIconData with Easy Save 3. It holds a list of match strings, an EExpression enum,
 * a Vector2 offset, a Sprite and a TextureResourceReference. The Sprite is stored by reference,
 * while IconResference is stored as a value through its own user type. Loading matches names in
 * saved order onto either a supplied instance or a newly created one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"MatchParames", "Type", "Offset", "Icon", "IconResference"})]
	public class ES3UserType_HeadIconData : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_HeadIconData() : base(typeof(HeadIconData))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HeadIconData)obj;
			
			writer.WriteProperty("MatchParames", instance.MatchParames, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));
			// ES3Type_enum serves any enum; the concrete type HeadIconData.EExpression is supplied
			// by the generic argument of the matching Read.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("Offset", instance.Offset, ES3Type_Vector2.Instance);
			// Only a reference to the Sprite is stored, not its image data.
			writer.WritePropertyByRef("Icon", instance.Icon);
			writer.WriteProperty("IconResference", instance.IconResference, ES3UserType_TextureResourceReference.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HeadIconData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "MatchParames":
						instance.MatchParames = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "Type":
						instance.Type = reader.Read<HeadIconData.EExpression>(ES3Type_enum.Instance);
						break;
					case "Offset":
						instance.Offset = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "Icon":
						instance.Icon = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
						break;
					case "IconResference":
						// This read goes through ES3UserType_TextureResourceReference.Instance,
						// which must have been constructed before loading or the call receives
						// null.
						instance.IconResference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HeadIconData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	
	public class ES3UserType_HeadIconDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_HeadIconData.Instance, so that type has to be built first.
		/// </summary>
		public ES3UserType_HeadIconDataArray() : base(typeof(HeadIconData[]), ES3UserType_HeadIconData.Instance)
		{
			Instance = this;
		}
	}
}
