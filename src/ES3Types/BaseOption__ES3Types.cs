/*
 * Saves and loads MagicCheck objects through Easy Save 3. WriteObject writes four named
 * properties, and ReadObject reads them back by name into an instance. The array type reuses the
 * element serializer, so the element type's constructor has to run first, or the static Instance
 * it passes on is still null.
 */
using UnityEngine;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Target", "Ids", "IsExit", "_key"})]
	public class ES3UserType_MagicCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_MagicCheck() : base(typeof(global::MagicCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MagicCheck)obj;
			
			// Target and Ids are handed to other user-type serializers, so their stored layout is
			// decided by those types' Instance objects, which must already be constructed.
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Ids", instance.Ids, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MagicCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Ids":
						instance.Ids = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "IsExit":
						instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Property names not listed above are skipped, so reading continues with
						// the next name. Fields with no stored property keep the value the
						// instance already had.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MagicCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MagicCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MagicCheckArray() : base(typeof(global::MagicCheck[]), ES3UserType_MagicCheck.Instance)
		{
			Instance = this;
		}
	}
}
