/*
 * Shows one task node: a title, a background chosen by whether the node is running, and a
 * description built from the node text plus one bulleted tip per guide room. For a running node,
 * the map button is shown when MapButtonCheck accepts the first displayable guide room. Clicking
 * it closes the clue panel and opens the map view at that room. Fresh registers FreshDesInfo for
 * language changes and Clear unregisters it, so the two belong together for each element.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MOD;
using GamePlayEvent;
using System.Collections.Generic;

public class UITaskDetailsElement : MonoBehaviour
{
    public UIImageSwitch ImageSwitch_BG;
    public UnityEngine.UI.Text Text_Title;
    public UnityEngine.UI.Text Text_Info;
    public UnityEngine.UI.Button Button_Map;
    public TaskNodeConfig Config;
    /// <summary>
    /// NormalColor tints tips of guide rooms the hero can reach on a running node; BlurColor tints
    /// every other tip.
    /// </summary>
    public Color NormalColor;
    public Color BlurColor;
    public bool IsRun;
    
    public void Fresh(TaskNodeConfig config,bool run)
    {
        // The button is hidden first, so a node refreshed with run false never keeps a button left
        // visible by an earlier Fresh.
        Button_Map.gameObject.SetActive(false);
        Config = config;
        IsRun = run;
        // A null NodeName leaves the previous title text in place.
        if (Config.NodeName != null)
            GameHelper.SetLocalization(Text_Title, Config.NodeName);
        FreshDesInfo();
        // A running node uses background image 0, any other node image 1.
        int markIndex = run ? 0 : 1;
        ImageSwitch_BG.SetImage(markIndex);
        if (run) 
        {
            Button_Map.gameObject.SetActive(MapButtonCheck());
            Button_Map.onClick.RemoveAllListeners();
            Button_Map.onClick.AddListener(() => { OnBtnClick(); });
        }
        // This keeps the description in the current language; Clear removes the registration.
        PrefabSingleton<UIGameSetPanel>.Instance.RegisterGameLanguageEven(FreshDesInfo);
    }

    public void OnBtnClick()
    {
        // Picks the first guide room whose DisplayChecks are null or reached by the map hero. It
        // then takes the first transfer map whose NodeList holds that room key. If nothing
        // matches, mn stays null and roomKey empty, and the map view is still opened with those
        // values.
        BaseMapNodeData mn = null;
        string roomKey = "";
        for (int i = 0; i < Config.GuideRooms.Count; i++)
        {
            var r = Config.GuideRooms[i];
            bool show = false;
            if (r.DisplayChecks != null)
            {
                if (MapEventHelper.IsReach(r.DisplayChecks, BattleHelper.MapHero)) 
                {
                    show = true;
                }
            }
            else 
            {
                show = true;
            }
            if (show) 
            {
                roomKey = r.RoomKey;
                break;
            }
        }
        if (!string.IsNullOrEmpty(roomKey)) 
        {
            for (int i = 0; i < BattleHelper.CurModule.TransferMapConfig.List.Count; i++)
            {
                var nodes = BattleHelper.CurModule.TransferMapConfig.List[i];
                if (nodes.NodeList.Find(o => { return o.RoomKey == roomKey; }) != null) 
                {
                    mn = nodes;
                    break;
                }
            }
        }
        PrefabSingleton<UICluePanel>.Instance.Close();
        PrefabSingleton<UIMapViewPanel>.Instance.Open(mn, roomKey);
    }

    /// <summary>
    /// Runs the same room and map search as OnBtnClick. It then finds the world room whose config
    /// RoomKey equals the map's MapDataKey and tests that map node's DisplayChecks against the
    /// matching node entity. Any search that finds nothing leaves the result false.
    /// </summary>
    public bool MapButtonCheck()
    {
        bool result = false;
        BaseMapNodeData mn = null;
        string nodeKey = "";
        string roomKey = "";
        for (int i = 0; i < Config.GuideRooms.Count; i++)
        {
            var r = Config.GuideRooms[i];
            bool show = false;
            if (r.DisplayChecks != null)
            {
                if (MapEventHelper.IsReach(r.DisplayChecks, BattleHelper.MapHero))
                {
                    show = true;
                }
            }
            else
            {
                show = true;
            }
            if (show)
            {
                roomKey = r.RoomKey;
                break;
            }
        }
        if (!string.IsNullOrEmpty(roomKey))
        {
            for (int i = 0; i < BattleHelper.CurModule.TransferMapConfig.List.Count; i++)
            {
                var nodes = BattleHelper.CurModule.TransferMapConfig.List[i];
                var node = nodes.NodeList.Find(o => { return o.RoomKey == roomKey; });
                if (node != null)
                {
                    nodeKey = node.NodeKey;
                    mn = nodes;
                    break;
                }
            }
        }
        if (mn != null && !string.IsNullOrEmpty(nodeKey))
        {
            var data = BattleHelper.WorldContent.Rooms.Find(o => { return o.RoomEntity != null && o.RoomEntity.Config != null && o.RoomEntity.Config.RoomKey == mn.MapDataKey; });
            if (data != null) 
            {
                var mapNode = data.RoomEntity.MapNodes.Find(o => { return o.Key == nodeKey; });
                var mapNodeEntity = data.Nodes.Find(o => { return o.Data.Key == nodeKey; });
                if (mapNode != null) 
                {
                    result = MapEventHelper.IsReach(mapNode.DisplayChecks, mapNodeEntity);
                }
            }
        }
        // Applied last, so a hero that cannot transfer hides the button whatever the checks
        // returned.
        if (!BattleHelper.MapHero.IsEnableTransfer)
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Puts the description first, then tips the hero can reach, then the rest, one per line.
    /// Example: description "D", tip A reachable, tip B not, gives "D", "·A", "·B" on three lines,
    /// with A in NormalColor and B in BlurColor.
    /// </summary>
    public void FreshDesInfo() 
    {
        Text_Info.text = "";
        string msg = "";
        if (Config.Description != null) 
        {
            msg += Config.Description.GetValue();
        }
        List<string> showDes = new List<string>();
        List<string> nowDes = new List<string>();
        for (int i = 0; i < Config.GuideRooms.Count; i++)
        {
            var r = Config.GuideRooms[i];
            bool show = false;
            if (r.DisplayChecks != null)
            {
                if (MapEventHelper.IsReach(r.DisplayChecks, BattleHelper.MapHero))
                {
                    show = true;
                }
            }
            else
            {
                show = true;
            }
            // On a node that is not running, every tip is blurred regardless of its checks.
            if (!IsRun) 
            {
                show = false;
            }
            string tips = "·" + r.Localization_Tip.GetValue();
            if (!show)
            {
                tips = SetTextWithColors(tips, BlurColor);
                nowDes.Add(tips);
            }
            else
            {
                tips = SetTextWithColors(tips, NormalColor);
                showDes.Add(tips);
            }
        }
        // The description is followed by a newline only when at least one tip follows it.
        if (!string.IsNullOrEmpty(msg) && (showDes.Count != 0 || nowDes.Count != 0)) 
        {
            msg += "\n";
        }
        for (int i = 0; i < showDes.Count; i++) 
        {
            msg += showDes[i];
            if (i != showDes.Count -1) 
            {
                msg += "\n";
            }
        }
        // This newline separates the two groups; when no blurred tip follows, it is left trailing
        // and TrimEnd below removes it.
        if (showDes.Count > 0) 
        {
            msg += "\n";
        }
        for (int i = 0; i < nowDes.Count; i++)
        {
            msg += nowDes[i];
            if (i != nowDes.Count - 1)
            {
                msg += "\n";
            }
        }
        msg = msg.TrimEnd('\n');
        Text_Info.text = msg;
    }

    public string SetTextWithColors(string str, Color color) 
    {
        // Only RGB is encoded, so alpha is dropped; pure red gives the rich-text tag
        // "<color=#FF0000>" around the string.
        string htmlC = ColorUtility.ToHtmlStringRGB(color);
        return $"<color=#{htmlC}>{str}</color>";
    }

    public void OnButtonSubmit() 
    {
        // Submit uses the same check that decides the button's visibility and returns without
        // opening the map when it fails.
        if (!MapButtonCheck()) 
        {
            return;
        }
        OnBtnClick();
    }

    public void Clear()
    {
        PrefabSingleton<UIGameSetPanel>.Instance.UnRegisterGameLanguageEven(FreshDesInfo);
    }
    
    public void Awake()
    {
        // Components are found by exact child names directly under this object.
        this.ImageSwitch_BG = this.gameObject.transform.Find("ImageSwitch_BG").GetComponent<UIImageSwitch>();
        this.Text_Title = this.gameObject.transform.Find("Text_Title").GetComponent<UnityEngine.UI.Text>();
        this.Text_Info = this.gameObject.transform.Find("Text_Info").GetComponent<UnityEngine.UI.Text>();
        this.Button_Map = this.gameObject.transform.Find("Button_Map").GetComponent<UnityEngine.UI.Button>();
    }
}
