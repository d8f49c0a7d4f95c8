/*
 * Serializes AddEquipToRoleOption for ES3 as five properties. The target goes through the
 * TargetData user type, IsWeapon and Index are written as primitives, Items goes through the
 * NameToIdList user type, and _baseKey is a string. Reading fills fields by name in stream order
 * and skips any other property.
 */
using GamePlayEvent;
using GamePlayEvent.Drop;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("Target_Role", "IsWeapon", "Index", "Items", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Drop_AddEquipToRoleOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddEquipToRoleOption() : base(typeof(AddEquipToRoleOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var option = (AddEquipToRoleOption)obj;
			// Target_Role is written explicitly even though the field carries [NonSerialized];
			// that attribute has no effect on this hand-written WriteProperty call.
			writer.WriteProperty("Target_Role", option.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsWeapon", option.IsWeapon, ES3Type_bool.Instance);
			writer.WriteProperty("Index", option.Index, ES3Type_int.Instance);
			writer.WriteProperty("Items", option.Items, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("_baseKey", option._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var option = (AddEquipToRoleOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					// Nested values are read with the same user-type Instances used on write, so
					// both sides agree on the nested format.
					case "Target_Role":
						option.Target_Role = reader.Read<TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsWeapon":
						option.IsWeapon = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "Index":
						option.Index = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "Items":
						option.Items = reader.Read<NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "_baseKey":
						option._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// On a new object, Target_Role starts as TargetData.Current, IsWeapon as false and Index
		/// as 0. Any property missing from the data keeps that starting value.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var option = new AddEquipToRoleOption();
			ReadObject<T>(reader, option);
			return option;
		}
	}

	public class ES3UserType_GamePlayEvent_Drop_AddEquipToRoleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddEquipToRoleOptionArray() : base(typeof(AddEquipToRoleOption[]), ES3UserType_GamePlayEvent_Drop_AddEquipToRoleOption.Instance)
		{
			Instance = this;
		}
	}
}
