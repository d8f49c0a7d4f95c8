/*
 * Gives Easy Save 3 a handler without fields for TaskNodeExitCheckConversion and its arrays.
 * WriteObject does nothing after the cast and ReadObject skips each stored property, so
 * ReadObject<T>(reader) returns a default-constructed object.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_TaskNodeExitCheckConversion : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_TaskNodeExitCheckConversion() : base(typeof(TaskNodeExitCheckConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (TaskNodeExitCheckConversion)obj;
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (TaskNodeExitCheckConversion)obj;
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	// Creates the instance with its parameterless constructor, then lets the filling overload use
	// up the stored properties.
	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new TaskNodeExitCheckConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_TaskNodeExitCheckConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_TaskNodeExitCheckConversionArray() : base(typeof(TaskNodeExitCheckConversion[]), ES3UserType_Game_TextParser_TaskNodeExitCheckConversion.Instance)
	{
		Instance = this;
	}
}
