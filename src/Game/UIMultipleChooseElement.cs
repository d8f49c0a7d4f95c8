/*
 * Fills one selectable role entry in the multiple-dice panel. Fresh loads the role's head icon
 * asynchronously and falls back to the panel's default icon, sets the localized name and button
 * text, and rewires both buttons. Clicks and selection are forwarded to the UIMultipleDicePanel
 * singleton, which receives either the stored ChooseRole or this element. The selection frame's
 * active state doubles as the stored selected flag. Fresh relies on the widgets that Awake finds
 * by path.
 */
using UnityWeld.Binding;
using Game;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace Game
{
    public class UIMultipleChooseElement : MonoBehaviour
    {
        public BattleRole ChooseRole;

        public Button HeadBtn;

        /// <summary>
        /// Guards Init so it runs only once, on the first Fresh call.
        /// </summary>
        private bool _isInit;

        private EventTrigger _eventTrigger;

        //点击头像，查看角色卡，并选择该角色
        public Button Button_HeadIcon;
        //角色姓名
        public Text Text_Name;
        //点击选择角色
        public Button Button_ChooseBtn;
        public Text Text_BtnInfo;

        //边框选中时亮
        public Image Image_SelectImg;

        private void Init()
        {
        }

        public async Task Fresh(BattleRole role)
        {
            if (!_isInit)
            {
                _isInit = true;
                Init();
            }

            // A null role or null role data leaves the element unchanged, including the previous
            // ChooseRole and its listeners.
            if (role == null || role.Data == null)
            {
                return;
            }

            ChooseRole = role;

            // Every successful refresh clears the selection frame.
            SetSelectState(false);


            //头像
            Sprite headIcon = null;

            // The callback assigns headIcon; if nothing was assigned when the await finishes, the
            // default icon below is used.
            await ResourceLibraryHelper.GetResLoad(role.Data.HeadIcon, (obj) => { headIcon = obj; });

            if (headIcon == null)
            {
                headIcon = PrefabSingleton<UIMultipleDicePanel>.Instance.DefaultHeadIcon;
            }

            var image = Button_HeadIcon.GetComponent<Image>();
            image.sprite = headIcon;
            // Passes a 68 by 68 target size to AdjustImage for the head icon.
            GameHelper.AdjustImage(image,new Vector2(68,68));

            //姓名
            GameHelper.SetLocalization(Text_Name, role.Data.Name);

            //操作区域
            GameHelper.SetLocalization(Text_BtnInfo, "选择行动");

            // Removing listeners first stops repeated Fresh calls from stacking handlers, so one
            // click fires the handler once.
            Button_ChooseBtn.onClick.RemoveAllListeners();
            Button_ChooseBtn.onClick.AddListener(OnClickChoose);
            //点击角色信息
            Button_HeadIcon.onClick.RemoveAllListeners();
            Button_HeadIcon.onClick.AddListener(OnClickRoleInfo);
        }

        /// <summary>
        /// 设置选中状态
        /// </summary>
        public void SetSelectState(bool isSelect)
        {
            Image_SelectImg.gameObject.SetActive(isSelect);
        }

        /// <summary>
        /// 获取选择状态
        /// </summary>
        /// <returns></returns>
        public bool GetSelectState()
        {
            // Selection is read back from the frame's own active flag, so it matches whatever
            // SetSelectState last set.
            return Image_SelectImg.gameObject.activeSelf;
        }

        public void OnClickChoose()
        {
            PrefabSingleton<UIMultipleDicePanel>.Instance.OnClickChooseRole(ChooseRole);
        }

        /// <summary>
        /// 当点击左上角按钮时，查看角色信息
        /// </summary>
        public async void OnClickRoleInfo()
        {
            await PrefabSingleton<UIMultipleDicePanel>.Instance.OnClickShowRoleInfo(ChooseRole);
        }

        public void OnSelected()
        {
            // Passes this element rather than the role, so the panel can act on the entry itself.
            PrefabSingleton<UIMultipleDicePanel>.Instance.ActiveChooseElement(this);
        }

        public void Awake()
        {
            // Paths are relative to this object; if a child is missing, Find returns null and the
            // GetComponent call throws.
            this.Button_HeadIcon = gameObject.transform.Find("Button_HeadIcon").GetComponent<Button>();
            this.Text_Name = gameObject.transform.Find("Text_Name").GetComponent<Text>();
            this.Button_ChooseBtn = gameObject.transform.Find("Button_ChooseBtn").GetComponent<Button>();
            this.Text_BtnInfo = gameObject.transform.Find("Button_ChooseBtn/Text_BtnInfo").GetComponent<Text>();
            this.Image_SelectImg = gameObject.transform.Find("Image_SelectImg").GetComponent<Image>();
        }
    }
}
