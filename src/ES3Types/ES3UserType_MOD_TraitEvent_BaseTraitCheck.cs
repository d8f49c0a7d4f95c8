/*
 * Registers an Easy Save 3 serializer for MOD.TraitEvent.BaseTraitCheck with an empty property
 * list, so the object is written with no fields and read back as a freshly constructed instance.
 * The array type wraps this serializer for BaseTraitCheck[].
 */
namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {})]
	public class ES3UserType_MOD_TraitEvent_BaseTraitCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_BaseTraitCheck() : base(typeof(MOD.TraitEvent.BaseTraitCheck)){Instance = this; priority = 1;}

		// The property list is empty, so nothing after the cast is written.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.BaseTraitCheck)obj;
			
		}

		// With no case labels, every stored property goes to the default branch and is skipped,
		// leaving obj unchanged.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.BaseTraitCheck)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					default:
						reader.Skip();
						break;
				}
			}
		}

		// The result always has only the values set by its parameterless constructor, since the
		// overload below assigns nothing.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.BaseTraitCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_BaseTraitCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_BaseTraitCheckArray() : base(typeof(MOD.TraitEvent.BaseTraitCheck[]), ES3UserType_MOD_TraitEvent_BaseTraitCheck.Instance)
		{
			Instance = this;
		}
	}
}
