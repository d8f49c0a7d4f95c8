/*
 * Saves and loads MOD.TraitEvent.AddTeammateCheck, whose single serialized field is the int Id, by
 * property name through Easy Save 3. The array type reuses this serializer for AddTeammateCheck[].
 */
namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Id"})]
	public class ES3UserType_MOD_TraitEvent_AddTeammateCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_AddTeammateCheck() : base(typeof(MOD.TraitEvent.AddTeammateCheck)){Instance = this; priority = 1;}

		// Stores Id with the int serializer under the key that ReadObject switches on.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.AddTeammateCheck)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		// Id changes only when the data holds an Id key; any other key is skipped so that the
		// reader moves past its value.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.AddTeammateCheck)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Without an Id key in the data, the new object keeps its constructed Id.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.AddTeammateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_AddTeammateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance must be non-null by the time this constructor reads
		/// it.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_AddTeammateCheckArray() : base(typeof(MOD.TraitEvent.AddTeammateCheck[]), ES3UserType_MOD_TraitEvent_AddTeammateCheck.Instance)
		{
			Instance = this;
		}
	}
}
