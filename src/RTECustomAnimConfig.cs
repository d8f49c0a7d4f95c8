/*
 * Plays a frame-by-frame sprite animation on this object from a named configuration entry. Start
 * or an inspector change resolves ConfigName to a CustomSpriteConfigData. PlayTarAnim then picks
 * one of its animations, applies sorting and loads each frame's sprite into AnimLoadDatas, either
 * asynchronously through a resource reference or synchronously from Resources. Each Update
 * advances a timer scaled by AnimSpeed, steps _index through the frame list forward or backward,
 * and assigns the cached sprite to a SpriteRenderer or UI Image. ClearAllData resets playback
 * state and the sprite cache, and runs before a different configuration is loaded.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using Animation = UnityEngine.Animation;

public class RTECustomAnimConfig : MOD_MonoBehaviour
{
	/// <summary>
	/// Matched against the EffectName of the available configurations; changing it in the inspector
	/// reloads through OnValueChangeConfigName.
	/// </summary>
	[LabelText("动画物体名称")]
	[ShowIf("ShowSetAttr")]
	[ValueDropdown("@MODHelper.AllExtraAnim")]
	[OnValueChanged("OnValueChangeConfigName")]
	public string ConfigName;

	/// <summary>
	/// Animation that LoadConfigAnim starts with; when empty, PlayDefaultAnim chooses instead.
	/// </summary>
	[LabelText("播放动画")]
	[ShowIf("ShowSetAttr")]
	[ValueDropdown("GetAllConfigAnimNames")]
	[OnValueChanged("OnValueChangePlayName")]
	public string PlayAnimName;
	[ES3NonSerializable]
	[ShowIf("ShowConfigData")]
	public CustomSpriteConfigData ConfigData = new CustomSpriteConfigData();
	[ES3NonSerializable]
	[HideInInspector]
	public List<AnimLoadData> AnimLoadDatas = new List<AnimLoadData>();
	[ES3NonSerializable]
	[HideInInspector]
	public SpriteRenderer CurRender;
	[ES3NonSerializable]
	[HideInInspector]
	public UnityEngine.UI.Image CurUIRender;
	[HideInInspector]
	[LabelText("使用图片上的层级设置")]
	public bool UseSpriteSortConfig;
	[ES3NonSerializable]
	[HideInInspector]
	public float AnimSpeed = 1;
	[ES3NonSerializable]
	[HideInInspector]
	public string CurPlayAnim;
	[ES3NonSerializable]
	[HideInInspector]
	public EffectSpriteConfigData CurPlayData;
	[ES3NonSerializable]
	[HideInInspector]
	public ExtraAnimSpriteConfigData CurSpriteConfig;
	[ES3NonSerializable]
	[HideInInspector]
	public float CurDuration = 0;
	[ES3NonSerializable]
	private int _index;
	[ES3NonSerializable]
	private float _time;
	/// <summary>
	/// Seconds per ShowCount unit, so a frame with ShowCount 3 lasts 0.3 seconds at speed one.
	/// </summary>
	[ES3NonSerializable]
	private float _frameTime = 0.1f;
	[ES3NonSerializable]
	private bool _isInit;
	[ES3NonSerializable]
	[HideInInspector]
	public bool IsEditorMode;
	/// <summary>
	/// Outside editor mode the configuration is loaded and started at once; in editor mode
	/// ConfigData is edited directly and the load is skipped.
	/// </summary>
	private void Start()
	{
		Init();
		if (!IsEditorMode)
		{
			LoadConfigAnim();
		}
	}

	/// <summary>
	/// Runs its body once per instance and can be reached first from PlayTarAnim; when the object
	/// has neither a SpriteRenderer nor an Image, a SpriteRenderer with the factory's default lit
	/// material is added so frames have a target.
	/// </summary>
	void Init()
	{
		if (_isInit)
		{
			return;
		}
	
		_isInit = true;
		CurRender = GetComponent<SpriteRenderer>();
		CurUIRender = GetComponent<UnityEngine.UI.Image>();
		if (CurRender == null && CurUIRender == null)
		{
			CurRender = this.gameObject.AddComponent<SpriteRenderer>();
			CurRender.material = ConfigureFactory.Instance.DefaultLitMat;
		}
	}

	private void Update()
	{
		// Runs before the frame step, so a changed DefaultPlayAnim switches playback before this
		// frame advances.
		UpdateAsyncCurAnim();
		if (IsEditorMode)
		{
			// In editor mode the object's world scale is written back into ConfigData.AnimSize, so
			// scaling the object edits the stored size.
			UpdataAnimSize();
		}
		// Frames advance only once an animation with at least one frame has been selected.
		if (!string.IsNullOrEmpty(CurPlayAnim) && CurPlayData != null && CurPlayData.ExtraAnims.Count > 0)
		{
			PlayUpdateCurAnim();
		}
	}
	/// <summary>
	/// Inspector visibility callbacks: outside play mode the config data is always shown; in play
	/// mode it shows only in editor mode, while the name fields show only outside editor mode.
	/// </summary>
	public bool ShowConfigData()
	{
		if (!Application.isPlaying)
		{
			return true;
		}
		return IsEditorMode;
	}

	public bool ShowSetAttr()
	{
		return !IsEditorMode;
	}

	public void OnValueChangeConfigName()
	{
		// Skips the reload when the requested name is already the loaded configuration, so current
		// playback and the cache are kept.
		if (ConfigData!=null && ConfigData.EffectName == ConfigName)
		{
			return;
		}
		// The cache is keyed only by sprite source, so it is cleared before another
		// configuration's frames are loaded.
		ClearAllData();
		LoadConfigAnim();
	}

	public void OnValueChangePlayName()
	{
		UpdateAsyncCurAnim();
	}
	
	/// <summary>
	/// Feeds the PlayAnimName dropdown; returns an empty list when no configuration or animations
	/// are loaded.
	/// </summary>
	public List<string> GetAllConfigAnimNames()
	{
		List<string> animationNames = new List<string>();

		if (ConfigData == null || ConfigData.AnimationList == null || ConfigData.AnimationList.Count <= 0)
		{
			return animationNames;
		}

		for (var i = 0; i < ConfigData.AnimationList.Count; i++)
		{
			animationNames.Add(ConfigData.AnimationList[i].AnimName);
		}
		return animationNames;
	}

	public void ClearAllData()
	{
		CurPlayAnim = string.Empty;
		CurPlayData = null;
		CurSpriteConfig = null;
		AnimLoadDatas.Clear();
		_index = 0;
		_time = 0f;
	}

	public void LoadConfigAnim()
	{
		if (!string.IsNullOrEmpty(ConfigName))
		{
			// Outside the creator at play time the runtime data factory's Find is used; otherwise
			// the editor factory's full list is scanned and the first entry whose EffectName
			// matches wins.
			if (!MonoSingleton<CreatorProjectManager>.HasInstance && Application.isPlaying)
			{
				ConfigData = Singleton<ResManager>.Instance.Data.ExtraAnimFactory.Find(ConfigName);
			}
			else
			{
				List<CustomSpriteConfigData> allEffectDatas =Singleton<ResManager>.Instance.ExtraAnimFactory.AllExtraAnim;
				for (var i = 0; i < allEffectDatas.Count; i++)
				{
					if (allEffectDatas[i].EffectName == ConfigName)
					{
						ConfigData = allEffectDatas[i];
						break;
					}
				}
			}
			
		}
		// An empty ConfigName keeps whatever ConfigData already holds, so playback can still start
		// from data set directly.
		if (ConfigData == null)
		{
			return;
		}

		Vector2 sizeMulipper = ConfigData.AnimSize;
		// Config scale goes onto the transform only for a plain sprite that does not use its own
		// sorting; otherwise the size used here is one.
		if (CurUIRender==null && !UseSpriteSortConfig)
		{
			transform.localScale = new Vector3(ConfigData.AnimSize.x, ConfigData.AnimSize.y, 1);
		}
		else
		{
			sizeMulipper = Vector2.one;
		}
		if (!string.IsNullOrEmpty(PlayAnimName))
		{
			PlayTarAnim(PlayAnimName);
		}
		else
		{
			PlayDefaultAnim();
		}
	}

	/// <summary>
	/// Called every Update: whenever the configuration names a default animation that is not the
	/// one playing, playback switches to it, so a different PlayAnimName is replaced on the next
	/// frame when a default exists.
	/// </summary>
	public void UpdateAsyncCurAnim()
	{
		if (
			ConfigData == null
			|| ConfigData.AnimationList == null
			|| ConfigData.AnimationList.Count <= 0
		)
		{
			return;
		}

		if (
			CurPlayAnim == ConfigData.DefaultPlayAnim
			|| string.IsNullOrEmpty(ConfigData.DefaultPlayAnim)
			)
		{
			return;
		}
		Debug.Log("当前播放名称: "+ConfigData.DefaultPlayAnim);
		PlayTarAnim(ConfigData.DefaultPlayAnim);
	}

	public void UpdataAnimSize()
	{
		if (ConfigData == null)
		{
			return;
		}

		_ = ConfigData.AnimSize;
		ConfigData.AnimSize = transform.lossyScale;
	}

	/// <summary>
	/// Falls back to the only animation when no default is named; with several animations and no
	/// default nothing plays.
	/// </summary>
	public void PlayDefaultAnim()
	{
		if (ConfigData == null)
		{
			return;
		}

		if (!string.IsNullOrEmpty( ConfigData.DefaultPlayAnim))
		{
			PlayTarAnim(ConfigData.DefaultPlayAnim);
		}
		else if (ConfigData.AnimationList != null && ConfigData.AnimationList.Count == 1)
		{
			PlayTarAnim(ConfigData.AnimationList[0].AnimName);
		}
	}
	public void PlayTarAnim(string AnimName)
	{
		// Requesting the animation already playing returns early, so its timer and frame index are
		// not reset.
		if (AnimName == null)
		{
			return;
		}
		if (AnimName == CurPlayAnim)
		{
			return;
		}
		if (ConfigData == null || ConfigData.AnimationList == null || ConfigData.AnimationList.Count <= 0)
		{
			return;
		}
		// Playback restarts from frame zero; Init is needed because this can run before Start has
		// looked up the renderers.
		_index = 0;
		_time = 0;
		Init();
		bool getState = false;
		List<EffectSpriteConfigData> allPlayDatas = ConfigData.AnimationList;
		for (var i = 0; i < allPlayDatas.Count; i++)
		{
			EffectSpriteConfigData data =  allPlayDatas[i];
			if (data.AnimName == AnimName)
			{
				CurPlayAnim = AnimName;
				CurPlayData = data;
				getState = true;
				break;
			}
		}

		// An unknown name clears playback and the whole sprite cache.
		if (!getState)
		{
			ClearAllData();
			return;
		}
		// Zero duration makes the next PlayUpdateCurAnim step at once, which sets CurSpriteConfig
		// and the real frame duration.
		CurDuration = 0;
		AnimSpeed = ConfigData.AnimSpeed;
		// Configuration sorting applies only to a SpriteRenderer, and only when the sprite's own
		// sorting is not requested.
		if (CurRender != null && !UseSpriteSortConfig)
		{
			CurRender.sortingLayerName = ConfigData.SortName;
			CurRender.sortingOrder = ConfigData.SortOrder;
		}
		for (var i = 0; i < CurPlayData.ExtraAnims.Count; i++)
		{
			ExtraAnimSpriteConfigData SpriteData = CurPlayData.ExtraAnims[i];
			// Frames whose source is already cached are skipped, so animations of one
			// configuration share loaded sprites.
			if (GetTarLoadSprite(SpriteData) == null)
			{
				AnimLoadData tmpLoadData = new AnimLoadData();
				if (SpriteData.AnimSprite != null && !string.IsNullOrEmpty(SpriteData.AnimSprite.Key))
				{
					tmpLoadData.AnimSprite = new TextureResourceReference();
					tmpLoadData.AnimSprite.ReferenceType =SpriteData.AnimSprite.ReferenceType;
					tmpLoadData.AnimSprite.Key = SpriteData.AnimSprite.Key;
					// Asynchronous load: loadSpr stays null until the callback runs, and
					// GetTarLoadSprite returns null for this frame until then.
					ResourceLibraryHelper.GetResLoad(tmpLoadData.AnimSprite,(o) =>
					{
						tmpLoadData.loadSpr = o;
					} );
				}
				else if(!string.IsNullOrEmpty(SpriteData.ResLoadPath))
				{
					tmpLoadData.IsInternal = true;
					tmpLoadData.ResLoadPath = SpriteData.ResLoadPath;
					// Atlas case: every sprite at the path is loaded and the one named SpriteName
					// is kept; if none matches, loadSpr stays null.
					if (SpriteData.UseAtals && !string.IsNullOrEmpty(SpriteData.SpriteName))
					{
						Sprite[] AllSpriteData = Resources.LoadAll<Sprite>(SpriteData.ResLoadPath);
						for (var j = 0; j < AllSpriteData.Length; j++)
						{
							if(AllSpriteData[j].name == SpriteData.SpriteName)
							{
								tmpLoadData.loadSpr = AllSpriteData[j];
								break;
							}
						}
						tmpLoadData.SprName = SpriteData.SpriteName;
					}
					else
					{
						tmpLoadData.loadSpr = Resources.Load<Sprite>(SpriteData.ResLoadPath);
					}
				}
				else
				{
					// A frame with neither a reference key nor a path adds no cache entry.
					continue;
				}
				AnimLoadDatas.Add(tmpLoadData);
			}
		}
	}

	/// <summary>
	/// Linear scan of the cache: internal frames match by path and sprite name, others by reference
	/// key and type; the last match wins, and null means not cached or not loaded yet.
	/// </summary>
	public Sprite GetTarLoadSprite(ExtraAnimSpriteConfigData extraAnim)
	{
		Sprite TarSprite = null;
		
		if (AnimLoadDatas == null || AnimLoadDatas.Count <= 0)
		{
			return TarSprite;
		}
		for (var i = 0; i < AnimLoadDatas.Count; i++)
		{
			AnimLoadData tmpLoadData = AnimLoadDatas[i];
			if (extraAnim.IsInternal)
			{
				if (tmpLoadData.ResLoadPath == extraAnim.ResLoadPath && tmpLoadData.SprName == extraAnim.SpriteName)
				{
					TarSprite = tmpLoadData.loadSpr;
				}	
			}
			else
			{
				if (tmpLoadData.AnimSprite.Key == extraAnim.AnimSprite.Key
				    && tmpLoadData.AnimSprite.ReferenceType == extraAnim.AnimSprite.ReferenceType)
				{
					TarSprite = tmpLoadData.loadSpr;
				}	
			}

		}
		return TarSprite;
	}
	
	public void PlayUpdateCurAnim()
	{
		// The timer grows with positive AnimSpeed and shrinks with negative, which selects the
		// step direction below.
		_time += Time.deltaTime *AnimSpeed;
		// At most one step per Update, and the overshoot stays in _time: with duration 0.3 and
		// _time 0.35 it steps forward and leaves 0.05.
		if (Math.Abs(_time) > CurDuration)
		{
			if (_time > 0)
			{
				_time -= CurDuration;
				ForwardUpdataSprite();
			}
			else
			{
				_time += CurDuration;
				BackUpdataSprite();
			}
		}
		
		// After a non-looping animation ends, CurSpriteConfig is null, so neither renderer is
		// touched and each keeps its last sprite.
		if (CurRender != null && CurSpriteConfig != null && _index >= 0)
		{
			Sprite s = GetTarLoadSprite(CurSpriteConfig);
			CurRender.sprite = s;
		}

		if (CurUIRender != null && CurSpriteConfig != null && _index >= 0)
		{
			Sprite s = GetTarLoadSprite(CurSpriteConfig);
			CurUIRender.sprite = s;
		}
	}

	/// <summary>
	/// Looping wraps with modulo, so with three frames index 2 goes to 0; without looping the index
	/// stops at the last frame, where CurSpriteConfig becomes null and CurDuration keeps its
	/// previous value.
	/// </summary>
	public void ForwardUpdataSprite()
	{
		ExtraAnimSpriteConfigData spriteConfig = null;
		if (CurPlayData.IsLoop)
		{
			_index = (_index + 1) % CurPlayData.ExtraAnims.Count;
			spriteConfig = CurPlayData.ExtraAnims[_index];
			CurSpriteConfig = spriteConfig;
		}
		else
		{
			if (_index != CurPlayData.ExtraAnims.Count - 1)
			{
				_index = Mathf.Clamp(_index + 1, 0, CurPlayData.ExtraAnims.Count - 1);
			    spriteConfig = CurPlayData.ExtraAnims[_index];
				CurSpriteConfig = spriteConfig;
			}
		}

		if (spriteConfig != null)
		{
			CurDuration = spriteConfig.ShowCount * _frameTime;
		}
		else
		{
			CurSpriteConfig = spriteConfig;
		}
	}
	
	/// <summary>
	/// Mirror of ForwardUpdataSprite for negative speed: with four frames and looping, index 0
	/// becomes 3 because the count is added before the modulo; without looping it stops at frame
	/// zero.
	/// </summary>
	public void BackUpdataSprite()
	{
		ExtraAnimSpriteConfigData spriteConfig = null;
		if (CurPlayData.IsLoop)
		{
			_index = (_index - 1 + CurPlayData.ExtraAnims.Count)  % CurPlayData.ExtraAnims.Count;
			spriteConfig = CurPlayData.ExtraAnims[_index];
			CurSpriteConfig = spriteConfig;
		}
		else
		{
			if (_index != 0)
			{
				_index = Mathf.Clamp(_index - 1,0,CurPlayData.ExtraAnims.Count - 1);
				spriteConfig = CurPlayData.ExtraAnims[_index];
				CurSpriteConfig = spriteConfig;
			}
		}
	
		if (spriteConfig != null)
		{
			CurDuration = spriteConfig.ShowCount * _frameTime;
		}
		else
		{
			CurSpriteConfig = spriteConfig;
		}
	}
}
