/*
 * An Easy Save 3 type for the SceneObjectFollowNode component. It saves the follow-mode enum and
 * the target Transform. CurrentType is written as a value through the enum serializer. Target is
 * written by reference and read back with the Transform serializer. Any other stored key is
 * skipped, leaving that field unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CurrentType", "Target", "serializationData")]
	public class ES3UserType_SceneObjectFollowNode : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SceneObjectFollowNode() : base(typeof(global::SceneObjectFollowNode)){Instance = this; priority = 1;}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
            var instance = (global::SceneObjectFollowNode)obj;
            
			writer.WriteProperty("CurrentType", instance.CurrentType, ES3Type_enum.Instance);
			// Target is passed with no serializer, so it is stored as a reference, not as the
			// Transform's own data.
			writer.WritePropertyByRef("Target", instance.Target);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SceneObjectFollowNode)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CurrentType":
						instance.CurrentType = reader.Read<global::SceneObjectFollowNode.FollowType>(ES3Type_enum.Instance);
						break;
					case "Target":
						instance.Target = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_SceneObjectFollowNodeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type must be constructed before this array type, because its Instance is
		/// read here.
		/// </summary>
		public ES3UserType_SceneObjectFollowNodeArray() : base(typeof(global::SceneObjectFollowNode[]), ES3UserType_SceneObjectFollowNode.Instance)
		{
			Instance = this;
		}
	}
}
