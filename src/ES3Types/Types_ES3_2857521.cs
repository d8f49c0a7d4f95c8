/*
 * Serialises RoleModelData as 24 named Easy Save 3 properties: a model name, animation and state
 * lists, speaker and key strings, flags, a speed, death options, and Vector2 positions and sizes.
 * An array type at the end wraps it. WriteObject passes an explicit ES3Type for every field and
 * uses the type manager only for generic lists. Of the two ReadObject overloads, one fills a given
 * object and the other creates the object first. Loading matches on names, so a stream may hold
 * the properties in any order or leave some out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	/// <summary>
	/// PreserveAttribute keeps Unity's managed code stripping from removing this class from builds.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ModelName", "MoveStates", "Speaker", "HeadIcons", "PointPosDatas", "AnimationList", "DefaultName", "CurrentPlayAnimKey", "IsAwakePlay", "AnimSpeed", "IsRandomNoise", "DeathOpts", "ShadowSize", "ShadowPos", "BackPos", "BasePos", "CenterPos", "FrontPos", "HeadPos", "ModelBoxColiderSize", "ModelBoxColiderCenter", "IsShowPre", "PreAnimName", "EditorSheetKey"})]
	public class ES3UserType_RoleModelData : ES3ObjectType
	{
		// The constructor assigns this field. ES3UserType_RoleModelDataArray reads it in its own
		// constructor, so this type must be built first; otherwise the array type receives null as
		// its element type.
		public static ES3Type Instance = null;

		public ES3UserType_RoleModelData() : base(typeof(global::RoleModelData)){ Instance = this; priority = 1;}
		
		
		// The write order fixes how properties appear in the saved data. ReadObject does not rely
		// on that order.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::RoleModelData)obj;
			
			writer.WriteProperty("ModelName", instance.ModelName, ES3Type_string.Instance);
			writer.WriteProperty("MoveStates", instance.MoveStates, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RoleMoveStateData>)));
			writer.WriteProperty("Speaker", instance.Speaker, ES3Type_string.Instance);
			writer.WriteProperty("HeadIcons", instance.HeadIcons, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::HeadIconData>)));
			writer.WriteProperty("PointPosDatas", instance.PointPosDatas, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::HangingPointData>)));
			// Each list type is looked up by its closed generic type through ES3TypeMgr on every
			// call.
			writer.WriteProperty("AnimationList", instance.AnimationList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::SpriteAnimationData>)));
			writer.WriteProperty("DefaultName", instance.DefaultName, ES3Type_string.Instance);
			writer.WriteProperty("CurrentPlayAnimKey", instance.CurrentPlayAnimKey, ES3Type_string.Instance);
			writer.WriteProperty("IsAwakePlay", instance.IsAwakePlay, ES3Type_bool.Instance);
			writer.WriteProperty("AnimSpeed", instance.AnimSpeed, ES3Type_float.Instance);
			writer.WriteProperty("IsRandomNoise", instance.IsRandomNoise, ES3Type_bool.Instance);
			writer.WriteProperty("DeathOpts", instance.DeathOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			// There are nine Vector2 fields, from ShadowSize through ModelBoxColiderCenter. Each
			// is stored as its own property through the shared ES3Type_Vector2 instance.
			writer.WriteProperty("ShadowSize", instance.ShadowSize, ES3Type_Vector2.Instance);
			writer.WriteProperty("ShadowPos", instance.ShadowPos, ES3Type_Vector2.Instance);
			writer.WriteProperty("BackPos", instance.BackPos, ES3Type_Vector2.Instance);
			writer.WriteProperty("BasePos", instance.BasePos, ES3Type_Vector2.Instance);
			writer.WriteProperty("CenterPos", instance.CenterPos, ES3Type_Vector2.Instance);
			writer.WriteProperty("FrontPos", instance.FrontPos, ES3Type_Vector2.Instance);
			writer.WriteProperty("HeadPos", instance.HeadPos, ES3Type_Vector2.Instance);
			writer.WriteProperty("ModelBoxColiderSize", instance.ModelBoxColiderSize, ES3Type_Vector2.Instance);
			writer.WriteProperty("ModelBoxColiderCenter", instance.ModelBoxColiderCenter, ES3Type_Vector2.Instance);
			writer.WriteProperty("IsShowPre", instance.IsShowPre, ES3Type_bool.Instance);
			writer.WriteProperty("PreAnimName", instance.PreAnimName, ES3Type_string.Instance);
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		// This overload fills an object that already exists, so only properties present in the
		// data change. For example, data holding just ModelName and AnimSpeed leaves MoveStates
		// and every position untouched.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::RoleModelData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModelName":
						instance.ModelName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "MoveStates":
						// The list reads pass no ES3Type, which leaves the reader to resolve the
						// List type itself.
						instance.MoveStates = reader.Read<System.Collections.Generic.List<global::RoleMoveStateData>>();
						break;
					case "Speaker":
						instance.Speaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "HeadIcons":
						instance.HeadIcons = reader.Read<System.Collections.Generic.List<global::HeadIconData>>();
						break;
					case "PointPosDatas":
						instance.PointPosDatas = reader.Read<System.Collections.Generic.List<global::HangingPointData>>();
						break;
					case "AnimationList":
						instance.AnimationList = reader.Read<System.Collections.Generic.List<global::SpriteAnimationData>>();
						break;
					case "DefaultName":
						instance.DefaultName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CurrentPlayAnimKey":
						instance.CurrentPlayAnimKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsAwakePlay":
						instance.IsAwakePlay = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AnimSpeed":
						// AnimSpeed is read as System.Single, matching the float written through
						// ES3Type_float.
						instance.AnimSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsRandomNoise":
						instance.IsRandomNoise = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DeathOpts":
						instance.DeathOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "ShadowSize":
						instance.ShadowSize = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "ShadowPos":
						instance.ShadowPos = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "BackPos":
						instance.BackPos = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "BasePos":
						instance.BasePos = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "CenterPos":
						instance.CenterPos = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "FrontPos":
						instance.FrontPos = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "HeadPos":
						instance.HeadPos = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "ModelBoxColiderSize":
						instance.ModelBoxColiderSize = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "ModelBoxColiderCenter":
						instance.ModelBoxColiderCenter = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "IsShowPre":
						instance.IsShowPre = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "PreAnimName":
						instance.PreAnimName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Names with no case are skipped, so extra properties in the data do not
						// stop the rest from loading.
						reader.Skip();
						break;
				}
			}
		}
		
		// This overload builds a RoleModelData with its parameterless constructor and fills it
		// through the overload above. Any omitted property keeps the constructor's value.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::RoleModelData();
			ReadObject<T>(reader, instance);
			return instance;
		}

        

    
	}


	/// <summary>
	/// This type lets RoleModelData[] be saved. Each element goes to the element type taken from
	/// ES3UserType_RoleModelData.Instance at construction.
	/// </summary>
	public class ES3UserType_RoleModelDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoleModelDataArray() : base(typeof(global::RoleModelData[]), ES3UserType_RoleModelData.Instance)
		{
			Instance = this;
		}
	}
}
