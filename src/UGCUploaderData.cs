/*
 * Plain data for publishing a Steam Workshop item: id, title, preview and content paths,
 * visibility, tags, metadata and change note.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Steamworks;

public class UGCUploaderData 
{

    public UInt64 FileId;
    public string Title;
    public string PreviewPath;
    public string Description;
    public string ContentPath;
    /// <summary>
    /// Derived from ContentPath, so "Mods/A" gives "Mods/A/Uploader.txt".
    /// </summary>
    public string UploadFilePath => ContentPath + "/Uploader.txt"; 
    public ERemoteStoragePublishedFileVisibility Visibility;
    public List<string> Tags = new List<string>();
    public Dictionary<string, List<string>> KeyValueTags = new Dictionary<string, List<string>>();
    public string MetaData;
    public string ChangeNote;
}
