/*
 * Persists Buff_LightBuff as two ints, DamageValue and EnemyId, plus the SourceKey string.
 * WriteObject emits all three by name. Loading creates the object with its parameterless
 * constructor and assigns only the names found in the stream.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"DamageValue","EnemyId","SourceKey"})]
	public class ES3UserType_MOD_Buff_LightBuff : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_LightBuff() : base(typeof(MOD.Buff_LightBuff)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_LightBuff)obj;
			
			writer.WriteProperty("DamageValue", instance.DamageValue, ES3Type_int.Instance);
			writer.WriteProperty("EnemyId", instance.EnemyId, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_LightBuff)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// DamageValue and EnemyId are both ints read with the same int serializer.
					// Only the key tells them apart, so the names must not be swapped between the
					// write and read sides.
					case "DamageValue":
						instance.DamageValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "EnemyId":
						instance.EnemyId = reader.Read<System.Int32>(ES3Type_int.Instance);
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
			var instance = new MOD.Buff_LightBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_LightBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Building this array type captures the element serializer's Instance as it is at that
		/// moment, so the element serializer has to be constructed first.
		/// </summary>
		public ES3UserType_MOD_Buff_LightBuffArray() : base(typeof(MOD.Buff_LightBuff[]), ES3UserType_MOD_Buff_LightBuff.Instance)
		{
			Instance = this;
		}
	}
}
