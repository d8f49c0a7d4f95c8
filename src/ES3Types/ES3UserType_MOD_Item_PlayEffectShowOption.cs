/*
 * Saves and loads MOD.Item_PlayEffectShowOption through Easy Save 3 as five named properties.
 * WriteObject sends each member to the serialiser for its type. The two-argument ReadObject fills
 * an existing object from whatever properties the reader holds. The one-argument ReadObject builds
 * a fresh object and delegates to it. The array type wraps the element type's static Instance, so
 * the element serialiser must be constructed first.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"UseCommonEffect", "CommonEffectId", "EffectShow", "UnblockThread", "SourceKey"})]
	public class ES3UserType_MOD_Item_PlayEffectShowOption : ES3ObjectType
	{
		// The constructor sets this, so it holds the most recently built serialiser. Other ES3
		// types read it to handle nested or array values.
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_PlayEffectShowOption() : base(typeof(MOD.Item_PlayEffectShowOption)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_PlayEffectShowOption)obj;
			
			writer.WriteProperty("UseCommonEffect", instance.UseCommonEffect, ES3Type_bool.Instance);
			writer.WriteProperty("CommonEffectId", instance.CommonEffectId, ES3Type_int.Instance);
			// Uses ES3UserType_MOD_EffectShowData.Instance directly. If that serialiser has not
			// been constructed yet, the static field is still null and null is passed here.
			writer.WriteProperty("EffectShow", instance.EffectShow, ES3UserType_MOD_EffectShowData.Instance);
			writer.WriteProperty("UnblockThread", instance.UnblockThread, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_PlayEffectShowOption)obj;
			// Only properties present in the data are visited, so any member absent from it keeps
			// the value it already had. Unknown names fall to the default branch, where Skip
			// consumes their value so the next name lines up.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "UseCommonEffect":
						instance.UseCommonEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CommonEffectId":
						instance.CommonEffectId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "EffectShow":
						instance.EffectShow = reader.Read<MOD.EffectShowData>(ES3UserType_MOD_EffectShowData.Instance);
						break;
					case "UnblockThread":
						instance.UnblockThread = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_PlayEffectShowOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_PlayEffectShowOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_PlayEffectShowOptionArray() : base(typeof(MOD.Item_PlayEffectShowOption[]), ES3UserType_MOD_Item_PlayEffectShowOption.Instance)
		{
			Instance = this;
		}
	}
}
