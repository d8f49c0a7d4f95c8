/*
 * Saves and loads GamePlayEvent.WorkShopExtra.FollowTargetOption objects for Easy Save 3. The
 * properties are a stop flag, two TargetData targets, a fixed-offset flag, a Vector2 offset and a
 * _baseKey string. Both targets go through the TargetData user type serializer, and the offset
 * goes through ES3Type_Vector2. Reading dispatches on each stored name, so the order in the data
 * is free and unknown names are skipped. An array type reuses this serializer through its static
 * Instance.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("StopFollow", "MoveData", "FollowData", "UseFixedOffest", "Offest", "_baseKey")]
	public class ES3UserType_GamePlayEvent_WorkShopExtra_FollowTargetOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_WorkShopExtra_FollowTargetOption() : base(typeof(GamePlayEvent.WorkShopExtra.FollowTargetOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.WorkShopExtra.FollowTargetOption)obj;
			
			writer.WriteProperty("StopFollow", instance.StopFollow, ES3Type_bool.Instance);
			// MoveData and FollowData share the TargetData serializer but are separate properties,
			// so each is stored and restored on its own.
			writer.WriteProperty("MoveData", instance.MoveData, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("FollowData", instance.FollowData, ES3UserType_GamePlayEvent_TargetData.Instance);
			// UseFixedOffest and Offest are stored independently. Nothing here ties the offset's
			// value to the flag.
			writer.WriteProperty("UseFixedOffest", instance.UseFixedOffest, ES3Type_bool.Instance);
			// The key string "Offest" must match the case label exactly. Changing its spelling in
			// only one place would leave the offset out of loaded data.
			writer.WriteProperty("Offest", instance.Offest, ES3Type_Vector2.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.WorkShopExtra.FollowTargetOption)obj;
			// Fields whose names are absent from the data keep the values set by the parameterless
			// constructor.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "StopFollow":
						instance.StopFollow = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MoveData":
						instance.MoveData = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "FollowData":
						instance.FollowData = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "UseFixedOffest":
						instance.UseFixedOffest = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Offest":
						// The Vector2 is read with the same ES3Type_Vector2 serializer used for
						// writing, so both directions agree on its layout.
						instance.Offest = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates the object, then fills it with the overload above so both read paths share one
		/// switch.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.WorkShopExtra.FollowTargetOption();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_WorkShopExtra_FollowTargetOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from the element serializer's current Instance, which must already be set for the
		/// array type to have an element serializer.
		/// </summary>
		public ES3UserType_GamePlayEvent_WorkShopExtra_FollowTargetOptionArray() : base(typeof(GamePlayEvent.WorkShopExtra.FollowTargetOption[]), ES3UserType_GamePlayEvent_WorkShopExtra_FollowTargetOption.Instance)
		{
			Instance = this;
		}
	}
}
