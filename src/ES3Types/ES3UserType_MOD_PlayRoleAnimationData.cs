/*
 * Round-trips a PlayRoleAnimationData through Easy Save 3 as seven named properties: three bools,
 * two strings and two floats, each on its matching built-in serializer. Writing emits them in the
 * attribute's order, and reading assigns whichever names are present and skips the rest. Because
 * every member is a built-in type, the class depends on no other user serializer, though its array
 * wrapper still needs this class's Instance to be set first.
 */
using UnityEngine;
using ES3Types;
using MOD;

namespace ES3Types
{
	/// <summary>
	/// The seven names here must stay identical to those written and matched below, including the
	/// spelling AnimtorName.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"IsSelf","AnimtorName","SpriteAnimName","BackToDefault","SpriteAnimFirst","StartTime","DelayTime"})]
	public class ES3UserType_MOD_PlayRoleAnimationData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_PlayRoleAnimationData() : base(typeof(PlayRoleAnimationData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (PlayRoleAnimationData)obj;
			
			writer.WriteProperty("IsSelf", instance.IsSelf, ES3Type_bool.Instance);
			// AnimtorName is written under that exact key. Renaming the key alone would make older
			// saves fall into the skip branch on load.
			writer.WriteProperty("AnimtorName", instance.AnimtorName, ES3Type_string.Instance);
			writer.WriteProperty("SpriteAnimName", instance.SpriteAnimName, ES3Type_string.Instance);
			writer.WriteProperty("BackToDefault", instance.BackToDefault, ES3Type_bool.Instance);
			writer.WriteProperty("SpriteAnimFirst", instance.SpriteAnimFirst, ES3Type_bool.Instance);
			// StartTime and DelayTime are stored as 32-bit floats with no range check, so negative
			// values round-trip unchanged.
			writer.WriteProperty("StartTime", instance.StartTime, ES3Type_float.Instance);
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (PlayRoleAnimationData)obj;
			// Property order in the data does not matter; each name selects its own field.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsSelf":
						instance.IsSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AnimtorName":
						// The key read here must match the one written above; a mismatch would
						// leave AnimtorName at its default after loading.
						instance.AnimtorName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SpriteAnimName":
						instance.SpriteAnimName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BackToDefault":
						instance.BackToDefault = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SpriteAnimFirst":
						instance.SpriteAnimFirst = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "StartTime":
						instance.StartTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "DelayTime":
						instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						// Skipping keeps the reader aligned when the data carries names this class
						// does not know.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Starts from the parameterless constructor's values, then overwrites only the
			// properties found.
			var instance = new PlayRoleAnimationData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_PlayRoleAnimationDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element Instance is captured at construction, so null is passed if it is not built
		/// yet.
		/// </summary>
		public ES3UserType_MOD_PlayRoleAnimationDataArray() : base(typeof(PlayRoleAnimationData[]), ES3UserType_MOD_PlayRoleAnimationData.Instance)
		{
			Instance = this;
		}
	}
}
