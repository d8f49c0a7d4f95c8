/*
 * Easy Save type for ShopCheckOptonData, which holds a list of branch checks and a list of
 * options, plus an array type. Both lists are written with the list types ES3TypeMgr resolves and
 * are read back whole.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Checks", "options")]
	public class ES3UserType_ShopCheckOptonData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ShopCheckOptonData() : base(typeof(global::ShopCheckOptonData))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ShopCheckOptonData)obj;
			
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseBranchCheck>)));
			writer.WriteProperty("options", instance.options, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ShopCheckOptonData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Checks":
						// Assigns a newly read list, so the object's previous list is replaced
						// rather than added to.
						instance.Checks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
						break;
					case "options":
						instance.options = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Makes a new ShopCheckOptonData and fills it; if a key is absent, that list stays as the
		/// constructor left it.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::ShopCheckOptonData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ShopCheckOptonDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses the element type's Instance, which must be set first.
		/// </summary>
		public ES3UserType_ShopCheckOptonDataArray() : base(typeof(global::ShopCheckOptonData[]), ES3UserType_ShopCheckOptonData.Instance)
		{
			Instance = this;
		}
	}
}
