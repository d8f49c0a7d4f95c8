// Stand-in for Battlehub RTSL's project (Battlehub.RTSL.Project): a working project store over the files in <root>/<project>/Assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Battlehub.RTCommon;
using Battlehub.RTSL.Interface;
using ProtoBuf.Meta;
using UnityEngine;

namespace Battlehub.RTSL
{
    /// <summary>
    /// Text assets are kept as .txt files, binary assets as their raw bytes under their own
    /// extension; any other object is kept as the protobuf record of its persistent surrogate
    /// (found through ITypeMap, read with the model that ITypeModelCreator fills). Previews are not kept.
    /// </summary>
    public class ProjectStore : IProjectAsyncSafe, IProject, IProjectState, IStorageAsync<long>, IAssetDB<long>, ITypeMap
    {
        private readonly SemaphoreSlim m_lock = new SemaphoreSlim(1, 1);
        private readonly Dictionary<Type, Type> m_surrogates = new Dictionary<Type, Type>();
        private RuntimeTypeModel m_model;
        private string m_root;

        public static void RegisterDefaults()
        {
            ProjectStore store = new ProjectStore();
            IOC.RegisterFallback<IProjectAsync>(store);
            IOC.RegisterFallback<IProject>(store);
            IOC.RegisterFallback<IStorageAsync<long>>(store);
            IOC.RegisterFallback<IAssetDB<long>>(store);
        }

        public ProjectInfo ProjectInfo { get; private set; }
        public ProjectItem RootFolder { get; private set; }
        public ProjectItem Root { get { return RootFolder; } }
        public IProjectState State { get { return this; } }
        public IProjectAsyncSafe Safe { get { return this; } }

        private string RootPath { get { return m_root ?? Application.persistentDataPath + "/"; } }
        private string AssetsPath { get { return RootPath + ProjectInfo.Name + "/Assets"; } }

        public Task<string> GetRootPathAsync() { return Task.FromResult(RootPath); }

        public Task SetRootPathAsync(string rootPath)
        {
            m_root = rootPath;
            ProjectInfo = null;
            RootFolder = null;
            return Task.CompletedTask;
        }

        public Task<ProjectInfo> CreateProjectAsync(string project)
        {
            Directory.CreateDirectory(RootPath + project + "/Assets");
            return Task.FromResult(new ProjectInfo { Name = project, LastWrite = DateTime.Now });
        }

        public async Task<ProjectInfo> OpenProjectAsync(string project, OpenProjectFlags flags = OpenProjectFlags.Default)
        {
            if (!Directory.Exists(RootPath + project))
            {
                if ((flags & OpenProjectFlags.CreateIfDoesNotExists) == 0) return null;
                await CreateProjectAsync(project);
            }
            Directory.CreateDirectory(RootPath + project + "/Assets");
            ProjectInfo = new ProjectInfo { Name = project, LastWrite = Directory.GetLastWriteTime(RootPath + project) };
            RootFolder = Scan(new DirectoryInfo(AssetsPath), null);
            return ProjectInfo;
        }

        private static ProjectItem Scan(DirectoryInfo dir, ProjectItem parent)
        {
            ProjectItem folder = new ProjectItem { Name = dir.Name, Parent = parent, Children = new List<ProjectItem>() };
            foreach (DirectoryInfo d in dir.GetDirectories().OrderBy(d => d.Name)) folder.Children.Add(Scan(d, folder));
            foreach (FileInfo f in dir.GetFiles().OrderBy(f => f.Name))
            {
                folder.Children.Add(new AssetItem { Name = Path.GetFileNameWithoutExtension(f.Name), Ext = f.Extension, Parent = folder });
            }
            return folder;
        }

        public async Task<IDisposable> LockAsync()
        {
            await m_lock.WaitAsync();
            return new Releaser(m_lock);
        }

        private class Releaser : IDisposable
        {
            private SemaphoreSlim m_s;
            public Releaser(SemaphoreSlim s) { m_s = s; }
            public void Dispose() { m_s?.Release(); m_s = null; }
        }

        private string FullPath(ProjectItem item) { return AssetsPath + "/" + item.RelativePath(); }

        private void CheckOpen()
        {
            if (RootFolder == null) throw new InvalidOperationException("No project is open");
        }

