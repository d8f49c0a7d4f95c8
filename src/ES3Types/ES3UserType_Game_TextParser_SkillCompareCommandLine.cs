/*
 * Lets Easy Save 3 write and read SkillCompareCommandLine objects as named properties, and defines
 * an array type for them. WriteObject writes four properties, and ReadObject walks whatever names
 * the stored data holds, assigning the ones it knows. The parameterless ReadObject builds a new
 * object and hands it to the overload that fills it. The array type takes the element type's
 * static Instance when it is constructed, so the element type must be constructed first.
 */
using System.Collections.Generic;
using ES3Internal;
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { "InitiatePatterns", "ResistPatterns", "StartLine", "Contents" })]
public class ES3UserType_Game_TextParser_SkillCompareCommandLine : ES3ObjectType
{
	public static ES3Type Instance;

	// Publishes itself through Instance, which the array type below reads as its element handler.
	public ES3UserType_Game_TextParser_SkillCompareCommandLine() : base(typeof(SkillCompareCommandLine))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (SkillCompareCommandLine)obj;
		writer.WriteProperty("InitiatePatterns", instance.InitiatePatterns, ES3TypeMgr.GetES3Type(typeof(List<string>)));
		writer.WriteProperty("ResistPatterns", instance.ResistPatterns, ES3TypeMgr.GetES3Type(typeof(List<string>)));
		writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
		writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (SkillCompareCommandLine)obj;
		// Each name is matched on its own, so the order in the data need not match the write
		// order; names that are absent leave the object's current value in place.
		foreach (string propertyName in reader.Properties)
		{
			switch (propertyName)
			{
			case "InitiatePatterns":
				instance.InitiatePatterns = reader.Read<List<string>>();
				break;
			case "ResistPatterns":
				instance.ResistPatterns = reader.Read<List<string>>();
				break;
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
		var instance = new SkillCompareCommandLine();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_SkillCompareCommandLineArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_SkillCompareCommandLineArray() : base(typeof(SkillCompareCommandLine[]), ES3UserType_Game_TextParser_SkillCompareCommandLine.Instance)
	{
		Instance = this;
	}
}
