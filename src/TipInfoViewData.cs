/*
 * Plain data for a tip view: name, content, button label and a callback.
 */
using Game;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TipInfoViewData
{
    
    public string Name;
    
    public string Content;
    
    public string ButtonName;

    public UnityAction Callback;
}
