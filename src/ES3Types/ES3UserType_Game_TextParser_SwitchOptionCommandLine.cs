/*
 * Converts SwitchOptionCommandLine to and from Easy Save 3 properties named StartLine and
 * Contents, with an array type that reuses this element handler. WriteObject and the switch in
 * ReadObject must use the same names, because reading assigns by name.
 */
using System.Collections.Generic;
using ES3Internal;
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { "StartLine", "Contents" })]
public class ES3UserType_Game_TextParser_SwitchOptionCommandLine : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_SwitchOptionCommandLine() : base(typeof(SwitchOptionCommandLine))
	{
		Instance = this;
		priority = 1;
	}

	// The cast comes first, so an object of another type throws InvalidCastException before
	// anything is written.
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (SwitchOptionCommandLine)obj;
		writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
		writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (SwitchOptionCommandLine)obj;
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
			// Any other stored name is skipped, which keeps the reader on the next entry.
			default:
				reader.Skip();
				break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new SwitchOptionCommandLine();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_SwitchOptionCommandLineArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Relies on the element type having set Instance beforehand.
	/// </summary>
	public ES3UserType_Game_TextParser_SwitchOptionCommandLineArray() : base(typeof(SwitchOptionCommandLine[]), ES3UserType_Game_TextParser_SwitchOptionCommandLine.Instance)
	{
		Instance = this;
	}
}
