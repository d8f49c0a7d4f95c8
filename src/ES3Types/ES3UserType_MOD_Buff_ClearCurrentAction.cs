/*
 * Gives Easy Save 3 a way to write MOD.Buff_ClearCurrentAction as its one string property,
 * SourceKey, and to rebuild it from saved data. The second class handles arrays.
 */
using UnityEngine;
using System;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SourceKey")]
	public class ES3UserType_MOD_Buff_ClearCurrentAction : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_ClearCurrentAction() : base(typeof(MOD.Buff_ClearCurrentAction))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ClearCurrentAction)obj;
			
			// Members other than SourceKey are not saved, and on load they come back as the
			// constructor leaves them.
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ClearCurrentAction)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown names are skipped, so a save with extra properties still loads.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_ClearCurrentAction();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ClearCurrentActionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Must be constructed after the element handler, whose Instance it passes to its base.
		/// </summary>
		public ES3UserType_MOD_Buff_ClearCurrentActionArray() : base(typeof(MOD.Buff_ClearCurrentAction[]), ES3UserType_MOD_Buff_ClearCurrentAction.Instance)
		{
			Instance = this;
		}
	}
}
