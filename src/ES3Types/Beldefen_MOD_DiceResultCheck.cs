/*
 * Saves MOD.DiceResultCheck in Easy Save 3 format; its one stored member is CheckResult, a list of
 * EDiceResult values. The writer looks up the list serializer through ES3TypeMgr, and the reader
 * infers it from the generic List<EDiceResult> argument.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckResult")]
	public class ES3UserType_MOD_DiceResultCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DiceResultCheck() : base(typeof(MOD.DiceResultCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DiceResultCheck)obj;
			writer.WriteProperty("CheckResult", instance.CheckResult, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<EDiceResult>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DiceResultCheck)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckResult":
						instance.CheckResult= reader.Read<System.Collections.Generic.List<EDiceResult>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new DiceResultCheck is created and filled. If the data has no CheckResult key, the
			// list stays as the constructor left it.
			var instance = new MOD.DiceResultCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_DiceResultCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DiceResultCheckArray() : base(typeof(MOD.DiceResultCheck[]), ES3UserType_MOD_DiceResultCheck.Instance)
		{
			Instance = this;
		}
	}
}
