/*
 * Stores a role's career choice for saving. Id, SourceKey and the unlock indices and focus skills
 * are saved, while Config and Role are marked non-serializable and are looked up again from the
 * career factory by Id through Install(BattleRole) or Reload. Install(BattleRole) passes the
 * looked-up config on to Install(CareerData), so it also replaces SourceKey, whereas Reload keeps
 * the existing key.
 */
using System.Collections.Generic;
using Game;
using GamePlayEvent;
using MOD;

public class MOD_Dynamic_Career : MOD_ES3Data
{
    public int Id;
    
    public string SourceKey;
    
    [ES3NonSerializable]
    public CareerData Config = null;

    [ES3NonSerializable]
    public BattleRole Role;
    
    public int UnlockItemIndex;
    
    public int UnlockBattleSkillIndex;
    
    public int UnlockFocusSkill1Index;
    
    public EExploreSkill UnlockFocusSkill1;
    
    public int UnlockFocusSkill2Index;
    
    public EExploreSkill UnlockFocusSkill2;

    public LocalizationKeyData NameData
    {
        get { return Config?.Name; }
    }
    
    public LocalizationKeyData DesData
    {
        get { return Config?.Des; }
    }
    
    /// <summary>
    /// Starts from Config's SkillIdsAtMost (duplicates in that list are kept), then appends each
    /// focus skill that is not None and not already present. For example, with [3, 5] and a focus
    /// skill casting to 5, the result stays [3, 5].
    /// </summary>
    public List<int> GoodAtSkills
    {
        get
        {
            List<int> good = new List<int>();
            if (Config != null)
                good.AddRange(Config.SkillIdsAtMost);
            if (UnlockFocusSkill1 != EExploreSkill.None && !good.Contains((int)UnlockFocusSkill1))
                good.Add((int)UnlockFocusSkill1);
            if (UnlockFocusSkill2 != EExploreSkill.None && !good.Contains((int)UnlockFocusSkill2))
                good.Add((int)UnlockFocusSkill2);
            return good;
        }
    }

    /// <summary>
    /// A null config returns before anything changes, so a failed lookup in Install(BattleRole)
    /// leaves Id and SourceKey as they were. SourceKey comes from this object's hash code.
    /// </summary>
    public void Install(CareerData cfg)
    {
        if (cfg == null) return;
        Id = cfg.Id;
        Config = cfg;
        this.SourceKey = this.GetHashCode().ToString();
    }
    
    public void Install(BattleRole role)
    {
        Role = role;
        Config = Singleton<ResManager>.Instance.Data.CareerFactory.Find(Id);
        Install(Config);
    }
    
    public void Reload(BattleRole role)
    {
        Role = role;
        Config = Singleton<ResManager>.Instance.Data.CareerFactory.Find(Id);
    }
}
