/*
 * Previews role model prefabs and their sprite animations, driven by Odin Inspector fields. The
 * refresh button loads every RoleModel prefab under Resources Charator/Prefabs into Animitons, and
 * their names into TarKeys for the model dropdown. Picking a model fills AnimNames with that
 * model's animation keys, selects the first and replaces the previewed instance. Picking an
 * animation plays it on that instance. Playback only happens after Start has run, so outside play
 * mode a selection just swaps the displayed model.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
public class LookAnimTools : MonoBehaviour
{
    public List<RoleModel> Animitons = new List<RoleModel>();
    [HideInInspector]
    public List<string> TarKeys = new List<string>();
    [HideInInspector]
    public List<string> AnimNames = new List<string>();

    [LabelText("目标模型")]
    [ValueDropdown("TarKeys")]
    [OnValueChanged("OnChangeRoleModel")]
    public string TarModelName;

    [LabelText("目标动画")]//动画名
    [ValueDropdown("AnimNames")]
    [OnValueChanged("PlayAnim")]
    public string LookAnim;
   
    [LabelText("循环播放")]
    public bool IsLoop = true;

    /// <summary>
    /// This holds the prefab chosen in the dropdown, while _curShowModel is the spawned child
    /// instance shown in the scene.
    /// </summary>
    private RoleModel _curSelectRoleModel;
    public RoleModel _curShowModel;
    private bool _isStartGame;

    private void Start()
    {
        _isStartGame = true;
        PlayAnim();
    }

    public void OnChangeRoleModel()
    {
        if(Animitons == null)
        {
            GameHelper.MyDebug("没有人物模型",4);
            return;
        }
        for (int i = 0; i < Animitons.Count; i++)
        {
            // Matches by prefab object name, so the first of two prefabs sharing a name wins; with
            // no match the previous selection is kept.
            if (Animitons[i].gameObject.name == TarModelName)
            {
                PlaySpriteAnimation tarSpriteAnim = Animitons[i].SpriteAnim;
                _UpdataAnimName(tarSpriteAnim);
                if(AnimNames != null&&AnimNames.Count > 0)
                {
                    LookAnim = AnimNames[0];
                }
                _curSelectRoleModel = Animitons[i];
                break;
            }
        }
        SwitchShowDisplay();
    }

    private void _UpdataAnimName(PlaySpriteAnimation tarSpriteAnim)
    {
        // With no animations the old AnimNames are left in place rather than cleared.
        if (tarSpriteAnim.AnimationList == null || tarSpriteAnim.AnimationList.Count <= 0)
        {
            return;
        }
        if (AnimNames == null)
        {
            AnimNames = new List<string>();
        }
        else
        {
            AnimNames.Clear();
        }
        for (int i = 0; i < tarSpriteAnim.AnimationList.Count; i++)
        {
            SpriteAnimationData spriteData = tarSpriteAnim.AnimationList[i];
            AnimNames.Add(spriteData.Key);
        }
    }
    public void SwitchShowDisplay()
    {
        if(_curShowModel != null)
        {
            // DestroyImmediate is used because Destroy is not allowed outside play mode, where
            // this runs from inspector changes.
            GameObject.DestroyImmediate(_curShowModel.gameObject);
        }
        var roleModel = GameObject.Instantiate<RoleModel>(_curSelectRoleModel, Vector3.zero, Quaternion.identity);
        roleModel.transform.SetParent(transform);
        _curShowModel = roleModel;
        
    }

    public void PlayAnim()
    {
        if (!_isStartGame||_curShowModel == null)
        {
            return;
        }
        _curShowModel.SpriteAnim.Play(LookAnim, 1f);
    }

    private void OnDestroy()
    {
        if (_curShowModel != null)
        {
            GameObject.DestroyImmediate(_curShowModel.gameObject);
        }
    }

    [Button("刷新人物预制体资源")]
    public void FreshAnimPrefab()
    {
        string roleModelPath = "Charator/Prefabs";
        try
        {
            // LoadAll runs before the lists are cleared, so if it throws the previous lists stay
            // intact.
            var roleModels = UnityEngine.Resources.LoadAll<RoleModel>(roleModelPath);
            if(Animitons == null)
            {
                Animitons = new List<RoleModel>();
            }
            else
            {
                Animitons.Clear();
            }
            if (TarKeys == null)
            {
                TarKeys = new List<string>();
            }
            else
            {
                TarKeys.Clear();
            }
            for (int i = 0; i < roleModels.Length; i++)
            {
                Animitons.Add(roleModels[i]);
                var name = roleModels[i].gameObject.name;
                TarKeys.Add(name);
            }
        }
        catch
        {
            GameHelper.MyDebug("无法load",3);
        }
    }
}
