/*
 * Lets Easy Save 3 store BattleSkillEvent.DialogOption, which holds nested dialog box data and an
 * IsCloseHead flag, plus arrays of it. The dialog data is passed to its own user type, so its
 * properties are nested inside this object's DialogData property.
 */
using System;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"DialogData","IsCloseHead"})]
	public class ES3UserType_BattleSkillEvent_DialogOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_DialogOption():base(typeof(BattleSkillEvent.DialogOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.DialogOption)obj;
			
			// Uses the shared Instance of the GamePlayEvent.TimeLine.DialogBoxData user type,
			// which must already be constructed.
			writer.WriteProperty("DialogData", instance.DialogData, ES3UserType_GamePlayEvent_TimeLine_DialogBoxData.Instance);
			writer.WriteProperty("IsCloseHead", instance.IsCloseHead, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.DialogOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DialogData":
						instance.DialogData = reader.Read<GamePlayEvent.TimeLine.DialogBoxData>(ES3UserType_GamePlayEvent_TimeLine_DialogBoxData.Instance);
						break;
					case "IsCloseHead":
						instance.IsCloseHead = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						// Unknown property names are skipped so the loop can continue with the
						// next one.
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.DialogOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_DialogOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from the element serializer's Instance at construction time.
		/// </summary>
		public ES3UserType_BattleSkillEvent_DialogOptionArray() : base(typeof(BattleSkillEvent.DialogOption[]), ES3UserType_BattleSkillEvent_DialogOption.Instance)
		{
			Instance = this;
		}
	}
}
