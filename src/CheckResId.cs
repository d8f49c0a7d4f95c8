/*
 * Inspector buttons that look up Id in the current or global ES3 references and log its name.
 */
using ES3Internal;
using Sirenix.OdinInspector;
using UnityEngine;

public class CheckResId : MonoBehaviour
{
	public long Id;

	[Button]
	public void Load()
	{
		Debug.LogError((object)ES3ReferenceMgrBase.Current.Get(Id, true).name);
	}

	[Button]
	public void LoadGlobal()
	{
		Debug.LogError((object)ES3GlobalReferences.Instance.Get(Id).name);
	}
}
