// Stand-in for Battlehub RTSL's markers and assets (RTSLIgnore, RTSLInclude, RuntimePrefab, AssetLibraryAsset) and the types its type map names from ProBuilder, RTBuilder and RTTerrain.
using System;
using System.Collections.Generic;
using Battlehub.RTCommon.EditorTreeView;
using UnityEngine;

namespace Battlehub.RTSL
{
    /// <summary>Leaves its object out of what the scene save writes.</summary>
    public class RTSLIgnore : MonoBehaviour { }

    /// <summary>Puts its object in what the scene save writes.</summary>
    public class RTSLInclude : MonoBehaviour { }

    public class RuntimePrefab : ScriptableObject { }

    public class RuntimeScene : RuntimePrefab { }

    public class AssetFolderInfo : TreeElement
    {
        public AssetFolderInfo(string name, int depth, int id) : base(name, depth, id) { }
    }

    [Serializable]
    public class AssetLibraryInfo
    {
        public List<AssetFolderInfo> Folders = new List<AssetFolderInfo>();
        public int FolderIdentity;
    }

    public class AssetLibraryAsset : ScriptableObject
    {
        public AssetLibraryInfo AssetLibrary = new AssetLibraryInfo();
    }
}

namespace Battlehub.RTCommon.EditorTreeView
{
    [Serializable]
    public class TreeElement
    {
        public string name;
        public int depth;
        public int id;
        [NonSerialized] public TreeElement parent;
        [NonSerialized] public List<TreeElement> children;

        public TreeElement(string name, int depth, int id)
        {
            this.name = name;
            this.depth = depth;
            this.id = id;
        }
    }

    /// <summary>A tree kept in a depth-first list.</summary>
    public class TreeModel<T> where T : TreeElement
    {
        private readonly IList<T> m_data;

        public TreeModel(IList<T> data) { m_data = data; }

        public void AddElement(T element, TreeElement parent, int insertPosition)
        {
            element.parent = parent;
            int index = m_data.Count;
            if (parent != null)
            {
                if (parent.children == null) parent.children = new List<TreeElement>();
                parent.children.Insert(Math.Min(insertPosition, parent.children.Count), element);
                int p = m_data.IndexOf((T)parent);
                for (index = p + 1; index < m_data.Count && m_data[index].depth > parent.depth; ++index) { }
            }
            m_data.Insert(index, element);
        }
    }
}

namespace Battlehub.ProBuilderIntegration
{
    /// <summary>
    /// These classes have empty bodies in this stub, so only their types exist; the real
    /// integration classes have members.
    /// </summary>
    public class PBMesh : MonoBehaviour { }
    public class PBPolyShape : MonoBehaviour { }
    public class PBFace { }
    public class PBAutoUnwrapSettings { }
}

namespace Battlehub.RTBuilder
{
    public class MaterialPalette : MonoBehaviour { }
}

namespace Battlehub.RTTerrain
{
    public class TerrainBrushSource : MonoBehaviour { }
    public class TerrainToolState : MonoBehaviour { }
    public static class TerrainUtils { }
}
