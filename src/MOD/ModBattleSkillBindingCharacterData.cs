using System;
using MOD;

namespace MOD
{
    public class BattleSkillBindingCharacterData
    {
        public bool IsPartner;
        public int CharacterId;
        public int PartnerId;
    }
}
    
#if MOD_OP
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("IsPartner", "CharacterId", "PartnerId")]
    public class ES3UserType_MOD_BattleSkillBindingCharacterData : ES3ObjectType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleSkillBindingCharacterData() : base(typeof(BattleSkillBindingCharacterData)) { Instance = this; priority=1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillBindingCharacterData)obj;
            writer.WriteProperty("IsPartner", instance.IsPartner, ES3Type_bool.Instance);
            writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
            writer.WriteProperty("PartnerId", instance.PartnerId, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillBindingCharacterData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "IsPartner":
                        instance.IsPartner = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CharacterId":
                        instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "PartnerId":
                        instance.PartnerId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillBindingCharacterData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_BattleSkillBindingCharacterDataArray : ES3ArrayType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleSkillBindingCharacterDataArray() : base(typeof(BattleSkillBindingCharacterData[]), ES3UserType_MOD_BattleSkillBindingCharacterData.Instance) { Instance = this; }
    }
}
#endif