        public ProjectItem GetFolder(string path)
        {
            ProjectItem item = RootFolder?.Get(path);
            return item != null && item.IsFolder ? item : null;
        }

        public Task<ProjectItem> CreateFolderAsync(string path)
        {
            CheckOpen();
            ProjectItem folder = RootFolder;
            foreach (string part in path.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ProjectItem next = folder.Children.FirstOrDefault(c => c.IsFolder && c.Name == part);
                if (next == null)
                {
                    next = new ProjectItem { Name = part, Parent = folder, Children = new List<ProjectItem>() };
                    folder.Children.Add(next);
                    Directory.CreateDirectory(FullPath(next));
                }
                folder = next;
            }
            return Task.FromResult(folder);
        }

        public async Task<ProjectItem> SaveAsync(string path, object obj, byte[] preview = null)
        {
            CheckOpen();
            path = path.Replace('\\', '/');
            int slash = path.LastIndexOf('/');
            ProjectItem folder = slash < 0 ? RootFolder : await CreateFolderAsync(path.Substring(0, slash));
            string name = path.Substring(slash + 1);
            string ext;
            byte[] bytes;
            if (obj is RuntimeTextAsset text)
            {
                ext = ".txt";
                bytes = System.Text.Encoding.UTF8.GetBytes(text.Text ?? "");
            }
            else if (obj is RuntimeBinaryAsset bin)
            {
                ext = bin.Ext;
                bytes = bin.Data ?? new byte[0];
            }
            else
            {
                ext = ExtOf(obj.GetType());
                bytes = Serialize(obj);
            }
            ProjectItem item = folder.Children.FirstOrDefault(c => !c.IsFolder && c.Name == name && c.Ext == ext);
            if (item == null)
            {
                item = new AssetItem { Name = name, Ext = ext, Parent = folder };
                folder.Children.Add(item);
            }
            await File.WriteAllBytesAsync(FullPath(item), bytes);
            return item;
        }

        public async Task<UnityEngine.Object[]> LoadAsync(IList<ProjectItem> items)
        {
            CheckOpen();
            UnityEngine.Object[] result = new UnityEngine.Object[items.Count];
            for (int i = 0; i < items.Count; ++i)
            {
                ProjectItem item = items[i];
                if (item == null || item.IsFolder || !File.Exists(FullPath(item))) continue;
                byte[] bytes = await File.ReadAllBytesAsync(FullPath(item));
                UnityEngine.Object obj;
                if (item.Ext == ".txt")
                {
                    RuntimeTextAsset text = ScriptableObject.CreateInstance<RuntimeTextAsset>();
                    text.Text = System.Text.Encoding.UTF8.GetString(bytes);
                    obj = text;
                }
                else if (!item.Ext.StartsWith(".rt"))
                {
                    RuntimeBinaryAsset bin = ScriptableObject.CreateInstance<RuntimeBinaryAsset>();
                    bin.Ext = item.Ext;
                    bin.Data = bytes;
                    obj = bin;
                }
                else
                {
                    obj = Deserialize(item.Ext, bytes);
                }
                if (obj != null) obj.name = item.Name;
                result[i] = obj;
            }
            return result;
        }

        public async Task<T> LoadAsync<T>(string path) where T : UnityEngine.Object
        {
            CheckOpen();
            string dir = Path.GetDirectoryName(path.Replace('\\', '/'))?.Replace('\\', '/') ?? "";
            string name = Path.GetFileName(path);
            ProjectItem folder = dir.Length == 0 ? RootFolder : GetFolder(dir);
            ProjectItem item = folder?.Children.FirstOrDefault(c => !c.IsFolder && c.Name == name && (c.Ext == ExtOf(typeof(T)) || typeof(T) == typeof(UnityEngine.Object)))
                ?? folder?.Children.FirstOrDefault(c => !c.IsFolder && c.Name == name);
            if (item == null) return null;
            return (await LoadAsync(new[] { item }))[0] as T;
        }

        public Task DeleteAsync(IList<ProjectItem> items)
        {
            CheckOpen();
            foreach (ProjectItem item in items.Where(i => i != null && i.Parent != null))
            {
                string full = FullPath(item);
                if (item.IsFolder) { if (Directory.Exists(full)) Directory.Delete(full, true); }
                else if (File.Exists(full)) File.Delete(full);
                item.Parent.Children.Remove(item);
            }
            return Task.CompletedTask;
        }

