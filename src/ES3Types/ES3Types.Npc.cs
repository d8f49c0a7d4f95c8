/*
 * Saves and loads three game data classes with the Easy Save 3 library. Each ES3ObjectType
 * subclass writes a fixed set of named properties, each with its own serializer, and reads them
 * back by matching those names. Unknown names are skipped. Each array type hands the matching
 * element type's static Instance to its base constructor, so the element type must be constructed
 * first or the array type receives null. Every constructor overwrites its class's static Instance.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"TarNpcKey", "EattrType", "EheroType", "EskillType", "Type", "TargetValue", "_key"})]
	public class ES3UserType_NpcAttrCheck : ES3ObjectType
	{
		// Stays null until the constructor runs, and the matching array type reads it at that
		// moment.
		public static ES3Type Instance = null;

		public ES3UserType_NpcAttrCheck() : base(typeof(global::NpcAttrCheck))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::NpcAttrCheck)obj;
			
			// These names must match the case labels in ReadObject exactly. If one side is
			// renamed, the value is skipped on load and the field keeps its existing value.
			writer.WriteProperty("TarNpcKey", instance.TarNpcKey, ES3Type_string.Instance);
			// Every enum field here uses the shared ES3Type_enum. On read, the concrete enum type
			// comes from the generic argument to Read.
			writer.WriteProperty("EattrType", instance.EattrType, ES3Type_enum.Instance);
			writer.WriteProperty("EheroType", instance.EheroType, ES3Type_enum.Instance);
			writer.WriteProperty("EskillType", instance.EskillType, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("TargetValue", instance.TargetValue, ES3Type_int.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::NpcAttrCheck)obj;
			// Properties arrive in stored order, not declared order. A field with no stored
			// property keeps whatever value obj already had.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TarNpcKey":
						instance.TarNpcKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EattrType":
						instance.EattrType = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "EheroType":
						instance.EheroType = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "EskillType":
						instance.EskillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<global::NpcAttrCheck.EType>(ES3Type_enum.Instance);
						break;
					case "TargetValue":
						instance.TargetValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip consumes the value of an unrecognised property so the next loop
						// step starts at a property name rather than at leftover value data.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The object is built with its parameterless constructor, then filled by the overload
			// above. Properties missing from the save keep their constructor defaults, for example
			// a TargetValue of 0 if the class sets none.
			var instance = new global::NpcAttrCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_NpcAttrCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_NpcAttrCheck.Instance is read once, here. If that type is constructed later,
		/// this array type keeps a null element serializer.
		/// </summary>
		public ES3UserType_NpcAttrCheckArray() : base(typeof(global::NpcAttrCheck[]), ES3UserType_NpcAttrCheck.Instance)
		{
			Instance = this;
		}
	}

	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Index", "NameList"})]
	public class ES3UserType_NpcNameData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_NpcNameData() : base(typeof(global::NpcNameData))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::NpcNameData)obj;
			
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			// No static serializer exists for List<string>, so one is looked up from the type
			// manager on each write.
			writer.WriteProperty("NameList", instance.NameList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::NpcNameData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Index":
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "NameList":
						// No serializer is passed here. The reader resolves one from the generic
						// argument, which matches the lookup used when writing.
						instance.NameList = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::NpcNameData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_NpcNameDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This depends on ES3UserType_NpcNameData having been constructed first, the same ordering
		/// rule as the other array types.
		/// </summary>
		public ES3UserType_NpcNameDataArray() : base(typeof(global::NpcNameData[]), ES3UserType_NpcNameData.Instance)
		{
			Instance = this;
		}
	}

	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"NpcType", "IsNoVisibleName", "IsNoVisibleInRuleModule"})]
	public class ES3UserType_NpcRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_NpcRecordData() : base(typeof(global::NpcRecordData))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::NpcRecordData)obj;
			
			writer.WriteProperty("NpcType", instance.NpcType, ES3Type_enum.Instance);
			writer.WriteProperty("IsNoVisibleName", instance.IsNoVisibleName, ES3Type_bool.Instance);
			writer.WriteProperty("IsNoVisibleInRuleModule", instance.IsNoVisibleInRuleModule, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::NpcRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "NpcType":
						// The stored enum value is converted back to ENpcType.
						instance.NpcType = reader.Read<global::ENpcType>(ES3Type_enum.Instance);
						break;
					case "IsNoVisibleName":
						instance.IsNoVisibleName = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsNoVisibleInRuleModule":
						instance.IsNoVisibleInRuleModule = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::NpcRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_NpcRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This depends on ES3UserType_NpcRecordData.Instance already being set when this
		/// constructor runs.
		/// </summary>
		public ES3UserType_NpcRecordDataArray() : base(typeof(global::NpcRecordData[]), ES3UserType_NpcRecordData.Instance)
		{
			Instance = this;
		}
	}
}
