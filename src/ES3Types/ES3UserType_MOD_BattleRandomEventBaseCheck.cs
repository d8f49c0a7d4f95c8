/*
 * Stores only the Id of a BattleRandomEventBaseCheck with Easy Save 3. The read loop matches by
 * property name, assigns Id when it finds it and skips any other stored property.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id")]
	public class ES3UserType_MOD_BattleRandomEventBaseCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleRandomEventBaseCheck() : base(typeof(MOD.BattleRandomEventBaseCheck))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BattleRandomEventBaseCheck)obj;
			// Id is a virtual property, so the read and the write both use any subclass override.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BattleRandomEventBaseCheck)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Id":
						instance.Id = reader.Read<int>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Without an Id in the data the check keeps its initializer value, 0.
			var instance = new MOD.BattleRandomEventBaseCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BattleRandomEventBaseCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BattleRandomEventBaseCheckArray() : base(typeof(MOD.BattleRandomEventBaseCheck[]), ES3UserType_MOD_BattleRandomEventBaseCheck.Instance)
		{
			Instance = this;
		}
	}
}
