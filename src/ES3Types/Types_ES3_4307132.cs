/*
 * Serialises a RoleModel component with Easy Save 3. Its data lists and Speaker string are written
 * as values. The collider, sprite renderers, transforms, animators and effect list it points to
 * are written as references, or as a list of GameObjects for the effects. Because the class
 * derives from ES3ComponentType, there is no overload that creates an instance. ReadComponent only
 * fills a RoleModel that already exists. The array type reuses this type for each element.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"MoveStates", "Speaker", "PointPosDatas", "HeadIcons", "DeathOpts", "Collider", "SpriteRender", "ShadowSprite", "ExtendPoint", "Scale", "SpriteAnim", "Anim", "Trans_Head", "Trans_Center", "Trans_Base", "Trans_Front", "Trans_Back", "FxList", "serializationData"})]
	public class ES3UserType_RoleModel : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleModel() : base(typeof(global::RoleModel)){ Instance = this; priority = 1;}
		
		
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::RoleModel)obj;
			
			// The lists are written by value, through types looked up by their closed generic
			// type.
			writer.WriteProperty("MoveStates", instance.MoveStates, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RoleMoveStateData>)));
			writer.WriteProperty("Speaker", instance.Speaker, ES3Type_string.Instance);
			writer.WriteProperty("PointPosDatas", instance.PointPosDatas, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::HangingPointData>)));
			writer.WriteProperty("HeadIcons", instance.HeadIcons, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::HeadIconData>)));
			writer.WriteProperty("DeathOpts", instance.DeathOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			// WritePropertyByRef stores a reference ID for the Unity object instead of its state.
			// Loading restores the link only and does not rebuild the collider, renderers or
			// transforms from this data.
			writer.WritePropertyByRef("Collider", instance.Collider);
			writer.WritePropertyByRef("SpriteRender", instance.SpriteRender);
			writer.WritePropertyByRef("ShadowSprite", instance.ShadowSprite);
			writer.WritePropertyByRef("ExtendPoint", instance.ExtendPoint);
			writer.WritePropertyByRef("Scale", instance.Scale);
			writer.WritePropertyByRef("SpriteAnim", instance.SpriteAnim);
			writer.WritePropertyByRef("Anim", instance.Anim);
			writer.WritePropertyByRef("Trans_Head", instance.Trans_Head);
			writer.WritePropertyByRef("Trans_Center", instance.Trans_Center);
			writer.WritePropertyByRef("Trans_Base", instance.Trans_Base);
			writer.WritePropertyByRef("Trans_Front", instance.Trans_Front);
			writer.WritePropertyByRef("Trans_Back", instance.Trans_Back);
			// FxList is a List<GameObject> written through the type manager, not through
			// WritePropertyByRef like the single fields above it.
			writer.WriteProperty("FxList", instance.FxList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.GameObject>)));
		}

		// Called with an existing RoleModel. Each recognised name replaces one field, and names
		// that have no case here are skipped.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::RoleModel)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "MoveStates":
						instance.MoveStates = reader.Read<System.Collections.Generic.List<global::RoleMoveStateData>>();
						break;
					case "Speaker":
						instance.Speaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "PointPosDatas":
						instance.PointPosDatas = reader.Read<System.Collections.Generic.List<global::HangingPointData>>();
						break;
					case "HeadIcons":
						instance.HeadIcons = reader.Read<System.Collections.Generic.List<global::HeadIconData>>();
						break;
					case "DeathOpts":
						instance.DeathOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "Collider":
						// Each read passes the ES3Type for the field's component type, which the
						// reader uses to turn the stored reference back into an object.
						instance.Collider = reader.Read<UnityEngine.BoxCollider>(ES3Type_BoxCollider.Instance);
						break;
					case "SpriteRender":
						// SpriteRenderer has no ES3Type field named here, so its type is looked up
						// through ES3TypeMgr for both renderer fields.
						instance.SpriteRender = reader.Read<UnityEngine.SpriteRenderer>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(UnityEngine.SpriteRenderer)));
						break;
					case "ShadowSprite":
						instance.ShadowSprite = reader.Read<UnityEngine.SpriteRenderer>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(UnityEngine.SpriteRenderer)));
						break;
					case "ExtendPoint":
						instance.ExtendPoint = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "Scale":
						instance.Scale = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "SpriteAnim":
						// PlaySpriteAnimation and Animator are read through ES3UserType instances,
						// which must already be constructed when this runs.
						instance.SpriteAnim = reader.Read<global::PlaySpriteAnimation>(ES3UserType_PlaySpriteAnimation.Instance);
						break;
					case "Anim":
						instance.Anim = reader.Read<UnityEngine.Animator>(ES3UserType_Animator.Instance);
						break;
					case "Trans_Head":
						instance.Trans_Head = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "Trans_Center":
						instance.Trans_Center = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "Trans_Base":
						instance.Trans_Base = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "Trans_Front":
						instance.Trans_Front = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "Trans_Back":
						instance.Trans_Back = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "FxList":
						// The whole list is replaced by the one read from the data, not merged
						// into the existing FxList.
						instance.FxList = reader.Read<System.Collections.Generic.List<UnityEngine.GameObject>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

	}


	/// <summary>
	/// This type lets RoleModel[] be saved. The element type is taken from
	/// ES3UserType_RoleModel.Instance when this constructor runs.
	/// </summary>
	public class ES3UserType_RoleModelArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoleModelArray() : base(typeof(global::RoleModel[]), ES3UserType_RoleModel.Instance)
		{
			Instance = this;
		}
	}
}
