/*
 * Plain settings for one submenu button: its text key, optional format parameters, click callback
 * and an interactable flag.
 */
using System.Runtime.CompilerServices;
using UnityEngine.Events;

public class SubMenuSelectionViewData
{
    public string ButtonLocKey;//配置表按钮文本

    public string CharacteristicKey;

    public object[] Params;//文本占位 可填可不填

    public UnityEngine.Events.UnityAction Callback;

    public bool isCloseInteractable;

}
