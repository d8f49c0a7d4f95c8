/*
 * An Easy Save 3 type for SceneItemRecordData. It stores the integer Index and the IsActive flag,
 * and restores them by key onto an existing or newly created instance. Unknown stored keys are
 * skipped. A missing Index or IsActive leaves that field at its current value, or at the
 * constructor default.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Index", "IsActive")]
	public class ES3UserType_SceneItemRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SceneItemRecordData() : base(typeof(global::SceneItemRecordData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (global::SceneItemRecordData)obj;
            
			// The keys "Index" and "IsActive" must match the read cases exactly, otherwise the
			// value is skipped on load.
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			writer.WriteProperty("IsActive", instance.IsActive, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SceneItemRecordData)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Index":
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsActive":
						instance.IsActive = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Builds a new SceneItemRecordData and fills it through the populating overload above.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::SceneItemRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_SceneItemRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance is read here, so that type must be constructed first.
		/// </summary>
		public ES3UserType_SceneItemRecordDataArray() : base(typeof(global::SceneItemRecordData[]), ES3UserType_SceneItemRecordData.Instance)
		{
			Instance = this;
		}
	}
}
