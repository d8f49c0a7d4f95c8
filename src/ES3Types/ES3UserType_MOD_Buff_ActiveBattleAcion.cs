/*
 * Saves and loads MOD.Buff_ActiveBattleAcion with Easy Save 3 as three named properties: the enum
 * field type, the Open flag and the SourceKey string. Reading matches each stored name, so order
 * in the saved data does not matter, and any other name is skipped. A serializer for arrays, built
 * on the element serializer, is registered as well.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"type",
		"Open",
		"SourceKey"
	})]
	public class ES3UserType_MOD_Buff_ActiveBattleAcion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ActiveBattleAcion() : base(typeof(MOD.Buff_ActiveBattleAcion))
		{
			ES3UserType_MOD_Buff_ActiveBattleAcion.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_ActiveBattleAcion buff_ActiveBattleAcion = (MOD.Buff_ActiveBattleAcion)obj;
			// The property name is lowercase "type" to match the field. Names are compared
			// exactly, so data saved under "Type" would be skipped.
			writer.WriteProperty("type", buff_ActiveBattleAcion.type, ES3Type_enum.Instance);
			writer.WriteProperty("Open", buff_ActiveBattleAcion.Open, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", buff_ActiveBattleAcion.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_ActiveBattleAcion buff_ActiveBattleAcion = (MOD.Buff_ActiveBattleAcion)obj;
			foreach (string propertyName in reader.Properties)
			{
				string name = propertyName;
				if (name != null)
				{
					if (!(name == "type"))
					{
						if (!(name == "Open"))
						{
							if (!(name == "SourceKey"))
							{
								reader.Skip();
							}
							else
							{
								buff_ActiveBattleAcion.SourceKey = reader.Read<string>(ES3Type_string.Instance);
							}
						}
						else
						{
							buff_ActiveBattleAcion.Open = reader.Read<bool>(ES3Type_bool.Instance);
						}
					}
					else
					{
						// The enum was written through ES3Type_enum and is read back as
						// EBattleActionType, the type argument given here.
						buff_ActiveBattleAcion.type = reader.Read<EBattleActionType>(ES3Type_enum.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Builds a new object and fills it through the overload above, so a missing Open or
			// SourceKey keeps its default.
			MOD.Buff_ActiveBattleAcion buff_ActiveBattleAcion = new MOD.Buff_ActiveBattleAcion();
			this.ReadObject<T>(reader, buff_ActiveBattleAcion);
			return buff_ActiveBattleAcion;
		}
	}

	public class ES3UserType_MOD_Buff_ActiveBattleAcionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_MOD_Buff_ActiveBattleAcion.Instance to be set before this constructor
		/// runs.
		/// </summary>
		public ES3UserType_MOD_Buff_ActiveBattleAcionArray() : base(typeof(MOD.Buff_ActiveBattleAcion[]), ES3UserType_MOD_Buff_ActiveBattleAcion.Instance)
		{
			ES3UserType_MOD_Buff_ActiveBattleAcionArray.Instance = this;
		}
	}
}
