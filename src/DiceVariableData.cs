/*
 * Tracks extra dice on top of an integer variable. Bonuses are split into permanent and temporary
 * ones. Each bonus is either anonymous, added to a running counter, or stored under a source key
 * so it can be withdrawn later. AddDice routes a bonus by the temp flag and by whether a key was
 * given. RemoveDice and HaveDiceKey search both keyed lists. ClearTmpDice drops only the temporary
 * part. ExDiceCount adds up all four stores on every read.
 */
using System.Collections.Generic;
#pragma warning disable CS0649 // Field '...' is never assigned to, and will always have its default value null
/// <summary>
/// 骰子的环境收集数据
/// </summary>
public class DiceVariableData : VariableData<int>
{
	public int _exDiceCount = 0;
	public int _tmpExDiceCount = 0;

	public List<RecordValue<int>> _exDiceSources = new List<RecordValue<int>>();
	public List<RecordValue<int>> _tmpExDiceSources = new List<RecordValue<int>>();


	public DiceVariableData() { }

	public DiceVariableData(int value)
	{
		Assign(value);
	}

	public DiceVariableData(int min, int max)
	{
		SetMinMax(min, max);
	}

	/// <summary>
	/// Recomputed on each read. For example, anonymous +1, keyed +2 and temporary keyed +1 give 4;
	/// negative values subtract.
	/// </summary>
	public int ExDiceCount
	{
		get
		{
			int counts = 0;
			for (int i = 0; i < _exDiceSources.Count; i++)
			{
				counts += _exDiceSources[i].Value;
			}
			int tmpCounts = 0;
			for (int i = 0; i < _tmpExDiceSources.Count; i++)
			{
				tmpCounts += _tmpExDiceSources[i].Value;
			}
			return counts + tmpCounts + _tmpExDiceCount + _exDiceCount;
		}
	}

	public void AddDice(int value ,string sourceKey)
	{
		AddDice(false, value, sourceKey);
	}

	/// <summary>
	/// A null or empty key sends the value to a plain counter instead of a list, so RemoveDice
	/// cannot take it back later.
	/// </summary>
	public void AddDice(bool isTemp, int value, string sourceKey)

	{
		if (isTemp)
		{
			if (string.IsNullOrEmpty(sourceKey))
			{
				_tmpExDiceCount += value;
			}
			else
			{
				_tmpExDiceSources.Add(new RecordValue<int>()
				{
					Key = sourceKey,
					Value = value
				});
			}
		}
		else
		{
			if (string.IsNullOrEmpty(sourceKey))
			{
				_exDiceCount += value;
				
			}
			else
			{
				_exDiceSources.Add(new RecordValue<int>()
				{
					Key = sourceKey,
					Value = value
				});
			}
		}
	}

	/// <summary>
	/// Walks each list backwards so that RemoveAt does not skip the element after a removed one,
	/// and removes every entry with the key. A null or empty key does nothing.
	/// </summary>
	public void RemoveDice(string sourceKey)
	{
		if (!string.IsNullOrEmpty(sourceKey))
		{
			for (int i = _exDiceSources.Count - 1; i >= 0; i--)
			{
				if (_exDiceSources[i].Key == sourceKey)
				{
					_exDiceSources.RemoveAt(i);
				}
			}
			for (int i = _tmpExDiceSources.Count - 1; i >= 0; i--)
			{
				if (_tmpExDiceSources[i].Key == sourceKey)
				{
					_tmpExDiceSources.RemoveAt(i);
				}
			}
		}
	}

	public bool HaveDiceKey(string key)
	{
		if (_exDiceSources != null && _exDiceSources.Count > 0)
		{
			for (int i = _exDiceSources.Count - 1; i >= 0; i--)
			{
				if (_exDiceSources[i].Key == key)
				{
					return true;
				}
			}
		}
		if (_tmpExDiceSources != null && _tmpExDiceSources.Count > 0)
		{
			for (int i = _tmpExDiceSources.Count - 1; i >= 0; i--)
			{
				if (_tmpExDiceSources[i].Key == key)
				{
					return true;
				}
			}
		}
		return false;
		
		
	}

	/// <summary>
	/// Permanent bonuses, both anonymous and keyed, are left untouched.
	/// </summary>
	public void ClearTmpDice()
	{
		_tmpExDiceCount = 0;
		if (_tmpExDiceSources != null)
		{
			_tmpExDiceSources.Clear();
		}
	}
	
	
}

public class RecordValue<T> : MOD_ES3Data  where T : struct
{
	public string Key;
	public T Value;
}
