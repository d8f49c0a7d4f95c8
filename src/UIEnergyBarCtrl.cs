/*
 * Shows a stamina bar above the map hero's head while the hero runs in a room with a live, alerted
 * enemy. The bar drains while running and refills otherwise. StartMove drains the bar, and when it
 * is empty it forces the hero to walk and locks the move-type switch. StopMove and the same checks
 * inside StartMove refill it, and once it is full again the bar hides and the switch is unlocked.
 * Widgets are borrowed from UIMapPanel in Init, which has to run before the other methods. Drain
 * and refill scale with Time.deltaTime, so the amounts are per second of the frames in which the
 * methods are called.
 */
using Battlehub.RTHandles;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIEnergyBarCtrl : MonoBehaviour
{
    #region 字段

    /// <summary>
    /// True from the first running frame after the bar was last full until refilling fills it
    /// again. It decides when StartMove resets energy to the maximum.
    /// </summary>
    [HideInInspector]
    public bool IsOpen;
    #endregion


    #region 属性

    Image _image_BarBg;
    Image _image_SliderBar;
    Animator _anim_FxAnim;
    Transform Trans_SnakePos;

    bool _isInit;

    float _maxEnergy;
    /// <summary>
    /// Drain per second while running. Example: with MaxEnergy 30, a full bar empties in 5 seconds.
    /// </summary>
    const int REDUCE_ENERGY = 6;
    /// <summary>
    /// Refill per second as a fraction of the maximum. At 0.5 an empty bar refills in 2 seconds,
    /// whatever MaxEnergy is.
    /// </summary>
    float _rerecoveryMult = 0.5f;
    float _nowEnergy;
    Color _hideColor = new Color(1, 1, 1, 0);
    Tween _bgShowAnim;
    Tween _sliderShowAnim;
    Tween _snakePosAnim;
    #endregion
    #region 方法
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void Init()
    {
        // The guard makes repeat calls harmless. The images start fully transparent so that
        // _PlayShowAnim can fade them in.
        if (_isInit)
        {
            return;
        }
        _isInit = true;
        this._image_BarBg = PrefabSingleton<UIMapPanel>.Instance.Image_BarBg;
        this._image_SliderBar = PrefabSingleton<UIMapPanel>.Instance.Image_SliderBar;
        this._anim_FxAnim = PrefabSingleton<UIMapPanel>.Instance.Anim_FxAnim;
        this.Trans_SnakePos = PrefabSingleton<UIMapPanel>.Instance.Trans_SnakePos;

        _anim_FxAnim.gameObject.SetActive(false);
        _image_BarBg.color = _hideColor;
        _image_SliderBar.color = _hideColor;

        gameObject.SetActive(false);
    }
    /// <summary>
    /// 计算体力条位置并进行动画播放
    /// </summary>
    public void StartMove()
    {
        // Checks run in order. Without hero control, or during battle, the bar is hidden. With no
        // alerted enemy it is also hidden. When the hero is not running the bar refills without
        // display.
        if (!BattleHelper.MapHero.IsEnableControl || BattleHelper.IsInBattle)
        {
            gameObject.SetActive(false);
            return;
        }

        // 存在至少有一个人出现警戒状态敌人 才允许出现体力条
        if (!_CheckCanShowEnergy())
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        if (!CheckCanShowView())
        {
            _RerecoveryEnergy(false);
            return;
        }
        // Energy resets to the maximum only here. Because IsOpen clears only when a refill reaches
        // full, stopping briefly and then running again continues from the partial value.
        if (!IsOpen)
        {
            IsOpen = true;
            _StopShowAnim();
            _PlayShowAnim();
            _CalcEnergyParm();
        }
        _SetContentPos();
        _nowEnergy -= REDUCE_ENERGY * Time.deltaTime;
        var fill = _nowEnergy / _maxEnergy;
        if (fill <= 0)
        {
            fill = 0;
        }
        _image_SliderBar.fillAmount = fill;
        // The first frame at or below half turns on the effect and starts an endless yoyo shake of
        // the bar's offset. The activeSelf check keeps a second shake from starting.
        if (fill <= 0.5f && !_anim_FxAnim.gameObject.activeSelf)
        {
            _anim_FxAnim.gameObject.SetActive(true);
            _snakePosAnim = Trans_SnakePos.DOShakePosition(0.5f, new Vector3(2, 6, 0), 30, 90, false, true).SetEase(Ease.OutQuad);
            _snakePosAnim.SetLoops(-1, LoopType.Yoyo);
        }
        if (fill <= 0.5f)
        {
            // Moves the color 70 percent of the way toward red on each call, so the bar turns
            // nearly red within a few frames.
            var currentColor = Color.Lerp(_image_SliderBar.color, Color.red, 0.7f);
            _image_SliderBar.color = currentColor;
        }
        if (fill <= 0)
        {
            // An empty bar switches the hero to walking and locks the move-type switch.
            // _RerecoveryEnergy unlocks it when the bar is full again.
            MonoSingleton<Launcher>.Instance.InputCtrl.OnSwitchTarMoveType(ERoleMoveType.Walk);
            PrefabSingleton<UIMapPanel>.Instance.IsCanSwitchMoveType = false;
            PrefabSingleton<UIMapPanel>.Instance.UpdataMoveTypeBtn();
        }
    }
    /// <summary>
    /// 进行恢复动画
    /// </summary>
    public void StopMove(bool setShowDisplay = false)
    {
        // Unlike StartMove, this checks for a missing hero, then refills.
        if(BattleHelper.MapHero == null || !BattleHelper.MapHero.IsEnableControl || BattleHelper.IsInBattle) 
        {
            gameObject.SetActive(false);
            return;
        }
        _RerecoveryEnergy(setShowDisplay);
    }
    /// <summary>
    /// 检查是否可以显示体力条
    /// </summary>
    /// <returns></returns>
    bool _CheckCanShowEnergy()
    {
        // 场景无角色 或者 角色已经死亡 不显示
        if (BattleHelper.MapHero == null || BattleHelper.MapHero.Room == null || BattleHelper.SceneHeroData.LifeState == ELifeState.Death)
        {
            return false;
        }
        // Returns true on the first NPC that is an enemy, in the Alert state, active, and whose
        // battle role is present and not dead. Null and dead entries are skipped.
        var npcList = BattleHelper.MapHero.Room.Npcs;
        for (int i = 0; i < npcList.Count; i++)
        {
            var npc = npcList[i];
            if (npc == null || npc.BattleRole == null || npc.BattleRole.Data.LifeState == ELifeState.Death) 
            {
                continue;
            }
            if (npc != null && npc.NpcType == ENpcType.Enemey && npc.CurrentState == MOD_Entity_Role.EState.Alert && npc.gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 播放显示动画
    /// </summary>
    void _PlayShowAnim()
    {
        _image_BarBg.color = _hideColor;
        _image_SliderBar.color = _hideColor;
        _bgShowAnim = _image_BarBg.DOFade(1, 0.3f);
        _sliderShowAnim = _image_SliderBar.DOFade(1, 0.3f);
    }
    /// <summary>
    /// 停止显示动画
    /// </summary>
    void _StopShowAnim()
    {
        if (_bgShowAnim != null)
        {
            // Kill(false) stops the tween without jumping to its end, so the next fade starts
            // again from transparent.
            _bgShowAnim.Kill(false);
        }
        if (_sliderShowAnim != null)
        {
            _sliderShowAnim.Kill(false);
        }
    }
    /// <summary>
    /// 计算体力条参数
    /// </summary>
    void _CalcEnergyParm()
    {
        _maxEnergy = BattleHelper.SceneHeroData.MaxEnergy;
        _nowEnergy = _maxEnergy;
    }
    /// <summary>
    /// 计算恢复逻辑
    /// </summary>
    void _RerecoveryEnergy(bool setShowDisplay = false)
    {
        if (_nowEnergy < _maxEnergy)
        {
            // The value can overshoot the maximum by one step. The next call clamps it, and fill
            // is capped at 1 below.
            _nowEnergy += _maxEnergy * _rerecoveryMult * Time.deltaTime;
        }
        else
        {
            _nowEnergy = _maxEnergy;
        }

        var fill = _nowEnergy / _maxEnergy;
        // With setShowDisplay, a bar that is not yet full is made visible while it refills.
        if (fill < 1 & setShowDisplay)
        {
            gameObject.SetActive(true);
        }
        _SetContentPos();
        // Reaching full hides the bar, unlocks switching, clears IsOpen so the next run starts
        // from full, and resets the shake offset and color.
        if (fill >= 1 && gameObject.activeSelf)
        {
            fill = 1;
            gameObject.SetActive(false);
            PrefabSingleton<UIMapPanel>.Instance.IsCanSwitchMoveType = true;
            IsOpen = false;
            Trans_SnakePos.localPosition = Vector3.zero;
            _image_SliderBar.color = Color.white;
        }
        _image_SliderBar.fillAmount = fill;
        if (fill < 0.5f)
        {
            // Below half, the color moves back toward white by 10 percent per call. At or above
            // half it snaps to white, the shake is killed and the effect is hidden.
            var currentColor = Color.Lerp(_image_SliderBar.color, Color.white, 0.1f);
            _image_SliderBar.color = currentColor;
        }
        else
        {
            _image_SliderBar.color = Color.white;
            if (_snakePosAnim != null)
            {
                _snakePosAnim.Kill(false);
                _snakePosAnim = null;
            }
            _anim_FxAnim.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 检验是否可以显示体力条
    /// </summary>
    /// <returns></returns>
    public bool CheckCanShowView()
    {
        // Only the Run state shows the bar. None, Walk and every other state return false.
        var actionState = BattleHelper.MapHero.GetCurrentStateData();
        switch (actionState)
        {
            case ERoleMoveType.None:
            case ERoleMoveType.Walk:
                return false;
            case ERoleMoveType.Run:
                return true;
            default:
                return false;
        }
    }
    /// <summary>
    /// 计算角色头顶的世界坐标
    /// </summary>
    /// <returns></returns>
    Vector3 _GetHeroHeadPos()
    {
        var _mainPlayerHeadTransform = BattleHelper.MapHero.Model.Trans_Head;
        // Projects the head into screen space with the map camera, sets z to the map canvas plane
        // distance, and converts back with the UI camera. This places the bar on the canvas plane
        // at the head's screen position.
        var nowScreenPos = BattleHelper.MapCam.WorldToScreenPoint(_mainPlayerHeadTransform.position);
        nowScreenPos.z = PrefabSingleton<UIMapPanel>.Instance.GetComponent<Canvas>().planeDistance;
        nowScreenPos = PrefabSingleton<UIRoot>.Instance.CurrentCamera.ScreenToWorldPoint(nowScreenPos);
        return nowScreenPos;
    }
    /// <summary>
    /// 设置体力条跟随目标
    /// </summary>
    void _SetContentPos()
    {
        // Positioning is skipped while the bar is hidden.
        if (gameObject.activeSelf)
        {
            var nowScreenPos = _GetHeroHeadPos();
            transform.position = nowScreenPos;
        }
    }

    #endregion
}
