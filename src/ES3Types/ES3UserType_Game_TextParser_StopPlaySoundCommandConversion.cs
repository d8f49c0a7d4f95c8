/*
 * Lets Easy Save 3 handle StopPlaySoundCommandConversion objects and arrays of them without
 * storing any fields. The cast in WriteObject only checks the object's type, and ReadObject
 * discards every property it finds, so loading yields a new instance in its constructor's default
 * state.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_StopPlaySoundCommandConversion : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_StopPlaySoundCommandConversion() : base(typeof(StopPlaySoundCommandConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (StopPlaySoundCommandConversion)obj;
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (StopPlaySoundCommandConversion)obj;
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new StopPlaySoundCommandConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_StopPlaySoundCommandConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Uses the element type's Instance as it stands when this runs, so that type must be
	/// constructed first or null is passed.
	/// </summary>
	public ES3UserType_Game_TextParser_StopPlaySoundCommandConversionArray() : base(typeof(StopPlaySoundCommandConversion[]), ES3UserType_Game_TextParser_StopPlaySoundCommandConversion.Instance)
	{
		Instance = this;
	}
}
