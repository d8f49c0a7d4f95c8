/*
 * Registers TaskChainStateCheckConversion and arrays of it with Easy Save 3 without saving any
 * data. WriteObject writes no properties and ReadObject passes over every stored one, so restoring
 * yields a newly constructed object.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_TaskChainStateCheckConversion : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_TaskChainStateCheckConversion() : base(typeof(TaskChainStateCheckConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (TaskChainStateCheckConversion)obj;
	}

	// Works on an existing object but changes nothing in it; the cast still throws if the object
	// is of another type.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (TaskChainStateCheckConversion)obj;
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new TaskChainStateCheckConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_TaskChainStateCheckConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_TaskChainStateCheckConversionArray() : base(typeof(TaskChainStateCheckConversion[]), ES3UserType_Game_TextParser_TaskChainStateCheckConversion.Instance)
	{
		Instance = this;
	}
}
