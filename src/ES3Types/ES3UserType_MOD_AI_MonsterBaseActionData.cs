/*
 * Lets Easy Save write and read MOD.AI.MonsterBaseActionData, whose only saved property is
 * PreferData, handed to the RolePreferSelectData handler's static Instance. That Instance is read
 * each time a save or load runs, so the RolePreferSelectData handler must be constructed before
 * this type is saved or loaded. The array handler below is built from this type's Instance for
 * MonsterBaseActionData[].
 */
using UnityEngine;
using ES3Internal;
using MOD.AI;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "PreferData" })]
public class ES3UserType_MOD_AI_MonsterBaseActionData : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_MonsterBaseActionData() : base(typeof(MOD.AI.MonsterBaseActionData))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.AI.MonsterBaseActionData)obj;
		writer.WriteProperty("PreferData", instance.PreferData, ES3UserType_MOD_AI_RolePreferSelectData.Instance);
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.AI.MonsterBaseActionData)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "PreferData":
					instance.PreferData = reader.Read<MOD.AI.RolePreferSelectData>(ES3UserType_MOD_AI_RolePreferSelectData.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	// Creates a new object and fills it through the overload above, so fields the data does not
	// name keep their constructor defaults.
	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new MOD.AI.MonsterBaseActionData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

public class ES3UserType_MOD_AI_MonsterBaseActionDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AI_MonsterBaseActionDataArray() : base(typeof(MOD.AI.MonsterBaseActionData[]), ES3UserType_MOD_AI_MonsterBaseActionData.Instance)
	{
		Instance = this;
	}
}
}
