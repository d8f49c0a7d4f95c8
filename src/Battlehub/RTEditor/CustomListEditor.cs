/*
 * Edits a list-valued member in the runtime inspector: it shows a paged view of at most ten
 * element editors, creates a null list on request, adds, deletes, replaces and reorders elements,
 * and can turn itself into a compact row when it is an element of another list. SetInputField
 * recomputes the page count and the empty, none and expander state, and CreateElementEditors
 * builds the editors for the current page. Every change writes the list back with SetValue(-1) and
 * then calls Reload, usually inside BeginEdit/EndEdit. Paging buttons, the type dropdowns and
 * context-menu items all go through this same path.
 */
using Battlehub.RTCommon;
using Sirenix.OdinInspector;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Battlehub.RTEditor.ViewModels;
using Battlehub.UIControls;
using Battlehub.UIControls.MenuControl;
using Battlehub.Utils;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Element editors are built only for the first target's list, for indexes on the current page.
    /// Reload rebuilds them after each page turn or list change.
    /// </summary>
    public class CustomListEditor : IListEditor
    {
        /// <summary>
        /// Number of element editors shown per page. Paging turns on only when the list holds more
        /// than this many elements.
        /// </summary>
        public readonly int MaxPageCount = 10;
        public Button AddEleBtn;
        public Button LeftPageBtn;
        public Button rightPageBtn;

        /// <summary>
        /// Element-mode counterparts of the header buttons, plus a delete button.
        /// SetEditorListEleModel wires them.
        /// </summary>
        public Button EleAddEleBtn;
        public Button EleLeftPageBtn;
        public Button EleRightPageBtn;
        public Button EleDelBtn;

        /// <summary>
        /// One-based page count and current page. SetInputField sets the count to ceil(count /
        /// MaxPageCount), so 25 elements give 3.
        /// </summary>
        public int maxPackgeIndex;
        public int nowPackgeIndex = 1;
        public Transform BackgroundTrs;
        public Transform PageRoot;
        public Transform PageTrans;
        public Transform ElePageRoot;
        public Transform ElePageTrans;
        public Transform NoneTrans;
        public Transform RightTrs;
        public TextMeshProUGUI PageInfoLable;
        public TextMeshProUGUI ElePageInfoLable;
        public CustomDropdownControl DropdownCtrl;
        public CustomDropdownControl NoneDropdownCtrl;
        /// <summary>
        /// ValueDropdown attribute read from the edited member. It is handed to string and int
        /// element editors so they can offer the same choices.
        /// </summary>
        private ValueDropdownAttribute childValueDown;
        /// <summary>
        /// Holds one entry per subtype offered in the add dropdown, in the same order as the labels
        /// after the leading "None". OnBindValueChange finds the chosen type here by label.
        /// </summary>
        protected List<TypeReflectData> m_ChildTypeDatas;
        private List<ListElementDragCtrl> DragCtrls = new List<ListElementDragCtrl>();
        /// <summary>
        /// Declared type of the edited member, resolved in SetInputField. It is passed to the
        /// context menu on right click.
        /// </summary>
        public Type CurEditoType;

        public Image ListBg;
        public Image ListLine;

        /// <summary>
        /// Set once by SetEditorListEleModel so the element-mode rewiring runs only once per
        /// instance.
        /// </summary>
        private bool IsListChild;

        protected override void AwakeOverride()
        {
            base.AwakeOverride();
            ListLine.enabled = false;
            AddEleBtn.onClick.AddListener(OnClickAddEleToList);
            LeftPageBtn.onClick.AddListener(OnClickLeftPage);
            rightPageBtn.onClick.AddListener(OnClickRightPage);
            DropdownCtrl.TarBindFunc += GetBindData;
            DropdownCtrl.SelectFunc = OnBindValueChange;
            NoneDropdownCtrl.TarBindFunc += GetCreatListBindData;
            NoneDropdownCtrl.SelectFunc += OnCreatListBindValueChange;
            
        }
        protected override void OnDestroyOverride()
        {
            base.OnDestroyOverride();
            AddEleBtn.onClick.RemoveListener(OnClickAddEleToList);
            LeftPageBtn.onClick.RemoveListener(OnClickLeftPage);
            rightPageBtn.onClick.RemoveListener(OnClickRightPage);

            if (DropdownCtrl != null)
            {
                DropdownCtrl.TarBindFunc -= GetBindData;
                DropdownCtrl.SelectFunc -= OnBindValueChange;
            }
            if (NoneDropdownCtrl != null)
            {
                NoneDropdownCtrl.TarBindFunc -= GetCreatListBindData;
                NoneDropdownCtrl.SelectFunc -= OnCreatListBindValueChange;
            }
            if (EleAddEleBtn != null)
            {
                EleAddEleBtn.onClick.RemoveAllListeners();
            }
            if (EleLeftPageBtn != null)
            {
                EleLeftPageBtn.onClick.RemoveAllListeners();
            }
            if (EleRightPageBtn != null)
            {
                EleRightPageBtn.onClick.RemoveAllListeners();
            }
            if (EleDelBtn != null)
            {
                EleDelBtn.onClick.RemoveAllListeners();
            }
        }
        /// <summary>
        /// Uses the base result first. Otherwise it takes the accessor's array element type or its
        /// first generic argument, and records the accessor type as the property type. An interface
        /// element type is swapped for a concrete class when it is one of the interfaces of
        /// GamePlayEvent.BaseOption or BaseBranchCheck, checked in that order. The property type
        /// then becomes List of that class, so Resize and CreateInstance build a list of it.
        /// </summary>
        public override Type GetElementType(object accessor, MemberInfo memberInfo)
        {
            Type elementType = base.GetElementType(accessor, memberInfo);
            if (elementType == null)
            {
                IListElementAccessor elementAccessor = accessor as IListElementAccessor;
                if (elementAccessor != null)
                {
                    elementType = elementAccessor.Type.GetElementType();
                    m_propertyType = elementAccessor.Type;
                    if (elementType == null && elementAccessor.Type.IsGenericType)
                    {
                        elementType = elementAccessor.Type.GetGenericArguments()[0];
                    }
                }
            }
            if (elementType.IsInterface)
            {
                //获取interface中的具体实现类
                {
                    Type interfaceType = typeof(GamePlayEvent.BaseOption);
                    Type[] allInterface_BaseOption = interfaceType.GetInterfaces();
                    for (int i = 0; i < allInterface_BaseOption.Length; i++)
                    {
                        if (allInterface_BaseOption[i].Equals(elementType))
                        {
                            m_propertyType = typeof(List<GamePlayEvent.BaseOption>);
                            return interfaceType;
                        }
                    }
                }

                {
                    Type interfaceType = typeof(BaseBranchCheck);
                    Type[] allInterface_BaseBranch_BaseBranchCheck = interfaceType.GetInterfaces();
                    for (int i = 0; i < allInterface_BaseBranch_BaseBranchCheck.Length; i++)
                    {
                        if (allInterface_BaseBranch_BaseBranchCheck[i].Equals(elementType))
                        {
                            m_propertyType = typeof(List<BaseBranchCheck>);
                            return interfaceType;
                        }
                    }
                }
            }
            return elementType;
        }

        protected override void SetInputField(IList value)
        {
            // Page numbers are one-based, so any lower value is pulled back to 1 before the label
            // is built.
            if (nowPackgeIndex < 1)
            {
                nowPackgeIndex = 1;
            }
            if (value != null && value.Count > 0)
            {
                // For example, 25 elements give ceil(2.5) = 3 pages and the label "1/3". The page
                // bar shows only above ten elements.
                maxPackgeIndex = Mathf.CeilToInt(value.Count / (float)MaxPageCount);

                PageInfoLable.text = $"{nowPackgeIndex}/{maxPackgeIndex}";

                PageTrans.gameObject.SetActive(value.Count > MaxPageCount);
            }
            else
            {
                PageTrans.gameObject.SetActive(false);
            }

            // Runs after the paging label is set and before the label, attribute and type lookup
            // below, which read Target and MemberInfo.
            base.SetInputField(value);
            if (Target != null)
            {
                // For a custom accessor, the label, dropdown attribute and type come from the
                // accessor. Otherwise they come from the reflected field or property.
                CustomTypeFieldAccessor<object> accessorObj = Target as CustomTypeFieldAccessor<object>;
                if (accessorObj != null)
                {
                    LabelTextAttribute lableName = accessorObj.GetCustomAttribute<LabelTextAttribute>();
                    childValueDown = accessorObj.GetCustomAttribute<ValueDropdownAttribute>();
                    if (lableName != null)
                    {
                        Label.text = lableName.Text;
                        CreatorHelper.SetLocalizationText(Label, lableName.Text);
                    }
                    CurEditoType = accessorObj.Type;
                }
                else
                {
                    LabelTextAttribute lableName = MemberInfo.GetCustomAttribute<LabelTextAttribute>();
                    childValueDown = MemberInfo.GetCustomAttribute<ValueDropdownAttribute>();
                    if (lableName != null)
                    {
                        Label.text = lableName.Text;
                        CreatorHelper.SetLocalizationText(Label, lableName.Text);
                    }
                    var memInfo = MemberInfo as FieldInfo;
                    if (memInfo != null)
                    {
                        CurEditoType = memInfo.FieldType;
                    }
                    var proInfo = MemberInfo as PropertyInfo;
                    if (proInfo != null)
                    {
                        CurEditoType = proInfo.PropertyType;
                    }
                }
            }
            if (CurEditoType == null)
            {
                Debug.LogError($"类型信息无法获取");
            }
            // A null list shows the "None" row with its create dropdown instead of the normal
            // controls. SetNoneState also hides the expander background, which the next block may
            // show again.
            if (value == null)
            {
                SetNoneState(true);
            }
            else
            {
                SetNoneState(false);
            }
            // An empty or null list cannot be expanded. A non-empty list shows the expander
            // background and makes it clickable.
            if (value == null || value.Count <= 0)
            {
                SetExpanerDisplay(false);
                Expander.interactable = false;
            }
            else
            {
                SetExpanerDisplay(true);
                Expander.interactable = true;
            }

            // In keep-expanded mode the expander stays hidden and locked, and the panel is hidden
            // while there are no elements.
            if (KeepExpanState)
            {
                SetExpanerDisplay(false);
                Expander.interactable = false;
                if (value == null || value.Count <= 0)
                {
                    Panel.gameObject.SetActive(false);
                }
            }
        }

        protected override void CreateElementEditors()
        {
            // Any null target list stops the build. The shortest list among all targets bounds the
            // element count.
            int maxCount = Targets.Length;
            if (maxCount == 0)
            {
                return;
            }

            int minCount = int.MaxValue;
            for (int i = 0; i < maxCount; ++i)
            {
                IList list = GetValue(i);
                if(list == null)
                {
                    return;
                }
                if (list.Count < minCount)
                {
                    minCount = list.Count;
                }
            }

            MemberInfo valueInfo = Strong.MemberInfo((IListElementAccessor x) => x.Value);
            // Example: 25 elements on page 3 give startIndex 20 and endIndex 30, clamped to 25, so
            // elements 20 to 24 are built. A start past the end falls back to the first page.
            if(minCount> MaxPageCount)
            {
                int startIndex = (nowPackgeIndex - 1) * MaxPageCount;
                if(startIndex<=0 || startIndex > minCount)
                {
                    startIndex = 0;
                }
                int endIndex = startIndex + MaxPageCount;
                if(endIndex > minCount)
                {
                    endIndex = minCount;
                }
                CreatRangeElementEditors(startIndex, endIndex, valueInfo);
                return;
            }
            CreatRangeElementEditors(0, minCount, valueInfo);
        }

        /// <summary>
        /// Builds a new instance of PropertyType from the old list, or an empty one when the list
        /// is null. It then trims elements from the end or pads with the element type's default.
        /// For example, 5 elements resized to 3 gives delta -2, and the last two are removed. The
        /// element type is taken from the first generic argument of PropertyType.
        /// </summary>
        protected override IList Resize(IList list, int size)
        {
            int delta = size;
            if (list != null)
            {
                delta = size - list.Count;
            }
            bool needRemove = delta < 0;
            IList cloneList = list != null ? (IList)Activator.CreateInstance(PropertyType, list) : (IList)Activator.CreateInstance(PropertyType);
            Type elementType = PropertyType.GetGenericArguments()[0];
            if (needRemove)
            {
                for (int i = 0; i < -delta; ++i)
                {
                    cloneList.RemoveAt(cloneList.Count - 1);
                }
            }
            else
            {
                for (int i = 0; i < delta; ++i)
                {
                    cloneList.Add(Reflection.GetDefault(elementType));
                }
            }
            return cloneList;
        }

        /// <summary>
        /// The background object holds the expander visuals. It is optional, so a missing reference
        /// is skipped.
        /// </summary>
        private void SetExpanerDisplay(bool isShow)
        {
            if (BackgroundTrs != null)
            {
                BackgroundTrs.gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// Forces the panel open for good. The expander stays on but locked, its value-change
        /// listeners are removed so it cannot collapse the panel, and the panel is hidden while the
        /// list is empty.
        /// </summary>
        public override void SetPanelKeepExpand()
        {
            base.SetPanelKeepExpand();
            KeepExpanState = true;
            Expander.isOn = true;
            Expander.interactable = false;
            SetExpanerDisplay(false);
            Expander.onValueChanged.RemoveAllListeners();
            IList value = GetValue(-1);
            if (value == null || value.Count <= 0)
            {
                Panel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// When set, SetInputField and the add handlers keep the expander locked and show the panel
        /// directly instead of the expander background.
        /// </summary>
        public bool KeepExpanState;
        public override void OnPointClick(object sendContainer, PointerEventData eventData)
        {
            base.OnPointClick(sendContainer, eventData);
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                Debug.Log("点击鼠标左键");
            }
            else if (eventData.button == PointerEventData.InputButton.Right)
            {
                Debug.Log("点击鼠标右键");
                // Opens the project context menu with the whole current list and its declared
                // type, so menu actions act on the list itself.
                CreatorProjectManager.Instance.OpenContextMenu(this, GetValue(-1), CurEditoType);
            }
        }
        //粘贴替换当前数组
        public override void OnPasteFunc(object pasteData)
        {
            base.OnPasteFunc(pasteData);
            var tarValue = pasteData as IList;
            if (tarValue == null)
            {
                return;
            }
            // Writes the pasted list inside one edit. SetInputField runs before Reload so the page
            // count matches the new length.
            base.BeginEdit(true);
            SetValue(tarValue, -1);
            SetInputField(tarValue);
            base.EndEdit(true);
            base.Reload(true);
        }

        //为当前List数组的子元素挂载右键点击回调
        public void RegisterListExtraMenuBtn(PropertyEditor editorUI)
        {
            // Runs each time the element's extra menu opens. It builds four fresh items (to start,
            // to end, up one, down one), each with its own action and validity check.
            editorUI.ExtraMenuAction += args =>
            {
                MenuItemViewModel topItem = new MenuItemViewModel
                {
                    Path = "移动到开头",
                };
                RegisterMoveToTop(editorUI, topItem);
                args.MenuItems.Add(topItem);

                MenuItemViewModel bottomItem = new MenuItemViewModel
                {
                    Path = "移动到末尾",
                };
                RegisterMoveToBottom(editorUI, bottomItem);
                args.MenuItems.Add(bottomItem);

                MenuItemViewModel upItem = new MenuItemViewModel
                {
                    Path = "移动到上一级",
                };
                RegisterMoveToUp(editorUI, upItem);
                args.MenuItems.Add(upItem);

                MenuItemViewModel downItem = new MenuItemViewModel
                {
                    Path = "移动到下一级",
                };
                RegisterMoveToButtom(editorUI, downItem);
                args.MenuItems.Add(downItem);

            };
        }

        /// <summary>
        /// Moving to the start is disabled only for the element already at index 0.
        /// </summary>
        private void RegisterMoveToTop(PropertyEditor editorUI, MenuItemViewModel topItem)
        {
            topItem.Action += args =>
            {
                IListElementAccessor accessor = editorUI.Target as IListElementAccessor;
                ChangeListEleIndex(accessor, 0, true);
            };
            topItem.Validate += args =>
            {
                IListElementAccessor accessor = editorUI.Target as IListElementAccessor;
                if (null != accessor)
                {
                    if (accessor.Index == 0)
                    {
                        args.IsValid = false;
                        return;
                    }
                }
                args.IsValid = true;
            };
        }

        private void RegisterMoveToBottom(PropertyEditor editorUI, MenuItemViewModel topItem)
        {
            topItem.Action += args =>
            {
                IListElementAccessor accessor = editorUI.Target as IListElementAccessor;
                // Passes 0 so the range check passes for any non-empty list. The moveBottom flag
                // then replaces it with Count - 1.
                ChangeListEleIndex(accessor, 0, false, true);
            };
            topItem.Validate += args =>
            {
                IList listValue = GetValue(-1) as IList;
                IListElementAccessor accessor = editorUI.Target as IListElementAccessor;
                if (listValue != null && null != accessor)
                {
                    // Disabled for the last element. With no list or accessor the item stays
                    // enabled.
                    if (accessor.Index == listValue.Count - 1)
                    {
                        args.IsValid = false;
                        return;
                    }
                }
                args.IsValid = true;
            };
        }
        private void RegisterMoveToUp(PropertyEditor editorUI, MenuItemViewModel topItem)
        {
            topItem.Action += args =>
            {
                IListElementAccessor accessor = editorUI.Target as IListElementAccessor;
                // Moves one step toward the start. Validate disables this at index 0, and
                // ChangeListEleIndex drops a negative target.
                int tarIndex = accessor.Index - 1;
                ChangeListEleIndex(accessor, tarIndex);
            };
            topItem.Validate += args =>
            {
                IList listValue = GetValue(-1) as IList;
                IListElementAccessor accessor = editorUI.Target as IListElementAccessor;
                if (listValue == null || null == accessor)
                {
                    args.IsValid = false;
                    return;
                }
                if (accessor.Index == 0)
                {
                    args.IsValid = false;
                    return;
                }
                args.IsValid = true;
            };
        }

        private void RegisterMoveToButtom(PropertyEditor editorUI, MenuItemViewModel topItem)
        {
            topItem.Action += args =>
            {
                IListElementAccessor accessor = editorUI.Target as IListElementAccessor;
                // Moves one step toward the end. Validate disables this on the last element.
                int tarIndex = accessor.Index + 1;
                ChangeListEleIndex(accessor, tarIndex);
            };
            topItem.Validate += args =>
            {
                IList listValue = GetValue(-1) as IList;
                IListElementAccessor accessor = editorUI.Target as IListElementAccessor;
                if (listValue == null || null == accessor)
                {
                    args.IsValid = false;
                    return;
                }
                if (accessor.Index == listValue.Count - 1)
                {
                    args.IsValid = false;
                    return;
                }
                args.IsValid = true;
            };
        }

        /// <summary>
        /// Removes the element at its current index, then inserts the accessor's Value at the
        /// target in the shortened list, so it lands exactly at tarIndex. For example, in a
        /// 4-element list, moving index 1 to the bottom removes it, leaving 3 elements, and inserts
        /// it at 3. The range check runs before the moveTop and moveBottom overrides.
        /// </summary>
        private void ChangeListEleIndex(IListElementAccessor eleValue, int tarIndex, bool moveTop = false, bool moveBottom = false)
        {
            IList listValue = GetValue(-1) as IList;
            if (listValue == null || eleValue == null || tarIndex < 0 || tarIndex >= listValue.Count || eleValue.Index < 0 || eleValue.Index > listValue.Count)
            {
                return;
            }
            if (moveTop)
            {
                tarIndex = 0;
            }
            if (moveBottom)
            {
                tarIndex = listValue.Count - 1;
            }
            BeginEdit(true);
            listValue.RemoveAt(eleValue.Index);
            listValue.Insert(tarIndex, eleValue.Value);
            // SetInputField runs before Reload so the paging state reflects the list written back.
            SetValue(listValue, -1);
            SetInputField(listValue);
            EndEdit(true);
            Reload(true);
        }
        /// <summary>
        /// Each editor gets an accessor for target 0 at the absolute list index, so paged editors
        /// still address the right element. The custom record callbacks make each element edit go
        /// through this editor's BeginEdit, EndEdit and list copying.
        /// </summary>
        private void CreatRangeElementEditors(int startIndex, int endIndex, MemberInfo valueInfo)
        {
            for (int i = startIndex; i < endIndex; ++i)
            {
                try
                {
                    int orginIndex = i;
                    PropertyEditor editor = Instantiate(m_editorPrefab) as PropertyEditor;
                    editor.transform.SetParent(Panel, false);

                    IListElementAccessor[] accessors = new IListElementAccessor[]
                    {
                        CreateAccessor(0, orginIndex)
                    };
                    var eleValue = accessors[0].Value;
                    accessors[0].Name = CreatorHelper.GetAccessorsStr(eleValue, accessors[0].Name);

                    editor.Init(accessors, valueInfo, accessors[0].Name, false, CustomOnBeginRecordValue, CustomOnEndRecordValue,
                        null,null,null,null,null,null);

                    // When an element editor is destroyed, the list line is re-evaluated at end of
                    // frame.
                    editor.SetDestoryEvent(_ActiveListBg);

                    RegisterListExtraMenuBtn(editor);
                    // Each known editor type is switched to its list-element layout. A nested
                    // CustomListEditor becomes a compact element row.
                    var myCustomType = editor as MyCustomTypeEditor;
                    if (myCustomType != null)
                    {
                        myCustomType.SetEditorListEleModel(accessors[0].Name);
                    }
                    var customString = editor as CustomStringEditor;
                    if (customString != null)
                    {
                        customString.SetEditorListEleModel(childValueDown, GetParentObj);
                    }
                    var customEnum = editor as CustomEnumEditor;
                    if (customEnum != null)
                    {
                        customEnum.SetEditorListEleModel();
                    }
                    var customInt = editor as CustomIntEditor;
                    if (customInt != null)
                    {
                        customInt.SetEditorListEleModel(childValueDown, GetParentObj);
                    }
                    var customObj = editor as CustomObjectEditor;
                    if (customObj != null)
                    {
                        customObj.SetEditorListEleModel();
                    }
                    var customList = editor as CustomListEditor;
                    if (customList != null)
                    {
                        customList.SetEditorListEleModel();
                    }
                    if (Panel.gameObject.activeInHierarchy)
                    {
                        _ActiveListBg(true);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.StackTrace + $" 初始Index： {startIndex}  当前： {i}" + $" 结束Index： {endIndex}" + $"类型： {valueInfo.Name}" + $"反射类型： {valueInfo.ReflectedType.FullName}");
                }
            }
        }

        private void _ActiveListBg(bool active)
        {
            ListLine.enabled = active;
        }

        /// <summary>
        /// Waits to the end of the frame before counting the panel's children, since Unity defers
        /// object destruction. It checks that this component still exists before touching it.
        /// </summary>
        private async void _ActiveListBg()
        {
            await new WaitForEndOfFrame();
            if (this != null)
            {
                _ActiveListBg(Panel.childCount != 0);
            }
        }

        //切页
        public void OnClickLeftPage()
        {
            if (!PageTrans.gameObject.activeSelf)
            {
                return;
            }
            Debug.Log($"左翻页");
            // Paging wraps around: left from page 1 goes to the last page, and right from the last
            // page goes back to 1. Both do nothing while the page bar is hidden.
            if (nowPackgeIndex == 1)
            {
                nowPackgeIndex = maxPackgeIndex;
            }
            else
            {
                nowPackgeIndex -= 1;
            }
            base.Reload(true);
        }
        //切页
        public void OnClickRightPage()
        {
            if (!PageTrans.gameObject.activeSelf)
            {
                return;
            }
            Debug.Log($"右翻页");
            if (nowPackgeIndex == maxPackgeIndex)
            {
                nowPackgeIndex = 1;
            }
            else
            {
                nowPackgeIndex += 1;
            }
            base.Reload(true);
        }


        /// <summary>
        /// Parent object passed to element editors so their dropdowns can resolve values. It is the
        /// accessor's parent value for custom accessors, otherwise the target itself.
        /// </summary>
        private object GetParentObj()
        {
            object obj = null;
            var accessorObj = Target as CustomTypeFieldAccessor<object>;
            if (accessorObj != null)
            {
                obj = accessorObj.ParentValue;
            }
            else
            {
                obj = Target;
            }
            return obj;
        }

        /// <summary>
        /// Only handles generic List values. When the element type has several candidate subtypes,
        /// the add dropdown is shown and OnBindValueChange does the add. Otherwise a default value
        /// of the single type is appended at once. Localization key types are limited to the
        /// element type itself, so they never get the dropdown.
        /// </summary>
        public virtual void OnClickAddEleToList()
        {
            if (m_ChildTypeDatas == null)
            {
                m_ChildTypeDatas = new List<TypeReflectData>();
            }
            else
            {
                m_ChildTypeDatas.Clear();
            }
            //当前编辑的List变量
            var curEditTarget = GetValue(-1);
            Type curEdTargetType = curEditTarget.GetType();
            //仅限List的控制逻辑
            if (!(curEdTargetType.IsGenericType && curEdTargetType.GetGenericTypeDefinition() == typeof(List<>)))
            {
                return;
            }
            //拿到当前List具体的元素类型
            //例如List<bool> curEditType为List<>  childEleType就是bool
            IList curEdTargetList = curEditTarget as IList;
            var childEleType = curEdTargetType.GenericTypeArguments[0];
            //获取List元素类型的所有子元素类型
            var findType = Mod_TypeReflectionManager.GetAllChildTypes(childEleType, true);
            //如果是本地化类型强转指定子类类型
            if (childEleType.Equals(typeof(LocalizationKeyData)) || childEleType.IsSubclassOf(typeof(LocalizationKeyData)))
            {
                findType.Clear();
                findType.Add(childEleType);
            }
            //如果子元素还有更深层次的类型则出现下一层列选框
            if (findType.Count > 1)
            {
                // Hides the header row while the type dropdown is shown. OnBindValueChange shows
                // the header again.
                PageRoot.gameObject.SetActive(false);
                DropdownCtrl.gameObject.SetActive(true);
                DropdownCtrl.Label.text = "None";
            }
            else//只有当前List元素本身则直接创建默认赋值类添加
            {
                DropdownCtrl.gameObject.SetActive(false);
                m_ChildTypeDatas.Clear();
                var newValue = Mod_TypeReflectionManager.GetTarTypeDefauleValue(findType[0]);
                curEdTargetList.Add(newValue);
                SetValue(curEdTargetList, -1);
                base.Reload(true);
                if (KeepExpanState)
                {
                    Expander.interactable = false;
                    Panel.gameObject.SetActive(true);
                }
                else
                {
                    Expander.interactable = true;
                    SetExpanerDisplay(true);
                }
            }
            Debug.Log($"当前类型： {curEditTarget.GetType()}" + $"  子类型: {childEleType}");
        }
        /// <summary>
        /// Fills the add dropdown with "None" followed by one label per subtype, rebuilding
        /// m_ChildTypeDatas in the same order. A type's label text is replaced by its localized
        /// value when one is found, and a type without a label uses its type name.
        /// </summary>
        public List<string> GetBindData()
        {
            if (m_ChildTypeDatas == null)
            {
                m_ChildTypeDatas = new List<TypeReflectData>();
            }
            else
            {
                m_ChildTypeDatas.Clear();
            }
            List<string> strValues = new List<string>();
            strValues.Add("None");

            var curEditTarget = GetValue(-1);
            Type curEdTargetType = curEditTarget.GetType();
            //仅限List的控制逻辑
            if (!(curEdTargetType.IsGenericType && curEdTargetType.GetGenericTypeDefinition() == typeof(List<>)))
            {
                return strValues;
            }

            var childEleType = curEdTargetType.GenericTypeArguments[0];
            var findType = Mod_TypeReflectionManager.GetAllChildTypes(childEleType, true);
            for (int i = 0; i < findType.Count; i++)
            {
                TypeReflectData reData = new TypeReflectData();
                var tarType = findType[i];
                reData.ThisType = tarType;
                reData.TypeName = tarType.Name;
                var labelAtt = Mod_TypeReflectionManager.GetLabelText(tarType);
                if (labelAtt != null)
                {
                    reData.LableName = labelAtt.Text;
                    string str = Singleton<LocalizationHandler>.Instance.GetValue(labelAtt.Text, "");
                    if (!string.IsNullOrEmpty(str))
                    {
                        reData.LableName = str;
                    }
                }
                else
                {
                    reData.LableName = tarType.Name;
                }
                m_ChildTypeDatas.Add(reData);
                strValues.Add(reData.LableName);
            }
            return strValues;
        }
        /// <summary>
        /// Picks the first type whose label equals the chosen text, so "None" or an unknown label
        /// does nothing. The default value is appended to the list object in place before Reload.
        /// </summary>
        public void OnBindValueChange(string selectStr)
        {
            TypeReflectData selectReData = null;
            for (int i = 0; i < m_ChildTypeDatas.Count; i++)
            {
                var tarData = m_ChildTypeDatas[i];
                if (tarData.LableName == selectStr)
                {
                    selectReData = tarData;
                    break;
                }
            }
            if (selectReData == null)
            {
                return;
            }
            IList curList = GetValue(-1) as IList;
            object newBindValue;
            newBindValue = Mod_TypeReflectionManager.GetTarTypeDefauleValue(selectReData.ThisType);
            curList.Add(newBindValue);

            PageRoot.gameObject.SetActive(true);
            DropdownCtrl.gameObject.SetActive(false);
            base.Reload(true);

            if (KeepExpanState)
            {
                Expander.interactable = false;
                Panel.gameObject.SetActive(true);
            }
            else
            {
                Expander.interactable = true;
                SetExpanerDisplay(true);
            }
        }

        //删除当前元素
        public virtual void OnClickDel(int index)
        {
            var curEditTarget = GetValue(-1);
            Type curEdTargetType = curEditTarget.GetType();
            if (!(curEdTargetType.IsGenericType && curEdTargetType.GetGenericTypeDefinition() == typeof(List<>)))
            {
                return;
            }

            IList curList = curEditTarget as IList;
            curList.RemoveAt(index);
            SetValue(curList, -1);
            base.Reload(true);
            if (curList.Count <= 0)
            {
                Panel.gameObject.SetActive(false);
            }
        }
        //替换当前元素
        public void PasteReplaceFunc(object pasteData, int tarIndex)
        {
            var curEditTarget = GetValue(-1);
            Type curEdTargetType = curEditTarget.GetType();
            if (!(curEdTargetType.IsGenericType && curEdTargetType.GetGenericTypeDefinition() == typeof(List<>)))
            {
                return;
            }
            IList curList = curEditTarget as IList;
            if (curList == null || tarIndex < 0 || tarIndex >= curList.Count)
            {
                return;
            }
            base.BeginEdit(true);
            curList.RemoveAt(tarIndex);
            curList.Insert(tarIndex, pasteData);
            SetValue(curList, -1);
            EndEdit(true);
            base.Reload(true);
            if (curList.Count <= 0)
            {
                Panel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Also sets the label text from the accessor's LabelText attribute when one exists.
        /// Otherwise it falls back to MemberInfoType.
        /// </summary>
        private Type GetTarValueType()
        {
            Type resultType = null;
            CustomTypeFieldAccessor<object> accessorObj = Target as CustomTypeFieldAccessor<object>;
            if (accessorObj != null)
            {
                LabelTextAttribute lableName = accessorObj.GetCustomAttribute<LabelTextAttribute>();
                if (lableName != null)
                {
                    Label.text = lableName.Text;
                }
                resultType = accessorObj.Type;
            }
            else
            {
                resultType = MemberInfoType;
            }
            return resultType;
        }

        /// <summary>
        /// Options for the null-list dropdown: "None" and the member type's name. Choosing the type
        /// creates the list.
        /// </summary>
        public List<string> GetCreatListBindData()
        {
            List<string> strValues = new List<string>() { "None" };
            var tarType = GetTarValueType();
            var tarTypeName = tarType.UnderlyingSystemType.ToString();
            strValues.Add(tarTypeName);
            return strValues;
        }
        public void OnCreatListBindValueChange(string selectStr)
        {
            // "None" or an empty selection does nothing. Any other choice creates a new list
            // through CreateInstance and leaves the none state.
            if (selectStr == "None" || string.IsNullOrEmpty(selectStr))
            {
                return;
            }
            base.BeginEdit(true);
            var tarType = GetTarValueType();
            IList newValue = CreateInstance();
            SetValue(newValue, -1);
            SetNoneState(false);
            base.Reload(true);
            base.EndEdit(true);
        }

        private void SetNoneState(bool isNone)
        {
            RightTrs.gameObject.SetActive(!isNone);
            NoneTrans.gameObject.SetActive(isNone);
            if (isNone)
            {
                NoneDropdownCtrl.Label.text = "None";
            }
            SetExpanerDisplay(false);
        }

        /// <summary>
        /// Called when an element edit begins. Each target's list is replaced with a new list of
        /// the same size, so the element change is recorded against a new list rather than the old
        /// one.
        /// </summary>
        private void CustomOnBeginRecordValue()
        {
            BeginEdit(true);
            for (int i = 0; i < Targets.Length; ++i)
            {
                IList list = (IList)GetValue(i);
                SetValue(Resize(list, list.Count), i);
            }
        }

        private void CustomOnEndRecordValue()
        {
            EndEdit(true);
        }


        /// <summary>
        /// The connecting line is shown only while expanded and while the panel has element
        /// editors.
        /// </summary>
        protected override void OnExpanded(bool isExpanded)
        {
            base.OnExpanded(isExpanded);
            if (isExpanded == false)
            {
                _ActiveListBg(false);
            }
            else
            {             
                _ActiveListBg(Panel.childCount != 0);
            }
        }
        /// <summary>
        /// Used by the element-mode delete button when this list is itself an element of another
        /// list. It asks the owning CustomListEditor, reached through the element accessor, to
        /// remove this element's index.
        /// </summary>
        public void OnClickDel()
        {
            GameHelper.MyDebug("点击删除按钮" + $"TargeType: {Target.GetType().Name}");
            var mTarIEle = Target as IListElementAccessor;
            if (mTarIEle == null)
            {
                return;
            }
            var myCustomType = mTarIEle.Editor as CustomListEditor;
            if(myCustomType == null)
            {
                return;
            }
            myCustomType.OnClickDel(mTarIEle.Index);
        }
        /// <summary>
        /// IsListChild is set before the null check, so a null-valued list is marked but not
        /// rewired. Otherwise the header controls are swapped for the element-row controls. The
        /// page fields are then repointed to the element versions, so later SetInputField calls
        /// update them.
        /// </summary>
        public void SetEditorListEleModel()
        {
            if (IsListChild)
            {
                return;
            }
            IsListChild = true;
            if (GetValue(-1) == null)
            {
                return;
            }
            AddEleBtn.onClick.RemoveAllListeners();
            LeftPageBtn.onClick.RemoveAllListeners();
            rightPageBtn.onClick.RemoveAllListeners();
            PageRoot.gameObject.SetActive(false);
            if (PageTrans.gameObject.activeSelf)
            {
                ElePageTrans.gameObject.SetActive(true);
            }
            else
            {
                ElePageTrans.gameObject.SetActive(false);
            }
            ElePageInfoLable.text = PageInfoLable.text;
            EleAddEleBtn.onClick.AddListener(OnClickAddEleToList);
            EleLeftPageBtn.onClick.AddListener(OnClickLeftPage);
            EleRightPageBtn.onClick.AddListener(OnClickRightPage);
            EleDelBtn.onClick.AddListener(OnClickDel);
            ElePageRoot.gameObject.SetActive(true);
            PageTrans = ElePageTrans;
            PageRoot = ElePageRoot;
            PageInfoLable = ElePageInfoLable;

        }
        /// <summary>
        /// Drag-and-drop reorder. An extraValue of -1 drops before the target and 1 drops after it.
        /// A drop that would leave the element in place is ignored, for example element 2 dropped
        /// before element 3.
        /// </summary>
        public void ExchangeListPos(MyCustomTypeEditor orginEditor, MyCustomTypeEditor tarEditor, int extraValue)
        {
            if (orginEditor == null || tarEditor == null || orginEditor == tarEditor)
            {
                GameHelper.MyDebug("不满足条件，无法进行拖动交换");
                return;
            }
            var listData = GetValue(-1) as IList;
            if (listData == null)
            {
                GameHelper.MyDebug("列表值为空，无法交换");
                return;
            }
            int orginIndex = orginEditor.GetEleListIndex();
            int tarIndex = tarEditor.GetEleListIndex();
            int result = tarIndex;
            if (orginIndex == result + extraValue)
            {
                GameHelper.MyDebug($"下标异常, tarIndex: {result}  orginIndex: {orginIndex} extraValue：{extraValue}");
                return;
            }
            base.BeginEdit(true);
            var orValue = listData[orginIndex];
            // Example for -1: origin 1 and target 3 give result 2, so after the removal the
            // element sits just before the former target. For 1, one is added and then one is
            // taken off when the origin lies before the spot. A target in the last two positions
            // pins the result to that same position. Other values keep the target index.
            switch (extraValue)
            {
                case -1:
                    if (orginIndex < result)
                    {
                        result -= 1;
                    }
                    break;
                case 1:
                    result = tarIndex + extraValue;
                    if (orginIndex < result)
                    {
                        result -= 1;
                    }
                    if (tarIndex == listData.Count - 1)
                    {
                        result = listData.Count - 1;
                    }
                    else if(tarIndex == listData.Count - 2)
                    {
                        result = listData.Count - 2;
                    }
                    break;
            }
            listData.RemoveAt(orginIndex);
            listData.Insert(result, orValue);
            SetValue(listData, -1);
            SetInputField(listData);
            base.EndEdit(true);
            base.Reload(true);
        }
    }
}
