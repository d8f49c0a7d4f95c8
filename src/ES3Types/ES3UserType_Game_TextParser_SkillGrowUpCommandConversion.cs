/*
 * Registers SkillGrowUpCommandConversion and arrays of it with Easy Save 3 as a type that stores
 * nothing. WriteObject writes no properties and ReadObject skips every stored one, so
 * ReadObject<T>(reader) returns an object in whatever state its parameterless constructor leaves
 * it.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_SkillGrowUpCommandConversion : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_SkillGrowUpCommandConversion() : base(typeof(SkillGrowUpCommandConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (SkillGrowUpCommandConversion)obj;
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (SkillGrowUpCommandConversion)obj;
		// Each stored value is skipped rather than left alone, so the reader moves past it to the
		// next name.
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new SkillGrowUpCommandConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_SkillGrowUpCommandConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_SkillGrowUpCommandConversionArray() : base(typeof(SkillGrowUpCommandConversion[]), ES3UserType_Game_TextParser_SkillGrowUpCommandConversion.Instance)
	{
		Instance = this;
	}
}
