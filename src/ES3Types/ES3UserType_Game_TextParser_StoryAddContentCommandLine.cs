/*
 * Saves and loads StoryAddContentCommandLine through Easy Save 3 as two named properties,
 * StartLine and Contents, and supplies a matching array type. Loading creates the object first and
 * then assigns each known property as it is met in the data.
 */
using System.Collections.Generic;
using ES3Internal;
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { "StartLine", "Contents" })]
public class ES3UserType_Game_TextParser_StoryAddContentCommandLine : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_StoryAddContentCommandLine() : base(typeof(StoryAddContentCommandLine))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (StoryAddContentCommandLine)obj;
		// StartLine is written with the string type directly, while Contents gets its List<string>
		// handler by lookup through ES3TypeMgr.
		writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
		writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (StoryAddContentCommandLine)obj;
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
			// Unknown names are skipped so the reader stays aligned with the next property.
			default:
				reader.Skip();
				break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new StoryAddContentCommandLine();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_StoryAddContentCommandLineArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_StoryAddContentCommandLineArray() : base(typeof(StoryAddContentCommandLine[]), ES3UserType_Game_TextParser_StoryAddContentCommandLine.Instance)
	{
		Instance = this;
	}
}
