/*
 * Builds and looks up a folder tree inside the asset library's flat folder list, where a folder's
 * path is the slash-joined names from its root ancestor down to itself. CreateFolderByPath walks a
 * path one segment at a time, reusing any folder whose path already matches and creating the rest
 * under the previous level. FindExitFolder matches a path against every folder's GetPath result.
 */
using Battlehub.RTCommon.EditorTreeView;
using Battlehub.RTSL;
using Sirenix.OdinInspector;

public class CreatorAssetLibraryAsset : AssetLibraryAsset
{
    public AssetFolderInfo CreateFolderByPath(string path)
    {
        // For "A/B", the prefixes "A" and then "A/B" are looked up in turn; if only "B" is
        // missing, it is created under "A" and returned.
        string[] pathChild = path.Split('/');
        string currentPath = "";
        AssetFolderInfo currentParent = null;
        for (int i = 0; i < pathChild.Length; i++)
        {
            currentPath += pathChild[i];
            var currentDir = FindExitFolder(currentPath);
            if (currentDir == null)
            {
                currentDir = CreateFolder(pathChild[i], currentParent);
            }
            currentParent = currentDir;
            currentPath += "/";
        }
        return currentParent;
    }

    public AssetFolderInfo CreateFolder(string name, TreeElement parent)
    {
        TreeModel<AssetFolderInfo> treeModel = new TreeModel<AssetFolderInfo>(AssetLibrary.Folders);
        int depth = parent != null ? parent.depth + 1 : 0;
        // Folder ids come from a shared counter that is incremented on each creation; at 0x800000
        // or above, no folder is created and null is returned.
        if (AssetLibrary.FolderIdentity >= 0x800000)
        {
            return null;
        }
        int folderId = AssetLibrary.FolderIdentity++;
        AssetFolderInfo folder = new AssetFolderInfo(name, depth, folderId);
        treeModel.AddElement(folder, parent, 0);
        return folder;
    }

    public AssetFolderInfo FindExitFolder(string path)
    {
        for (int i = 0; i < AssetLibrary.Folders.Count; i++)
        {
            if (path == GetPath(AssetLibrary.Folders[i]))
            {
                return AssetLibrary.Folders[i];
            }
        }
        return null;
    }

    public string GetPath(TreeElement element, string final = "")
    {
        if (final == "")
        {
            final = element.name;
        }
        if (element.parent == null)
        {
            return final;
        }
        final = element.parent.name + "/" + final;
        return GetPath(element.parent, final);
    }

}
