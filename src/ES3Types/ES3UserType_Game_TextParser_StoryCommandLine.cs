/*
 * Maps StoryCommandLine to and from Easy Save 3 data through its StartLine and Contents
 * properties, and defines an array type built on the same element handler. Reading matches stored
 * names one at a time, so their order in the data does not matter.
 */
using System.Collections.Generic;
using ES3Internal;
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { "StartLine", "Contents" })]
public class ES3UserType_Game_TextParser_StoryCommandLine : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_StoryCommandLine() : base(typeof(StoryCommandLine))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (StoryCommandLine)obj;
		writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
		writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
	}

	// Fills an existing object; properties missing from the data keep whatever value the object
	// already had.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (StoryCommandLine)obj;
		foreach (string propertyName in reader.Properties)
		{
			switch (propertyName)
			{
			case "StartLine":
				instance.StartLine = reader.Read<string>(ES3Type_string.Instance);
				break;
			case "Contents":
				instance.Contents = reader.Read<List<string>>();
				break;
			default:
				reader.Skip();
				break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new StoryCommandLine();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_StoryCommandLineArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Needs the element type's Instance to be set already when this runs.
	/// </summary>
	public ES3UserType_Game_TextParser_StoryCommandLineArray() : base(typeof(StoryCommandLine[]), ES3UserType_Game_TextParser_StoryCommandLine.Instance)
	{
		Instance = this;
	}
}
