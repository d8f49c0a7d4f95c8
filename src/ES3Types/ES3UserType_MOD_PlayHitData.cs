/*
 * Saves and loads a PlayHitData through Easy Save 3 as a single float property, DelayTime, matched
 * by name on read. It has a companion array serializer built on the element type's shared
 * Instance.
 */
using UnityEngine;
using ES3Types;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"DelayTime"})]
	public class ES3UserType_MOD_PlayHitData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_PlayHitData() : base(typeof(PlayHitData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (PlayHitData)obj;
			
			// The float serializer stores the value exactly as a 32-bit single.
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (PlayHitData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DelayTime":
						instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						// Other saved names are skipped, leaving DelayTime at its constructor
						// value when absent.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The fresh object is filled by the overload above.
			var instance = new PlayHitData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_PlayHitDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_MOD_PlayHitData constructed first, or null is captured.
		/// </summary>
		public ES3UserType_MOD_PlayHitDataArray() : base(typeof(PlayHitData[]), ES3UserType_MOD_PlayHitData.Instance)
		{
			Instance = this;
		}
	}
}
