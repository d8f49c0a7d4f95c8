/*
 * Works as a performance spot that roles are placed into and released from. Use moves a role to
 * the enter node, tags its location record with this unit's Key, spreads the queued roles over
 * EnterQueue, then shows the role and plays AnimName. Cancel plays LeaveAnimName, and only when
 * the role's record still carries this Key does it return the role to a room design node or the
 * map root at the leave position. The test methods and OnEditorActionDir pose a RoleModel in the
 * editor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

public class MOD_Extend_Performance : MOD_Extend_BaseUnit
{
    /// <summary>
    /// 表演动作
    /// </summary>
    [LabelText("进入角色动作")]
    [PropertyOrder(1), ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
    public string AnimName = "idle";

    /// <summary>
    /// 表演动作
    /// </summary>
    [LabelText("离开角色动作")]
    [PropertyOrder(1), ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
    public string LeaveAnimName;

    /// <summary>
    /// 角色朝向，固定朝向则根据角色自身朝向
    /// </summary>
    [LabelText("角色朝向")]
    [PropertyOrder(1), OnValueChanged("OnEditorActionDir")]
    public ERoleDir Dir;

    [LabelText("进入节点")]
    [PropertyOrder(1)]
    public Transform EnterNode;

    [LabelText("离开节点")]
    [PropertyOrder(1)]
    public Transform LeaveNode;

    /// <summary>
    /// 角色待机队列
    /// </summary>
    [ShowIf("@false")]
    public List<Transform> EnterQueue = new List<Transform>();

    /// <summary>
    /// Holds the roles using this spot in entry order, where index i maps to EnterQueue[i].
    /// </summary>
    private List<MOD_Entity_Role> _roles = new List<MOD_Entity_Role>();

    [Button("测试进入")]
    [PropertyOrder(10)]
    public void TestEnterAnim(RoleModel role)
    {
        role.SpriteAnim = role.transform.Find("Scale/Sprite_Render").GetComponent<PlaySpriteAnimation>();
        role.PlaySpriteAnim(AnimName);
        role.transform.position = EnterNode == null ? transform.position : EnterNode.transform.position;
        role.Scale.transform.localEulerAngles = Vector3.zero;
        // Dir Right gives a yaw of 0, and any other value, Fixed included, gives 180.
        role.transform.localEulerAngles = new Vector3(0, Dir == ERoleDir.Right ? 0 : 180, 0);
    }

    [Button("测试离开")]
    [PropertyOrder(10)]
    public void TestLeaveAnim(RoleModel role)
    {
        role.SpriteAnim = role.transform.Find("Scale/Sprite_Render").GetComponent<PlaySpriteAnimation>();
        role.PlaySpriteAnim(LeaveAnimName);
        role.transform.position = LeaveNode == null ? transform.position : LeaveNode.transform.position;
        role.Scale.transform.localEulerAngles = Vector3.zero;
        role.transform.localEulerAngles = new Vector3(0, Dir == ERoleDir.Right ? 0 : 180, 0);
    }

    public void OnEditorActionDir()
    {
        // Fixed leaves the preview's facing untouched. Only the first child is checked for a
        // RoleModel.
        if (Dir == ERoleDir.Fixed) return;

        if (gameObject.transform.childCount > 0)
        {
            var role = gameObject.transform.GetChild(0).GetComponent<RoleModel>();
            if (role != null)
            {
                role.Scale.transform.localEulerAngles = Vector3.zero;
                role.transform.localEulerAngles = new Vector3(0, Dir == ERoleDir.Right ? 0 : 180, 0);
            }
        }
    }

    /// <summary>
    /// 使用某个表演点
    /// </summary>
    /// <param name="role">进入表演的角色</param>
    /// <returns></returns>
    public async Task Use(MOD_Entity_Role role)
    {
        // Any earlier performance is ended, the role is set to idle and its path is cleared before
        // it is moved here.
        await role.CancelPerformanceStatus();
        role.EnterState(EMapRoleState.Idle, true);
        role.ClearFindWay();
        // The role is added before the queue layout below, so it takes its slot.
        _roles.Add(role);
        //1.进入表演点位置
        if (EnterNode != null)
        {
            GameHelper.RestTransform(role.transform, EnterNode);
        }
        else
        {
            GameHelper.RestTransform(role.transform, transform);
        }
        //2.设置key
        role.CurrentRecordData.Loaction.PerformanceKey = Key;
        role.CurrentRecordData.Loaction.Parent = role.transform.parent;

        //3.设置待机
        if (EnterQueue != null && EnterQueue.Count > 0)
        {
            // Each role i is placed at EnterQueue[i], which overrides the enter-node position set
            // above. Roles past the queue's length stay put; for example, with a queue of 2 and 3
            // roles, the third stays at the enter node.
            for (int i = 0; i < _roles.Count; i++)
            {
                if (i < EnterQueue.Count)
                {
                    GameHelper.RestTransform(_roles[i].transform, EnterQueue[i]);
                }
            }
        }

        //4.朝向
        role.FreshDir(Dir);
        role.FreshPos(role.transform.position);

        //5.出现
        await role.SetActive(true);

        role.Room.FreshNpc();
        //6.播放
        if (!string.IsNullOrEmpty(AnimName))
        {
            role.Model.PlaySpriteAnim(AnimName);
        }
    }

    public async Task Cancel(MOD_Entity_Role role)
    {
        _roles.Remove(role);
        if (!string.IsNullOrEmpty(LeaveAnimName))
        {
            // The number PlaySpriteAnim returns is used as the wait in seconds, so the role is
            // released only after the leave animation has played.
            await new WaitForSeconds(role.Model.PlaySpriteAnim(LeaveAnimName));
        }

        //移除到roomcontent下 检测是否在表演状态下移除的表演状态
        if (role.CurrentRecordData.Loaction.PerformanceKey == Key)
        {
            // Only a role still tagged with this Key is moved. A role that has since entered
            // another spot is left where it is.
            role.CurrentRecordData.Loaction.PerformanceKey = "";
            role.Model.PlayIdle();
            if (role == null)
            {
                GameHelper.MyDebug("人物死亡,无法设置表演位置");
                return;
            }

            // The position is captured before reparenting and reapplied at the end, so the role
            // ends at LeaveNode, or where it stood, under any new parent.
            var position = role.transform.position;
            if (LeaveNode != null)
            {
                position = LeaveNode.position;
            }

            if (role.Npc != null)
            {
                //将角色放到对应正常的操作点位下  先根据根节点是否活动设置放置点
                if (role.Room.RoomEntity.DesignRoot.Common.gameObject.activeSelf)
                {
                    role.transform.SetParent(role.Room.RoomEntity.DesignRoot.Common.transform);
                }
                else
                {
                    // If several branches are active, the last active one in the list becomes the
                    // parent. With none active, the parent is unchanged.
                    for (int i = 0; i < role.Room.RoomEntity.DesignRoot.Branchs.Count; i++)
                    {
                        if (role.Room.RoomEntity.DesignRoot.Branchs[i].gameObject.activeSelf)
                        {
                            //绑定在支线节点上
                            role.transform.SetParent(role.Room.RoomEntity.DesignRoot.Branchs[i].transform);
                        }
                    }
                }
            }
            else
            {
                // Roles without an Npc go back under the map root.
                GameHelper.RestTransform(role.transform, BattleHelper.WorldContent.MapRoot);
            }
            role.transform.position = position;
        }
    }
}
