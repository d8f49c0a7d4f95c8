/*
 * Persists GamePlayEvent.Hall.DeleteModuleSaveData with Easy Save 3. WriteObject emits a bool
 * IsNotConfirm, a list of BaseOption under ConfigOpts, and the string _baseKey. ReadObject
 * dispatches on each stored name and skips unrecognised ones, and the creating overload builds a
 * new object and fills it through that same loop.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "IsNotConfirm", "ConfigOpts", "_baseKey", "Opts" })]
	public class ES3UserType_GamePlayEvent_Hall_DeleteModuleSaveData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hall_DeleteModuleSaveData() : base(typeof(GamePlayEvent.Hall.DeleteModuleSaveData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Hall.DeleteModuleSaveData)obj;
			
			writer.WriteProperty("IsNotConfirm", saveData.IsNotConfirm, ES3Type_bool.Instance);
			// The List<BaseOption> serializer is fetched from the type manager at write time
			// instead of through a static Instance.
			writer.WriteProperty("ConfigOpts", saveData.ConfigOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Hall.DeleteModuleSaveData)obj;
			// Properties may appear in any order; each matched name assigns its field, and fields
			// absent from the data keep their prior values.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsNotConfirm":
						saveData.IsNotConfirm = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ConfigOpts":
						// Read without a serializer argument, leaving Easy Save to resolve the
						// list type from the generic argument.
						saveData.ConfigOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						saveData._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Opts":
						saveData.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new object is created and then filled, so fields not in the data keep whatever the
			// constructor sets.
			var saveData = new GamePlayEvent.Hall.DeleteModuleSaveData();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_DeleteModuleSaveDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses the element serializer's Instance, which must already be set when this runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_DeleteModuleSaveDataArray() : base(typeof(GamePlayEvent.Hall.DeleteModuleSaveData[]), ES3UserType_GamePlayEvent_Hall_DeleteModuleSaveData.Instance)
		{
			Instance = this;
		}
	}
}
