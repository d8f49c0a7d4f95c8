/*
 * Drives one node of a room map in the UI: it binds a room key, looks up the matching live room
 * and its config on each read, and shows the node's icon, name, tip icon, search count,
 * current-position marker and NPC avatars from them. FreshData sets the key and unlocks the node,
 * then FreshNodeInfo refreshes each visual part; Reset returns the node to a locked, blank state
 * and hands pooled NPC avatars back. Selection and clicks are forwarded to the map held by the
 * shared AvgPanel singleton, which tracks the selected node and centers the view through its
 * follow animation. Async methods fade the locked and important icons in sequence for unlock and
 * reveal effects, and Update sets the current-position marker every frame.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using MOD;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIMeshMapNodeElement : MonoBehaviour
{
	/// <summary>
	/// Room and RoomConfig match this key against each room's config RoomKey. An empty key makes
	/// Room return null, and RoomConfig then falls back only to the editor config.
	/// </summary>
	public string RoomKey;

	/// <summary>
	/// While true, the search count is hidden and Important rooms show the locked icon instead of
	/// their room icon. Set it through SetLocked so that the icons and the count follow.
	/// </summary>
	public bool Locked;

	/// <summary>
	/// When true, SetSelected(true) also moves the map view to this node. Reset turns it back on.
	/// </summary>
	public bool EnableAutoCenter;

	public UISelectableLink SelectableLink;

	/// <summary>
	/// Supplies the NPC avatar elements kept in _npcElements and takes them back when they are
	/// cleared.
	/// </summary>
	public FastPrefabPool Pool_NpcElement;

	public Transform Trans_Root;

	/// <summary>
	/// The eight direction anchors sit under Trans_Root/LinePoints and are handed out by
	/// GetPointTypeTransform.
	/// </summary>
	public Transform Trans_Up;

	public Transform Trans_Down;

	public Transform Trans_Left;

	public Transform Trans_Right;

	public Transform Trans_UpLeft;

	public Transform Trans_UpRight;

	public Transform Trans_DownLeft;

	public Transform Trans_DownRight;

	public Image Image_LockedIcon;

	public Image Image_NormalNodeIcon;

	public Image Image_ImportantNodeIcon;

	public Text Text_NodeKey;

	public Transform Trans_RoleRoot;

	public Image Image_CurPos;

	public Transform Trans_SearchCount;

	public Text Text_SearchCount;

	public Image Image_Selected;

	public UIImageSwitch ImageSwitch_RoomName;

	public Text Text_RoomName;

	public UIImageSwitch ImageSwitch_TipIcon;

	public Transform Trans_NpcRoot;

	public Button Button_Click;

	/// <summary>
	/// Avatars currently taken from Pool_NpcElement. The list is recycled and emptied before each
	/// rebuild, so no element stays listed twice.
	/// </summary>
	private List<UIRoomNPCElement> _npcElements = new List<UIRoomNPCElement>();

	/// <summary>
	/// Scans all world rooms on every read and returns the first room whose mesh room config key
	/// equals RoomKey. It returns null for an empty key, for missing world content or when no room
	/// matches. Callers read it several times in a row, and each read repeats the scan.
	/// </summary>
	public BattleRoom Room
	{
		get
		{
			if (!string.IsNullOrEmpty(RoomKey) && BattleHelper.WorldContent != null)
			{
				for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
				{
					BattleRoom room = BattleHelper.WorldContent.Rooms[i];
					if (room.RoomEntity != null && room.RoomEntity.MeshRoom != null)
					{
						MeshRoomConfig meshMapConfig = room.RoomEntity.MeshRoom.GetMeshMapConfig();
						if (meshMapConfig != null && meshMapConfig.RoomKey == RoomKey)
						{
							return room;
						}
					}
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Uses the same scan, but through each room's own GetMeshRoomConfig, so a room without a mesh
	/// room entity can still match. If nothing matches and the presenter is in editor use with an
	/// editor config, that config is returned; the as cast yields null for any other type.
	/// </summary>
	public MeshRoomConfig RoomConfig
	{
		get
		{
			if (!string.IsNullOrEmpty(RoomKey) && BattleHelper.WorldContent != null)
			{
				for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
				{
					BattleRoom battleRoom = BattleHelper.WorldContent.Rooms[i];
					if (battleRoom != null)
					{
						MeshRoomConfig meshRoomConfig = battleRoom.GetMeshRoomConfig();
						if (meshRoomConfig != null && meshRoomConfig.RoomKey == RoomKey)
						{
							return meshRoomConfig;
						}
					}
				}
			}
			if (MonoSingleton<AvgPresenter>.HasInstance && MonoSingleton<AvgPresenter>.Instance.IsEditorUse && MonoSingleton<AvgPresenter>.Instance.EditorRoomConfig != null)
			{
				return MonoSingleton<AvgPresenter>.Instance.EditorRoomConfig as MeshRoomConfig;
			}
			return null;
		}
	}

	/// <summary>
	/// With no config the node counts as Important. A blank node after Reset therefore shows the
	/// locked icon rather than the normal icon.
	/// </summary>
	public MeshRoomConfig.EMeshRoomType RoomType
	{
		get
		{
			if (RoomConfig != null)
			{
				return RoomConfig.RoomType;
			}
			return MeshRoomConfig.EMeshRoomType.Important;
		}
	}

	/// <summary>
	/// Takes the larger of the selection frame width and the room-name width; for example, 120 and
	/// 180 give 180.
	/// </summary>
	public float ElementWidth
	{
		get
		{
			float selectedWidth = Image_Selected.rectTransform.sizeDelta.x;
			float nameWidth = ImageSwitch_RoomName.GetComponent<RectTransform>().sizeDelta.x;
			return Mathf.Max(selectedWidth, nameWidth);
		}
	}

	/// <summary>
	/// Stacks the NPC root height under the frame height; for example, 80 + 40 gives 120.
	/// </summary>
	public float ElementHeight
	{
		get
		{
			float selectedHeight = Image_Selected.rectTransform.sizeDelta.y;
			float npcRootHeight = Trans_NpcRoot.GetComponent<RectTransform>().sizeDelta.y;
			return selectedHeight + npcRootHeight;
		}
	}

	/// <summary>
	/// RoomKey is cleared before SetLocked runs, so the icon refresh inside it already sees no
	/// bound room.
	/// </summary>
	public void Reset()
	{
		RoomKey = "";
		Locked = true;
		EnableAutoCenter = true;
		SetLocked(locked: true);
		ImageSwitch_TipIcon.gameObject.SetActive(value: false);
		Image_NormalNodeIcon.gameObject.SetActive(value: false);
		ImageSwitch_RoomName.gameObject.SetActive(value: true);
		Text_NodeKey.gameObject.SetActive(value: false);
		_ClearNpcElements();
	}

	/// <summary>
	/// Unlocking already refreshes the icons and the search count. FreshNodeInfo then updates the
	/// name banner, the NPCs and the tip with the new key.
	/// </summary>
	public void FreshData(string roomKey)
	{
		RoomKey = roomKey;
		SetLocked(locked: false);
		FreshNodeInfo();
	}

	public void FreshNodeInfo()
	{
		// Only Important rooms show the name banner; Normal rooms show just their icon.
		ImageSwitch_RoomName.gameObject.SetActive(RoomType == MeshRoomConfig.EMeshRoomType.Important);
		_UpdateNodeIconShow();
		_UpdateNodeInfo();
		_UpdateRoomTipShow();
		UpdateSearchCountShow();
	}

	public void SetCurPos(bool enable = true)
	{
		Image_CurPos.gameObject.SetActive(enable);
	}

	public void SetLocked(bool locked)
	{
		Locked = locked;
		_UpdateNodeIconShow();
		UpdateSearchCountShow();
	}

	/// <summary>
	/// Image index 1 with black text marks the selected state, and index 0 with white text marks
	/// the unselected state.
	/// </summary>
	public void SetSelected(bool select)
	{
		if (!select)
		{
			ImageSwitch_RoomName.SetImage(0);
			Text_RoomName.color = Color.white;
		}
		else
		{
			ImageSwitch_RoomName.SetImage(1);
			Text_RoomName.color = Color.black;
		}
		if (select && EnableAutoCenter)
		{
			CenterOnElement();
		}
	}

	/// <summary>
	/// Makes this node the follow target of the map's follow animation, which moves the view toward
	/// it.
	/// </summary>
	public void CenterOnElement()
	{
		PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.FollowAnim.Target = base.transform;
	}

	/// <summary>
	/// Each avatar goes back to the pool and is reset, then the list is emptied so the next build
	/// starts from zero.
	/// </summary>
	private void _ClearNpcElements()
	{
		if (_npcElements != null)
		{
			_npcElements.ForEach(delegate(UIRoomNPCElement o)
			{
				Pool_NpcElement.Recycle(o.transform);
				o.Reset();
			});
			_npcElements.Clear();
		}
	}

	public void ActiveFrame(bool active)
	{
		Image_Selected.gameObject.SetActive(active);
	}

	/// <summary>
	/// Selecting a node other than the current one first clears the map's info display. The frame,
	/// the info and the centering only follow when no mouse button is held.
	/// </summary>
	public void OnSelect(BaseEventData data)
	{
		if (PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.CurSelectElement != this)
		{
			PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.ClearCurElementInfo();
		}
		if (!ReInput.controllers.Mouse.GetAnyButton())
		{
			ActiveFrame(active: true);
			PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.ShowElementInfo(this);
			CenterOnElement();
		}
	}

	/// <summary>
	/// The button sound plays even when the map refresh is closed in AVG mode. After either branch,
	/// the map refreshes the selection state of its nodes.
	/// </summary>
	public async void OnClickButton()
	{
		PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
		if (AvgPresenterHelper.IsAvgMode && MonoSingleton<AvgPresenter>.Instance.IsCloseMeshMapFresh)
		{
			return;
		}
		// Rooms are compared here, not nodes: if two nodes both resolve to no room, they compare
		// equal because both values are null.
		if (PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.CurSelectElement != null && Room == PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.CurSelectElement.Room)
		{
			await PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.OnShowNodeButtonInfo(this);
		}
		else
		{
			await PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.SetCurrentActiveNode(this);
		}
		PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.UpdateNodeElementSelect();
	}

	/// <summary>
	/// The localized room name is shown once the room record holds a VisitCount entry or the config
	/// allows showing it before a visit; otherwise a fixed fallback text is set. Avatars are built
	/// only for a live room. In editor use without a live room, only the name is set.
	/// </summary>
	private void _UpdateNodeInfo()
	{
		if (RoomConfig == null)
		{
			return;
		}
		if (Room != null)
		{
			if (Room.Record.Records.Find((MapRecordValue o) => o.Key == "VisitCount") != null || RoomConfig.ShowOnNotVisit)
			{
				GameHelper.SetLocalization(Text_RoomName, RoomConfig.Localization_RoomName);
			}
			else
			{
				GameHelper.SetLocalization(Text_RoomName, "未知地点");
			}
			_UpdateRoomNPCElements(Room);
		}
		else if (MonoSingleton<AvgPresenter>.Instance.IsEditorUse)
		{
			GameHelper.SetLocalization(Text_RoomName, RoomConfig.Localization_RoomName);
		}
	}

	/// <summary>
	/// Rebuilds the avatars from scratch. An NPC gets an avatar only if it has unit data, a battle
	/// role and an active location record. The avatar is drawn invisible only when both its unit
	/// data and its current NPC record set IsNoVisibleInRuleModule.
	/// </summary>
	private void _UpdateRoomNPCElements(BattleRoom room)
	{
		_ClearNpcElements();
		if (room == null)
		{
			return;
		}
		if (room.Npcs != null)
		{
			for (int i = 0; i < room.Npcs.Count; i++)
			{
				MOD_Entity_Npc npcEntity = room.Npcs[i];
				if (npcEntity.GetNpcUnitData() != null && npcEntity.BattleRole != null && npcEntity.CurrentRecordData != null && npcEntity.CurrentRecordData.Loaction != null && npcEntity.CurrentRecordData.Loaction.IsActive)
				{
					UIRoomNPCElement npcElement = Pool_NpcElement.Alloc<UIRoomNPCElement>();
					npcElement.SetNPCAvatar(npcEntity.BattleRole);
					MOD_Data_Npc npcUnitData = npcEntity.GetNpcUnitData();
					if (npcUnitData != null && npcUnitData.IsNoVisibleInRuleModule && npcEntity.CurrentRecordData != null && npcEntity.CurrentRecordData.NpcRecord != null && npcEntity.CurrentRecordData.NpcRecord.IsNoVisibleInRuleModule)
					{
						npcElement.SetInvisibleState(invisible: true);
					}
					else
					{
						npcElement.SetInvisibleState(invisible: false);
					}
					_npcElements.Add(npcElement);
				}
			}
		}
	}

	/// <summary>
	/// Normal rooms show only the normal icon. Important rooms show the locked icon while Locked.
	/// Once unlocked, they show the important icon, whose sprite is cleared first and then set by
	/// the config's loader callback, so an old sprite does not remain while loading. Other room
	/// types leave the icons untouched.
	/// </summary>
	private void _UpdateNodeIconShow()
	{
		switch (RoomType)
		{
		case MeshRoomConfig.EMeshRoomType.Normal:
			Image_LockedIcon.gameObject.SetActive(value: false);
			Image_ImportantNodeIcon.gameObject.SetActive(value: false);
			Image_NormalNodeIcon.gameObject.SetActive(value: true);
			break;
		case MeshRoomConfig.EMeshRoomType.Important:
			Image_NormalNodeIcon.gameObject.SetActive(value: false);
			Image_LockedIcon.gameObject.SetActive(Locked);
			if (Locked)
			{
				Image_ImportantNodeIcon.gameObject.SetActive(value: false);
			}
			else if (RoomConfig != null)
			{
				Image_ImportantNodeIcon.gameObject.SetActive(value: true);
				Image_ImportantNodeIcon.sprite = null;
				if (RoomConfig.ResTrigger != null)
				{
					RoomConfig.ResTrigger.GetIconResLoad(delegate(Sprite o)
					{
						Image_ImportantNodeIcon.sprite = o;
					});
				}
			}
			break;
		}
	}

	/// <summary>
	/// Unlock effect for Important rooms: the locked icon fades out over 0.3 s and is hidden, the
	/// important icon starts at alpha 0, its sprite loads, and it fades in over 0.5 s. Awaiting the
	/// method waits for the whole sequence. A missing CanvasGroup makes that step switch instantly
	/// with no wait. Locked itself is not changed.
	/// </summary>
	public async Task ShowIconUnlockProcess()
	{
		if (RoomType != MeshRoomConfig.EMeshRoomType.Important)
		{
			return;
		}
		CanvasGroup lockedIconGroup = Image_LockedIcon.GetComponent<CanvasGroup>();
		CanvasGroup importantIconGroup = Image_ImportantNodeIcon.GetComponent<CanvasGroup>();
		Image_NormalNodeIcon.gameObject.SetActive(value: false);
		if (RoomConfig != null)
		{
			if (lockedIconGroup != null)
			{
				lockedIconGroup.DOFade(0f, 0.3f);
				await new WaitForSeconds(0.3f);
			}
			Image_LockedIcon.gameObject.SetActive(value: false);
			if (importantIconGroup != null)
			{
				importantIconGroup.alpha = 0f;
			}
			Image_ImportantNodeIcon.gameObject.SetActive(value: true);
			Image_ImportantNodeIcon.sprite = null;
			if (RoomConfig.ResTrigger != null)
			{
				await RoomConfig.ResTrigger.GetIconResLoad(delegate(Sprite o)
				{
					Image_ImportantNodeIcon.sprite = o;
				});
			}
			if (importantIconGroup != null)
			{
				importantIconGroup.DOFade(1f, 0.5f);
				await new WaitForSeconds(0.5f);
			}
		}
	}

	/// <summary>
	/// Makes both Important icons fully transparent so that ActiveIconProcess can fade in whichever
	/// one Locked selects.
	/// </summary>
	public void InitActiveIconState()
	{
		if (RoomType == MeshRoomConfig.EMeshRoomType.Important)
		{
			CanvasGroup lockedIconGroup = Image_LockedIcon.GetComponent<CanvasGroup>();
			CanvasGroup importantIconGroup = Image_ImportantNodeIcon.GetComponent<CanvasGroup>();
			lockedIconGroup.alpha = 0f;
			importantIconGroup.alpha = 0f;
		}
	}

	/// <summary>
	/// Fades in the locked icon when Locked, otherwise the important icon, over 1 s, and completes
	/// after that second.
	/// </summary>
	public async Task ActiveIconProcess()
	{
		if (RoomType != MeshRoomConfig.EMeshRoomType.Important)
		{
			return;
		}
		CanvasGroup lockedIconGroup = Image_LockedIcon.GetComponent<CanvasGroup>();
		CanvasGroup importantIconGroup = Image_ImportantNodeIcon.GetComponent<CanvasGroup>();
		if (Locked)
		{
			if (lockedIconGroup != null)
			{
				lockedIconGroup.DOFade(1f, 1f);
				await new WaitForSeconds(1f);
			}
		}
		else if (importantIconGroup != null)
		{
			importantIconGroup.DOFade(1f, 1f);
			await new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// The tip type is picked by priority: an active enemy in the room wins, then the mesh room's
	/// valid tip switch, then the config's default tip. For example, with no enemy, no valid switch
	/// and a default of Danger, the result is image 2. None hides the icon, and editor use always
	/// hides it.
	/// </summary>
	private void _UpdateRoomTipShow()
	{
		if (RoomConfig == null || MonoSingleton<AvgPresenter>.Instance.IsEditorUse)
		{
			ImageSwitch_TipIcon.gameObject.SetActive(value: false);
			return;
		}
		MeshRoomConfig.EMeshRoomTipType eMeshRoomTipType = MeshRoomConfig.EMeshRoomTipType.None;
		if (Room != null && Room.HaveActiveEnemyInRoom)
		{
			eMeshRoomTipType = MeshRoomConfig.EMeshRoomTipType.Enemy;
		}
		if (eMeshRoomTipType == MeshRoomConfig.EMeshRoomTipType.None && Room != null && Room.RoomEntity != null && Room.RoomEntity.MeshRoom != null)
		{
			MOD.MeshRoomTipConfigData.MeshRoomTipSwitchData validTipSwitchData = Room.RoomEntity.MeshRoom.GetValidTipSwitchData();
			if (validTipSwitchData != null)
			{
				eMeshRoomTipType = validTipSwitchData.TipType;
			}
		}
		if (eMeshRoomTipType == MeshRoomConfig.EMeshRoomTipType.None && RoomConfig.RoomTipConfigData != null)
		{
			eMeshRoomTipType = RoomConfig.RoomTipConfigData.DefaultTipType;
		}
		ImageSwitch_TipIcon.gameObject.SetActive(eMeshRoomTipType != MeshRoomConfig.EMeshRoomTipType.None);
		switch (eMeshRoomTipType)
		{
		case MeshRoomConfig.EMeshRoomTipType.Unknown:
			ImageSwitch_TipIcon.SetImage(0);
			break;
		case MeshRoomConfig.EMeshRoomTipType.Important:
			ImageSwitch_TipIcon.SetImage(1);
			break;
		case MeshRoomConfig.EMeshRoomTipType.Danger:
			ImageSwitch_TipIcon.SetImage(2);
			break;
		case MeshRoomConfig.EMeshRoomTipType.Enemy:
			ImageSwitch_TipIcon.SetImage(3);
			break;
		}
	}

	/// <summary>
	/// A locked node never shows a count. Otherwise the badge appears only for a positive count of
	/// valid search options, and a room that cannot be resolved counts as zero.
	/// </summary>
	public void UpdateSearchCountShow()
	{
		if (Locked)
		{
			Trans_SearchCount.gameObject.SetActive(value: false);
			return;
		}
		int searchCount = 0;
		if (Room != null)
		{
			searchCount = Room.GetValidSearchOptionCount();
		}
		Trans_SearchCount.gameObject.SetActive(searchCount > 0);
		if (searchCount > 0)
		{
			Text_SearchCount.text = searchCount.ToString();
		}
	}

	/// <summary>
	/// Returns the anchor for a direction, or null for any value not listed here.
	/// </summary>
	public Transform GetPointTypeTransform(ENodeElementPointType type)
	{
		switch (type)
		{
		case ENodeElementPointType.Up:
			return Trans_Up;
		case ENodeElementPointType.Down:
			return Trans_Down;
		case ENodeElementPointType.Left:
			return Trans_Left;
		case ENodeElementPointType.Right:
			return Trans_Right;
		case ENodeElementPointType.UpLeft:
			return Trans_UpLeft;
		case ENodeElementPointType.UpRight:
			return Trans_UpRight;
		case ENodeElementPointType.DownLeft:
			return Trans_DownLeft;
		case ENodeElementPointType.DownRight:
			return Trans_DownRight;
		default:
			return null;
		}
	}

	/// <summary>
	/// Does nothing while the panel or its map is absent. While the presenter moves to a room, the
	/// selection frame is hidden. Otherwise the current-position marker shows only when the map
	/// hero's location key equals this room's config key.
	/// </summary>
	private void Update()
	{
		if (!PrefabSingleton<UIAvgPanel>.HasInstance || PrefabSingleton<UIAvgPanel>.Instance.AvgMesh == null)
		{
			return;
		}
		if (MonoSingleton<AvgPresenter>.Instance.IsMoveToRoom)
		{
			ActiveFrame(active: false);
		}
		else if (!(BattleHelper.MapHero == null) && Room != null && Room.RoomEntity != null)
		{
			SetCurPos(BattleHelper.MapHero.CurrentRecordData.Loaction.RoomKey == Room.RoomEntity.Config.RoomKey);
		}
	}

	/// <summary>
	/// The selected look follows whether the map's current selection is this node. Becoming
	/// selected also centers the view when auto-centering is enabled.
	/// </summary>
	public void UpdataCurSelectEle()
	{
		SetSelected(PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.CurSelectElement == this);
	}

	/// <summary>
	/// Binds each view reference by its child path in the prefab, so these paths must match the
	/// hierarchy. An exception stops binding at the failing path and is ignored, leaving the later
	/// fields as they were.
	/// </summary>
	public void Awake()
	{
		try
		{
			Pool_NpcElement = base.gameObject.transform.Find("Pool_NpcElement").GetComponent<FastPrefabPool>();
			Trans_Root = base.gameObject.transform.Find("Trans_Root").GetComponent<Transform>();
			Trans_Up = base.gameObject.transform.Find("Trans_Root/LinePoints/Trans_Up").GetComponent<Transform>();
			Trans_Down = base.gameObject.transform.Find("Trans_Root/LinePoints/Trans_Down").GetComponent<Transform>();
			Trans_Left = base.gameObject.transform.Find("Trans_Root/LinePoints/Trans_Left").GetComponent<Transform>();
			Trans_Right = base.gameObject.transform.Find("Trans_Root/LinePoints/Trans_Right").GetComponent<Transform>();
			Trans_UpLeft = base.gameObject.transform.Find("Trans_Root/LinePoints/Trans_UpLeft").GetComponent<Transform>();
			Trans_UpRight = base.gameObject.transform.Find("Trans_Root/LinePoints/Trans_UpRight").GetComponent<Transform>();
			Trans_DownLeft = base.gameObject.transform.Find("Trans_Root/LinePoints/Trans_DownLeft").GetComponent<Transform>();
			Trans_DownRight = base.gameObject.transform.Find("Trans_Root/LinePoints/Trans_DownRight").GetComponent<Transform>();
			Image_LockedIcon = base.gameObject.transform.Find("Trans_Root/Image_LockedIcon").GetComponent<Image>();
			Image_NormalNodeIcon = base.gameObject.transform.Find("Trans_Root/Image_NormalNodeIcon").GetComponent<Image>();
			Image_ImportantNodeIcon = base.gameObject.transform.Find("Trans_Root/Image_ImportantNodeIcon").GetComponent<Image>();
			Text_NodeKey = base.gameObject.transform.Find("Trans_Root/Text_NodeKey").GetComponent<Text>();
			Trans_RoleRoot = base.gameObject.transform.Find("Trans_Root/Trans_RoleRoot").GetComponent<Transform>();
			Image_CurPos = base.gameObject.transform.Find("Trans_Root/Image_CurPos").GetComponent<Image>();
			Trans_SearchCount = base.gameObject.transform.Find("Trans_Root/Trans_SearchCount").GetComponent<Transform>();
			Text_SearchCount = base.gameObject.transform.Find("Trans_Root/Trans_SearchCount/Text_SearchCount").GetComponent<Text>();
			Image_Selected = base.gameObject.transform.Find("Trans_Root/Image_Selected").GetComponent<Image>();
			ImageSwitch_RoomName = base.gameObject.transform.Find("Trans_Root/ImageSwitch_RoomName").GetComponent<UIImageSwitch>();
			Text_RoomName = base.gameObject.transform.Find("Trans_Root/ImageSwitch_RoomName/Text_RoomName").GetComponent<Text>();
			ImageSwitch_TipIcon = base.gameObject.transform.Find("Trans_Root/ImageSwitch_TipIcon").GetComponent<UIImageSwitch>();
			Trans_NpcRoot = base.gameObject.transform.Find("Trans_Root/Trans_NpcRoot").GetComponent<Transform>();
			Button_Click = base.gameObject.transform.Find("Trans_Root/Button_Click").GetComponent<Button>();
		}
		catch (Exception)
		{
		}
	}
}
