/*
 * Interlude option that gives a role the trait SpeId. Through the controller it also builds and
 * shows a change tip. On a given role it adds the trait directly and stores the id on the
 * interlude panel.
 */
using Sirenix.OdinInspector;
using UnityEngine;


namespace InterludeEvent
{
    /// <summary>
    /// 添加人物特质
    /// </summary>
    [LabelText("添加人物特质")]
    [HelpLinkAttribute("https://help.example/interlude#q2cD1")]

    public class ChangeSpeOption : InterludeBaseOption
    {
        [LabelText("目标特质")]
        [ValueDropdown("@MODHelper.EditorTraitIdList")]
        public int SpeId;

        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            await base.Run(interludeCtrl);

            if (roleData == null) {
                //组装ChangeInfoData 
                ChangeInfoData changeInfoData = new ChangeInfoData();
                changeInfoData.CreatSpecData(SpeId);
                //设置类型
                changeInfoData.TitleType = EChangeType.Speciality;
                //标题文字
                changeInfoData.SetDefaultTitleStr(EChangeType.Speciality);

                // The tip panel is opened only after the controller has applied the trait, and Run
                // completes only after the Open task does.
                await interludeCtrl.ChangeRoleSpec(SpeId);

                await PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(changeInfoData, false, true);
            } else {
                await TraitHelper.AddTrait((RoleData)roleData, SpeId);
                // Set after the trait has been added to the role.
                PrefabSingleton<UIInterludePanel>.Instance.AddTraitId = SpeId;
            }
        }
    }
}
