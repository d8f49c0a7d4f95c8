/*
 * Handles SwitchAVGCoverCommandConversion and arrays of it for Easy Save 3 as a type with nothing
 * to store. Writing only checks the type through the cast, and reading skips every property
 * present, so a loaded value is a new default-constructed object.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_SwitchAVGCoverCommandConversion : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_SwitchAVGCoverCommandConversion() : base(typeof(SwitchAVGCoverCommandConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (SwitchAVGCoverCommandConversion)obj;
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (SwitchAVGCoverCommandConversion)obj;
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	// Builds the object with its parameterless constructor before the filling overload runs.
	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new SwitchAVGCoverCommandConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_SwitchAVGCoverCommandConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_SwitchAVGCoverCommandConversionArray() : base(typeof(SwitchAVGCoverCommandConversion[]), ES3UserType_Game_TextParser_SwitchAVGCoverCommandConversion.Instance)
	{
		Instance = this;
	}
}
