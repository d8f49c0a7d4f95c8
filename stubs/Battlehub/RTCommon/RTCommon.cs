// Stand-in for Battlehub RTCommon (Battlehub.RTCommon): the editor's state (IRTE), windows, selection, tools and the ExposeToEditor marker.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Battlehub.RTCommon
{
    public delegate void RTEEvent();
    public delegate void RTEEvent<T>(T arg);

    public enum RuntimeWindowType
    {
        None, Game, Scene, Hierarchy, ProjectTree, ProjectFolder, Inspector, Console, Animation, Project,
        ImportFileWindow, StudioSettingEditor, FolderSelection, AssetImportEditor, Custom
    }

    public enum RuntimeTool { None, Move, Rotate, Scale, View, Rect, Custom }

    public enum RuntimePivotMode { Center, Pivot }

    public interface IRuntimeSelection
    {
        event Action SelectionChanged;
        GameObject activeGameObject { get; set; }
        UnityEngine.Object activeObject { get; set; }
    }

    /// <summary>The selected object; setting another raises SelectionChanged.</summary>
    public class RuntimeSelection : IRuntimeSelection
    {
        /// <summary>
        /// Holds one object only and raises SelectionChanged without arguments; the library's
        /// RuntimeSelection also keeps several selected objects and passes the unselected ones to
        /// its SelectionChanged handlers.
        /// </summary>
        private UnityEngine.Object m_activeObject;

        public event Action SelectionChanged;
        public GameObject activeGameObject { get { return activeObject as GameObject; } set { activeObject = value; } }
        public UnityEngine.Object activeObject
        {
            get { return m_activeObject; }
            set { if (m_activeObject == value) return; m_activeObject = value; SelectionChanged?.Invoke(); }
        }
    }

    public class RuntimeTools
    {
        /// <summary>
        /// A plain field in this stub, so changing the tool raises nothing; the library's
        /// RuntimeTools raises ToolChanged when Current is set.
        /// </summary>
        public RuntimeTool Current;
        public bool IsViewing;
    }

    public class CameraLayerSettings
    {
        public int RuntimeGraphicsLayer = 24;
    }

    public interface IRTE
    {
        bool IsBusy { get; set; }
        bool IsPlaying { get; set; }
        event RTEEvent PlaymodeStateChanged;
        IRuntimeSelection Selection { get; }
        RuntimeTools Tools { get; }
        CameraLayerSettings CameraLayerSettings { get; }
        RuntimeWindow ActiveWindow { get; }
        event RTEEvent<RuntimeWindow> ActiveWindowChanged;
        RuntimeWindow GetWindow(RuntimeWindowType type);
        void ActivateWindow(RuntimeWindow window);
        void ActivateWindow(RuntimeWindowType type);
    }

    /// <summary>Where the pointer is over a window.</summary>
    public class Pointer
    {
        public Vector3 ScreenPoint { get { return Input.mousePosition; } }
    }

    public class RuntimeWindow : MonoBehaviour
    {
        public RuntimeWindowType WindowType;
        public Camera Camera;
        public int Index;
        public readonly Pointer Pointer = new Pointer();
        public bool IsPointerOver;
        public readonly IOCContainer IOCContainer = new IOCContainer();
        public RectTransform ViewRoot;
    }

    /// <summary>A registry of one window's parts.</summary>
    public class IOCContainer
    {
        private readonly Dictionary<Type, object> m_registered = new Dictionary<Type, object>();
        public void Register<T>(T instance) { m_registered[typeof(T)] = instance; }
        public void Unregister<T>() { m_registered.Remove(typeof(T)); }
        public T Resolve<T>() { return m_registered.TryGetValue(typeof(T), out object o) ? (T)o : default; }
    }

    public interface IResourcePreviewUtility
    {
        byte[] CreatePreviewData(UnityEngine.Object obj, bool isSprite = false);
        IEnumerator CoCreatePreviews(global::Battlehub.RTSL.Interface.ProjectItem[] items, Action done = null);
    }

    /// <summary>Marks a scene object as shown and edited by the runtime editor.</summary>
    public class ExposeToEditor : MonoBehaviour
    {
        public bool MarkAsDestroyed;
        /// <summary>Set by the hierarchy row of this object: adds the rows of its children; raised when it wakes.</summary>
        public Action AddChildren;
        public Action AwakeCallBack;
    }

    [Serializable]
    public class ExposeToEditorUnityEvent : UnityEvent<ExposeToEditor> { }
}
