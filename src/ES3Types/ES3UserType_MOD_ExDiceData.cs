/*
 * Saves and loads MOD.ExDiceData with Easy Save 3 as three named properties. Each property is a
 * DiceParamVariableData keyed by a different enum: explore skill, hero attribute and extra
 * attribute. WriteObject emits them by name. ReadObject fills an existing instance one property at
 * a time, and the parameterless ReadObject overload builds a fresh ExDiceData and hands it to that
 * method. The array serializer reuses the element serializer stored in Instance.
 */
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"ExploreSkill", "HeroAttribute", "ExtraAttribute"})]
    public class ES3UserType_MOD_ExDiceData : ES3ObjectType
    {
        // Assigned by the constructor, so the array serializer below and other code can reach this
        // serializer without a type lookup.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_ExDiceData() : base(typeof(MOD.ExDiceData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.ExDiceData)obj;
            
            // Each closed generic type is resolved through ES3TypeMgr on every write, instead of
            // through a static Instance field.
            writer.WriteProperty("ExploreSkill", instance.ExploreSkill, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.DiceParamVariableData<GamePlayEvent.EExploreSkill>)));
            writer.WriteProperty("HeroAttribute", instance.HeroAttribute, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.DiceParamVariableData<EHeroAttribute>)));
            writer.WriteProperty("ExtraAttribute", instance.ExtraAttribute, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.DiceParamVariableData<ERoleExtraAttribute>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.ExDiceData)obj;
            // Properties are matched by name, so their order in the saved data does not matter. A
            // missing name leaves the field as it was, and an unknown name is skipped, so saves
            // that carry extra properties still load.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "ExploreSkill":
                        instance.ExploreSkill = reader.Read<MOD.DiceParamVariableData<GamePlayEvent.EExploreSkill>>();
                        break;
                    case "HeroAttribute":
                        instance.HeroAttribute = reader.Read<MOD.DiceParamVariableData<EHeroAttribute>>();
                        break;
                    case "ExtraAttribute":
                        instance.ExtraAttribute = reader.Read<MOD.DiceParamVariableData<ERoleExtraAttribute>>();
                        break;
                    default:
                        reader.Skip();
                        break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new MOD.ExDiceData();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_ExDiceDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// ES3UserType_MOD_ExDiceData.Instance is read when this constructor runs. The element
		/// serializer must therefore be constructed first, or the base receives a null element
		/// type.
		/// </summary>
		public ES3UserType_MOD_ExDiceDataArray() : base(typeof(MOD.ExDiceData[]), ES3UserType_MOD_ExDiceData.Instance)
		{
			Instance = this;
		}
	}
}
