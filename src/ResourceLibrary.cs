/*
 * Forwards ResourceDatas to the ResourceLibraryManager singleton's data on every access.
 */
using System.Collections.Generic;

public class ResourceLibrary : Singleton<ResourceLibrary>
{
    public List<ResourceData> ResourceDatas => Singleton<ResourceLibraryManager>.Instance.Data.ResourceDatas;

    public ResourceLibrary() { }
}
