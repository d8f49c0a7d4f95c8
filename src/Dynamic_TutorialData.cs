/*
 * Saved progress for one tutorial: its Index and completion flag, with the matching TutorialData
 * definition fetched lazily from ResManager's TutorialFactory.
 */
using System;
using UnityEngine;

public class Dynamic_TutorialData:MOD_ES3Data
{
    public int Index;

    public bool IsComplete;

    /// <summary>
    /// Excluded from ES3 saves, so Config refills the cache after loading; a null Find result is
    /// retried on every read.
    /// </summary>
    [ES3NonSerializable]
    MOD.TutorialData _config;

    public MOD.TutorialData Config
    {
        get
        {
            if (_config == null)
            {
                _config = Singleton<ResManager>.Instance.TutorialFactory.Find(Index);
            }

            return _config;
        }
    }
}
