/*
 * Saves and loads FXSilkAnim components through the Easy Save 3 type system. WriteComponent stores
 * the component's fields as named properties. ReadComponent walks whatever keys the reader finds
 * and assigns each one to the matching field on a component that already exists. The array type
 * below uses this type's static Instance as its element serializer, so this constructor has to run
 * before the array type's constructor.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing the class.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Pool", "InitNum", "StartY", "EndY", "Interval", "MoveDir", "MoveSpeed", "IsPause", "DelayTime", "_cacheElements", "_isDelay", "serializationData"})]
	public class ES3UserType_FXSilkAnim : ES3ComponentType
	{
		// The constructor assigns this field, and the array type's constructor below reads it.
		public static ES3Type Instance;

		public ES3UserType_FXSilkAnim() : base(typeof(FXSilkAnim))
		{ 
			Instance = this;
			priority = 1;
		}

		// Pool is stored by reference rather than by value. The other fields go through the
		// serializer for their field type, and the list's serializer is looked up from the type
		// manager on each call.
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (FXSilkAnim)obj;
			writer.WritePropertyByRef("Pool", instance.Pool);
			writer.WriteProperty("InitNum", instance.InitNum, ES3Type_int.Instance);
			writer.WriteProperty("StartY", instance.StartY, ES3Type_float.Instance);
			writer.WriteProperty("EndY", instance.EndY, ES3Type_float.Instance);
			writer.WriteProperty("Interval", instance.Interval, ES3Type_float.Instance);
			writer.WriteProperty("MoveDir", instance.MoveDir, ES3Type_enum.Instance);
			writer.WriteProperty("MoveSpeed", instance.MoveSpeed, ES3Type_float.Instance);
			writer.WriteProperty("IsPause", instance.IsPause, ES3Type_bool.Instance);
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
			writer.WriteProperty("_cacheElements", instance._cacheElements, ES3TypeMgr.GetES3Type(typeof(List<GameObject>)));
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (FXSilkAnim)obj;
			// Keys are matched by name, so write order does not matter. A key that is absent from
			// the data leaves that field as it was on the component.
			foreach(string key in reader.Properties)
			{
				switch(key)
				{
					
					case "Pool":
						instance.Pool = reader.Read<FastPrefabPool>(ES3UserType_FastPrefabPool.Instance);
						break;
					case "InitNum":
						instance.InitNum = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "StartY":
						instance.StartY = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "EndY":
						instance.EndY = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Interval":
						instance.Interval = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "MoveDir":
						instance.MoveDir = reader.Read<FXSilkAnim.EMoveDir>(ES3Type_enum.Instance);
						break;
					case "MoveSpeed":
						instance.MoveSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsPause":
						instance.IsPause = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DelayTime":
						instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "_cacheElements":
						// No serializer is passed here, so the reader resolves one from the
						// List<GameObject> type argument.
						instance._cacheElements = reader.Read<System.Collections.Generic.List<UnityEngine.GameObject>>();
						break;
					default:
						// The value of an unrecognised key is still consumed, which keeps the
						// reader positioned on the next key.
						reader.Skip();
						break;
				}
			}
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_FXSilkAnimArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_FXSilkAnimArray() : base(typeof(FXSilkAnim[]), ES3UserType_FXSilkAnim.Instance)
		{
			Instance = this;
		}
	}
}
