/*
 * The project settings dialog has one button that creates a project in a folder chosen in a folder
 * browser and one that opens the project directory. Registering it also marks the project view as
 * active in CreatorProjectManager. Start wires the buttons and gives Close to the manager as
 * ProjectSetAction, so the manager can dismiss the dialog. Close destroys the dialog window and
 * marks the view inactive. When the view is destroyed, the settings window is opened again at the
 * end of the frame if a project still has to be created.
 */
using Battlehub.RTEditor;
using Battlehub.RTEditor.Views;
using System;
using System.IO;
using Battlehub.RTCommon;
using UnityEngine;
using UnityEngine.UI;

namespace Creator;

[ResourceConfig("RTE/Views/ProjectSettingEditorView", false)]
public class ProjectSettingEditorView : View
{
    public Animator Anim_Content;

    public Transform Trans_Right;
    public Transform Trans_Button;
    public Button Button_Create;
    public Button Button_Set;

    public static void Resgister()
    {
        IWindowManager windowManager = IOC.Resolve<IWindowManager>();
        GameObject res = GameHelper.LoadRes<GameObject>(ResourceConfigAttribute.GetResouceKey<ProjectSettingEditorView>());
        windowManager.RegisterWindow("ProjectSettingEditor", "工程设置", (Sprite)null, res, true, 1);
        CreatorProjectManager.Instance.ActiveProjectView(true);
    }

    protected override void Start()
    {
        base.Start();
        FreshButton();
    }

    public void FreshButton()
    {
        // Storing Close on the manager lets it dismiss this dialog.
        CreatorProjectManager.Instance.ProjectSetAction = Close;
        // Listeners are removed before they are added, so calling FreshButton again does not stack
        // duplicate handlers.
        Button_Create.onClick.RemoveAllListeners();
        Button_Create.onClick.AddListener(() =>
        {
            string path = FolderBrowserHelper.GetPathFromWindowsExplorer("新建工程");
            // Only an existing directory reaches CreateNewProject. Any other returned path shows a
            // tip and creates nothing.
            if (!Directory.Exists(path))
            {
                CreatorHelper.ShowTip("路径无效");
                return;
            }
            CreatorProjectManager.Instance.CreateNewProject(path);
        });
        Button_Set.onClick.RemoveAllListeners();
        Button_Set.onClick.AddListener(() =>
        {
            CreatorMenu.OpenProjectDirectory();
        });
    }

    public void Close()
    {
        IOC.Resolve<IWindowManager>().DestroyDialogWindow();
        CreatorProjectManager.Instance.ActiveProjectView(false);
    }

    protected override async void OnDestroy()
    {
        base.OnDestroy();
        // The code waits for the end of the frame so the destroy completes before a new settings
        // window is opened. HasInstance keeps the code from reaching a manager that no longer
        // exists.
        await new WaitForEndOfFrame();
        if (CreatorProjectManager.HasInstance && CreatorHelper.IsNeedCreateProject)
        {
            await CreatorProjectManager.Instance.OpenProjectSetWindow();
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // UI parts are looked up by fixed hierarchy paths. If a path does not match the prefab,
        // Find returns null and the following GetComponent throws.
        Anim_Content = gameObject.transform.Find("View/Anim_Content").GetComponent<Animator>();
        Trans_Right = gameObject.transform.Find("View/Anim_Content/Info/Trans_Right").GetComponent<Transform>();
        Trans_Button = gameObject.transform.Find("View/Anim_Content/Info/Trans_Right/Trans_Button").GetComponent<Transform>();
        Button_Create = gameObject.transform.Find("View/Anim_Content/Info/Trans_Right/Trans_Button/Button_Create").GetComponent<Button>();
        Button_Set = gameObject.transform.Find("View/Anim_Content/Info/Trans_Right/Trans_Button/Button_Set").GetComponent<Button>();
    }
}
