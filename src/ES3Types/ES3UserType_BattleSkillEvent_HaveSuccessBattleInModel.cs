/*
 * Saves and loads BattleSkillEvent.HaveSuccessBattleInModel through Easy Save, persisting only its
 * int Id.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Id"})]
	public class ES3UserType_BattleSkillEvent_HaveSuccessBattleInModel : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_HaveSuccessBattleInModel() : base(typeof(BattleSkillEvent.HaveSuccessBattleInModel)){ Instance = this; priority = 1; }

		// Only Id is written here, as a named int property.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.HaveSuccessBattleInModel)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.HaveSuccessBattleInModel)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Any other property name is skipped rather than assigned, so extra data does
					// not stop the loop.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a new object and fills it through the other overload; an absent Id leaves
		// whatever the constructor set.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.HaveSuccessBattleInModel();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_HaveSuccessBattleInModelArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// Builds the array serializer on the element's static Instance, which has to be set first.
		/// </summary>
		public ES3UserType_BattleSkillEvent_HaveSuccessBattleInModelArray() : base(typeof(BattleSkillEvent.HaveSuccessBattleInModel[]), ES3UserType_BattleSkillEvent_HaveSuccessBattleInModel.Instance)
		{
			Instance = this;
		}
	}
}