        public Task Delete(IList<ProjectItem> items) { return DeleteAsync(items); }

        public Task<ProjectItem[]> GetAssetItemsAsync(IList<ProjectItem> folders)
        {
            return Task.FromResult(folders.Where(f => f != null && f.IsFolder).SelectMany(f => f.Children.Where(c => !c.IsFolder)).ToArray());
        }

        public bool Exist<T>(string path)
        {
            return RootFolder?.Get(path + ExtOf(typeof(T))) != null;
        }

        /// <summary>The editor's scene is the engine's active scene: a new scene removes the objects exposed to the editor at its root.</summary>
        public void CreateNewScene()
        {
            foreach (GameObject root in EngineLoop.Roots())
            {
                if (root != null && root.GetComponent<global::Battlehub.RTCommon.ExposeToEditor>() != null) UnityEngine.Object.DestroyImmediate(root);
            }
        }

        /// <summary>Import items come from asset libraries, which the stand-in does not ship: there is nothing to import.</summary>
        public Task<ProjectItem> LoadImportItemsAsync(string path, bool isBuiltIn)
        {
            return Task.FromResult(new ProjectItem { Name = path, Children = new List<ProjectItem>() });
        }

        /// <summary>
        /// Does nothing in this stub, so the items never reach the open project, unlike RTSL, whose
        /// import copies asset library items into the project.
        /// </summary>
        public Task ImportAsync(IList<ProjectItem> items) { return Task.CompletedTask; }

        public void Register(Type type, Type persistentType, Guid typeGuid, Guid persistentTypeGuid)
        {
            // Both GUIDs are ignored in this stub, which keeps only the type-to-surrogate pair,
            // while RTSL's type map also records each type's GUID.
            m_surrogates[type] = persistentType;
        }

        private static string ExtOf(Type type)
        {
            if (type == typeof(GameObject)) return ".rtprefab";
            if (type.FullName == "UnityEngine.SceneManagement.Scene") return ".rtscene";
            if (typeof(Texture).IsAssignableFrom(type)) return ".rttex";
            if (typeof(AudioClip).IsAssignableFrom(type)) return ".rtaud";
            if (type == typeof(RuntimeTextAsset)) return ".txt";
            return ".rt" + type.Name.ToLowerInvariant();
        }

        private void EnsureModel()
        {
            if (m_model != null) return;
            IOC.Resolve<ITypeMapCreator>()?.Create(this);
            m_model = RuntimeTypeModel.Create();
            IOC.Resolve<ITypeModelCreator>()?.Create(m_model);
        }

        private Type SurrogateOf(Type type)
        {
            EnsureModel();
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (m_surrogates.TryGetValue(t, out Type s)) return s.MakeGenericType(typeof(long));
            }
            throw new NotSupportedException("No persistent surrogate for " + type);
        }

        private byte[] Serialize(object obj)
        {
            PersistentSurrogateBase surrogate = (PersistentSurrogateBase)Activator.CreateInstance(SurrogateOf(obj.GetType()));
            surrogate.ReadFrom(obj);
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] typeName = System.Text.Encoding.UTF8.GetBytes(obj.GetType().AssemblyQualifiedName);
                ms.Write(BitConverter.GetBytes(typeName.Length), 0, 4);
                ms.Write(typeName, 0, typeName.Length);
                m_model.Serialize(ms, surrogate);
                return ms.ToArray();
            }
        }

        private UnityEngine.Object Deserialize(string ext, byte[] bytes)
        {
            int length = BitConverter.ToInt32(bytes, 0);
            Type type = Type.GetType(System.Text.Encoding.UTF8.GetString(bytes, 4, length));
            if (type == null) return null;
            Type surrogateType = SurrogateOf(type);
            object surrogate;
            using (MemoryStream ms = new MemoryStream(bytes, 4 + length, bytes.Length - 4 - length))
            {
                surrogate = m_model.Deserialize(ms, null, surrogateType);
            }
            object obj = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type)
                : type == typeof(GameObject) ? new GameObject() : Activator.CreateInstance(type);
            return (UnityEngine.Object)((PersistentSurrogateBase)surrogate).WriteTo(obj);
        }
    }
}
