/*
 * Saves and restores Buff_InSceneCheck, whose only stored state is the IsInBattle flag. A loaded
 * object starts from its parameterless constructor. A save without IsInBattle therefore leaves the
 * flag at whatever that constructor sets, and any other stored name is skipped.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"IsInBattle"})]
	public class ES3UserType_MOD_Buff_InSceneCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_InSceneCheck() : base(typeof(MOD.Buff_InSceneCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_InSceneCheck)obj;
			
			writer.WriteProperty("IsInBattle", instance.IsInBattle, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_InSceneCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsInBattle":
						instance.IsInBattle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Skipping keeps the reader aligned on the next property name when the
						// save holds a key this class does not read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_InSceneCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_InSceneCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_InSceneCheckArray() : base(typeof(MOD.Buff_InSceneCheck[]), ES3UserType_MOD_Buff_InSceneCheck.Instance)
		{
			Instance = this;
		}
	}
}
