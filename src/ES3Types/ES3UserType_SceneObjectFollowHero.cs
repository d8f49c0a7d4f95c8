/*
 * An Easy Save 3 type for the SceneObjectFollowHero component. It saves the Target_Role target
 * data and two enum fields, CurrentType and Type. Reading assigns each stored property by key onto
 * the existing component and skips any other key, so a property that is absent keeps its current
 * value.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Role", "CurrentType", "Type", "_targetRole", "serializationData")]
	public class ES3UserType_SceneObjectFollowHero : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SceneObjectFollowHero() : base(typeof(global::SceneObjectFollowHero)){Instance = this; priority = 1;}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
            var instance = (global::SceneObjectFollowHero)obj;
            
			// Target_Role uses the shared Instance of the GamePlayEvent.TargetData user type for
			// both writing and reading.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Both enums go through the generic enum serializer. The read cases supply the
			// concrete enum types: FollowType, nested in this component, and ERolePointType.
			writer.WriteProperty("CurrentType", instance.CurrentType, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SceneObjectFollowHero)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "CurrentType":
						instance.CurrentType = reader.Read<global::SceneObjectFollowHero.FollowType>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<global::ERolePointType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_SceneObjectFollowHeroArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SceneObjectFollowHeroArray() : base(typeof(global::SceneObjectFollowHero[]), ES3UserType_SceneObjectFollowHero.Instance)
		{
			Instance = this;
		}
	}
}
