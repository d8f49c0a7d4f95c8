/*
 * Draws one key-binding cell for a single controller type and passes rebind clicks to the settings
 * panel. Fresh records the action element map, the axis range and a controller map, and looks one
 * up when the element map has none. It also wires the button to OnReplaceClick. OnReplaceClick
 * hands these values to the panel's OnElementReplace along with Fresh, so the panel can redraw
 * this cell, then reselects the button. Drag and scroll events on the button go to the panel's
 * scroll view, so the list still scrolls while the pointer is over a cell.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Rewired;

public class UIInputControllerElement : MonoBehaviour
    {
        public ActionElementMap Map;
        public ControllerMap Controller;
        private AxisRange _axisRange;
             
        private string _name;
        private ScrollRect _scrollRect;
             
        public UIImageSwitch ImageSwitch_Bg;
        public Button Button_Click;
        public Text Text_Name;
        public Button Button_Reset;        
        public Image Image_Frame;
        
        public void Fresh(ActionElementMap actionElementMap, ControllerType controllerType, AxisRange axisRange)
        {
            _scrollRect = PrefabSingleton<UIGameSetPanel>.Instance.ScrollView_Input;
            ActiveFrame(false);
            _axisRange = axisRange;
            Text_Name.text = "";
            Button_Click.gameObject.SetActive(true);
            Map = actionElementMap;
            // Background image 0 marks a bound element and 2 one whose elementIdentifierId is -1;
            // SetEmpty uses 3.
            if (Map.elementIdentifierId != -1)
            {
                ImageSwitch_Bg.SetImage(0);
            }
            else
            {
                ImageSwitch_Bg.SetImage(2);
            }
        
            Controller = Map.controllerMap;
            if (Controller == null)
            {
                // For the keyboard, joyIndex stays 0. For a joystick it becomes the id of the
                // first connected joystick found, and stays 0 if none is connected.
                var joyIndex = 0;
                var player = MonoSingleton<KeyboardEventManager>.Instance.CurPlayer;
                var action = UIHelper.GetAction(actionElementMap.actionId);
                if (controllerType == ControllerType.Joystick)
                {
                    for (var i = 0; i < player.controllers.joystickCount; ++i)
                    {
                        var joy = player.controllers.Joysticks[i];
                        if (joy.isConnected)
                        {
                            joyIndex = joy.id;
                            break;
                        }
                    }
                }

                Controller = player.controllers.maps.GetFirstMapInCategory(controllerType, joyIndex, action.categoryId);
            }
            
            Button_Click.onClick.RemoveAllListeners();
            Button_Click.onClick.AddListener(() =>
            {
                OnReplaceClick();
            });

            // Text_Name is cleared at the start of Fresh and only refilled here, after the
            // controller map is resolved.
            _name = actionElementMap.elementIdentifierName;
            Text_Name.text = _name;
        }
        
        public async void OnReplaceClick()
        {
            // Waits to the end of the frame before opening the replace flow; the button is
            // reselected only after OnElementReplace's task completes.
            await new WaitForEndOfFrame();
            await PrefabSingleton<UIGameSetPanel>.Instance.OnElementReplace(_name, Controller, Map.actionId, _axisRange, Map, Fresh);
            Button_Click.Select();
        }

        public void SetEmpty()
        {
            // Hiding the button means an empty cell cannot start a rebind.
            ActiveFrame(false);
            ImageSwitch_Bg.SetImage(3);
            Button_Click.gameObject.SetActive(false);
        }

        public void SetSelected(bool select)
        {
            ActiveFrame(select);
        }

        public void ActiveFrame(bool select)
        {
            Image_Frame.gameObject.SetActive(select);
        }

        public void OnButtonBeginDrag(BaseEventData eventData)
        {
            // _scrollRect is set only in Fresh, so before the first Fresh these forwarders do
            // nothing.
            if (_scrollRect != null)
            {
                _scrollRect.OnBeginDrag(eventData as PointerEventData);
            }
        }

        public void OnButtonEndDrag(BaseEventData eventData)
        {
            if (_scrollRect != null)
            {
                _scrollRect.OnEndDrag(eventData as PointerEventData);
            }
        }

        public void OnButtonScroll(BaseEventData eventData)
        {
            if (_scrollRect != null)
            {
                _scrollRect.OnScroll(eventData as PointerEventData);
            }
        }

        public void OnButtonDrag(BaseEventData eventData)
        {
            if (_scrollRect != null)
            {
                _scrollRect.OnDrag(eventData as PointerEventData);
            }
        }

        public void Awake()
        {
            ImageSwitch_Bg = this.gameObject.transform.Find("ImageSwitch_Bg").GetComponent<UIImageSwitch>();
            Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<Button>();
            Text_Name = this.gameObject.transform.Find("Button_Click/Text_Name").GetComponent<Text>();
            Button_Reset = this.gameObject.transform.Find("Button_Reset").GetComponent<Button>();
            Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        }
    }
