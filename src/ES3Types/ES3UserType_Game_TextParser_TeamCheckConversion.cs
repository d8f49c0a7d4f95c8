/*
 * Registers TeamCheckConversion and its array form with Easy Save 3 as a type with no saved state:
 * nothing is written, every stored property is skipped on read, and the parameterless read returns
 * a new default object.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_TeamCheckConversion : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_TeamCheckConversion() : base(typeof(TeamCheckConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (TeamCheckConversion)obj;
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (TeamCheckConversion)obj;
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new TeamCheckConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

/// <summary>
/// Builds array handling on the element handler's Instance, which must already be set.
/// </summary>
public class ES3UserType_Game_TextParser_TeamCheckConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_TeamCheckConversionArray() : base(typeof(TeamCheckConversion[]), ES3UserType_Game_TextParser_TeamCheckConversion.Instance)
	{
		Instance = this;
	}
}
