/*
 * Serializes ItemEvent.UseBattleSkillCheck for Easy Save 3 as a single int key, SkillId. Reading
 * fills SkillId when the save contains that key and skips every other key. A save without SkillId
 * leaves the field at its constructed value. The array type serializes UseBattleSkillCheck[] and
 * reuses this type's Instance for each element.
 */
using System;
using UnityEngine;
using ES3Types;
using ItemEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SkillId")]
	public class ES3UserType_ItemEvent_UseBattleSkillCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemEvent_UseBattleSkillCheck() : base(typeof(ItemEvent.UseBattleSkillCheck))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemEvent.UseBattleSkillCheck)obj;
			
			writer.WriteProperty("SkillId", instance.SkillId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemEvent.UseBattleSkillCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SkillId":
						instance.SkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// The library calls this when it needs a new object. It constructs one and hands it to the
		/// filling overload, so both load paths run the same key loop.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemEvent.UseBattleSkillCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemEvent_UseBattleSkillCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemEvent_UseBattleSkillCheckArray() : base(typeof(ItemEvent.UseBattleSkillCheck[]), ES3UserType_ItemEvent_UseBattleSkillCheck.Instance)
		{
			Instance = this;
		}
	}
}
