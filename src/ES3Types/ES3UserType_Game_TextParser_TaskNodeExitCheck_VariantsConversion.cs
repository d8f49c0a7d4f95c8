/*
 * Handles TaskNodeExitCheck_VariantsConversion in Easy Save 3 as a type that stores nothing, with
 * a companion array type. Writing produces no properties and reading skips every property present,
 * so a saved entry loads as a new default instance.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_TaskNodeExitCheck_VariantsConversion : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_TaskNodeExitCheck_VariantsConversion() : base(typeof(TaskNodeExitCheck_VariantsConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (TaskNodeExitCheck_VariantsConversion)obj;
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (TaskNodeExitCheck_VariantsConversion)obj;
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new TaskNodeExitCheck_VariantsConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_TaskNodeExitCheck_VariantsConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Passes the element handler's Instance as it is at this moment, so that handler must be
	/// constructed earlier or null is passed.
	/// </summary>
	public ES3UserType_Game_TextParser_TaskNodeExitCheck_VariantsConversionArray() : base(typeof(TaskNodeExitCheck_VariantsConversion[]), ES3UserType_Game_TextParser_TaskNodeExitCheck_VariantsConversion.Instance)
	{
		Instance = this;
	}
}
