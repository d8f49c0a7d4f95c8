using System;
using System.Collections.Generic;
using MOD;
using UnityEngine;

namespace MOD
{
    public class BattleRandomEvent_SelfValueCheck : BattleRandomEventBaseCheck
    {
        public List<BattleSkillEvent.SelfValueCheck.SelfValueCheckData> ValueCheckList =
            new List<BattleSkillEvent.SelfValueCheck.SelfValueCheckData>();

        public int Id;
    }
}
    
#if MOD_OP
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("ValueCheckList", "Id")]
	public class ES3UserType_MOD_BattleRandomEvent_SelfValueCheck : ES3ObjectType
	{
		public static ES3Type Instance;
        public ES3UserType_MOD_BattleRandomEvent_SelfValueCheck() : base(typeof(BattleRandomEvent_SelfValueCheck)) { Instance = this; priority=1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleRandomEvent_SelfValueCheck)obj;
            
			writer.WriteProperty("ValueCheckList", instance.ValueCheckList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.SelfValueCheck.SelfValueCheckData>)));
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleRandomEvent_SelfValueCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "ValueCheckList":
                        instance.ValueCheckList = reader.Read<System.Collections.Generic.List<BattleSkillEvent.SelfValueCheck.SelfValueCheckData>>();
						break;
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleRandomEvent_SelfValueCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BattleRandomEvent_SelfValueCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

        public ES3UserType_MOD_BattleRandomEvent_SelfValueCheckArray() : base(typeof(BattleRandomEvent_SelfValueCheck[]), ES3UserType_MOD_BattleRandomEvent_SelfValueCheck.Instance)
		{
			Instance = this;
		}
	}
}
#endif
