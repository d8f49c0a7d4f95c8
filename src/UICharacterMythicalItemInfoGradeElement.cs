/*
 * Drives one grade slot of a character item info panel and shows it as locked, empty or filled
 * according to the panel mode (Show or Edit) and the slot state. Awake looks up the child UI parts
 * by fixed paths, and Start then wires the three buttons. The owner calls Init to supply
 * callbacks, SetData to store state, and FreshView to redraw. The arrow buttons cycle the
 * candidate list MythicalsOfElement: while UIMythicalItemPanel is closed they step Data through
 * the list and raise OnValueChanged; while it is open they rotate the list itself and raise
 * TurnPageR. ActiveArrow uses the list size to decide which arrow set is visible.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharacterMythicalItemInfoGradeElement : MonoBehaviour
{
    /// <summary>
    /// Carries the Cost shown on the locked layouts.
    /// </summary>
    private MythicalItemProjectionData projectionData;
    /// <summary>
    /// The item placed in the slot; null, or an Index of -1, is drawn as an empty slot by
    /// FreshView.
    /// </summary>
    private MythicalItemData data;
    /// <summary>
    /// Callbacks set by Init; each is invoked with this element, and a null callback is skipped.
    /// </summary>
    public UnityAction<UICharacterMythicalItemInfoGradeElement> OnClicked;
    public UnityAction<UICharacterMythicalItemInfoGradeElement> OnPointerEnter;
    public UnityAction<UICharacterMythicalItemInfoGradeElement> OnSelect;
    public UnityAction<UICharacterMythicalItemInfoGradeElement> OnValueChanged;
    /// <summary>
    /// Raised only while UIMythicalItemPanel is open, with true from the left arrow and false from
    /// the right arrow, after the list has been rotated.
    /// </summary>
    public UnityAction<bool, UICharacterMythicalItemInfoGradeElement> TurnPageR;

    /// <summary>
    /// Panel mode; None (set by Clear) matches no case in FreshView, so the view is left as it was.
    /// </summary>
    private EUICharacterMythicalItemInfoPanelEnterType panelShowType;

    private EUICharacterMythicalItemInfoGradeElement elementShowType;

    public InputResponseData ActiveInputResponse;
    public InputResponseData UnActiveInputResponse;

    /// <summary>
    /// Once set by an arrow click, later arrow clicks return early; this class only sets it, so
    /// something else must clear it before arrows respond again.
    /// </summary>
    public bool ClickedLockArrow;
    /// <summary>
    /// Same one-shot guard for Button_Click, so a repeated click does not raise OnClicked twice.
    /// </summary>
    public bool ClickedElement;

    /// <summary>
    /// These references are overwritten in Awake from fixed child paths, so values assigned in the
    /// scene are replaced.
    /// </summary>
    public Image Image_Frame;
    public Image Image_BG;
    public Transform Trans_Empty;
    public Text Text_Empty;
    public Text Text_Cost_Title;
    public Text Text_Lock_Title;
    public Text Text_Cost;
    public Image Image_Cost;
    public Image Image_Lock;
    public Transform Trans_Normal;
    public Image Image_Self;
    public Image Image_ModMark;
    public Text Text_Name;
    public Text Text_Des;
    public Button Button_Click;
    public Transform Trans_Arrow;
    public UISingleOptionSwitch OptionSwitch_Trait;
    public Image Image_LeftArrow;
    public Button Button_LeftArrow;
    public Image Image_RightArrow;
    public Button Button_RightArrow;
    public Transform Trans_Arrow_UnClickable;
    public Image Image_LeftArrow_UnClickable;
    public Image Image_RightArrow_UnClickable;

    /// <summary>
    /// Awake has already filled the button references by the time Start runs. RemoveAllListeners
    /// drops listeners added from script, so each button ends up with exactly the one handler added
    /// here.
    /// </summary>
    public void Start()
    {
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            if (ClickedElement) return;
            ClickedElement = true;
            OnClicked?.Invoke(this);
        });

        Button_LeftArrow.onClick.RemoveAllListeners();
        Button_LeftArrow.onClick.AddListener(OnClickLeftArrow);

        Button_RightArrow.onClick.RemoveAllListeners();
        Button_RightArrow.onClick.AddListener(OnClickRightArrow);
    }

    /// <summary>
    /// Replaces any earlier callbacks; turnPageR is optional and may be left null.
    /// </summary>
    public void Init(UnityAction<UICharacterMythicalItemInfoGradeElement> _onClicked,
        UnityAction<UICharacterMythicalItemInfoGradeElement> _onPointerEnter,
        UnityAction<UICharacterMythicalItemInfoGradeElement> _onSelect,
        UnityAction<UICharacterMythicalItemInfoGradeElement> _onValueChanged,
        UnityAction<bool, UICharacterMythicalItemInfoGradeElement> turnPageR = null)
    {
        OnClicked = _onClicked;
        OnPointerEnter = _onPointerEnter;
        OnSelect = _onSelect;
        OnValueChanged = _onValueChanged;
        TurnPageR = turnPageR;
    }

    /// <summary>
    /// Only stores state and does not redraw, so FreshView must be called afterwards. Leaving _data
    /// null makes an UnLocked slot draw as empty.
    /// </summary>
    public void SetData(MythicalItemProjectionData _projectData,
        EUICharacterMythicalItemInfoGradeElement _elementShowType,
        EUICharacterMythicalItemInfoPanelEnterType _panelShowType, GameObject root, MythicalItemData _data = null)
    {
        PanelShowType = _panelShowType;
        ElementShowType = _elementShowType;
        ActiveInputResponse.SetRootPanel(root);
        UnActiveInputResponse.SetRootPanel(root);

        ProjectionData = _projectData;
        Data = _data;
    }

    /// <summary>
    /// async void: the filled branches await the icon load, so the sprite, the background alpha and
    /// the mod mark are applied only after the load completes, and the caller cannot await it. A
    /// PanelShowType or ElementShowType of None matches no case and changes nothing.
    /// </summary>
    public async void FreshView()
    {
        switch (PanelShowType)
        {
            case EUICharacterMythicalItemInfoPanelEnterType.Show:
                switch (ElementShowType)
                {
                    // Show mode, locked slot: the lock icon and lock title are visible and the
                    // cost parts are hidden.
                    case EUICharacterMythicalItemInfoGradeElement.Locked:
                        Trans_Normal.gameObject.SetActive(false);
                        Trans_Empty.gameObject.SetActive(true);
                        Image_Cost.gameObject.SetActive(false);
                        Text_Cost.gameObject.SetActive(false);
                        Text_Cost_Title.gameObject.SetActive(false);
                        Image_Lock.gameObject.SetActive(true);
                        Text_Empty.gameObject.SetActive(false);
                        Text_Lock_Title.gameObject.SetActive(true);
                        // The cost text is filled even though its object is hidden in this mode.
                        Text_Cost.text = ProjectionData.Cost.ToString();
                        // Only alpha changes, keeping the existing RGB; 0.3 dims locked and empty
                        // slots and 1 marks a filled one.
                        Image_BG.color = new Color(Image_BG.color.r, Image_BG.color.g, Image_BG.color.b, 0.3f);
                        Image_ModMark.gameObject.SetActive(false);
                        break;
                    case EUICharacterMythicalItemInfoGradeElement.UnLocked:
                        // A slot counts as filled only with non-null Data whose Index is not -1;
                        // anything else falls to the empty layout below.
                        if (Data != null && Data.Index != -1)
                        {
                            Trans_Normal.gameObject.SetActive(true);
                            Trans_Empty.gameObject.SetActive(false);
                            GameHelper.SetLocalization(Text_Name, (LocalizationKeyData)Data.Localization_Name);
                            // The description object is hidden when its input text is null or
                            // empty.
                            Text_Des.gameObject.SetActive(!string.IsNullOrEmpty(Data.DesKeyData.InputText));
                            GameHelper.SetLocalization(Text_Des, Data.DesKeyData);
                            Sprite magicProjection = null;
                            // The load callback writes into the local, so after the await a null
                            // sprite means nothing was loaded.
                            await ResourceLibraryHelper.GetResLoad(Data.ProjectionIconReference,
                                (Sprite o) => { magicProjection = o; });

                            // The image is disabled rather than shown with no sprite when the load
                            // yielded null.
                            Image_Self.enabled = magicProjection != null;
                            Image_Self.sprite = magicProjection;

                            Image_BG.color = new Color(Image_BG.color.r, Image_BG.color.g, Image_BG.color.b, 1);

                            Image_ModMark.gameObject.SetActive(data.IsMod);
                        }
                        else
                        {
                            // Show mode, empty slot: the lock icon and the empty text are both
                            // visible.
                            Trans_Normal.gameObject.SetActive(false);
                            Trans_Empty.gameObject.SetActive(true);
                            Image_Cost.gameObject.SetActive(false);
                            Text_Cost.gameObject.SetActive(false);
                            Text_Cost_Title.gameObject.SetActive(false);
                            Image_Lock.gameObject.SetActive(true);
                            Text_Empty.gameObject.SetActive(true);
                            Text_Lock_Title.gameObject.SetActive(false);
                            Image_BG.color = new Color(Image_BG.color.r, Image_BG.color.g, Image_BG.color.b, 0.3f);
                            Image_ModMark.gameObject.SetActive(false);
                        }

                        break;
                }

                break;
            case EUICharacterMythicalItemInfoPanelEnterType.Edit:
                switch (ElementShowType)
                {
                    // Edit mode, locked slot: the reverse of Show, with the cost image, cost title
                    // and cost value shown and the lock parts hidden.
                    case EUICharacterMythicalItemInfoGradeElement.Locked:
                        Trans_Normal.gameObject.SetActive(false);
                        Trans_Empty.gameObject.SetActive(true);
                        Image_Cost.gameObject.SetActive(true);
                        Text_Cost.gameObject.SetActive(true);
                        Text_Cost_Title.gameObject.SetActive(true);
                        Image_Lock.gameObject.SetActive(false);
                        Text_Empty.gameObject.SetActive(false);
                        Text_Lock_Title.gameObject.SetActive(false);
                        Text_Cost.text = ProjectionData.Cost.ToString();
                        Image_BG.color = new Color(Image_BG.color.r, Image_BG.color.g, Image_BG.color.b, 0.3f);
                        Image_ModMark.gameObject.SetActive(false);
                        break;
                    case EUICharacterMythicalItemInfoGradeElement.UnLocked:
                        if (Data != null && Data.Index != -1)
                        {
                            Trans_Normal.gameObject.SetActive(true);
                            Trans_Empty.gameObject.SetActive(false);
                            GameHelper.SetLocalization(Text_Name, (LocalizationKeyData)Data.Localization_Name);
                            Text_Des.gameObject.SetActive(!string.IsNullOrEmpty(Data.DesKeyData.InputText));
                            GameHelper.SetLocalization(Text_Des, Data.DesKeyData);
                            Sprite magicProjection = null;
                            await ResourceLibraryHelper.GetResLoad(Data.ProjectionIconReference,
                                (Sprite o) => { magicProjection = o; });

                            Image_Self.enabled = magicProjection != null;
                            Image_Self.sprite = magicProjection;

                            Image_BG.color = new Color(Image_BG.color.r, Image_BG.color.g, Image_BG.color.b, 1);

                            Image_ModMark.gameObject.SetActive(data.IsMod);
                        }
                        else
                        {
                            // Edit mode, empty slot: unlike Show, the lock icon stays hidden and
                            // only the empty text appears.
                            Trans_Normal.gameObject.SetActive(false);
                            Trans_Empty.gameObject.SetActive(true);
                            Image_Cost.gameObject.SetActive(false);
                            Text_Cost.gameObject.SetActive(false);
                            Text_Cost_Title.gameObject.SetActive(false);
                            Image_Lock.gameObject.SetActive(false);
                            Text_Empty.gameObject.SetActive(true);
                            Text_Lock_Title.gameObject.SetActive(false);
                            Image_BG.color = new Color(Image_BG.color.r, Image_BG.color.g, Image_BG.color.b, 0.3f);
                            Image_ModMark.gameObject.SetActive(false);
                        }

                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Forwards to OnSelect; together with OnPointEnter it lets the owner react to this element
    /// without holding its own references to it.
    /// </summary>
    public void OnSelected()
    {
        OnSelect?.Invoke(this);
    }

    public void OnPointEnter()
    {
        OnPointerEnter?.Invoke(this);
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Arrows appear only for an UnLocked slot in Edit mode. With two or more candidates the
    /// clickable set is shown and `active` drives the highlight; with zero or one the unclickable
    /// set is shown and `active` is ignored. In every other mode both sets are hidden.
    /// </summary>
    public void ActiveArrow(bool active)
    {
        if (PanelShowType == EUICharacterMythicalItemInfoPanelEnterType.Edit &&
            ElementShowType == EUICharacterMythicalItemInfoGradeElement.UnLocked)
        {
            if (MythicalsOfElement.Count > 1)
            {
                Trans_Arrow.gameObject.SetActive(true);
                Trans_Arrow_UnClickable.gameObject.SetActive(false);
                ActiveOptSwitch(active);
            }
            else
            {
                Trans_Arrow.gameObject.SetActive(false);
                Trans_Arrow_UnClickable.gameObject.SetActive(true);
            }
        }
        else
        {
            Trans_Arrow.gameObject.SetActive(false);
            Trans_Arrow_UnClickable.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Enables or disables the InputResponseData on Trans_Arrow and sets the "show" bool on the
    /// animators of both arrow images; both components must exist or GetComponent yields null.
    /// </summary>
    public void ActiveOptSwitch(bool active)
    {
        Trans_Arrow.GetComponent<InputResponseData>().enabled = active;
        var leftHighLight = Image_LeftArrow.GetComponent<Animator>();
        var rightHighLight = Image_RightArrow.GetComponent<Animator>();
        if (!active)
        {
            leftHighLight.SetBool("show", false);
            rightHighLight.SetBool("show", false);
        }
        else
        {
            leftHighLight.SetBool("show", true);
            rightHighLight.SetBool("show", true);
        }
    }

    /// <summary>
    /// Steps backwards through MythicalsOfElement. The sound plays before the branch, so it plays
    /// on every click that passes the guards.
    /// </summary>
    public void OnClickLeftArrow()
    {
        // The unclickable arrow set being active in the hierarchy means there is nothing to cycle,
        // so the click is ignored.
        if (Trans_Arrow_UnClickable.gameObject.activeInHierarchy) return;
        if (ClickedLockArrow) return;
        ClickedLockArrow = true;
        PrefabSingleton<AudioManager>.Instance.PlaySound(
            BattleConfig.Instance.SoundFxCfg.NormalButton);
        // With UIMythicalItemPanel closed, Data is replaced; with it open, the list is rotated
        // instead and Data is left alone.
        if (!PrefabSingleton<UIMythicalItemPanel>.Instance.IsOpen)
        {
            if (Data != null)
            {
                // The current entry is matched by Index, not by reference.
                int currentIndex = MythicalsOfElement.FindIndex(o => o.Index == Data.Index);

                if (currentIndex != -1)
                {
                    // Adding Count before the modulo wraps backwards: with 3 entries and
                    // currentIndex 0, (0 - 1 + 3) % 3 = 2, the last entry.
                    int newIndex = (currentIndex - 1 + MythicalsOfElement.Count) % MythicalsOfElement.Count;
                    Data = MythicalsOfElement[newIndex];
                }
                else
                {
                    // When the current item is not in the list, Data jumps to the first entry
                    // whose Index is not -1. If there is none, FindIndex returns -1 and Data is
                    // unchanged.
                    int index = MythicalsOfElement.FindIndex(o => o.Index != -1);

                    if (index >= 0 && index <= MythicalsOfElement.Count - 1)
                    {
                        Data = MythicalsOfElement[index];
                    }
                }
            }
            else
            {
                int index = MythicalsOfElement.FindIndex(o => o.Index != -1);

                if (index >= 0 && index <= MythicalsOfElement.Count - 1)
                {
                    Data = MythicalsOfElement[index];
                }
            }

            // Raised even when Data did not change, so the owner decides whether to redraw.
            OnValueChanged?.Invoke(this);
        }
        else
        {
            // Needs a non-empty list; with zero entries the indexer throws
            // ArgumentOutOfRangeException. The last entry moves to the front, so [A, B, C] becomes
            // [C, A, B].
            MythicalItemData lastItem = MythicalsOfElement[MythicalsOfElement.Count - 1];
            MythicalsOfElement.Remove(lastItem);
            MythicalsOfElement.Insert(0, lastItem);
            TurnPageR?.Invoke(true, this);
        }
    }

    /// <summary>
    /// Mirror of OnClickLeftArrow that steps forward and rotates the other way.
    /// </summary>
    public void OnClickRightArrow()
    {
        if (Trans_Arrow_UnClickable.gameObject.activeInHierarchy) return;
        if (ClickedLockArrow) return;
        ClickedLockArrow = true;
        PrefabSingleton<AudioManager>.Instance.PlaySound(
            BattleConfig.Instance.SoundFxCfg.NormalButton);
        if (!PrefabSingleton<UIMythicalItemPanel>.Instance.IsOpen)
        {
            if (Data != null)
            {
                int currentIndex = MythicalsOfElement.FindIndex(o => o.Index == Data.Index);

                if (currentIndex != -1)
                {
                    // Forward wrap: with 3 entries and currentIndex 2, (2 + 1 + 3) % 3 = 0, the
                    // first entry.
                    int newIndex = (currentIndex + 1 + MythicalsOfElement.Count) % MythicalsOfElement.Count;

                    if (newIndex >= 0 && newIndex <= MythicalsOfElement.Count - 1)
                    {
                        Data = MythicalsOfElement[newIndex];
                    }
                }
                else
                {
                    int index = MythicalsOfElement.FindIndex(o => o.Index != -1);

                    if (index >= 0 && index <= MythicalsOfElement.Count - 1)
                    {
                        Data = MythicalsOfElement[index];
                    }
                }
            }
            else
            {
                int index = MythicalsOfElement.FindIndex(o => o.Index != -1);

                if (index >= 0 && index <= MythicalsOfElement.Count - 1)
                {
                    Data = MythicalsOfElement[index];
                }
            }

            OnValueChanged?.Invoke(this);
        }
        else
        {
            // Moves the first entry to the end, so [A, B, C] becomes [B, C, A]; an empty list
            // throws here too.
            MythicalItemData firstItem = MythicalsOfElement[0];
            MythicalsOfElement.Remove(firstItem);
            MythicalsOfElement.Add(firstItem);
            TurnPageR?.Invoke(false, this);
        }
    }

    /// <summary>
    /// Writes the backing fields directly, then hides the frame. Because PanelShowType is now None,
    /// ActiveArrow hides both arrow sets. MythicalsOfElement and the two click flags are left as
    /// they are.
    /// </summary>
    public void Clear()
    {
        ProjectionData = null;
        Data = null;
        panelShowType = EUICharacterMythicalItemInfoPanelEnterType.None;
        elementShowType = EUICharacterMythicalItemInfoGradeElement.None;
        ActiveFrame(false);
        ActiveArrow(false);
    }

    public EUICharacterMythicalItemInfoPanelEnterType PanelShowType
    {
        get => panelShowType;
        set => panelShowType = value;
    }

    public EUICharacterMythicalItemInfoGradeElement ElementShowType
    {
        get => elementShowType;
        set => elementShowType = value;
    }

    public MythicalItemProjectionData ProjectionData
    {
        get => projectionData;
        set => projectionData = value;
    }

    public MythicalItemData Data
    {
        get => data;
        set => data = value;
    }

    /// <summary>
    /// Starts empty. The setter stores the caller's list reference, so the rotations done by the
    /// arrow handlers change that same list object.
    /// </summary>
    List<MythicalItemData> mythicalsOfElement = new List<MythicalItemData>();

    public List<MythicalItemData> MythicalsOfElement
    {
        get => mythicalsOfElement;
        set => mythicalsOfElement = value;
    }

    /// <summary>
    /// Runs before Start and binds every UI reference by a fixed child path. If a path is missing,
    /// Find returns null and the chained GetComponent throws, so the prefab hierarchy must keep
    /// these names.
    /// </summary>
    public void Awake()
    {
        Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        Image_BG = this.gameObject.transform.Find("Image_BG").GetComponent<Image>();
        Trans_Empty = this.gameObject.transform.Find("Trans_Empty").GetComponent<Transform>();
        Text_Empty = this.gameObject.transform.Find("Trans_Empty/Text_Empty").GetComponent<Text>();
        Text_Cost_Title = this.gameObject.transform.Find("Trans_Empty/Text_Cost_Title").GetComponent<Text>();
        Text_Lock_Title = this.gameObject.transform.Find("Trans_Empty/Text_Lock_Title").GetComponent<Text>();
        Text_Cost = this.gameObject.transform.Find("Trans_Empty/Text_Cost").GetComponent<Text>();
        Image_Cost = this.gameObject.transform.Find("Trans_Empty/Image_Cost").GetComponent<Image>();
        Image_Lock = this.gameObject.transform.Find("Trans_Empty/Image_Lock").GetComponent<Image>();
        Trans_Normal = this.gameObject.transform.Find("Trans_Normal").GetComponent<Transform>();
        Image_Self = this.gameObject.transform.Find("Trans_Normal/Image_Self").GetComponent<Image>();
        Image_ModMark = this.gameObject.transform.Find("Trans_Normal/Image_Self/Image_ModMark").GetComponent<Image>();
        Text_Name = this.gameObject.transform.Find("Trans_Normal/Image_Self/Text_Name").GetComponent<Text>();
        Text_Des = this.gameObject.transform.Find("Trans_Normal/Image_Self/Text_Des").GetComponent<Text>();
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<Button>();
        Trans_Arrow = this.gameObject.transform.Find("Trans_Arrow").GetComponent<Transform>();
        OptionSwitch_Trait = this.gameObject.transform.Find("Trans_Arrow/OptionSwitch_Trait")
            .GetComponent<UISingleOptionSwitch>();
        Image_LeftArrow = this.gameObject.transform.Find("Trans_Arrow/Image_LeftArrow").GetComponent<Image>();
        Button_LeftArrow = this.gameObject.transform.Find("Trans_Arrow/Image_LeftArrow/Button_LeftArrow")
            .GetComponent<Button>();
        Image_RightArrow = this.gameObject.transform.Find("Trans_Arrow/Image_RightArrow").GetComponent<Image>();
        Button_RightArrow = this.gameObject.transform.Find("Trans_Arrow/Image_RightArrow/Button_RightArrow")
            .GetComponent<Button>();
        Trans_Arrow_UnClickable = this.gameObject.transform.Find("Trans_Arrow_UnClickable").GetComponent<Transform>();
        Image_LeftArrow_UnClickable = this.gameObject.transform
            .Find("Trans_Arrow_UnClickable/Image_LeftArrow_UnClickable").GetComponent<Image>();
        Image_RightArrow_UnClickable = this.gameObject.transform
            .Find("Trans_Arrow_UnClickable/Image_RightArrow_UnClickable").GetComponent<Image>();
    }
}
