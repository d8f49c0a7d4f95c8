/*
 * Shows one named entry on the ending screen (a defeated enemy, an achievement, a clue record, a
 * trait or a magic) and opens a detailed tip for it when selected. Each Fresh overload sets
 * Text_Name. All overloads except the magic one also keep their data in a private field. _GetDes
 * later picks the description from whichever field is set. SetSelected drives both the frame and
 * the tip, and Clear drops all kept data and hides the frame. Awake looks children up by path, so
 * those child names must exist.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结局界面描述元素对象
/// </summary>
public class UIEndingDesElement : MonoBehaviour
{
    /// <summary>
    /// These fields are not cleared when a different Fresh overload runs. If several are set
    /// without a Clear between, _GetDes uses the first one in its fixed order: achievement, clue,
    /// trait, then enemy.
    /// </summary>
    private MOD.CharacterData _enemyData;
    private MOD.AchievementData _achievementData;
    private GetClueRecord _clueRecord;
    private MOD.TraitData _traitData;
    
    /// <summary>
    /// 虚框物体
    /// </summary>
    public Transform Trans_Frame;

    /// <summary>
    /// 主按钮
    /// </summary>
    public Button Button_Click;
    
    /// <summary>
    /// 文本
    /// </summary>
    public Text Text_Name;
    
    /// <summary>
    /// 刷新所有东西
    /// </summary>
    /// <param name="data">怪物数据</param>
    public void Fresh(MOD.CharacterData data)
    {
        _enemyData = data;
        if (_enemyData != null && _enemyData.CharacterName != null)
        {
            // The enemy name fills the {0} slot of the "击败{0}" key, so the label reads as the
            // defeat text with the name inserted.
            GameHelper.SetLocalization(Text_Name, "击败{0}", _enemyData.CharacterName);
        }
    }
    
    /// <summary>
    /// 刷新所有东西
    /// </summary>
    /// <param name="data">成就数据</param>
    public void Fresh(MOD.AchievementData data)
    {
        _achievementData = data;
        if (_achievementData != null && _achievementData.Config != null &&
            _achievementData.Config.AchievementName != null)
        {
            GameHelper.SetLocalization(Text_Name, _achievementData.Config.AchievementName);
        }
    }
    
    /// <summary>
    /// 刷新所有东西
    /// </summary>
    /// <param name="record">线索数据</param>
    public void Fresh(GetClueRecord record)
    {
        // Only the record itself is null-checked here; ClueKeyData is passed on as it is.
        _clueRecord = record;
        
        if (_clueRecord != null)
        {
            GameHelper.SetLocalization(Text_Name, _clueRecord.ClueKeyData);
        }
    }
    
    /// <summary>
    /// 刷新所有东西
    /// </summary>
    /// <param name="trait">特性数据</param>
    public void Fresh(MOD.TraitData trait)
    {
        _traitData = trait;
        
        if (_traitData != null && _traitData.Localization_Name != null)
        {
            GameHelper.SetLocalization(Text_Name, _traitData.Localization_Name);
        }
    }

    /// <summary>
    /// 刷新所有东西
    /// </summary>
    /// <param name="magic">魔法数据</param>
    public void Fresh(MOD.MagicData magic)
    {
        // The magic data is only shown, not stored, so _GetDes falls through to whatever other
        // field is set.
        if (magic != null && magic.Name != null)
        {
            GameHelper.SetLocalization(Text_Name, magic.Name);
        }
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        _enemyData = null;
        _achievementData = null;
        _clueRecord = null;
        _traitData = null;
        // Clear hides the frame but does not call _ActiveDes, so an open tip panel stays open.
        ActiveFrame(false);
    }

    /// <summary>
    /// 是否激活虚框
    /// </summary>
    /// <param name="active">是否激活</param>
    public void ActiveFrame(bool active)
    {
        Trans_Frame.gameObject.SetActive(active);
    }
    
    /// <summary>
    /// 设置选中状态
    /// </summary>
    /// <param name="selected">是否选中</param>
    public void SetSelected(bool selected)
    {
        ActiveFrame(selected);
        _ActiveDes(selected);
    }

    /// <summary>
    /// 鼠标进入
    /// </summary>
    public void OnPointEnter()
    {
        _ActiveDes(false);
    }
    
    /// <summary>
    /// 鼠标退出
    /// </summary>
    public void OnPointExit()
    {
        _ActiveDes(false);
    }

    /// <summary>
    /// 激活详细说明的tip
    /// </summary>
    /// <param name="active">是否显示</param>
    private void _ActiveDes(bool active)
    {
        // Closing goes through the shared UIDetailedTipPanel singleton, so deselecting any element
        // closes whatever tip is currently open.
        if (!active)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            return;
        }
        // The tip is anchored 30 units right and 10 units up from the element's world position.
        // For example, an element at (100, 200, 0) opens its tip at (130, 210, 0).
        Vector3 pos = new Vector3(transform.position.x + 30,transform.position.y + 10,transform.position.z);
        var des = _GetDes();
        // When the chosen description's InputText is null or empty, no tip is opened.
        if (!string.IsNullOrEmpty(des.InputText))
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(
                des, //描述文本
                pos,//位置
                null,//标题
                ETipAlignmentType.Center //对齐方式
            );
        }
    }
    
    /// <summary>
    /// 获取描述对象
    /// </summary>
    /// <returns>获取描述对象</returns>
    private LocalizationKeyData _GetDes()
    {
        // The order of these checks sets priority when more than one field is set: achievement,
        // clue, trait, enemy.
        if (_achievementData != null)
        {
            return _achievementData.Des;
        }

        if (_clueRecord != null)
        {
            return _clueRecord.DesKeyData;
        }

        if (_traitData != null)
        {
            // A trait with no description gives a new LocalizationKeyData instead of null, so the
            // InputText check in _ActiveDes has an object to read.
            return _traitData.Localization_Des ?? new LocalizationKeyData();
        }
        
        if (_enemyData != null && _enemyData.CharacterName != null)
        {
            // The enemy text is built from the global "击杀{0}" value with the name's resolved value
            // substituted. It is wrapped as a LocalizationGlobalKeyData whose InputText is already
            // final.
            var str = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("击杀{0}", ""),
                _enemyData.CharacterName.GetValue());
            return new LocalizationGlobalKeyData()
            {
                InputText = str
            };
        }
        
        // With no data set, an empty LocalizationKeyData is returned instead of null.
        return new LocalizationKeyData();
    }

    public void Awake()
    {
        Trans_Frame = gameObject.transform.Find("Trans_Frame").GetComponent<Transform>();
        Button_Click = gameObject.transform.Find("Button_Click").GetComponent<Button>();
        Text_Name = gameObject.transform.Find("Button_Click/Text_Name").GetComponent<Text>();
    }
}
