/*
 * Drives a pooled-node editor for building a custom interlude, moving the user from a choose
 * screen to a name-input screen and then to an editor screen. All three screens sit under
 * Anim_Content, and ClosePanelUI and the click handlers switch between them. Awake looks up every
 * child by hierarchy path, and Initialize then wires the buttons, so the path strings must match
 * the prefab. Editing state lives in TmpCustomData, built by the base-node button from the typed
 * name, and in TmpNodeDatas with its drawn elements, rebuilt by the node button;
 * OnClickSaveAllData merges both and hands them to MODHelper.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Cinemachine;
using Cysharp.Threading.Tasks;

/// <summary>
/// 自定义编辑panel
/// </summary>
[ResourceConfig("UI/Prefabs/UIDrawTypePanel/UIDrawTypePanel")]
[AsyncLoadEnable(false)]
public class UIDrawTypePanel : PrefabSingleton<UIDrawTypePanel>
{
    #region property

    /// <summary>
    /// Set true by Open and false by Close; the panel's own methods never branch on it.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// Node entries waiting to be saved: OnClickEditorNodeInterlude resets this to exactly one
    /// fresh entry, and OnClickSaveAllData copies every entry into TmpCustomData.Config.
    /// </summary>
    private List<MOD.InterludeChooseData> TmpNodeDatas = new List<MOD.InterludeChooseData>();
    /// <summary>
    /// Records which screen the handlers last switched to; None is its value until the first
    /// switch.
    /// </summary>
    private EDrawPanelType drawPanelType;
    /// <summary>
    /// Captured from the input field when the create button is clicked; it becomes the editor title
    /// and the ModuleKey of each new base data object.
    /// </summary>
    private string CsutomInterludeName;
    /// <summary>
    /// Stays null until the base-node button is pressed, and save refuses to run while it is null.
    /// </summary>
    private MOD.InterludeData TmpCustomData = null;
    /// <summary>
    /// Node elements currently taken from Pool_DrawNodes; Close and OnClickEditorNodeInterlude
    /// recycle every one and then empty the list.
    /// </summary>
    public List<UIDrawTypeNodeElement> elements = new List<UIDrawTypeNodeElement>();
    /// <summary>
    /// Holds at most one base-data element at a time, and is null when none is allocated.
    /// </summary>
    UIDrawTypeNodeElement BaseDataEle;
    public FastPrefabPool Pool_DrawNodes;
    public Animator Anim_Content;
    public Transform Trans_ChooseTrs;
    public Button Button_EditorInterlude;
    public Button Button_EditorModule;
    public Transform Trans_InputInterludeTrs;
    public InputField InputField_CreatName;
    public Button Button_CreatInterlude;
    public Button Button_BackEditor;
    public Transform Trans_InterludeEditorPanel;
    public Transform Trans_TitleTrs;
    public Button Button_BaseInterludeBtn;
    public Button Button_InterludeNode;
    public Text Text_InterludeTitle;
    public Button Button_DelInterludeNode;
    public Button Button_SaveInterlude;
    public Transform Trans_NodeGroup;

    #endregion


    /// <summary>
    /// Hides the content and all three screens so the panel starts closed, then subscribes each
    /// button to its handler.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        Anim_Content.gameObject.SetActive(false);
        ClosePanelUI();
        Button_EditorInterlude.onClick.AddListener(OnClickChooseInterlud);
        Button_EditorModule.onClick.AddListener(OnClickChooseCutomModule);
        Button_CreatInterlude.onClick.AddListener(OnClickCreatInterlude);
        Button_BackEditor.onClick.AddListener(OnClickBackChoose);
        Button_BaseInterludeBtn.onClick.AddListener(OnClcikEditorBaseInterlude);
        Button_InterludeNode.onClick.AddListener(OnClickEditorNodeInterlude);
        Button_DelInterludeNode.onClick.AddListener(OnClickDelNodeData);
        Button_SaveInterlude.onClick.AddListener(OnClickSaveAllData);
    }

    public void OnKeyDownEscape()
    {
        Close();
    }

    public void Open()
    {
        // The panel registers with UIRoot and always restarts on the choose screen, whatever
        // screen was showing when it closed.
        IsOpen = true;
        UIRoot.Instance.AddOpenPanel(this.gameObject);
        Anim_Content.gameObject.SetActive(true);
        ClosePanelUI();
        Trans_ChooseTrs.gameObject.SetActive(true);
    }

    /// <summary>
    /// 开关panel方法
    /// </summary>
    public void Close()
    {
        UIRoot.Instance.RemoveClosePanel(this.gameObject);
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
        // Each drawn node is cleared before it returns to the pool so a later Alloc gets an empty
        // element, and the list is emptied afterwards so it never points at recycled instances.
        for (int i = 0; i < elements.Count; i++)
        {
            elements[i].ClearData();
            Pool_DrawNodes.Recycle(elements[i].transform);
        }

        elements.Clear();
    }

    public void OnClickChooseInterlud()
    {
        // Moves from the choose screen to the name-input screen.
        drawPanelType = EDrawPanelType.InterludeChoose;
        Trans_InputInterludeTrs.gameObject.SetActive(true);
        Trans_ChooseTrs.gameObject.SetActive(false);
    }

    /// <summary>
    /// Declared async void so it can serve as a Button listener; it only shows a hint popup and
    /// waits for it to be dismissed.
    /// </summary>
    public async void OnClickChooseCutomModule()
    {
        await UIMsgHintPanel.Instance.ShowPopup("编辑自定义模组暂未实现", false); // 等待关闭
    }

    public void OnClickCreatInterlude()
    {
        drawPanelType = EDrawPanelType.InterludeEditor;
        // The name is taken exactly as typed and an empty one is accepted here; for example, a
        // blank field gives ModuleKey "" later, and save then logs an error and returns.
        CsutomInterludeName = InputField_CreatName.text;
        Trans_InputInterludeTrs.gameObject.SetActive(false);
        Trans_InterludeEditorPanel.gameObject.SetActive(true);
        Text_InterludeTitle.text = CsutomInterludeName;
    }

    public void OnClickBackChoose()
    {
        // Returns from the name-input screen to the choose screen.
        drawPanelType = EDrawPanelType.Choose;
        Trans_ChooseTrs.gameObject.SetActive(true);
        Trans_InputInterludeTrs.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each click allocates a new base node and replaces the data. A node allocated earlier is
    /// recycled first.
    /// </summary>
    public void OnClcikEditorBaseInterlude()
    {
        if (BaseDataEle != null)
        {
            BaseDataEle.ClearData();
            Pool_DrawNodes.Recycle(BaseDataEle.transform);
        }

        BaseDataEle = Pool_DrawNodes.Alloc<UIDrawTypeNodeElement>(null);
        // A new InterludeData is made on each click, so earlier base edits and any Config already
        // attached are dropped.
        TmpCustomData = new MOD.InterludeData();
        TmpCustomData.ModuleKey = CsutomInterludeName;
        // The element is handed the same object that OnClickSaveAllData later writes out.
        BaseDataEle.DrawTypeFunc(TmpCustomData);
    }


    /// <summary>
    /// Discards the base element and every node element, then starts over with one empty node;
    /// TmpCustomData itself is kept, and only its element goes back to the pool.
    /// </summary>
    public void OnClickEditorNodeInterlude()
    {
        if (BaseDataEle != null)
        {
            BaseDataEle.ClearData();
            Pool_DrawNodes.Recycle(BaseDataEle.transform);
            // Setting this to null stops the base-node button from recycling the same transform a
            // second time.
            BaseDataEle = null;
        }

        if (elements.Count > 0)
        {
            for (int i = 0; i < elements.Count; i++)
            {
                elements[i].ClearData();
                Pool_DrawNodes.Recycle(elements[i].transform);
            }

            elements.Clear();
        }

        // Whatever the counts were before, TmpNodeDatas and elements each hold exactly one item
        // after this method.
        TmpNodeDatas.Clear();
        MOD.InterludeChooseData node = new MOD.InterludeChooseData();
        TmpNodeDatas.Add(node);
        UIDrawTypeNodeElement nodeEle = Pool_DrawNodes.Alloc<UIDrawTypeNodeElement>(null);
        elements.Add(nodeEle);
        nodeEle.DrawTypeFunc(node);
    }

    // 保存数据到pack
    public void OnClickSaveAllData()
    {
        // Saving requires the base-node button to have run with a non-empty name.
        if (TmpCustomData == null || string.IsNullOrEmpty(TmpCustomData.ModuleKey))
        {
            Debug.LogError("未编辑文字团基础信息,无法保存");
            return;
        }

        // With no nodes, Config is left as it is and only the base data is saved.
        if (TmpNodeDatas.Count > 0)
        {
            // A new list is built on each save, so saving twice does not add the same nodes twice.
            TmpCustomData.Config = new MOD.ConfigListData<MOD.InterludeChooseData>();
            for (int i = 0; i < TmpNodeDatas.Count; i++)
            {
                TmpCustomData.Config.All.Add(TmpNodeDatas[i]);
            }
        }

        MODHelper.SaveCustonInderludeData(TmpCustomData);
    }

    public void OnClickDelNodeData()
    {
    }

    /// <summary>
    /// Hides only the three screens and leaves Anim_Content as it was; callers then show the one
    /// they need.
    /// </summary>
    public void ClosePanelUI()
    {
        Trans_ChooseTrs.gameObject.SetActive(false);
        Trans_InputInterludeTrs.gameObject.SetActive(false);
        Trans_InterludeEditorPanel.gameObject.SetActive(false);
    }

    protected override void Awake()
    {
        // Find returns null when a child is renamed or moved, and the GetComponent call then
        // throws, so these paths must follow the prefab hierarchy. All fields are filled before
        // base.Awake runs.
        Pool_DrawNodes = this.gameObject.transform.Find("Pool_DrawNodes").GetComponent<FastPrefabPool>();
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_ChooseTrs = this.gameObject.transform.Find("Anim_Content/Trans_ChooseTrs").GetComponent<Transform>();
        Button_EditorInterlude = this.gameObject.transform.Find("Anim_Content/Trans_ChooseTrs/Button_EditorInterlude")
            .GetComponent<Button>();
        Button_EditorModule = this.gameObject.transform.Find("Anim_Content/Trans_ChooseTrs/Button_EditorModule")
            .GetComponent<Button>();
        Trans_InputInterludeTrs = this.gameObject.transform.Find("Anim_Content/Trans_InputInterludeTrs")
            .GetComponent<Transform>();
        InputField_CreatName = this.gameObject.transform
            .Find("Anim_Content/Trans_InputInterludeTrs/InputField_CreatName").GetComponent<InputField>();
        Button_CreatInterlude = this.gameObject.transform
            .Find("Anim_Content/Trans_InputInterludeTrs/Button_CreatInterlude").GetComponent<Button>();
        Button_BackEditor = this.gameObject.transform.Find("Anim_Content/Trans_InputInterludeTrs/Button_BackEditor")
            .GetComponent<Button>();
        Trans_InterludeEditorPanel = this.gameObject.transform.Find("Anim_Content/Trans_InterludeEditorPanel")
            .GetComponent<Transform>();
        Trans_TitleTrs = this.gameObject.transform.Find("Anim_Content/Trans_InterludeEditorPanel/Trans_TitleTrs")
            .GetComponent<Transform>();
        Button_BaseInterludeBtn = this.gameObject.transform
            .Find("Anim_Content/Trans_InterludeEditorPanel/Trans_TitleTrs/Button_BaseInterludeBtn")
            .GetComponent<Button>();
        Button_InterludeNode = this.gameObject.transform
            .Find("Anim_Content/Trans_InterludeEditorPanel/Trans_TitleTrs/Button_InterludeNode").GetComponent<Button>();
        Text_InterludeTitle = this.gameObject.transform
            .Find("Anim_Content/Trans_InterludeEditorPanel/Trans_TitleTrs/Text_InterludeTitle").GetComponent<Text>();
        Button_DelInterludeNode = this.gameObject.transform
            .Find("Anim_Content/Trans_InterludeEditorPanel/Trans_TitleTrs/Button_DelInterludeNode")
            .GetComponent<Button>();
        Button_SaveInterlude = this.gameObject.transform
            .Find("Anim_Content/Trans_InterludeEditorPanel/Trans_TitleTrs/Button_SaveInterlude").GetComponent<Button>();
        Trans_NodeGroup = this.gameObject.transform.Find("Anim_Content/Trans_NodeGroup").GetComponent<Transform>();
        base.Awake();
    }

    public enum EDrawPanelType
    {
        None,
        Choose,
        InterludeChoose,
        InterludeEditor
    }
}
