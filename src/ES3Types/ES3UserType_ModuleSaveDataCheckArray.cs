/*
 * Registers Easy Save's handler for ModuleSaveDataCheck[], passing
 * ES3UserType_ModuleSaveDataCheck.Instance as the element handler at construction.
 */
using UnityEngine;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
public class ES3UserType_ModuleSaveDataCheckArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_ModuleSaveDataCheckArray() : base(typeof(global::ModuleSaveDataCheck[]), ES3UserType_ModuleSaveDataCheck.Instance)
	{
		Instance = this;
	}
}
}
