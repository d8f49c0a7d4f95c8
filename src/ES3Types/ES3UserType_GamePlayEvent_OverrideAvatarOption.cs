/*
 * Serializes GamePlayEvent.OverrideAvatarOption for Easy Save 3 as four keys: a nested Target, an
 * OverrideAvatar texture reference, an IsRemove flag and _baseKey. Writing emits them in a fixed
 * order, while reading matches each stored key by name, so order in the data does not matter, and
 * skips keys it does not know. An array type reuses this serializer per element.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target", "OverrideAvatar", "IsRemove", "_baseKey")]
	public class ES3UserType_GamePlayEvent_OverrideAvatarOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OverrideAvatarOption() : base(typeof(GamePlayEvent.OverrideAvatarOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OverrideAvatarOption)obj;
			// Target and OverrideAvatar rely on the TargetData and TextureResourceReference
			// serializers' static Instance fields being set before this call.
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("OverrideAvatar", instance.OverrideAvatar, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OverrideAvatarOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "OverrideAvatar":
						instance.OverrideAvatar = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						// For example, data {IsRemove: true, Old: 3} sets IsRemove to true, skips
						// Old, and leaves Target, OverrideAvatar and _baseKey as the object had
						// them.
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.OverrideAvatarOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OverrideAvatarOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OverrideAvatarOptionArray() : base(typeof(GamePlayEvent.OverrideAvatarOption[]), ES3UserType_GamePlayEvent_OverrideAvatarOption.Instance)
		{
			Instance = this;
		}
	}
}
