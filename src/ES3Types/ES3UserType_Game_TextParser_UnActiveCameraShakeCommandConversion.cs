/*
 * Provides Easy Save 3 handlers for UnActiveCameraShakeCommandConversion and its arrays that save
 * no data. WriteObject only casts and ReadObject skips every stored property, so loading gives a
 * newly constructed default object.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_UnActiveCameraShakeCommandConversion : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_UnActiveCameraShakeCommandConversion() : base(typeof(UnActiveCameraShakeCommandConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (UnActiveCameraShakeCommandConversion)obj;
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (UnActiveCameraShakeCommandConversion)obj;
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	// Creates the object first so the filling overload has a target, then returns it with no
	// changes from the stored data.
	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new UnActiveCameraShakeCommandConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_UnActiveCameraShakeCommandConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Needs the element handler constructed first so that its Instance is set.
	/// </summary>
	public ES3UserType_Game_TextParser_UnActiveCameraShakeCommandConversionArray() : base(typeof(UnActiveCameraShakeCommandConversion[]), ES3UserType_Game_TextParser_UnActiveCameraShakeCommandConversion.Instance)
	{
		Instance = this;
	}
}
