/*
 * Gives Easy Save 3 a handler for SwitchRoleModelCommandConversion and its arrays that saves no
 * fields. Nothing is written, and on load each stored property is skipped, so a newly created
 * object stays exactly as its constructor made it.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_SwitchRoleModelCommandConversion : ES3ObjectType
{
	public static ES3Type Instance;

	// Sets the static Instance that the array type below passes as its element handler.
	public ES3UserType_Game_TextParser_SwitchRoleModelCommandConversion() : base(typeof(SwitchRoleModelCommandConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (SwitchRoleModelCommandConversion)obj;
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (SwitchRoleModelCommandConversion)obj;
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new SwitchRoleModelCommandConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_SwitchRoleModelCommandConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_SwitchRoleModelCommandConversionArray() : base(typeof(SwitchRoleModelCommandConversion[]), ES3UserType_Game_TextParser_SwitchRoleModelCommandConversion.Instance)
	{
		Instance = this;
	}
}
