/*
 * Serializable record for one resource: its kind, content type id, key, path and extension, with
 * an extra folder path and load method in the nested ExtendData.
 */
using Sirenix.Utilities;
using UnityEngine;

public class ResourceData : MOD_ES3Data
{
    public EResourceType ResourceType;
    public int ContentTypeId;
    public string Key;
    public string Path;
    public string Ext;
    public ExtendData Extend = new ExtendData();
    public class ExtendData : MOD_ES3Data
    {
        public string ExtraFolderPath;
        public EResourceLoadMethod LoadMethod;
    }
}
