/*
 * Persists the CurrentState enum of Level.Modules.BaseLevelModules with Easy Save 3. It writes
 * that one property and reads it back by name, and any other stored name is skipped.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"CurrentState"})]
	public  class ES3UserType_Level_Modules_BaseLevelModules : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Level_Modules_BaseLevelModules() : base(typeof(global::Level.Modules.BaseLevelModules)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::Level.Modules.BaseLevelModules)obj;
			
			// The enum is written through the shared ES3Type_enum handler rather than one specific
			// to BaseLevelModules.State.
			writer.WriteProperty("CurrentState", instance.CurrentState, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::Level.Modules.BaseLevelModules)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CurrentState":
						// The generic argument is State, so the value read through the enum
						// handler is returned as that nested enum type.
						instance.CurrentState = reader.Read<global::Level.Modules.BaseLevelModules.State>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::Level.Modules.BaseLevelModules();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Level_Modules_BaseLevelModulesArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Level_Modules_BaseLevelModulesArray() : base(typeof(global::Level.Modules.BaseLevelModules[]), ES3UserType_Level_Modules_BaseLevelModules.Instance)
		{
			Instance = this;
		}
	}
}
