/*
 * Converts a PlayHudData to and from Easy Save 3 data as two named properties. HudOption is a
 * BattleSkillEvent.ShowHUDTextOption delegated to its own user type, and DelayTime is a float.
 * Reading matches names in any order, and an array wrapper reuses the element serializer.
 */
using UnityEngine;
using ES3Types;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"HudOption","DelayTime"})]
	public class ES3UserType_MOD_PlayHudData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_PlayHudData() : base(typeof(PlayHudData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (PlayHudData)obj;
			
			// HudOption goes through the shared ES3UserType_BattleSkillEvent_ShowHUDTextOption
			// instance, which must already be constructed when a PlayHudData is written.
			writer.WriteProperty("HudOption", instance.HudOption, ES3UserType_BattleSkillEvent_ShowHUDTextOption.Instance);
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (PlayHudData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "HudOption":	
						// Uses the same nested serializer as the write, so the stored option
						// layout round-trips.
						instance.HudOption = reader.Read<BattleSkillEvent.ShowHUDTextOption>(ES3UserType_BattleSkillEvent_ShowHUDTextOption.Instance);
						break;
					case "DelayTime":
						instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						// Unknown names are skipped and leave the fields unchanged.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new PlayHudData is filled in place; fields missing from the data keep their
			// defaults.
			var instance = new PlayHudData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_PlayHudDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element Instance is read once here, so the element serializer must be registered
		/// before this array type.
		/// </summary>
		public ES3UserType_MOD_PlayHudDataArray() : base(typeof(PlayHudData[]), ES3UserType_MOD_PlayHudData.Instance)
		{
			Instance = this;
		}
	}
}
