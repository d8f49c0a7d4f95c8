/*
 * Registers SwitchRoomIndexCommandConversion and an array type for it with Easy Save 3 as a type
 * without fields. WriteObject only casts and ReadObject skips any properties it finds, so loading
 * a saved entry gives a new default instance.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_SwitchRoomIndexCommandConversion : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_SwitchRoomIndexCommandConversion() : base(typeof(SwitchRoomIndexCommandConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (SwitchRoomIndexCommandConversion)obj;
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (SwitchRoomIndexCommandConversion)obj;
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new SwitchRoomIndexCommandConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_SwitchRoomIndexCommandConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// The element handler's Instance is read when this constructor runs, so that handler must
	/// already exist; otherwise null is passed.
	/// </summary>
	public ES3UserType_Game_TextParser_SwitchRoomIndexCommandConversionArray() : base(typeof(SwitchRoomIndexCommandConversion[]), ES3UserType_Game_TextParser_SwitchRoomIndexCommandConversion.Instance)
	{
		Instance = this;
	}
}
