/*
 * An Easy Save 3 type for the SceneObjectBindComponent component. It saves a list of scene
 * GameObjects, a list of MOD_Data_Node entries and the YogController reference. Each list uses the
 * serializer the type manager resolves for its list type, and the controller is written by
 * reference. Only filling an existing component is overridden here; the component itself comes
 * from the base component type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SceneList", "NodeList", "YogController", "serializationData")]
	public class ES3UserType_SceneObjectBindComponent : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SceneObjectBindComponent() : base(typeof(global::SceneObjectBindComponent)){Instance = this; priority = 1;}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
            var instance = (global::SceneObjectBindComponent)obj;
            
			// Both list serializers are looked up at write time. The matching reads pass no
			// serializer and let the reader resolve the list type.
			writer.WriteProperty("SceneList", instance.SceneList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.GameObject>)));
			writer.WriteProperty("NodeList", instance.NodeList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_Node>)));
			// The controller is written by reference, not as its own fields.
			writer.WritePropertyByRef("YogController", instance.YogController);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SceneObjectBindComponent)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SceneList":
						instance.SceneList = reader.Read<System.Collections.Generic.List<UnityEngine.GameObject>>();
						break;
					case "NodeList":
						instance.NodeList = reader.Read<System.Collections.Generic.List<global::MOD_Data_Node>>();
						break;
					case "YogController":
						// The controller is read with the shared Instance of the
						// YogSwitchCardStateController user type.
						instance.YogController = reader.Read<global::YogSwitchCardStateController>(ES3UserType_YogSwitchCardStateController.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_SceneObjectBindComponentArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SceneObjectBindComponentArray() : base(typeof(global::SceneObjectBindComponent[]), ES3UserType_SceneObjectBindComponent.Instance)
		{
			Instance = this;
		}
	}
}
