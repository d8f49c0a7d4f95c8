/*
 * Saves and loads Buff_OpenUpEffectOption as the CheckCurModule flag and SourceKey. WriteObject
 * stores both under fixed names. The two ReadObject overloads either fill a given object or build
 * one first, and both go through the same name switch.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"CheckCurModule","SourceKey"})]
	public class ES3UserType_MOD_Buff_OpenUpEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_OpenUpEffectOption() : base(typeof(MOD.Buff_OpenUpEffectOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_OpenUpEffectOption)obj;
			
			writer.WriteProperty("CheckCurModule", instance.CheckCurModule, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_OpenUpEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// A stored CheckCurModule replaces whatever the target object held; if the
					// name appears twice, the later value wins.
					case "CheckCurModule":
						instance.CheckCurModule = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_OpenUpEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_OpenUpEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Arrays reuse the element serializer captured here, so it must be built before this one.
		/// </summary>
		public ES3UserType_MOD_Buff_OpenUpEffectOptionArray() : base(typeof(MOD.Buff_OpenUpEffectOption[]), ES3UserType_MOD_Buff_OpenUpEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
