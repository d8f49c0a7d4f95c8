/*
 * Shows a property editor for the object in DrawItem and saves that object when the project
 * manager's key-save event fires. OnEnable resolves the editors map and settings service, and
 * OnDisable drops them. CreateObjectEditor clones the editor prefab that the map returns for a
 * requested data type, then binds the clone to the DrawItem field. It only runs while the
 * component is active and DrawItem is set. The save listener is registered in Start and on each
 * creation, and DestroyObjectEditor removes it, so Clear also stops saving.
 */
using System;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.ViewModels;
using Battlehub.UIControls;
using UnityEngine;
using UnityEngine.UI;

public class ConfigEditorViewModel : ViewModel
{
    [SerializeField]
    private Transform m_objectEditorParent;

    public Transform ObjectEditorParent
    {
        get { return m_objectEditorParent; }
        set { m_objectEditorParent = value; }
    }

    protected IEditorsMap EditorsMap
    {
        get { return m_editorsMap; }
        set { m_editorsMap = value; }
    }

    protected GameObject ObjectEditor
    {
        get { return m_objectEditor; }
    }

    private ISettingsComponent m_settingsComponent;
    private IEditorsMap m_editorsMap;
    private GameObject m_objectEditor;
    /// <summary>
    /// Looked up by name through reflection in CreateObjectEditor. Renaming this field makes
    /// GetMember return an empty array, and the clone is then left without Init.
    /// </summary>
    public MOD_ES3Data DrawItem;

    protected override void OnEnable()
    {
        base.OnEnable();
        m_editorsMap = IOC.Resolve<IEditorsMap>();
        m_settingsComponent = IOC.Resolve<ISettingsComponent>();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        m_editorsMap = null;
        if (m_settingsComponent != null)
        {
            m_settingsComponent = null;
        }
    }

    protected override void Start()
    {
        base.Start();

        if (CreatorProjectManager.HasInstance)
        {
            // Subscribed in Start and again whenever an editor is created, since
            // DestroyObjectEditor removes it.
            CreatorProjectManager.Instance.KeySaveCallBack.RemoveListener(KeyClickSaveRoom);
            CreatorProjectManager.Instance.KeySaveCallBack.AddListener(KeyClickSaveRoom);
        }
    }

    public void Clear()
    {
        DestroyObjectEditor();
        m_objectEditor = null;
        DrawItem = null;
    }

    public void CreateObjectEditor<T>(string labelTxt = "") where T : MOD_ES3Data
    {
        // m_editorsMap is only resolved in OnEnable, so the call is ignored until the component is
        // enabled.
        if (!isActiveAndEnabled)
        {
            return;
        }
        if (DrawItem == null)
        {
            return;
        }

        Type componentType = typeof(T);
        GameObject rovPropertyEditor = m_editorsMap.GetPropertyEditor(componentType, false);
        if (rovPropertyEditor != null)
        {
            // The prefab is deactivated before Instantiate so the clone starts inactive. Its
            // components therefore only wake after it is parented and renamed, and the prefab's
            // own active state is restored afterwards.
            bool rovWasActive = rovPropertyEditor.activeSelf;
            string name = rovPropertyEditor.name;
            rovPropertyEditor.SetActive(false);
            m_objectEditor = Instantiate(rovPropertyEditor);
            m_objectEditor.transform.SetParent(m_objectEditorParent, false);
            // Moves the clone to the top of the parent's child order, so it is laid out before any
            // siblings.
            m_objectEditor.transform.SetAsFirstSibling();
            // Restores the prefab's name, because Instantiate appends "(Clone)".
            m_objectEditor.name = name;
            m_objectEditor.SetActive(true);
            rovPropertyEditor.SetActive(rovWasActive);
            if (CreatorProjectManager.HasInstance)
            {
                // Removing before adding keeps exactly one registration, even when Start has
                // already subscribed.
                CreatorProjectManager.Instance.KeySaveCallBack.RemoveListener(KeyClickSaveRoom);
                CreatorProjectManager.Instance.KeySaveCallBack.AddListener(KeyClickSaveRoom);
            }

            MyCustomTypeEditor objectEditor = m_objectEditor.GetComponent<MyCustomTypeEditor>();
            if (objectEditor != null)
            {
                objectEditor.StartExpanded = true;
                // The editor is given this view model instance and the DrawItem field's MemberInfo
                // rather than the value itself, so it works against whatever DrawItem holds.
                var members = typeof(ConfigEditorViewModel).GetMember("DrawItem");
                if (members.Length > 0)
                {
                    objectEditor.Init(this, members[0],labelTxt,true,null,null,null,null,null,null,null,null,null);
                }
            }
        }
    }

    /// <summary>
    /// Called by Clear. It also unsubscribes the save handler, so key-saves are ignored until the
    /// next CreateObjectEditor.
    /// </summary>
    protected virtual void DestroyObjectEditor()
    {
        if (m_objectEditor != null)
        {
            Destroy(m_objectEditor);
            m_objectEditor = null;
        }
        if (CreatorProjectManager.HasInstance)
        {
            CreatorProjectManager.Instance.KeySaveCallBack.RemoveListener(KeyClickSaveRoom);
        }
    }

    private void BuildEditor(Type tarType)
    {
        object filter = null;
        EditorsMap.GetPropertyDescriptors(tarType, null, filter);
    }

    public void KeyClickSaveRoom()
    {
        // Only BaseSheetData items are saved. A null DrawItem or any other type does nothing.
        if (DrawItem as BaseSheetData is BaseSheetData tmpsheetData)
        {
            tmpsheetData.Save();
            Debug.Log(string.Format("表格保存数据: {0}", tmpsheetData.GetType().Name));
        }
    }

}
