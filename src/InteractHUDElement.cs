/*
 * Screen-space interaction marker for a world unit. Install parents it under the UI root, sizes it
 * from an NPC collider and collects clue keys and required item ids from the unit's event tags and
 * door relation. Open decides whether to show the input tip, the clue and item icons, and the
 * relation expression. LateUpdate keeps it over the unit every frame and closes it when the hero
 * loses control. ClueElements, filled from Pool_Club by _FreshClueElment, is read by TipActive, so
 * pending icons suppress the tip. Awake must bind the child references before Install.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/Common/InteractHUDElement")]
public class InteractHUDElement : MonoBehaviour
{
    public MOD_Entity_BaseUnit Element;
    public List<UIRoleClueElement> ClueElements = new List<UIRoleClueElement>();

    [NonSerialized]
    public FastPrefabPool Pool_Club;
    [NonSerialized]
    public RectTransform Rect_Scale;
    [NonSerialized]
    public Transform Trans_Tip;
    [NonSerialized]
    public Transform Trans_Relation;
    [NonSerialized]
    public UIImageSwitch ImageSwitch_Relation;
    [NonSerialized] 
    public Animator Anim_Relation;
    [NonSerialized] 
    public UIImageSwitch ImageSwitch_RelationBegin;
    [NonSerialized] 
    public UIImageSwitch ImageSwitch_RelationFinal;
    [NonSerialized]
    public Transform Trans_Clue;

    private List<string> _clueKeyList = new List<string>(); // 这个交互元素可能有多个线索
    /// <summary>
    /// Item ids come from tag NeedItems and from the door relation. Duplicates are kept, and each
    /// one becomes its own icon.
    /// </summary>
    private List<int> _itemList = new List<int>();

    public void Install(MOD_Entity_BaseUnit element)
    {
        // Parenting to the shared UI container and adding a canvas puts the marker in the UI
        // hierarchy rather than beside the world unit.
        transform.SetParent(PrefabSingleton<UIRoot>.Instance.Trans_ChildElement);
        UIRoot.AddCanvas(gameObject);
        Element = element;
        if (Element != null)
        {
            if (element.Npc != null)
            {
                // The collider size in world units is multiplied by 60 to give the rect size, e.g.
                // a 1×2 collider gives a 60×120 rect.
                Rect_Scale.sizeDelta = new Vector2(element.Npc.Model.Collider.size.x, element.Npc.Model.Collider.size.y) * 60f;
            }
            
            // Both lists are rebuilt on every Install, so a reused instance carries no ids from an
            // earlier unit.
            _itemList = new List<int>();
            _clueKeyList = new List<string>();
            // If any link of the tag chain is null or the tag list is empty, no clue keys are
            // collected from tags.
            if (Element.Data != null && Element.Data.EventData != null && Element.Data.EventData.Tags != null && Element.Data.EventData.Tags.Tags != null && Element.Data.EventData.Tags.Tags.Count > 0)
            {
                for (int i = 0; i < Element.Data.EventData.Tags.Tags.Count; i++)
                {
                    var tag = Element.Data.EventData.Tags.Tags[i];
                    if (!String.IsNullOrEmpty(tag.Config.ClueKey))
                    {
                        _clueKeyList.Add(tag.Config.ClueKey);
                    }
                    if (tag.Config.NeedItems != null)
                    {
                        tag.Config.NeedItems.Ids.ForEach(o =>
                        {
                            _itemList.Add(o);
                        });
                    }
                }
            }
            if (Element.Door != null)
            {
                var doorData = Element.Door.GetDoorData();
                if (doorData != null)
                {
                    doorData.Relation.Items.Ids.ForEach(o =>
                    {
                        _itemList.Add(o);
                    });
                }
            }
        }
        // The relation animation starts hidden. LateUpdate only closes the marker on lost control
        // while this object is inactive.
        Anim_Relation.gameObject.SetActive(false);
    }
    
    public void UnInstall()
    {
        UIRoot.RemoveCanvas(gameObject);
        Close();
        // Destruction is delayed 0.2 s after the canvas is removed and the marker is closed.
        Destroy(gameObject, 0.2f);
    }
    
    /// <summary>
    /// 跟随角色的位置
    /// </summary>
    public void FollowRolePos()
    {
        // Without a map camera the marker keeps its last position.
        if (BattleHelper.MapCam == null)
        {
            return;
        }
        try
        {
            if (Element != null)
            {
                Vector3 tarPos = Vector3.zero;
                Vector3 convertPos = transform.position;
                if (Element.Npc != null)
                {
                    Vector3 testLocalPos = new Vector3(0, Element.Npc.Model.Collider.size.y, 0);
                    // Averaging the bottom point with a point at the collider's top height keeps x
                    // at the bottom and puts y halfway up the body, e.g. bottom y 0 and top y 2
                    // gives y 1.
                    convertPos = (new Vector3(Element.Npc.Model.BottomPos.x, Element.Npc.Model.transform.TransformPoint(testLocalPos).y, 0) + Element.Npc.Model.BottomPos) / 2;
                }

                // A node overrides the NPC anchor. It uses the bound NPC's body centre, otherwise
                // the interactive tip's position (with the clue row shifted down 10), otherwise
                // the unit's own position.
                if (Element.Node != null)
                {
                    var bindNpc = Element.Node.GetNodeData().BindNpc;
                    if (!string.IsNullOrEmpty(bindNpc))
                    {
                        var role = BattleHelper.GetTarNpcRole(bindNpc);
                        if (role != null)
                        {
                            Vector3 testLocalPos = new Vector3(0, role.Model.Collider.size.y, 0);
                            convertPos = (new Vector3(role.Model.BottomPos.x, role.Model.transform.TransformPoint(testLocalPos).y, 0) + role.Model.BottomPos) / 2;   
                        }
                    }
                    else if (Element.Data != null && Element.Data.InteractiveTip != null)
                    {
                        convertPos = Element.Data.InteractiveTip.transform.position;
                        Trans_Clue.localPosition = new Vector3( 0, -10, 0);
                    }
                    else
                    {
                        convertPos = Element.transform.position;
                    }
                }
                // Projects the anchor to the screen through the room camera, then back into world
                // space through the UI camera. This object's z is used as the depth for that
                // conversion.
                tarPos = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Cam.WorldToScreenPoint(convertPos);
                tarPos.z = gameObject.transform.position.z;
                var UIPos = PrefabSingleton<UIRoot>.Instance.CurrentCamera.ScreenToWorldPoint(tarPos);
                Rect_Scale.transform.position = UIPos;
            }
        }
        catch (Exception e)
        {
            // Exceptions are logged, not rethrown, so one bad reference does not break LateUpdate.
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }
    
    public void Open()
    {
        // The tip is hidden first, so every early return below leaves it hidden.
        Trans_Tip.gameObject.SetActive(false);

        if (BattleHelper.MapHero == null || !BattleHelper.MapHero.IsEnableControl)
        {
            return;
        }
        if (Element == null || !Element.gameObject.activeInHierarchy)
        {
            return;
        }
        
        gameObject.SetActive(true);
        // Clue icons are added before the first await in _FreshClueElment, so TipActive below
        // already sees them. Item icons arrive after their loads, which is why _FreshClueElment
        // hides Trans_Tip again itself.
        _FreshClueElment();
        _SwitchExpression();
        Trans_Tip.gameObject.SetActive(TipActive);
    }

    /// <summary>
    /// 播放关系
    /// </summary>
    public async Task PlayRelationAnim(ERelationState beginState, ERelationState finalState)
    {
        // The element is activated even if it was closed, and the static relation icon is hidden
        // while the animated bubble plays.
        Anim_Relation.enabled = false;
        Anim_Relation.gameObject.SetActive(true);
        Trans_Relation.gameObject.SetActive(false);
        gameObject.SetActive(true);
        // Image indices are Normal 0, Trust 1, Fear 2, Hatred 3. Any other state leaves the
        // current image unchanged.
        switch (beginState)
        {
            case ERelationState.Normal: { ImageSwitch_RelationBegin.SetImage(0); } break;
            case ERelationState.Fear: { ImageSwitch_RelationBegin.SetImage(2); } break;
            case ERelationState.Hatred: { ImageSwitch_RelationBegin.SetImage(3); } break;
            case ERelationState.Trust: { ImageSwitch_RelationBegin.SetImage(1); } break;
        }
        switch (finalState)
        {
            case ERelationState.Normal: { ImageSwitch_RelationFinal.SetImage(0); } break;
            case ERelationState.Fear: { ImageSwitch_RelationFinal.SetImage(2); } break;
            case ERelationState.Hatred: { ImageSwitch_RelationFinal.SetImage(3); } break;
            case ERelationState.Trust: { ImageSwitch_RelationFinal.SetImage(1); } break;
        }

        
        Anim_Relation.enabled = true;
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EmotionBubble);
        // Waits about 1.5 s of frame time by adding deltaTime after each end of frame. While the
        // bubble is active, LateUpdate does not close the marker on lost control.
        float time = 0;
        while (time < 1.5f)
        {
            time += Time.deltaTime;
            await new WaitForEndOfFrame();
        }
        Anim_Relation.gameObject.SetActive(false);
    }

    public void Close()
    {
        Trans_Tip.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Decides whether the input tip shows. Any clue or item icon hides it. A door always shows it.
    /// An NPC shows it when it is flagged as seen, or when some tag is not OnlyTrigger, not
    /// close-enter and not yet triggered. Otherwise the node checks decide, and a unit with none of
    /// these gets false.
    /// </summary>
    public bool TipActive
    {
        get
        {
            // 有线索的先不显示输入
            if (ClueElements.Count > 0)
            {
                return false;
            }
            if (Element == null)
            {
                return false;
            }
            if (!Element.gameObject.activeInHierarchy)
            {
                return false;
            }
            
            if (Element.Door != null)
            {
                return true;
            }
            // An NPC that finds no eligible tag falls through to the node checks instead of
            // returning false.
            if (Element.Npc != null)
            {
                if (!Element.Npc.IsExitSee)
                {
                    if (Element.Npc.Data != null && Element.Npc.Data.EventData != null && Element.Npc.Data.EventData.Tags != null && Element.Npc.Data.EventData.Tags.Tags != null && Element.Npc.Data.EventData.Tags.Tags.Count > 0)
                    {
                        Element.Npc.Data.EventData.Tags.UpdataTagBaseKey();
                        var find = Element.Npc.Data.EventData.Tags.Tags.Find(o => o.Tag != GamePlayTag.EMapTag.OnlyTrigger && o.Config != null && o.Config.IsCloseEnter == false && !o.Config.CheckIsTriggered(Element));
                        if (find != null)
                        {
                            return true;
                        }
                    }   
                }
                else
                {
                    return true;
                }
            }
            if (Element.Node != null)
            {
                var nodeData = Element.Node.GetNodeData();
                if (Element.Node.Data == null)
                {
                    return false;
                }
                if (Element.Node.Data.EventData == null)
                {
                    return false;
                }
                if (Element.Node.Data.EventData.Tags == null)
                {
                    return false;
                }
                if (Element.Data.InteractiveTip == null)
                {
                    return false;
                }
                if (Element.Node.Data.GetComponent<BoxCollider>() == null)
                {
                    return false;
                }
                if (!Element.BindNpcCanShowTip())
                {
                    return false;
                }
                if (!Element.IsExitSee)
                {
                    if (Element.Node.Data.EventData.Tags.Tags == null)
                    {
                        return false;
                    }
                    if (Element.Node.Data.EventData.Tags.Tags.Count == 0)
                    {
                        return false;
                    }
                    
                    // At least one tag must pass all of its TagChecks. Find returning null means
                    // no check failed, so a tag with an empty TagChecks list counts as passing.
                    List<GamePlayTag.GameTag> checkedTags = new List<GamePlayTag.GameTag>();
                    for (int i = 0; i < Element.Node.Data.EventData.Tags.Tags.Count; i++)
                    {
                        var item = Element.Node.Data.EventData.Tags.Tags[i];
                        if (item.Config.TagChecks.Find(o => !o.IsReach(Element)) == null)
                        {
                            checkedTags.Add(item);
                        }
                    }
                    
                    if (checkedTags.Count == 0)
                    {
                        return false;
                    }
                    
                    Element.Node.Data.EventData.Tags.UpdataTagBaseKey();
                    GamePlayTag.GameTag findTag = null;
                    // Picks the first eligible tag in list order. Storage tags also need
                    // CheckCreatOption, LoopDialog tags qualify even when close-enter, and all
                    // others need IsCloseEnter false.
                    for (int  i = 0; i < Element.Node.Data.EventData.Tags.Tags.Count; i++)
                    {
                        var item = Element.Node.Data.EventData.Tags.Tags[i];
                        if (item.Tag != GamePlayTag.EMapTag.OnlyTrigger && item.Config != null && !item.Config.CheckIsTriggered(Element))
                        {
                            if (item.Tag == GamePlayTag.EMapTag.Storage)
                            {
                                if (!item.Config.CheckCreatOption(Element))
                                {
                                    continue;
                                }
                            }
                            if (item.Tag == GamePlayTag.EMapTag.LoopDialog)
                            {
                                findTag = item;
                                break;
                            }
                            else if (item.Config.IsCloseEnter == false)
                            {
                                findTag = item;
                                break;
                            }
                        }
                    }
                    
                    return findTag != null;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
    
    /// <summary>
    /// Shows the relation icon above an active NPC. Monsters show nothing. Here Trust uses image 0,
    /// Fear 2 and Hatred 3, and Normal leaves the icon hidden.
    /// </summary>
    private void _SwitchExpression()
    {
        Trans_Relation.gameObject.SetActive(false);
        if (Element.Npc != null)
        {
            if (Element.Npc.BattleRole != null && Element.Npc.BattleRole.Data != null && Element.Npc.BattleRole.Data.ConfigData != null && Element.Npc.BattleRole.Data.ConfigData.CharacterType == ERoleType.Monster)
            {
                return;
            }
            if (Element.Npc != null && Element.Npc.isActiveAndEnabled)
            {
                switch (Element.Npc.CurrentRecordData.RelationState.State)
                {
                    case ERelationState.Normal:
                        break;
                    case ERelationState.Fear:
                        {
                            Trans_Relation.gameObject.SetActive(true);
                            ImageSwitch_Relation.SetImage(2);
                        }
                        break;
                    case ERelationState.Hatred:
                        {
                            Trans_Relation.gameObject.SetActive(true);
                            ImageSwitch_Relation.SetImage(3);
                        }
                        break;
                    case ERelationState.Trust:
                        {
                            Trans_Relation.gameObject.SetActive(true);
                            ImageSwitch_Relation.SetImage(0);
                        }
                        break;
                    default:
                        return;
                }
            }
        }
    }

    /// <summary>
    /// Recycles the previous icons first, so repeated Open calls do not pile up elements.
    /// </summary>
    private async void _FreshClueElment()
    {
        ClueElements.ForEach(o => { Pool_Club.Recycle(o.transform); });
        ClueElements.Clear();

        if (Element.Node != null)
        {
            var nodeData = Element.Node.GetNodeData();
            if (nodeData != null)
            {
                var bindNpc = nodeData.BindNpc;
                if (!string.IsNullOrEmpty(bindNpc))
                {
                    var npc = BattleHelper.GetTarNpcModel(bindNpc);
                    // If the bound NPC is inactive, this returns before Trans_Clue is updated, so
                    // the clue row keeps the visibility from the previous call.
                    if (npc != null && (!npc.gameObject.activeSelf || !npc.gameObject.activeInHierarchy))
                    {
                        return;
                    }
                }
            }
        }

        for (int i = 0; i < _clueKeyList.Count; i++)
        {
            // 先判断下配表中有没有这个线索，排除掉外部工具备份删除缺失的线索
            if (GameWorld.Instance.GameInstance.World.RecordSign.ChaptClueConfigs.Find(o => o.ClueKey == _clueKeyList[i]) != null)
            {
                // Tag base keys are refreshed before looking up the clue's tag, as TipActive does
                // before its checks.
                Element.Data.EventData.Tags.UpdataTagBaseKey();
                var tag = Element.Data.EventData.Tags.Tags.Find(o =>
                {
                    return o.Config.ClueKey == _clueKeyList[i];
                });
                // A clue icon is shown when no tag carries the key or when the matching tag has
                // not been triggered yet.
                if (tag == null || !tag.Config.CheckIsTriggered(Element))
                {
                    var element = Pool_Club.Alloc<UIRoleClueElement>();
                    element.Fresh(GameWorld.Instance.GameInstance.World.RecordSign.GetClueIcon(_clueKeyList[i], false), true, false);
                    ClueElements.Add(element);
                }
            }
        }

        for (int i = 0; i < _itemList.Count; i++)
        {
            var itemdata = ResManager.Instance.ItemFactory.Find(_itemList[i]);
            if (itemdata != null)
            {
                // The pooled element is taken before its icon loads, and items load one after
                // another in list order.
                var element = Pool_Club.Alloc<UIRoleClueElement>();
                Sprite sp = null;
                await ResourceLibraryHelper.GetResLoad(itemdata.IconPathReference, (o) =>
                {
                    sp = o;
                });
                element.Fresh(sp, false, true);
                ClueElements.Add(element);
            }
        }
        
        if (ClueElements.Count > 0)
        {
            // The first icon is marked as the head of the row, and the input tip is hidden again
            // because icons now take its place.
            ClueElements[0].SetHead(true);
            Trans_Tip.gameObject.SetActive(false);
        }
        Trans_Clue.gameObject.SetActive(ClueElements.Count > 0);
    }

    /// <summary>
    /// Runs only while the marker is active. It repositions the marker every frame before checking
    /// whether the hero can still act.
    /// </summary>
    private void LateUpdate()
    {
        FollowRolePos();
        if (BattleHelper.MapHero != null)
        {
            if (!Anim_Relation.gameObject.activeSelf)
            {
                if (!BattleHelper.MapHero.IsEnableControl)
                {
                    Close();
                    return;
                }
            }
            if (gameObject.activeSelf)
            {
                if (BattleHelper.MapHero.Room != null)
                {
                    if (KeyboardEventManager.HasInstance)
                    {
                        // While the "Exploration Tip" button is not held, the hero's room
                        // deactivates its tips every frame.
                        if (!KeyboardEventManager.Instance.CurPlayer.GetButton("Exploration Tip"))
                        {
                            BattleHelper.MapHero.Room.ActiveTip(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Children are found by fixed hierarchy paths, so renaming or moving a child in the prefab
    /// makes these lookups fail.
    /// </summary>
    public void Awake()
    {
        Pool_Club = gameObject.transform.Find("Pool_Club") .GetComponent<FastPrefabPool>();
        Rect_Scale = gameObject.transform.Find("Rect_Scale") .GetComponent<RectTransform>();
        Trans_Tip = gameObject.transform.Find("Rect_Scale/Trans_Tip") .GetComponent<Transform>();
        Trans_Relation = gameObject.transform.Find("Rect_Scale/Trans_Relation") .GetComponent<Transform>();
        ImageSwitch_Relation = gameObject.transform.Find("Rect_Scale/Trans_Relation/ImageSwitch_Relation") .GetComponent<UIImageSwitch>();
        Anim_Relation = gameObject.transform.Find("Rect_Scale/Anim_Relation") .GetComponent<Animator>();
        ImageSwitch_RelationBegin = gameObject.transform.Find("Rect_Scale/Anim_Relation/ImageSwitch_RelationBegin") .GetComponent<UIImageSwitch>();
        ImageSwitch_RelationFinal = gameObject.transform.Find("Rect_Scale/Anim_Relation/ImageSwitch_RelationFinal") .GetComponent<UIImageSwitch>();
        Trans_Clue = gameObject.transform.Find("Rect_Scale/Trans_Clue") .GetComponent<Transform>();
    }
}
