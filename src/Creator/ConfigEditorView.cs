/*
 * A window that the window manager can open by the name ConfigEditor, built from the prefab found
 * through the resource key in its ResourceConfig attribute; it exposes a serialized parent
 * transform to other code.
 */
using Battlehub.RTEditor;
using Battlehub.RTEditor.Views;
using Battlehub.RTCommon;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Creator;

[ResourceConfig("RTE/Views/ConfigEditorView", false)]
public class ConfigEditorView : View
{
    [SerializeField] private Transform m_objectEditorParent;
    public Transform ObjectEditorParent { get => m_objectEditorParent; set { } }

    /// <summary>
    /// Must run before the ConfigEditor window can be opened by name, and the window manager must
    /// already be resolvable from the IOC container.
    /// </summary>
    public static void Resgister()
    {
        IWindowManager windowManager = IOC.Resolve<IWindowManager>();
        GameObject res = GameHelper.LoadRes<GameObject>(ResourceConfigAttribute.GetResouceKey<ConfigEditorView>());
        windowManager.RegisterWindow("ConfigEditor", "配置数据", (Sprite)null, res, true, 1);
    }

    protected override void Start()
    {
        base.Start();
    }
}
