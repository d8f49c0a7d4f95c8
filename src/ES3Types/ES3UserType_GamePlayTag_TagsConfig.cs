/*
 * Saves and restores GamePlayTag.TagsConfig through two named properties: a list of GameTag
 * resolved by the type manager, and a BaseContentData object encoded by its user type. Loading
 * assigns only keys present in the data and skips unknown ones. The array type wraps the static
 * element serializer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Tags", "BaseContent"})]
	public class ES3UserType_GamePlayTag_TagsConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayTag_TagsConfig() : base(typeof(GamePlayTag.TagsConfig)){Instance = this;priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayTag.TagsConfig)obj;
			
			// The tag list's serializer is looked up per write; the read side resolves it from the
			// List<GameTag> type argument.
			writer.WriteProperty("Tags", instance.Tags, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayTag.GameTag>)));
			writer.WriteProperty("BaseContent", instance.BaseContent, ES3UserType_GamePlayTag_BaseContentData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayTag.TagsConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Tags":
						instance.Tags = reader.Read<System.Collections.Generic.List<GamePlayTag.GameTag>>();
						break;
					case "BaseContent":
						instance.BaseContent = reader.Read<GamePlayTag.BaseContentData>(ES3UserType_GamePlayTag_BaseContentData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayTag.TagsConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayTag_TagsConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_GamePlayTag_TagsConfig.Instance at construction, so the element
		/// serializer is null if that type has not been built yet.
		/// </summary>
		public ES3UserType_GamePlayTag_TagsConfigArray() : base(typeof(GamePlayTag.TagsConfig[]), ES3UserType_GamePlayTag_TagsConfig.Instance)
		{
			Instance = this;
		}
	}
}
