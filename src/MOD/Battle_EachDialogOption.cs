/*
 * Battle option that plays a scripted sequence of dialog entries in order, awaiting each one
 * before the next. Narrator entries open the narrator panel with localized text and a loaded
 * closeup image. Other entries turn the resolved role and show a dialog or an expression. Each
 * entry's Opts then run through BattleHelper.TriggerOpts with the same element.
 */
using System.Threading.Tasks;
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("添加交互对话")]
    public class Battle_EachDialogOption : BaseBattleOption
    {
        public DialogData Data;

        public override async Task Enter(MOD_Entity_BaseUnit element)
        {
            for (int i = 0; i < Data.Dialogs.Count; i++)
            {
                // Checked before each entry, so the sequence stops partway if the world content
                // goes away mid-dialog.
                if (BattleHelper.WorldContent == null)
                {
                    return;
                }
                
                var data = Data.Dialogs[i];
                if (data.IsNarrator)
                {
                    string showKey = string.Empty;
                    // Text is resolved only when the key has input text; otherwise the panel opens
                    // with no text.
                    if (data.Localization_DesKey != null && string.IsNullOrEmpty(data.Localization_DesKey.InputText) == false)
                    {
                        showKey = data.Localization_DesKey.GetValue();
                    }
                    UnityEngine.Sprite loadSpr = null;
                    // loadSpr is set only inside the callback, so it stays null if the callback
                    // has not run by the time Open is called.
                    await ResourceLibraryHelper.GetResLoad(data.CloseupReference, new UnityEngine.Events.UnityAction<UnityEngine.Sprite>((o) =>
                    {
                        loadSpr = o;
                    }));
                    await PrefabSingleton<UINarratorPanel>.Instance.Open(showKey, loadSpr, data.OverrideSpeaker);
                }
                else
                {
                    MOD_Entity_Role role = null;
                    if (data.Target_Role != null)
                    {
                        role = data.Target_Role.GetTargetRole(element);
                    }
                    // If the role is missing or can't be resolved, the speech is skipped but the
                    // entry's Opts still run.
                    if (role != null)
                    {
                        // EDir.None keeps the role's current facing; Left maps to the left, and
                        // any other value maps to the right.
                        if (data.Dir != NpcEachDialogOption.EachData.EDir.None)
                        {
                            role.FreshDir(data.Dir == NpcEachDialogOption.EachData.EDir.Left ? ERoleDir.Left : ERoleDir.Right);
                        }
                        switch (data.ShowType)
                        {
                            case UIDialogBoxElement.EType.Dialog:
                                await role.Model.ShowDialog(data.Data, data.IsCloseHead);
                                break;
                            case UIDialogBoxElement.EType.Expression:
                                await role.Model.ShowExpression(data.Expression);
                                break;
                        }
                    }
                }
                
                if (data.Opts != null)
                {
                    await BattleHelper.TriggerOpts(data.Opts, element);
                }
            }
        }
    }
}
