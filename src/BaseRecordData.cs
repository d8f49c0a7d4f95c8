/*
 * Base type for saved records. Each new instance gets a 32-character uppercase hex GUID as Key,
 * and its subclass sets RecordType.
 */
using System;
using UnityEngine;

public class BaseRecordData : MOD_ES3Data
{
    public EGameRecordType RecordType;
    public string Key;
    public BaseRecordData()
    {
        Key = _GetGuid();
        // This is a virtual call, so the subclass's override runs here.
        SetRecordType();
    }

    public virtual void SetRecordType()
    {

    }

    private string _GetGuid()
    {   
        // 生成一个 GUID
        Guid guid = Guid.NewGuid();

        // 获取 GUID 的字符串表示，并去除连接符
        string guidString = guid.ToString().Replace("-", "");

        return guidString.ToUpper();
    }
}
