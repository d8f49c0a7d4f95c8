/*
 * Runs the panel for a static scene in one of two layouts. In the Yog layout, the room's
 * SceneObjectBindComponent is read into dictionaries keyed by node index. Each button in
 * ButtonDictionary then runs the SceneClick triggers of its node, and buttons are shown or hidden
 * by whether their scene object's grandparent is active. In the Tel layout, the four fixed buttons
 * fire the Reached trigger of the room node whose key matches the node at the same index. The keys
 * of ButtonDictionary must exist in _sceneObjectDictionary, or the lookups throw.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 游戏中场景面板（静态场景中点击物体展示界面）
/// </summary>
[ResourceConfig("UI/Prefabs/UISceneBlindPanel/UISceneBlindPanel", false)]
[AsyncLoadEnable(false)]
public class UISceneBlindPanel : PrefabSingleton<UISceneBlindPanel>
{
    /// <summary>
    /// 界面是否打开
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// Maps each node index to the scene object at the same index in SceneList. It drives hover
    /// highlighting and button visibility.
    /// </summary>
    public Dictionary<int, GameObject> _sceneObjectDictionary = new Dictionary<int, GameObject>();
    /// <summary>
    /// Maps each node index to that node's event data. _GetSceneObject rebuilds it on every Yog
    /// open.
    /// </summary>
    private Dictionary<int, MOD_EventData> _evenDataDictionary = new Dictionary<int, MOD_EventData>();
    /// <summary>
    /// Keys must be node indices. Only entries present when Initialize runs get click handlers.
    /// </summary>
    public Dictionary<int, Button> ButtonDictionary = new Dictionary<int, Button>();

    #region 界面组件
    /// <summary>
    /// Awake does not look this up, so it relies on its serialized reference.
    /// </summary>
    public CanvasScaler Scaler;

    public Animator Anim_Content;
    public Transform Trans_Tel;
    public Button Button_First;
    public Image Image_FirstFrame;
    public Button Button_Second;
    public Image Image_SecondFrame;
    public Button Button_Third;
    public Image Image_ThirdFrame;
    public Button Button_Fourth;
    public Image Image_FourthFrame;
    public Transform Trans_Yog;
    public LimitedButton LimitedButton_Module;
    public LimitedButton LimitedButton_MythicalItem;
    public LimitedButton LimitedButton_Chat;

    #endregion



    protected override void Initialize()
    {
        foreach (KeyValuePair<int, Button> pair in ButtonDictionary)
        {
            pair.Value.onClick.RemoveAllListeners();
            // Each lambda takes its own pair from the foreach, so each button passes its own key.
            pair.Value.onClick.AddListener(() => { _OnButtonClick(pair.Key); });
        }

        LimitedButton_Module.onClick.AddListener(() => { PrefabSingleton<UIPersonRoomPanel>.Instance.SetOptionAwake(false); });
        LimitedButton_Chat.onClick.AddListener(() => { PrefabSingleton<UIPersonRoomPanel>.Instance.SetOptionAwake(true); });

        Scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
    }

    protected override void Uninitialize()
    {


    }

    /// <summary>
    /// 开启
    /// </summary>
    public void Open(bool isYog = true)
    {
        if (IsOpen) return;

        IsOpen = true;

        if (!isYog)
        {
            // The Tel layout has four button slots. Node i goes to slot i, and nodes past the
            // fourth get no button.
            List<Button> btns = new List<Button>();
            btns.AddRange(new List<Button> { Button_First, Button_Second, Button_Third, Button_Fourth });

            SceneObjectBindComponent sceneObjectBind = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.DesignRoot.GetComponent<SceneObjectBindComponent>();
            for (int i = 0; i < sceneObjectBind.NodeList.Count; i++)
            {
                MOD_Data_Node node = sceneObjectBind.NodeList[i];
                // The room node is matched by key. If none matches, nodeData is null and a click
                // on that button does nothing.
                var nodeData = BattleHelper.WorldContent.CurrentActiveRoom.Nodes.Find(o => o.Data.Key == node.Key);
                if (btns.Count > i)
                {
                    var btn = btns[i];
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        if (nodeData != null)
                        {
                            BattleHelper.OnTrigger(nodeData, GamePlayEvent.TriggerEvent.ETriggerType.Reached); 
                        }
                    });
                }
            }
        }
        else
        {
            // The dictionaries must be built before _ActiveButton reads _sceneObjectDictionary.
            _GetSceneObject();
            _ActiveButton();
        }


        this.Anim_Content.gameObject.SetActive(true);
        // Only one of the two layouts is visible, chosen by isYog.
        this.Trans_Tel.gameObject.SetActive(!isYog);
        this.Trans_Yog.gameObject.SetActive(isYog);
    }


    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close()
    {
        // Closing only hides the content. The dictionaries and listeners stay for the next Open.
        if (IsOpen == false) return;

        IsOpen = false;

        Anim_Content.gameObject.SetActive(false);
    }

    public bool CheckUnitActive(int index)
    {
        // The button's visibility follows the scene object's grandparent, not the object itself.
        // An index with no entry throws KeyNotFoundException.
        return _sceneObjectDictionary[index].transform.parent.parent.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Plays the click sound, then runs the Funcs of each SceneClick trigger on this node one after
    /// another, waiting for each to finish. Other trigger types are skipped.
    /// </summary>
    private async void _OnButtonClick(int index)
    {
        if (_evenDataDictionary == null) return;
        _PlayAudio();
        var m_eventData = _evenDataDictionary[index];

        var triggerEvens = m_eventData.Triggers;
        for (int i = 0; i < triggerEvens.Count; i++)
        {
            GamePlayEvent.TriggerEvent te = triggerEvens[i];
            if (te.Type == GamePlayEvent.TriggerEvent.ETriggerType.SceneClick)
            {
                await BattleHelper.TriggerOpts(te.Funcs, BattleHelper.MapHero);
            }
        }

        // Visibility is checked again after the triggers have run, so a button follows any change
        // they made to its scene object's hierarchy.
        _ActiveButton();
    }

    private void _ActiveButton()
    {
        foreach (KeyValuePair<int, Button> b in ButtonDictionary)
        {
            b.Value.gameObject.SetActive(CheckUnitActive(b.Key));
        }
    }

    /// <summary>
    /// 获取场景物体，并且在其内存储相应数量的触发对象
    /// </summary>
    private void _GetSceneObject()
    {
        // Rebuilding both dictionaries from scratch keeps Add from throwing on keys from an
        // earlier open. SceneList must hold at least as many entries as NodeList. With three nodes
        // the keys are 0, 1 and 2.
        SceneObjectBindComponent sceneObjectBind = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.DesignRoot.GetComponent<SceneObjectBindComponent>();
        _evenDataDictionary = new Dictionary<int, MOD_EventData>();
        _sceneObjectDictionary = new Dictionary<int, GameObject>();
        for (int i = 0; i < sceneObjectBind.NodeList.Count; i++)
        {
            var key=i;
            _evenDataDictionary.Add(key, sceneObjectBind.NodeList[i].EventData);
            _sceneObjectDictionary.Add(key, sceneObjectBind.SceneList[i]);
        }
    }

    public void CloseFrame(int index)
    {
        // Hides the highlight object for one index. It throws if the index is missing.
        _sceneObjectDictionary[index].SetActive(false);
    }

    public void OnPointEnter(Button button)
    {
        // Only the hovered button's scene object is shown. Hovering the button with key 2
        // activates object 2 and deactivates every other key.
        foreach (KeyValuePair<int, Button> b in ButtonDictionary)
        {
            if (b.Value != button)
            {
                _sceneObjectDictionary[b.Key].SetActive(false);
            }
            else
            {
                _sceneObjectDictionary[b.Key].SetActive(true);
            }
        }
    }

    private void _PlayAudio()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
    }

    /// <summary>
    /// The four ActiveXFrame methods turn the frame image on or off under the matching Tel button.
    /// </summary>
    public void ActiveFirstFrame(bool active)
    {
        Image_FirstFrame.gameObject.SetActive(active);
    }

    public void ActiveSecondFrame(bool active)
    {
        Image_SecondFrame.gameObject.SetActive(active);
    }

    public void ActiveThirdFrame(bool active)
    {
        Image_ThirdFrame.gameObject.SetActive(active);
    }

    public void ActiveFourthFrame(bool active)
    {
        Image_FourthFrame.gameObject.SetActive(active);
    }

    protected override void Awake()
    {
        // Paths must match the prefab's hierarchy. The four Tel buttons and their frames sit under
        // Trans_Tel, and the LimitedButtons sit under Trans_Yog.
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Tel = gameObject.transform.Find("Anim_Content/Trans_Tel").GetComponent<Transform>();
        Button_First = gameObject.transform.Find("Anim_Content/Trans_Tel/Button_First").GetComponent<Button>();
        Image_FirstFrame = gameObject.transform.Find("Anim_Content/Trans_Tel/Button_First/Image_FirstFrame").GetComponent<Image>();
        Button_Second = gameObject.transform.Find("Anim_Content/Trans_Tel/Button_Second").GetComponent<Button>();
        Image_SecondFrame = gameObject.transform.Find("Anim_Content/Trans_Tel/Button_Second/Image_SecondFrame").GetComponent<Image>();
        Button_Third = gameObject.transform.Find("Anim_Content/Trans_Tel/Button_Third").GetComponent<Button>();
        Image_ThirdFrame = gameObject.transform.Find("Anim_Content/Trans_Tel/Button_Third/Image_ThirdFrame").GetComponent<Image>();
        Button_Fourth = gameObject.transform.Find("Anim_Content/Trans_Tel/Button_Fourth").GetComponent<Button>();
        Image_FourthFrame = gameObject.transform.Find("Anim_Content/Trans_Tel/Button_Fourth/Image_FourthFrame").GetComponent<Image>();
        Trans_Yog = gameObject.transform.Find("Anim_Content/Trans_Yog").GetComponent<Transform>();
        LimitedButton_Module = gameObject.transform.Find("Anim_Content/Trans_Yog/LimitedButton_Module").GetComponent<LimitedButton>();
        LimitedButton_MythicalItem = gameObject.transform.Find("Anim_Content/Trans_Yog/LimitedButton_MythicalItem").GetComponent<LimitedButton>();
        LimitedButton_Chat = gameObject.transform.Find("Anim_Content/Trans_Yog/LimitedButton_Chat").GetComponent<LimitedButton>();
        base.Awake();
    }
}
