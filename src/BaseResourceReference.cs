/*
 * Stores an asset reference as a Key, while subclasses supply the resource type and the reference
 * type by overriding the virtual methods. GetRes works out the reference type and key to use, then
 * either returns a single cached result or asks ResourceLibraryHelper and records the result
 * together with the arguments that produced it. Outside play mode the cache is dropped on every
 * call, so editor lookups always go to the library. Check tests existence against the library
 * currently in use without loading anything.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 资产引用
/// </summary>
[OnStateUpdate("@$property.State.Expanded = true")]
public class BaseResourceReference : MOD_ES3Data
{
    [LabelText("文件名")]
    [ValueDropdown("GetAllReferenceFileName")]
    public string Key;

    /// <summary>
    /// Single-entry cache holding the last result and the exact arguments that produced it. A
    /// lookup with any differing argument replaces it.
    /// </summary>
    private object _cacheObj;
    private int _cacheReferenceType;
    private string _cacheKey;
    private bool _cacheReverse;
    private bool _cacheIsTexture;

    public virtual EResourceType GetResourceType()
    {
        return EResourceType.None;
    }

    public virtual int GetReferenceType()
    {
        return 0;
    }

    public virtual void ReverseAssignment()
    {
    }

    public List<string> GetAllReferenceFileName()
    {
        return ResourceLibraryHelper.GetAllReferenceFileName(GetReferenceType());
    }


    /// <summary>
    /// Only the object is cleared. The recorded arguments stay, but they can no longer match
    /// because the cache check requires a non-null object.
    /// </summary>
    public void ClearCache()
    {
        _cacheObj = null;
    }


    /// <summary>
    /// 简单检测当前资源是否可用
    /// </summary>
    /// <returns></returns>
    public bool Check()
    {
        ResourceLibraryData lib = ResourceLibraryHelper.GetUseResourceData();
        // With no library in use, every reference reports as unavailable.
        if (lib == null)
        {
            return false;
        }

        var tarData = lib.GetResourceData(GetResourceType(),GetReferenceType(), Key, true);
        if (tarData == null)
        {
            return false;
        }

        return true;
    }

    public async Task GetRes(UnityAction<object> OnGet, int referenceTyp = 0, string key = "", bool reverse = false,bool isTexture = false)
    {
        if (Application.isPlaying == false)
        {
            ClearCache();
        }

        // Zero means "not supplied", so an explicit reference type of 0 also falls back to the
        // subclass's GetReferenceType.
        int tarReferenceType = referenceTyp;
        if (tarReferenceType == 0)
        {
            tarReferenceType = GetReferenceType();
        }

        string tarKey = key;
        // An empty or null key means "use this reference's own Key".
        if (string.IsNullOrEmpty(tarKey))
        {
            tarKey = Key;
        }

        // The cache is only used when the type, key and flags match the cached lookup.
        if (_cacheObj != null && _cacheReferenceType == tarReferenceType && _cacheKey == tarKey &&
            _cacheReverse == reverse && _cacheIsTexture == isTexture)
        {
            OnGet?.Invoke(_cacheObj);
            return;
        }

        // A null result is stored too, but it is never served from the cache, so a missing asset
        // is looked up again on the next call.
        var objs = await ResourceLibraryHelper.GetRes(GetResourceType(),tarReferenceType, tarKey, reverse,isTexture);
        _cacheObj = objs;
        _cacheReferenceType = tarReferenceType;
        _cacheKey = tarKey;
        _cacheReverse = reverse;
        _cacheIsTexture = isTexture;
        OnGet?.Invoke(objs);
    }

    /// <summary>
    /// Drops the local cache and asks the helper to rebuild its resource library, so the next
    /// GetRes fetches fresh data.
    /// </summary>
    public void Fresh()
    {
        _cacheObj = null;
        ResourceLibraryHelper.FreshResourceLibrary(true);
    }
}
