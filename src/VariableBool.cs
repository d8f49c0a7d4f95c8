/*
 * Combines boolean votes from named sources with AND. Value is false if any source says false, and
 * true when all say true or none exist. SetActive replaces a source's earlier vote instead of
 * adding another one.
 */
using System.Collections.Generic;

public class VariableBool : MOD_ES3Data
{
	public List<RecordValue<bool>> _sources = new List<RecordValue<bool>>();
	
	public bool Value
	{
		get
		{
			for (int i = 0; i < _sources.Count; i++)
			{
				if (_sources[i].Value == false)
				{
					return false;
				}
			}
			return true;
		}
	}
	
	public void SetActive(string sourceKey, bool value)
	{
		Remove(sourceKey);
		_sources.Add(new RecordValue<bool>()
		{
			Key = sourceKey,
			Value = value
		});
	}

	public void Remove(string key)
	{
		for (int i = _sources.Count - 1; i >= 0; i--)
		{
			if (_sources[i].Key == key)
			{
				_sources.RemoveAt(i);
			}
		}
	}
}
