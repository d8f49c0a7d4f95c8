/*
 * Provides Easy Save 3 with handlers for TaskChainExitCheckConversion and arrays of it, and stores
 * no fields. The write method only checks the type by casting, and the read method skips every
 * property present, so a loaded object is a new default one.
 */
using Game.TextParser;
using UnityEngine.Scripting;

namespace ES3Types;

[Preserve]
[ES3Properties(new string[] { })]
public class ES3UserType_Game_TextParser_TaskChainExitCheckConversion : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_Game_TextParser_TaskChainExitCheckConversion() : base(typeof(TaskChainExitCheckConversion))
	{
		Instance = this;
		priority = 1;
	}

	protected override void WriteObject(object obj, ES3Writer writer)
	{
		_ = (TaskChainExitCheckConversion)obj;
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		_ = (TaskChainExitCheckConversion)obj;
		foreach (string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new TaskChainExitCheckConversion();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_Game_TextParser_TaskChainExitCheckConversionArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// The element handler must be constructed first so that its Instance is set.
	/// </summary>
	public ES3UserType_Game_TextParser_TaskChainExitCheckConversionArray() : base(typeof(TaskChainExitCheckConversion[]), ES3UserType_Game_TextParser_TaskChainExitCheckConversion.Instance)
	{
		Instance = this;
	}
}
