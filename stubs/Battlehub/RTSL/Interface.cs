// Stand-in for Battlehub RTSL (Battlehub.RTSL.Interface): the project store's interfaces, its items and the runtime text/binary assets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ProtoBuf.Meta;
using UnityEngine;

namespace Battlehub.RTSL.Interface
{
    [Flags]
    public enum OpenProjectFlags
    {
        None = 0,
        ClearScene = 1,
        CreateNewScene = 2,
        DestroyObjects = 4,
        AutoLoadLast = 8,
        CreateIfDoesNotExists = 16,
        Default = ClearScene | CreateNewScene | DestroyObjects,
    }

    public class ProjectInfo
    {
        public string Name;
        public DateTime LastWrite;
    }

    /// <summary>A folder or an asset of the project; assets are files named Name + Ext under the project's Assets folder.</summary>
    public class ProjectItem
    {
        public string Name;
        public string Ext;
        public ProjectItem Parent;
        public List<ProjectItem> Children;

        public bool IsFolder { get { return Children != null; } }

        public string RelativePath(bool includeExt = true)
        {
            string own = includeExt && !IsFolder ? Name + Ext : Name;
            if (Parent == null) return "";
            string parent = Parent.RelativePath(false);
            return parent.Length == 0 ? own : parent + "/" + own;
        }

        public ProjectItem Get(string path)
        {
            ProjectItem item = this;
            foreach (string part in path.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                item = item.Children?.FirstOrDefault(c => (c.IsFolder ? c.Name : c.Name + c.Ext) == part);
                if (item == null) return null;
            }
            return item;
        }

        public ProjectItem[] Flatten(bool excludeFolders = false)
        {
            List<ProjectItem> items = new List<ProjectItem>();
            Collect(items, excludeFolders);
            return items.ToArray();
        }

        private void Collect(List<ProjectItem> items, bool excludeFolders)
        {
            if (!excludeFolders || !IsFolder) items.Add(this);
            if (Children != null) foreach (ProjectItem c in Children) c.Collect(items, excludeFolders);
        }

        /// <summary>Ids in an asset library this item came from; the stand-in has no asset libraries.</summary>
        public long[] GetAssetLibraryIDs() { return null; }
    }

    public class AssetItem : ProjectItem
    {
    }

    public interface IProjectState
    {
        ProjectItem RootFolder { get; }
        ProjectInfo ProjectInfo { get; }
    }

    public interface IProjectAsync
    {
        IProjectState State { get; }
        IProjectAsyncSafe Safe { get; }
        Task<ProjectInfo> OpenProjectAsync(string project, OpenProjectFlags flags = OpenProjectFlags.Default);
        Task<IDisposable> LockAsync();
        Task<ProjectItem> CreateFolderAsync(string path);
        Task<ProjectItem> SaveAsync(string path, object obj, byte[] preview = null);
        Task<UnityEngine.Object[]> LoadAsync(IList<ProjectItem> items);
        Task<T> LoadAsync<T>(string path) where T : UnityEngine.Object;
        Task DeleteAsync(IList<ProjectItem> items);
        Task<ProjectItem[]> GetAssetItemsAsync(IList<ProjectItem> folders);
    }

    public interface IProjectAsyncSafe : IProjectAsync
    {
        Task<ProjectInfo> CreateProjectAsync(string project);
        Task<ProjectItem> LoadImportItemsAsync(string path, bool isBuiltIn);
        Task ImportAsync(IList<ProjectItem> items);
    }

    public interface IProject
    {
        ProjectInfo ProjectInfo { get; }
        ProjectItem Root { get; }
        ProjectItem GetFolder(string path);
        bool Exist<T>(string path);
        void CreateNewScene();
        Task Delete(IList<ProjectItem> items);
    }

    public interface IStorageAsync<TID>
    {
        Task<string> GetRootPathAsync();
        Task SetRootPathAsync(string rootPath);
    }

    /// <summary>
    /// This interface is empty in this stub, whereas RTSL's asset database interface declares
    /// members, so code here can only pass it around and cannot query it.
    /// </summary>
    public interface IAssetDB<TID>
    {
    }

    public interface ITypeMap
    {
        void Register(Type type, Type persistentType, Guid typeGuid, Guid persistentTypeGuid);
    }

    public interface ITypeMapCreator
    {
        void Create(ITypeMap typeMap);
    }

    public interface ITypeModelCreator
    {
        void Create(RuntimeTypeModel model);
    }

    /// <summary>A text asset of the project, stored as a .txt file.</summary>
    public class RuntimeTextAsset : ScriptableObject
    {
        public string Text;
    }

    /// <summary>Raw bytes of an imported file, stored with its own extension.</summary>
    public class RuntimeBinaryAsset : ScriptableObject
    {
        public byte[] Data;
        public string Ext;
    }
}
