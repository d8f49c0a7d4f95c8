/*
 * Persists MOD.TraitEvent.RemoveBuffOption for Easy Save 3 by storing its single int field,
 * BuffId, and reading it back by name. It also provides an array type for arrays of these options.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("BuffId")]
	public class ES3UserType_MOD_TraitEvent_RemoveBuffOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_RemoveBuffOption() : base(typeof(MOD.TraitEvent.RemoveBuffOption))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.RemoveBuffOption)obj;
			
			// BuffId is written as a raw int. Nothing here checks that it refers to an existing
			// buff.
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.RemoveBuffOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Any property other than BuffId is skipped, and BuffId keeps its constructor
					// value if it is missing.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.RemoveBuffOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_RemoveBuffOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type is taken from RemoveBuffOption's static Instance, which must be
		/// constructed first.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_RemoveBuffOptionArray() : base(typeof(MOD.TraitEvent.RemoveBuffOption[]), ES3UserType_MOD_TraitEvent_RemoveBuffOption.Instance)
		{
			Instance = this;
		}
	}
}
