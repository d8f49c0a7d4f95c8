/*
 * Lets Easy Save 3 save and restore SwitchStageOptionCommandLine by writing StartLine and Contents
 * as named properties and reading them back by name, and adds an array type over the same element
 * handler. The parameterless ReadObject creates the object, then hands it to the overload that
 * fills it.
 */
using System.Collections.Generic;
using ES3Internal;
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { "StartLine", "Contents" })]
public class ES3UserType_Game_TextParser_SwitchStageOptionCommandLine : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_SwitchStageOptionCommandLine() : base(typeof(SwitchStageOptionCommandLine))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (SwitchStageOptionCommandLine)obj;
		writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
		writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
	}

	// Each stored name is handled as it is met, so a name that appears twice is assigned twice and
	// the later value is kept.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (SwitchStageOptionCommandLine)obj;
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
				// Skipping unknown names keeps the reader from misreading the next value.
				reader.Skip();
				break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new SwitchStageOptionCommandLine();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_SwitchStageOptionCommandLineArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_SwitchStageOptionCommandLineArray() : base(typeof(SwitchStageOptionCommandLine[]), ES3UserType_Game_TextParser_SwitchStageOptionCommandLine.Instance)
	{
		Instance = this;
	}
}
