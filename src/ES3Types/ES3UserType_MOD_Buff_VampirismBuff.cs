/*
 * Lets ES3 persist MOD.Buff_VampirismBuff as two nested MOD.BaseBuffOption objects, SelfOption and
 * TargetOption, plus the SourceKey string. Both nested objects go through the
 * ES3UserType_MOD_BaseBuffOption serializer, so that serializer must exist before this one is
 * used. Reading creates a new buff and assigns each property by name, skipping unknown ones.
 */
using System;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"SelfOption", "TargetOption","SourceKey"})]
	public class ES3UserType_MOD_Buff_VampirismBuff : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_VampirismBuff() : base(typeof(MOD.Buff_VampirismBuff))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_VampirismBuff)obj;
			
			// The two options are separate named properties written with the same serializer, and
			// each is read back into its own field by name.
			writer.WriteProperty("SelfOption", instance.SelfOption, ES3UserType_MOD_BaseBuffOption.Instance);
			writer.WriteProperty("TargetOption", instance.TargetOption, ES3UserType_MOD_BaseBuffOption.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_VampirismBuff)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SelfOption":
						// The nested serializer is read from another class's static Instance each
						// time this runs.
						instance.SelfOption = reader.Read<MOD.BaseBuffOption>(ES3UserType_MOD_BaseBuffOption.Instance);
						break;
					case "TargetOption":
						instance.TargetOption = reader.Read<MOD.BaseBuffOption>(ES3UserType_MOD_BaseBuffOption.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// A name that is neither option nor SourceKey is stepped over with Skip.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_VampirismBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_VampirismBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element Instance captured at this point, so the element serializer is created
		/// first.
		/// </summary>
		public ES3UserType_MOD_Buff_VampirismBuffArray() : base(typeof(MOD.Buff_VampirismBuff[]), ES3UserType_MOD_Buff_VampirismBuff.Instance)
		{
			Instance = this;
		}
	}
}
