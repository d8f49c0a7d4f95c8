/*
 * Serializes TaskChainCheck for Easy Save 3 as seven named properties: a check type, chain and
 * node keys, three state or exit enums, and the _key string. WriteObject writes them in a fixed
 * order with string and enum serializers. The fill overload of ReadObject assigns them by name, so
 * the order in the stream does not matter. The array type wraps the element serializer once it
 * exists.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckType", "TaskChainKey", "TaskNodeKey", "CheckChainState", "CheckNodeState", "CheckChainExit", "_key")]
	public class ES3UserType_TaskChainCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_TaskChainCheck() : base(typeof(TaskChainCheck)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (TaskChainCheck)obj;
			
			// All four enum properties share ES3Type_enum.Instance; the concrete enum type is
			// supplied only on read, through the generic argument.
			writer.WriteProperty("CheckType", instance.CheckType, ES3Type_enum.Instance);
			writer.WriteProperty("TaskChainKey", instance.TaskChainKey, ES3Type_string.Instance);
			writer.WriteProperty("TaskNodeKey", instance.TaskNodeKey, ES3Type_string.Instance);
			writer.WriteProperty("CheckChainState", instance.CheckChainState, ES3Type_enum.Instance);
			writer.WriteProperty("CheckNodeState", instance.CheckNodeState, ES3Type_enum.Instance);
			// The stream key is "CheckChainExit" while the enum it maps to is
			// TaskChainCheck.ECheckChainExist; both spellings must stay as they are for saved data
			// to load.
			writer.WriteProperty("CheckChainExit", instance.CheckChainExit, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (TaskChainCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckType":
						// ECheckType and ECheckNodeState are nested in TaskChainCheck, while the
						// chain status read below is MOD.ETaskChainStatus.
						instance.CheckType = reader.Read<TaskChainCheck.ECheckType>(ES3Type_enum.Instance);
						break;
					case "TaskChainKey":
						instance.TaskChainKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "TaskNodeKey":
						instance.TaskNodeKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CheckChainState":
						instance.CheckChainState = reader.Read<MOD.ETaskChainStatus>(ES3Type_enum.Instance);
						break;
					case "CheckNodeState":
						instance.CheckNodeState = reader.Read<TaskChainCheck.ECheckNodeState>(ES3Type_enum.Instance);
						break;
					case "CheckChainExit":
						instance.CheckChainExit = reader.Read<TaskChainCheck.ECheckChainExist>(ES3Type_enum.Instance);
						break;
					case "_key":
						// _key is read and written directly like the public fields, under the same
						// name the attribute lists.
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown names are skipped; properties absent from the stream leave their
						// fields at their previous values.
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates a new TaskChainCheck and fills it through the overload above, so defaults come
		/// from its constructor.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new TaskChainCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TaskChainCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_TaskChainCheck.Instance, so that type must be constructed first.
		/// </summary>
		public ES3UserType_TaskChainCheckArray() : base(typeof(TaskChainCheck[]), ES3UserType_TaskChainCheck.Instance)
		{
			Instance = this;
		}
	}
}
