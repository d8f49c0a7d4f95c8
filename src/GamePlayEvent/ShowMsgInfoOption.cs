/*
 * Shows a message popup and, when any button text is configured, runs one of two function lists
 * through the popup's callbacks. Run first puts the map hero into the Idle state. It then uses the
 * message-only Show when both button texts are empty, and ShowOpt with callbacks otherwise.
 * ConfirmOpts and CancelOpts are cached views over the serialized ConfigConfirmOpts and
 * ConfigCancelOpts lists.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace GamePlayEvent
{
    [LabelText("显示弹窗")]
    [HelpLink("https://docs.example/event-options#yboTe")]
    public class ShowMsgInfoOption : BaseOption
    {
        [ObsoleteRead]
        public List<IOptionFunction> ConfirmOpts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachConfirmOpts, ConfigConfirmOpts);
                return _cachConfirmOpts;
            }
            set
            {
                ConfigConfirmOpts=GameHelper.BaseOptionAddList(ConfigConfirmOpts,value);
            }
        }
        
        [ES3NonSerializable]
        private List<IOptionFunction> _cachConfirmOpts=new List<IOptionFunction>();
        
        [ObsoleteRead]
        public List<IOptionFunction> CancelOpts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachCancelOpts, ConfigCancelOpts);
                return _cachCancelOpts;
            }
            set
            {
                ConfigCancelOpts=GameHelper.BaseOptionAddList(ConfigCancelOpts,value);
            }
        }
        
        [ES3NonSerializable]
        private List<IOptionFunction> _cachCancelOpts=new List<IOptionFunction>();

        [LabelText("弹窗描述")]
        public LocalizationKeyData LocalizationKey_ShowDes = new LocalizationKeyData();

        [LabelText("左侧按钮描述")]
        public LocalizationKeyData LocalizationKey_CancelDes = new LocalizationKeyData();

        [LabelText("右侧按钮描述")]
        public LocalizationKeyData LocalizationKey_ConfirmDes = new LocalizationKeyData();

        [LabelText("左侧按钮效果列表")]
        public List<BaseOption> ConfigConfirmOpts = new List<BaseOption>();

        [LabelText("右侧按钮效果列表")]
        public List<BaseOption> ConfigCancelOpts = new List<BaseOption>();
            
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var mess = this.LocalizationKey_ShowDes;
            var confirm = this.LocalizationKey_ConfirmDes;
            var cancel = this.LocalizationKey_CancelDes;
            // The hero is set to Idle before either popup form opens.
            BattleHelper.MapHero.EnterState(EMapRoleState.Idle);
            // Both texts must be empty to use the plain popup; a single non-empty text is enough
            // to select the two-button form.
            if (string.IsNullOrEmpty(confirm.InputText) && string.IsNullOrEmpty(cancel.InputText))
            {
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.Show(mess);
                return;
            }
            // The first callback runs CancelOpts and the second runs ConfirmOpts. Neither lambda
            // awaits TriggerOpts, so awaiting ShowOpt does not wait for the triggered functions.
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(mess, confirm, cancel,
                () => { BattleHelper.TriggerOpts(this.CancelOpts,element); },
                () => { BattleHelper.TriggerOpts(this.ConfirmOpts,element);});
        }
    }
}
