/*
 * Round-trips Initiative_RoomEnemyPursueCheck through Easy Save 3 using two named entries: the int
 * Id and the private _baseKey. Writing emits both entries. Reading switches on each stored name
 * and skips any it does not recognise. The element handler is shared with the array handler below.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// The int Id and the inherited _baseKey are persisted. A file lacking Id leaves Id at the new
	/// instance's default value.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id", "_baseKey")]
	public class ES3UserType_Initiative_RoomEnemyPursueCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_RoomEnemyPursueCheck() : base(typeof(Initiative_RoomEnemyPursueCheck)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_RoomEnemyPursueCheck)obj;
			
			// Id is written with the int handler, and the read case uses the same one.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_RoomEnemyPursueCheck)obj;
			// Each stored name is handled once as it is met, so a name that appears twice ends
			// with its last value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new Initiative_RoomEnemyPursueCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_RoomEnemyPursueCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element handler's Instance at construction, so that handler must be created
		/// first.
		/// </summary>
		public ES3UserType_Initiative_RoomEnemyPursueCheckArray() : base(typeof(Initiative_RoomEnemyPursueCheck[]), ES3UserType_Initiative_RoomEnemyPursueCheck.Instance)
		{
			Instance = this;
		}
	}
}
