/*
 * Saves and restores ItemTagConfig.SelectItemActionData, a pair made of an item and its action
 * data, through two named properties. Each property is written and read with its own generated
 * user type. Unknown keys are skipped on load, and the array type reuses the static element
 * serializer.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Item", "ActionData"})]
	public class ES3UserType_GamePlayTag_SelectItemActionData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayTag_SelectItemActionData() : base(typeof(GamePlayTag.ItemTagConfig.SelectItemActionData)){Instance = this;priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayTag.ItemTagConfig.SelectItemActionData)obj;
			
			// Both fields are nested objects, encoded by the MOD_Dynamic_Item and
			// UseItemActionData user types through their static Instance fields.
			writer.WriteProperty("Item", instance.Item, ES3UserType_MOD_Dynamic_Item.Instance);
			writer.WriteProperty("ActionData", instance.ActionData, ES3UserType_GamePlayTag_UseItemActionData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayTag.ItemTagConfig.SelectItemActionData)obj;
			// A key absent from the data leaves that field at its current value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Item":
						instance.Item = reader.Read<MOD_Dynamic_Item>(ES3UserType_MOD_Dynamic_Item.Instance);
						break;
					case "ActionData":
						instance.ActionData = reader.Read<GamePlayTag.ItemTagConfig.UseItemActionData>(ES3UserType_GamePlayTag_UseItemActionData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayTag.ItemTagConfig.SelectItemActionData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayTag_SelectItemActionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_GamePlayTag_SelectItemActionData.Instance at construction, so the
		/// element type must already be built for a non-null element serializer.
		/// </summary>
		public ES3UserType_GamePlayTag_SelectItemActionDataArray() : base(typeof(GamePlayTag.ItemTagConfig.SelectItemActionData[]), ES3UserType_GamePlayTag_SelectItemActionData.Instance)
		{
			Instance = this;
		}
	}
}
