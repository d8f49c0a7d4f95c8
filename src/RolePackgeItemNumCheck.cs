/*
 * Compares the number of entries a target role carries against TarCheckNum, using one of six
 * relations chosen by State. The count always includes BagItems. When UseEquipsAndWeapon is set,
 * it also adds the Weapons and Equips lists.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

[Sirenix.OdinInspector.LabelText("角色道具数量检测")]
public class RolePackgeItemNumCheck : BaseBranchCheck
{
    [LabelText("包含已装备道具与武器")] public bool UseEquipsAndWeapon = true;
    public GamePlayEvent.TargetData Target = new GamePlayEvent.TargetData(){ ShowType = GamePlayEvent.TargetData. EShowType.Npc };
    [LabelText("目标道具数量")] public int TarCheckNum;
    [LabelText("检测状态")] public EState State;
    public enum EState
    {
        [LabelText("相等")] ResultSame,
        [LabelText("不相等")] ResultNoSame,
        [LabelText("大于")] ResultBiggerThan,
        [LabelText("大于等于")] ResultBiggerThanOrEqual,
        [LabelText("小于")] ResultSmallerThan,
        [LabelText("小于等于")] ResultSmallerThanOrEqual,
    }
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        var role = Target.GetTargetRole(element);
        // Without a resolved role or role data, the check fails for every State, including
        // ResultNoSame.
        if(role == null) return false;
        var data = role.GetRoleData();
        if( data == null ) return false;
        int itemCount = 0;


        // Each list is null-checked and contributes its Count; e.g. 3 bag items, 1 weapon and 2
        // equips give 6 with UseEquipsAndWeapon on, and 3 with it off.
        if (data.BagItems != null)
        {
            itemCount += data.BagItems.Count;
        }
        if (UseEquipsAndWeapon)
        {
            if (data.Weapons != null)
            {
                itemCount += data.Weapons.Count;
            }
            if (data.Equips != null)
            {
                itemCount += data.Equips.Count;
            }
        }
        // With itemCount 6 and TarCheckNum 5, ResultNoSame, ResultBiggerThan and
        // ResultBiggerThanOrEqual pass; the other three fail.
        switch (State)
        {
            case EState.ResultSame:
                if (itemCount == TarCheckNum)
                    return true;
                break;
            case EState.ResultNoSame:
                if (itemCount != TarCheckNum)
                    return true;
                break;
            case EState.ResultBiggerThan:
                if (itemCount > TarCheckNum)
                    return true;
                break;
            case EState.ResultBiggerThanOrEqual:
                if (itemCount >= TarCheckNum)
                    return true;
                break;
            case EState.ResultSmallerThan:
                if (itemCount < TarCheckNum)
                    return true;
                break;
            case EState.ResultSmallerThanOrEqual:
                if (itemCount <= TarCheckNum)
                    return true;
                break;
        }
        return false;
    }
}
