/*
 * Presents a battle or map character: it wires the character's data to its sprite, animator,
 * collider and anchor transforms, and drives dialog, head icons, effects and animations on it.
 * Install binds a Game.BattleRole and an optional map entity, and UnInstall releases the HUD,
 * dialog and looping effects and clears that binding. Sprite clips are played through
 * PlaySpriteAnim, which also applies the anchor layout stored for that clip and records the clip
 * on the map entity. Looping effects are kept in FxList, which CheckBuffFxCanShow reads so the
 * same effect is not stacked. The editor buttons EditorFresh and SaveRoleModelData build and
 * export the prefab layout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GamePlayEvent;
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

public class RoleModel : MOD_MonoBehaviour
{
	/// <summary>
	/// Movement states, exported by SaveRoleModelData.
	/// </summary>
	[TabGroup("配置数据")] public List<RoleMoveStateData> MoveStates = new List<RoleMoveStateData>();

	[TabGroup("配置数据")]
	[LabelText("NPC发音人")]
	[ValueDropdown("@MODHelper.AllSpeakers")] public string Speaker;

	/// <summary>
	/// Anchor layouts, each stored for a set of animation keys; the first entry whose AnimKeys
	/// contains a played key is applied to this model.
	/// </summary>
	[TabGroup("配置数据")] public List<HangingPointData> PointPosDatas = new List<HangingPointData>();

	[LabelText("碰撞器")]
	[TabGroup("组件")]
	public BoxCollider Collider;

	[LabelText("图片")]
	[TabGroup("组件")]
	public SpriteRenderer SpriteRender;

	[LabelText("阴影")]
	[TabGroup("组件")]
	public SpriteRenderer ShadowSprite;

	[LabelText("扩展节点")]
	[TabGroup("组件")]
	public Transform ExtendPoint;

	[LabelText("缩放点")]
	[TabGroup("组件")]
	public Transform Scale;

	[TabGroup("组件")] public PlaySpriteAnimation SpriteAnim;

	[LabelText("动画")]
	[TabGroup("组件")]
	public Animator Anim;

	/// <summary>
	/// Head icons for dialog; entries are matched by resource key, by MatchParames or by expression
	/// type.
	/// </summary>
	[TabGroup("配置数据")] public List<HeadIconData> HeadIcons = new List<HeadIconData>();

	/// <summary>
	/// Options triggered by PlayDeath in place of the plain death animation when this list is not
	/// empty.
	/// </summary>
	[TabGroup("配置数据")] public List<BaseOption> DeathOpts = new List<BaseOption>();


	[TabGroup("动态数据")]
	[ES3NonSerializable]
	public Game.BattleRole Role;

	[ES3NonSerializable] private HUDElement _hud;

	[ES3NonSerializable]
	[TabGroup("动态数据")]
	public HUDElement Hud
	{
		get
		{
			// The HUD is created lazily from the pool on first read, so PlayDeath can hide it even
			// if it was never shown.
			if (_hud == null)
			{
				CreateHud(this);
			}

			return _hud;
		}
	}

	[TabGroup("动态数据")] [ES3NonSerializable]
	public MOD_Entity_Role MapModel;

	/// <summary>
	/// Reads Role, so it throws while no role is installed.
	/// </summary>
	public bool IsEnemey => !Role.IsHero;

	public Vector3 CenterPos => Trans_Center.position;

	public Vector3 HeadPos => Trans_Head.position;

	public Vector3 BottomPos => Trans_Base.position;

	[ES3NonSerializable] [TabGroup("动态数据")] public UIDialogBoxElement DialogBox;

	[TabGroup("动态数据")] public Transform Trans_Head;

	[TabGroup("动态数据")] public Transform Trans_Center;

	[TabGroup("动态数据")] public Transform Trans_Base;

	[TabGroup("动态数据")] public Transform Trans_Front;

	[TabGroup("动态数据")] public Transform Trans_Back;

	[TabGroup("动态数据")] public List<GameObject> FxList;

	/// <summary>
	/// Binds the role and map entity. Returns at once on null info, leaving all earlier state as it
	/// was.
	/// </summary>
	public void Install(Game.BattleRole info, MOD_Entity_Role mapModel, bool isCharacterInfoModel = false,
		bool showModelInUI = false, bool createHud = true)
	{
		if (info == null) return;
		ShowModelInUI = showModelInUI;
		Role = info;
		MapModel = mapModel;
		if (!isCharacterInfoModel)
		{
			info.Model = Role.Model;
		}

		// Applies the anchor layout of the first entry that covers "idle", so anchors match the
		// resting pose before any clip plays.
		for (int i = 0; i < PointPosDatas.Count; i++)
		{
			if (PointPosDatas[i].AnimKeys.Contains("idle"))
			{
				PointPosDatas[i].LoadInfo(this);
				break;
			}
		}

		if (MapModel != null)
		{
			if (MapModel.Npc != null && MapModel.Npc.GetNpcUnitData() != null)
			{
				SpriteAnimData initAnim = MapModel.Npc.GetNpcUnitData().InitAnim;
				if (initAnim != null)
				{
					initAnim.PlayAnim(this);
				}
			}

			// The trigger box is built once, only for models on the map, and is reused on later
			// installs because UnInstall does not clear RoleTrigger.
			if (RoleTrigger == null)
			{
				GameObject triggerObj = new GameObject("TriggerBox");
				triggerObj.transform.RestTransform(Trans_Base);
				triggerObj.transform.SetLayer("RoleTrigger");
				RoleTrigger = triggerObj.AddComponent<BoxCollider>();
				// Trigger spans the collider width, is 0.5 high and flat in depth, and sits at
				// Trans_Base; for example a collider of width 1.2 gives a 1.2 x 0.5 x 0 box.
				RoleTrigger.size = new Vector3(Collider.size.x, 0.5f, 0);
				if (MapModel != null)
				{
					// Links the trigger to the map entity's data so whatever hits the trigger can
					// find that entity.
					RoleTrigger.gameObject.AddComponent<MOD_Extend_Link>().LinkElement = MapModel.Data;
				}
			}
		}

		// Removes any CircleCollider2D left on the base anchor at runtime.
		if (Trans_Base != null)
		{
			CircleCollider2D circle = Trans_Base.GetComponent<CircleCollider2D>();
			if (circle != null)
			{
				Destroy(circle);
			}
		}
	}

	/// <summary>
	/// Releases presentation state; call it before reinstalling the model with another role.
	/// </summary>
	public void UnInstall()
	{
		if (_hud != null)
		{
			_hud.UnInstall();
		}

		if (DialogBox != null)
		{
			// A pooled dialog box may already have closed and been reused, so it is only
			// uninstalled while still active.
			if (DialogBox.IsActive)
			{
				DialogBox.UnInstall();
			}

			DialogBox = null;
		}

		ClearFxList();
		Role = null;
		IsCharactrerInfoModel = false;
		ShowModelInUI = false;
	}

	public HeadIconData GetDefaultHeadIconData()
	{
		return HeadIcons.Find(o => o.Type == HeadIconData.EExpression.Default);
	}

	/// <summary>
	/// Returns the first entry whose resource key equals key, skipping entries without a reference;
	/// falls back to the Default-expression entry, which is null when none exists.
	/// </summary>
	public HeadIconData GetHeadIconData(string key)
	{
		HeadIconData tmp = null;
		for (int i = 0; i < HeadIcons.Count; i++)
		{
			HeadIconData o = HeadIcons[i];
			{
				if (o != null && o.IconResference != null)
				{
					if (o.IconResference.Key == key)
					{
						tmp = o;
						break;
					}
				}
			}
		}

		if (tmp == null)
		{
			return GetDefaultHeadIconData();
		}

		return tmp;
	}

	[Button("刷新组件")]
	public void EditorFresh()
	{
		if (Scale == null)
		{
			Scale = transform.Find("Scale");
			if (Scale == null)
			{
				Scale = new GameObject("Scale").transform;
				Scale.RestTransform(transform);
			}
		}

		if (Collider == null)
		{
			Collider = gameObject.GetComponent<BoxCollider>() ?? gameObject.AddComponent<BoxCollider>();
		}

		if (Trans_Head == null)
		{
			Trans_Head = transform.Find("Trans_Head");
			if (Trans_Head == null)
			{
				Trans_Head = new GameObject("Trans_Head").transform;
				Trans_Head.RestTransform(transform);
			}
		}

		// Anchors derive from the collider: with size (1, 2) and center (0, 1), Head is (0, 2),
		// Center (0, 1), Front (0.5, 1) and Back (-0.5, 1).
		Trans_Head.transform.localPosition = new Vector3(0, Collider.size.y);
		if (Trans_Center == null)
		{
			Trans_Center = transform.Find("Trans_Center");
			if (Trans_Center == null)
			{
				Trans_Center = new GameObject("Trans_Center").transform;
				Trans_Center.RestTransform(transform);
			}
		}

		Trans_Center.transform.localPosition = Collider.center;
		if (Trans_Base == null)
		{
			Trans_Base = transform.Find("Trans_Base");
			if (Trans_Base == null)
			{
				Trans_Base = new GameObject("Trans_Base").transform;
				Trans_Base.RestTransform(transform);
			}
		}

		Trans_Base.transform.localPosition = Vector3.zero;
		if (Trans_Front == null)
		{
			Trans_Front = transform.Find("Trans_Front");
			if (Trans_Front == null)
			{
				Trans_Front = new GameObject("Trans_Front").transform;
				Trans_Front.RestTransform(transform);
			}
		}

		Trans_Front.transform.localPosition =
			new Vector3(Collider.size.x / 2f, Collider.size.y / 2f);
		if (Trans_Back == null)
		{
			Trans_Back = transform.Find("Trans_Back");
			if (Trans_Back == null)
			{
				Trans_Back = new GameObject("Trans_Back").transform;
				Trans_Back.RestTransform(transform);
			}
		}

		Trans_Back.transform.localPosition =
			new Vector3(-Collider.size.x / 2f, Collider.size.y / 2f);
		if (SpriteRender == null)
		{
			if (Scale.Find("Sprite_Render") == null)
			{
				GameObject frontObj = new GameObject("Sprite_Render");
				frontObj.transform.RestTransform(Scale);
			}

			SpriteRender = Scale.Find("Sprite_Render").GetComponent<SpriteRenderer>() ??
			               Scale.Find("Sprite_Render").gameObject
				               .AddComponent<SpriteRenderer>();
		}

		// Unlike the other components, SpriteAnim is fetched again on every run, so it always
		// points at the Sprite_Render child.
		SpriteAnim = Scale.Find("Sprite_Render").GetComponent<PlaySpriteAnimation>() ??
		             Scale.Find("Sprite_Render").gameObject
			             .AddComponent<PlaySpriteAnimation>();


		if (ShadowSprite == null)
		{
			if (Scale.Find("Sprite_Shadow") == null)
			{
				GameObject frontObj = new GameObject("Sprite_Shadow");
				frontObj.transform.RestTransform(Scale);
			}

			ShadowSprite = Scale.Find("Sprite_Shadow").GetComponent<SpriteRenderer>() ??
			               Scale.Find("Sprite_Shadow").gameObject
				               .AddComponent<SpriteRenderer>();
		}

		if (Anim == null)
		{
			Anim = gameObject.GetComponent<Animator>() ?? gameObject.AddComponent<Animator>();
		}

		if (Anim.runtimeAnimatorController == null)
		{
			Anim.runtimeAnimatorController =
				GameHelper.LoadRes<RuntimeAnimatorController>("Charator/Common/Animation/Animator");
		}


		// A model without layouts gets one entry holding every configured role animation key and
		// the current anchor positions.
		if (PointPosDatas == null || PointPosDatas.Count == 0)
		{
			HangingPointData tmp = new HangingPointData();
			tmp.AnimKeys.AddRange(ConfigureFactory.Instance.RoleAnimList);
			tmp.SaveInfo(this);
			PointPosDatas = new List<HangingPointData>();
			PointPosDatas.Add(tmp);
		}
	}

	[Button("播放动画")]
	public void EditorPlayAnim(string key)
	{
		PlaySpriteAnim(key, 1f);
	}

	public bool CheckDeathActive()
	{
		// Reads Role.Data, so it needs an installed role; true means the role is not dead.
		if (Role.Data.LifeState == ELifeState.Death)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Stores the new HUD on this instance while installing it against the given model.
	/// </summary>
	public void CreateHud(RoleModel model)
	{
		_hud = GameHelper.Alloc<HUDElement>(ResourceConfigAttribute.GetResouceKey<HUDElement>());
		_hud.Install(model);
	}

	/// <summary>
	/// Shows an expression bubble above the head; does nothing while the plot is sped up or before
	/// the pool manager exists.
	/// </summary>
	public async Task ShowExpression(UIDialogBoxElement.EExpression Expression)
	{
		if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
		{
			return;
		}

		if (!PrefabSingleton<PoolResManager>.HasInstance)
		{
			return;
		}

		UIDialogBoxElement dialog =
			PrefabSingleton<PoolResManager>.Instance.Pool_Dialog.Alloc<UIDialogBoxElement>();
		// Only models with role data keep the box in DialogBox, so UnInstall can close it later.
		if (Role != null && Role.Data != null)
		{
			DialogBox = dialog;
		}

		// The box is anchored to the head only when this object has a BoxCollider; otherwise it is
		// shown without this install step.
		if (transform.GetComponent<BoxCollider>() != null)
		{
			dialog.Install(Trans_Head);
		}

		await dialog.ShowExpression(this, Expression);
	}

	/// <summary>
	/// Shows a speech box. For a local call, an NPC (not a hero) whose room is inactive shows
	/// nothing.
	/// </summary>
	public async Task ShowDialog(DialogBoxData data, bool closeHead = false,
		MOD_Entity_BaseUnit element = null,
		bool isRemote = false)
	{
		if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
		{
			return;
		}

		if (!isRemote)
		{
			if (Role != null && MapModel != null)
			{
				if (!Role.IsHero)
				{
					if (!MapModel.Room.IsActive)
					{
						return;
					}
				}
			}
		}

		UIDialogBoxElement dialog =
			PrefabSingleton<PoolResManager>.Instance.Pool_Dialog.Alloc<UIDialogBoxElement>();
		if (Role != null && Role.Data != null)
		{
			DialogBox = dialog;
		}

		if (dialog != null)
		{
			dialog.IsRemote = isRemote;
		}

		BoxCollider box = transform.GetComponent<BoxCollider>();
		HeadIconDialogData selectHeadIcon = new HeadIconDialogData();
		// Head image priority: the dialog's own over-head resource, then the role's own head icon
		// when the expression is Default and no icon string is given, then a HeadIcons entry
		// matched by icon string or by expression.
		if (!closeHead)
		{
			HeadIconData headIconData;
			if (data.OverHeadReferenece != null && !string.IsNullOrEmpty(data.OverHeadReferenece.Key))
			{
				Sprite loadSpr = null;
				await ResourceLibraryHelper.GetResLoad(data.OverHeadReferenece,
					delegate(Sprite o) { loadSpr = o; });
				selectHeadIcon.HeadImage = loadSpr;
			}
			else if (HeadIcons != null)
			{
				if (data.Expression == HeadIconData.EExpression.Default && string.IsNullOrEmpty(data.HeadIconStr))
				{
					await ResourceLibraryHelper.GetResLoad(Role.Data.HeadIcon,
						delegate(Sprite o) { selectHeadIcon.HeadImage = o; });
				}
				else
				{
					headIconData = null;
					if (!string.IsNullOrEmpty(data.HeadIconStr))
					{
						headIconData = HeadIcons.Find((HeadIconData o) =>
							o.MatchParames != null && o.MatchParames.Contains(data.HeadIconStr));
					}
					else
					{
						headIconData = HeadIcons.Find((HeadIconData o) => o.Type == data.Expression);
					}

					if (headIconData != null)
					{
						if (headIconData.IconResference != null && !string.IsNullOrEmpty(headIconData.IconResference.Key))
						{
							Sprite loadSpr = null;
							await ResourceLibraryHelper.GetResLoad(headIconData.IconResference,
								delegate(Sprite o) { loadSpr = o; });
							selectHeadIcon.HeadImage = loadSpr;
						}
						else
						{
							// Entries without a resource key use their inline sprite.
							selectHeadIcon.HeadImage = headIconData.Icon;
						}
					}
				}
			}


			// A model with no Y rotation faces right; any other Y angle is treated as facing left.
			if (transform.localEulerAngles.y == 0)
			{
				selectHeadIcon.HeadDir = ERoleDir.Right;
			}
			else
			{
				selectHeadIcon.HeadDir = ERoleDir.Left;
			}
		}

		if (box != null)
		{
			dialog.Install(Trans_Head);
		}

		await dialog.ShowContent(this, selectHeadIcon, data, element);
	}

	/// <summary>
	/// Fire-and-forget attack: plays the attack clip and then returns to the clip that was active
	/// before.
	/// </summary>
	public async void PlayAttack()
	{
		PlayModelAnim("Attack");
		// The previous clip is read before "attack" plays, because PlaySpriteAnim overwrites the
		// recorded clip on the map entity.
		string tmpKey = "idle";
		if (MapModel != null && MapModel.CurrentRecordData != null)
		{
			tmpKey = MapModel.CurrentRecordData.Loaction.SpriteAnim;
		}

		await PlaySpriteAnim("attack", false);
		await PlaySpriteAnim(tmpKey, false);
	}

	/// <summary>
	/// Prefers a sprite "attack" clip: waits for its length, then goes back to battle idle. Without
	/// that clip an empty modelAnim becomes "Attack". A given modelAnim is always played afterwards
	/// with a 0.3 s wait.
	/// </summary>
	public async Task PlayAttack(string spriteAnim, string modelAnim)
	{
		if (CheckSpriteAnimExist(spriteAnim))
		{
			await new WaitForSeconds(PlaySpriteAnim(spriteAnim, 1));
			PlayIdle(true);
		}
		else
		{
			if (string.IsNullOrEmpty(modelAnim))
			{
				modelAnim = "Attack";
			}
		}

		if (!string.IsNullOrEmpty(modelAnim))
		{
			PlayModelAnim(modelAnim);
			await new WaitForSeconds(0.3f);
		}
	}

	[Button("播放受击效果")]
	public async Task PlayHit(string hit = "", ERolePointType posType = ERolePointType.Center)
	{
		PlayModelAnim("Hit");
		await PlayFx(hit, false, posType);
		await new WaitForSeconds(0.2f);
	}

	/// <summary>
	/// Loads an effect by path and parents it to an anchor. With isLoop it stays in FxList until
	/// removed; otherwise it is recycled after 1.5 s without holding up the caller.
	/// </summary>
	public async Task PlayFx(string hit, bool isLoop, ERolePointType posType)
	{
		if (string.IsNullOrEmpty(hit))
		{
			return;
		}

		// Skips the effect when a looping effect with the same file name is already attached.
		if (!CheckBuffFxCanShow(hit))
		{
			return;
		}

		GameObject fxHit = null;
		await GameHelper.Alloc<GameObject>(hit, delegate(GameObject o) { fxHit = o; });
		if (fxHit != null)
		{
			fxHit.transform.SetLayer("RoleBuff");
			// Unlisted anchor types fall back to the center.
			Transform pos = Trans_Center;
			switch (posType)
			{
				case ERolePointType.Head:
					pos = Trans_Head;
					break;
				case ERolePointType.Center:
					pos = Trans_Center;
					break;
				case ERolePointType.Base:
					pos = Trans_Base;
					break;
				case ERolePointType.Front:
					pos = Trans_Front;
					break;
				case ERolePointType.Back:
					pos = Trans_Back;
					break;
			}

			fxHit.transform.RestTransform(pos);
			if (!isLoop)
			{
				// Runs detached so the caller is not held for 1.5 s; the layer goes back to
				// Default so the pooled object does not keep the buff layer.
				async void E_DestroyFx()
				{
					await new WaitForSeconds(1.5f);
					if (fxHit != null)
					{
						fxHit.transform.SetLayer("Default");
						fxHit.transform.Recycle();
					}
				}

				E_DestroyFx();
				return;
			}

			if (FxList == null)
			{
				FxList = new List<GameObject>();
			}

			FxList.Add(fxHit);
		}
	}

	/// <summary>
	/// Same as the path overload, but loads the effect through a resource reference.
	/// </summary>
	public async Task PlayFx(PrefabResoureReference effectRes, bool isLoop, ERolePointType posType)
	{
		if (effectRes == null || string.IsNullOrEmpty(effectRes.Key))
		{
			return;
		}

		if (!CheckBuffFxCanShow(effectRes.Key))
		{
			return;
		}

		GameObject fxHit = null;
		await ResourceLibraryHelper.GetResLoad(effectRes, true, delegate(GameObject o) { fxHit = o; });
		if (fxHit != null)
		{
			fxHit.transform.SetLayer("RoleBuff");
			Transform pos = Trans_Center;
			switch (posType)
			{
				case ERolePointType.Head:
					pos = Trans_Head;
					break;
				case ERolePointType.Center:
					pos = Trans_Center;
					break;
				case ERolePointType.Base:
					pos = Trans_Base;
					break;
				case ERolePointType.Front:
					pos = Trans_Front;
					break;
				case ERolePointType.Back:
					pos = Trans_Back;
					break;
			}

			fxHit.transform.RestTransform(pos);
			if (!isLoop)
			{
				async void E_DestroyFx()
				{
					await new WaitForSeconds(1.5f);
					if (fxHit != null)
					{
						fxHit.transform.SetLayer("Default");
						fxHit.transform.Recycle();
					}
				}

				E_DestroyFx();
				return;
			}

			if (FxList == null)
			{
				FxList = new List<GameObject>();
			}

			FxList.Add(fxHit);
		}
	}

	/// <summary>
	/// Same flow for a frame-animation effect that is created at once instead of loaded.
	/// </summary>
	public async Task PlayFx(string effectName, string animName, bool isLoop, ERolePointType posType)
	{
		if (string.IsNullOrEmpty(effectName))
		{
			return;
		}

		if (!CheckBuffFxCanShow(effectName))
		{
			return;
		}

		GameObject fxHit = null;
		fxHit = MODHelper.CreatFrameEffect(effectName, animName);
		fxHit.transform.SetLayer("RoleBuff");
		Transform pos = Trans_Center;
		switch (posType)
		{
			case ERolePointType.Head:
				pos = Trans_Head;
				break;
			case ERolePointType.Center:
				pos = Trans_Center;
				break;
			case ERolePointType.Base:
				pos = Trans_Base;
				break;
			case ERolePointType.Front:
				pos = Trans_Front;
				break;
			case ERolePointType.Back:
				pos = Trans_Back;
				break;
		}

		fxHit.transform.RestTransform(pos);
		if (!isLoop)
		{
			async void E_DestroyFx()
			{
				await new WaitForSeconds(1.5f);
				if (fxHit != null)
				{
					fxHit.transform.SetLayer("Default");
					fxHit.transform.Recycle();
				}
			}

			E_DestroyFx();
			return;
		}

		if (FxList == null)
		{
			FxList = new List<GameObject>();
		}

		FxList.Add(fxHit);
	}

	/// <summary>
	/// One-shot effect recycled after duration seconds. It is not added to FxList, so it never
	/// blocks other effects and ClearFxList does not touch it.
	/// </summary>
	public async Task PlayDisposableFx(string hit, float duration, ERolePointType posType)
	{
		if (string.IsNullOrEmpty(hit))
		{
			return;
		}

		if (!CheckBuffFxCanShow(hit))
		{
			return;
		}

		GameObject fxHit = null;
		await GameHelper.Alloc<GameObject>(hit, delegate(GameObject o) { fxHit = o; });
		if (fxHit != null)
		{
			Transform pos = Trans_Center;
			switch (posType)
			{
				case ERolePointType.Head:
					pos = Trans_Head;
					break;
				case ERolePointType.Center:
					pos = Trans_Center;
					break;
				case ERolePointType.Base:
					pos = Trans_Base;
					break;
				case ERolePointType.Front:
					pos = Trans_Front;
					break;
				case ERolePointType.Back:
					pos = Trans_Back;
					break;
			}

			fxHit.transform.RestTransform(pos);
			await new WaitForSeconds(duration);
			if (fxHit != null)
			{
				fxHit.transform.Recycle();
			}
		}
	}

	/// <summary>
	/// Resource-reference effect for a set time; with duration 0 or less it is not recycled here,
	/// and it is never tracked in FxList.
	/// </summary>
	public async Task PlayFx(PrefabResoureReference effectRes, float duration, ERolePointType posType)
	{
		if (effectRes == null || string.IsNullOrEmpty(effectRes.Key))
		{
			return;
		}

		if (!CheckBuffFxCanShow(effectRes.Key))
		{
			return;
		}

		GameObject fxHit = null;
		await ResourceLibraryHelper.GetResLoad(effectRes, true, delegate(GameObject o) { fxHit = o; });
		if (fxHit != null)
		{
			Transform pos = Trans_Center;
			switch (posType)
			{
				case ERolePointType.Head:
					pos = Trans_Head;
					break;
				case ERolePointType.Center:
					pos = Trans_Center;
					break;
				case ERolePointType.Base:
					pos = Trans_Base;
					break;
				case ERolePointType.Front:
					pos = Trans_Front;
					break;
				case ERolePointType.Back:
					pos = Trans_Back;
					break;
			}

			fxHit.transform.RestTransform(pos);
			if (duration > 0)
			{
				await new WaitForSeconds(duration);
				if (fxHit != null)
				{
					fxHit.transform.Recycle();
				}
			}
		}
	}

	/// <summary>
	/// Frame-animation effect recycled after duration seconds and not tracked in FxList.
	/// </summary>
	public async Task PlayFx(string effectName, string animName, float duration, ERolePointType posType)
	{
		if (string.IsNullOrEmpty(effectName))
		{
			return;
		}

		if (!CheckBuffFxCanShow(effectName))
		{
			return;
		}

		GameObject fxHit = null;
		fxHit = MODHelper.CreatFrameEffect(effectName, animName);
		if (fxHit != null)
		{
			Transform pos = Trans_Center;
			switch (posType)
			{
				case ERolePointType.Head:
					pos = Trans_Head;
					break;
				case ERolePointType.Center:
					pos = Trans_Center;
					break;
				case ERolePointType.Base:
					pos = Trans_Base;
					break;
				case ERolePointType.Front:
					pos = Trans_Front;
					break;
				case ERolePointType.Back:
					pos = Trans_Back;
					break;
			}

			fxHit.transform.RestTransform(pos);
			await new WaitForSeconds(duration);
			if (fxHit != null)
			{
				fxHit.transform.Recycle();
			}
		}
	}

	/// <summary>
	/// Removes every tracked looping effect whose object name contains the last path segment; for
	/// example "Fx/Buff/Burn" removes each entry named with "Burn".
	/// </summary>
	public void RemoveFx(string path)
	{
		if (FxList == null || string.IsNullOrEmpty(path))
		{
			return;
		}

		string name = "";
		string[] tmp = path.Split('/');
		if (tmp.Length != 0)
		{
			name = tmp[tmp.Length - 1];
		}

		if (!string.IsNullOrEmpty(name))
		{
			List<GameObject> removeItems = FxList.Where(o => o.name.Contains(name)).ToList();
			if (removeItems != null)
			{
				for (int i = 0; i < removeItems.Count; i++)
				{
					removeItems[i].transform.SetLayer("Default");
					removeItems[i].transform.Recycle();
					FxList.Remove(removeItems[i]);
				}
			}
		}
	}

	/// <summary>
	/// Removes only the first tracked effect whose name contains effectName.
	/// </summary>
	public void RemoveFrameFx(string effectName)
	{
		if (FxList == null || string.IsNullOrEmpty(effectName))
		{
			return;
		}

		if (!string.IsNullOrEmpty(effectName))
		{
			for (int i = 0; i < FxList.Count; i++)
			{
				if (FxList[i].name.Contains(effectName))
				{
					FxList[i].transform.SetLayer("Default");
					FxList[i].transform.Recycle();
					FxList.Remove(FxList[i]);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Fire-and-forget heal effect: uses the shared battle effect entry with this key when it has
	/// shows, else a pooled recover sprite for 0.5 s.
	/// </summary>
	public async void PlayRecover()
	{
		MOD.CommonBattleEffectShowData tmpRecover = ResManager.Instance.CommonBattleEffectShowList.Find(o =>
			o.Key == "通用生命值恢复");
		if (tmpRecover != null && tmpRecover.EffectShow.EffectShows.Count > 0)
		{
			List<Game.BattleRole> performs = new List<Game.BattleRole>();
			performs.Add(Role);
			await tmpRecover.EffectShow.Play(Role, performs);
		}
		else
		{
			Transform fx = PrefabSingleton<PoolResManager>.Instance.Pool_FxRecover.Alloc();
			fx.RestTransform(Trans_Center);
			SpriteRenderer sprFx = fx.GetComponentInChildren<SpriteRenderer>(true);
			if (sprFx != null)
			{
				// In UI display the sprite goes to layer 5 with the UI sorting layer, order 6 and
				// a plain sprite material, so it renders over UI; otherwise it uses layer 0 and
				// the Front sorting layer.
				if (ShowModelInUI)
				{
					Material mat = new Material(Shader.Find("Sprites/Default"));
					sprFx.material = mat;
					sprFx.gameObject.layer = 5;
					sprFx.sortingLayerName = "UI";
					sprFx.sortingOrder = 6;
				}
				else
				{
					sprFx.gameObject.layer = 0;
					sprFx.sortingLayerName = "Front";
					sprFx.sortingOrder = 1;
				}
			}

			await new WaitForSeconds(0.5f);
			PrefabSingleton<PoolResManager>.Instance.Pool_FxRecover.Recycle(fx);
		}
	}

	[Button("测试播放死亡")]
	public async Task PlayDeath(bool directFadeInBattle = false)
	{
		if (DeathOpts != null && DeathOpts.Count > 0)
		{
			bool needActive = false;
			if (BattleHelper.IsInBattle)
			{
				// Looks for an NPC dialog among the top-level options and one level down in check
				// success/fail lists and list options; deeper nesting is not searched.
				for (int i = 0; i < DeathOpts.Count; i++)
				{
					BaseOption tmpOpt = DeathOpts[i];
					if (tmpOpt is NpcEachDialogOption)
					{
						needActive = true;
						break;
					}

					if (tmpOpt is GamePlayEvent.Check.CheckOption)
					{
						GamePlayEvent.Check.CheckOption tmpCheckOpt = (tmpOpt as GamePlayEvent.Check.CheckOption);
						if (tmpCheckOpt.SuccessOpts != null && tmpCheckOpt.SuccessOpts.Count > 0)
						{
							if (tmpCheckOpt.SuccessOpts.Find(o => o is NpcEachDialogOption) != null)
							{
								needActive = true;
								break;
							}
						}

						if (tmpCheckOpt.FailOpts != null && tmpCheckOpt.FailOpts.Count > 0)
						{
							if (tmpCheckOpt.FailOpts.Find(o => o is NpcEachDialogOption) != null)
							{
								needActive = true;
								break;
							}
						}
					}
					else if (tmpOpt is GamePlayEvent.Helper.ListOption)
					{
						GamePlayEvent.Helper.ListOption tmpListOpt = (tmpOpt as GamePlayEvent.Helper.ListOption);
						if (tmpListOpt.BaseOpts != null)
						{
							if (tmpListOpt.BaseOpts.Find(o => o is NpcEachDialogOption) != null)
							{
								needActive = true;
								break;
							}
						}
					}
				}
			}

			if (needActive)
			{
				// All role HUDs are turned on while the dialog options run, and off again
				// afterwards.
				if (BattleHelper.IsInBattle)
				{
					BattleHelper.FightContent.ActiveAllRoleHUDOnDialogInBattle(true);
				}
			}

			await BattleHelper.TriggerOpts(DeathOpts, MapModel);
			Hud.gameObject.SetActive(false);
			if (needActive)
			{
				if (BattleHelper.IsInBattle)
				{
					BattleHelper.FightContent.ActiveAllRoleHUDOnDialogInBattle(false);
				}
			}
		}
		else
		{
			PlaySpriteAnim("death", 1f);
			if (BattleHelper.IsInBattle == false || directFadeInBattle)
			{
				Hud.gameObject.SetActive(false);
				await new WaitForSeconds(1.3f);
			}
			else
			{
				await new WaitForSeconds(0.5f);
			}
		}

		// Looping effects are recycled on both paths.
		ClearFxList();
	}

	[Button("保存人物模型数据到文件")]
	public void SaveRoleModelData()
	{
		RoleModel model = this;
		if (model == null || model.SpriteRender == null)
		{
			return;
		}

		PlaySpriteAnimation anim = model.SpriteRender.GetComponent<PlaySpriteAnimation>();
		if (anim == null || anim.AnimationList == null || anim.AnimationList.Count <= 0)
		{
			return;
		}

		RoleModelData data = new RoleModelData();
		data.ModelName = transform.name;
		data.MoveStates = model.MoveStates.Clone();
		data.Speaker = model.Speaker;
		data.HeadIcons = model.HeadIcons.Clone();
		data.PointPosDatas = model.PointPosDatas.Clone();
		data.DeathOpts = model.DeathOpts.Clone();
		data.AnimationList = anim.AnimationList.Clone();
		data.CurrentPlayAnimKey = anim.CurrentPlayAnimKey;
		data.IsAwakePlay = anim.IsAwakePlay;
		data.IsRandomNoise = anim.IsRandomNoise;
		data.AnimSpeed = anim.AnimSpeed;
		data.DefaultName = anim.DefaultName;
		data.ShadowPos = model.ShadowSprite.transform.localPosition;
		data.ShadowSize = model.ShadowSprite.transform.localScale;
		// Anchor and collider values are cast to Vector2, so their z components are not saved.
		data.BackPos = (Vector2) model.Trans_Back.localPosition;
		data.BasePos = (Vector2) model.Trans_Base.localPosition;
		data.CenterPos = (Vector2) model.Trans_Center.localPosition;
		data.FrontPos = (Vector2) model.Trans_Front.localPosition;
		data.HeadPos = (Vector2) model.Trans_Head.localPosition;
		data.ModelBoxColiderCenter = (Vector2) model.Collider.center;
		data.ModelBoxColiderSize = (Vector2) model.Collider.size;
		CircleCollider2D oldColider2Ds = (model.Trans_Base).GetComponent<CircleCollider2D>();
		if (oldColider2Ds != null)
		{
			// The base anchor's CircleCollider2D is removed immediately, since this runs from an
			// editor button.
			DestroyImmediate(oldColider2Ds);
		}

		data.Save();
	}

	/// <summary>
	/// Plays Fear for 0.5 s, then returns to Idle.
	/// </summary>
	public async Task PlayFear()
	{
		PlayModelAnim("Fear");
		await new WaitForSeconds(0.5f);
		PlayModelAnim("Idle");
	}

	/// <summary>
	/// Plays the Death animator state, waits 1.3 s, then deactivates the map entity when one is
	/// bound.
	/// </summary>
	public async Task PlayDeathModelAnim()
	{
		PlayModelAnim("Death");
		await new WaitForSeconds(1.3f);
		if (MapModel != null)
		{
			await MapModel.SetActive(false);
		}
	}

	[ES3NonSerializable] [TabGroup("动态数据")]
	public bool IsCharactrerInfoModel;

	[ES3NonSerializable] [TabGroup("动态数据")]
	public bool ShowModelInUI;

	[ES3NonSerializable] [TabGroup("动态数据")]
	public BoxCollider RoleTrigger;

	/// <summary>
	/// Plays the animator state from startTime on layer 0; an empty name does nothing.
	/// </summary>
	public async void PlayModelAnim(string animName, float startTime = 0.0f)
	{
		if (string.IsNullOrEmpty(animName))
		{
			return;
		}

		Anim.Play(animName, 0, startTime);
	}

	/// <summary>
	/// Plays a clip at speed 1, waits its returned length in seconds, then optionally returns to
	/// the default clip.
	/// </summary>
	public async Task PlaySpriteAnim(string animName, bool isBackDefault)
	{
		await new WaitForSeconds(PlaySpriteAnim(animName, 1));
		if (isBackDefault)
		{
			SpriteAnim.PlayDefaultAnim();
		}
	}

	/// <summary>
	/// Returns the clip length reported by SpriteAnim.Play, or 0 when there is no sprite animator.
	/// Before playing, it applies the anchor layout of the first entry covering the key.
	/// </summary>
	public float PlaySpriteAnim(string animName, float speed = 1)
	{
		if (SpriteAnim == null)
		{
			return 0;
		}

		if (SpriteAnim.CurrentAnimation != null && SpriteAnim.CurrentAnimation.Key == name)
		{
			return 0;
		}

		for (int i = 0; i < PointPosDatas.Count; i++)
		{
			if (PointPosDatas[i].AnimKeys.Contains(animName))
			{
				PointPosDatas[i].LoadInfo(this);
				break;
			}
		}

		if (MapModel != null && MapModel.CurrentRecordData != null)
		{
			// Records the clip on the map entity so it can be restored, as PlayAttack does.
			MapModel.CurrentRecordData.Loaction.SpriteAnim = animName;
		}

		return SpriteAnim.Play(animName, speed);
	}


	public void PlayMove(RoleMoveStateData moveData)
	{
		// Walk and Run use the state's own clip when set, else "walk" or "run", and fall back to
		// "move" when that clip is missing. Other move types play nothing.
		switch (moveData.MoveType)
		{
			case ERoleMoveType.Walk:
				if (string.IsNullOrEmpty(moveData.Anim))
				{
					if (SpriteAnim.CheckExitAnim("walk"))
					{
						PlaySpriteAnim("walk", 1);
					}
					else
					{
						PlaySpriteAnim("move", 1);
					}
				}
				else
				{
					PlaySpriteAnim(moveData.Anim, 1);
				}

				break;
			case ERoleMoveType.Run:
				if (string.IsNullOrEmpty(moveData.Anim))
				{
					if (SpriteAnim.CheckExitAnim("run"))
					{
						PlaySpriteAnim("run", 1);
					}
					else
					{
						PlaySpriteAnim("move", 1);
					}
				}
				else
				{
					PlaySpriteAnim(moveData.Anim, 1);
				}

				break;
		}
	}

	/// <summary>
	/// In a fight, "battle_idle" is used when the clip exists; otherwise "idle".
	/// </summary>
	public void PlayIdle(bool isFight = false)
	{
		if (isFight)
		{
			if (SpriteAnim != null && SpriteAnim.CheckExitAnim("battle_idle"))
			{
				PlaySpriteAnim("battle_idle", 1);
			}
			else
			{
				PlaySpriteAnim("idle", 1);
			}
		}
		else
		{
			PlaySpriteAnim("idle", 1);
		}
	}

	public bool CheckSpriteAnimExist(string name)
	{
		if (SpriteAnim == null)
		{
			return false;
		}

		return SpriteAnim.CheckExitAnim(name);
	}

	/// <summary>
	/// Applies the configured material at index to every child SpriteRenderer, shadow included;
	/// index must be inside BattleConfig.Instance.ModelMaterials.
	/// </summary>
	public void SetRender(int index)
	{
		gameObject.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(o =>
		{
			o.material = BattleConfig.Instance.ModelMaterials[index];
		});
	}

	/// <summary>
	/// True only when a clip's key exactly equals animName.
	/// </summary>
	public bool CheckCanPlayTarAnim(string animName)
	{
		if (SpriteAnim == null)
		{
			return false;
		}

		for (int i = 0; i < SpriteAnim.AnimationList.Count; i++)
		{
			if (SpriteAnim.AnimationList[i].Key == animName)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Plays the sprite clip and returns to the default clip when it exists, without waiting;
	/// otherwise plays the animator state.
	/// </summary>
	public async void PlayBattleAnim(string spriteAnimName, string animName)
	{
		if (CheckCanPlayTarAnim(spriteAnimName))
		{
			PlaySpriteAnim(spriteAnimName, true);
		}
		else
		{
			PlayModelAnim(animName);
		}
	}

	/// <summary>
	/// Turns the map entity to the opposite side; directions other than Left and Right are left
	/// alone, and the record must exist when a map entity is bound.
	/// </summary>
	public async Task PlayEscapeAnim()
	{
		if (MapModel != null)
		{
			if (MapModel.CurrentRecordData.Loaction.Dir == ERoleDir.Left)
			{
				MapModel.FreshDir(ERoleDir.Right);
			}
			else if (MapModel.CurrentRecordData.Loaction.Dir == ERoleDir.Right)
			{
				MapModel.FreshDir(ERoleDir.Left);
			}
		}

		await new WaitForSeconds(0.2f);
		// Uses the first clip found among run, walk and move, then the Escape animator state, and
		// waits 1 s in total after the turn.
		if (SpriteAnim.CheckExitAnim("run"))
		{
			PlaySpriteAnim("run", 1);
		}
		else if (SpriteAnim.CheckExitAnim("walk"))
		{
			PlaySpriteAnim("walk", 1);
		}
		else if (SpriteAnim.CheckExitAnim("move"))
		{
			PlaySpriteAnim("move", 1);
		}

		PlayModelAnim("Escape");
		await new WaitForSeconds(1);
	}

	/// <summary>
	/// Sets the alpha of the body and the shadow and keeps their RGB.
	/// </summary>
	public void ChangeModelAlpha(float alpha)
	{
		Color tmpColor = SpriteRender.color;
		SpriteRender.color = new Color(tmpColor.r, tmpColor.g, tmpColor.b, alpha);
		Color tmpShadowColor = ShadowSprite.color;
		ShadowSprite.color = new Color(tmpShadowColor.r, tmpShadowColor.g, tmpShadowColor.b, alpha);
	}

	/// <summary>
	/// Returns false when any tracked looping effect's name contains the path's last segment; for
	/// example, with "Burn(Clone)" tracked, "Fx/Burn" returns false. With no tracked effects it
	/// returns true.
	/// </summary>
	public bool CheckBuffFxCanShow(string fxPath)
	{
		if (FxList == null || FxList.Count <= 0)
		{
			return true;
		}

		string fxName = "";
		string[] strs = fxPath.Split('/');
		if (strs.Length != 0)
		{
			fxName = strs[strs.Length - 1];
		}

		if (!string.IsNullOrEmpty(fxName))
		{
			for (int i = 0; i < FxList.Count; i++)
			{
				if (FxList[i].name.Contains(fxName))
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Recycles every tracked looping effect and empties the list.
	/// </summary>
	public void ClearFxList()
	{
		if (FxList != null)
		{
			FxList.ForEach(o => { o.transform.Recycle(); });
			FxList.Clear();
		}
	}
}
