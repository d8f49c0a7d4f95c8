/*
 * Shows trait details as UISpecialityInfoElement rows drawn from Pool_Trait. Fresh replaces
 * whatever rows exist with one row for the given TraitData. Close recycles the rows and hides the
 * content, but only for the element stored in _traitElement or when isClear is true.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UITraitDesPanel/UITraitDesPanel", false)]
public class UITraitDesPanel : PrefabSingleton<UITraitDesPanel>
{
    public bool IsOpen;
    public FastPrefabPool Pool_Trait;
    public Animator Anim_Content;
    public Transform Trans_Pos;

    public List<UISpecialityInfoElement> TraitElement = new List<UISpecialityInfoElement>();
    private UISpecialityElement _traitElement;

    protected override void Awake()
    {
        Pool_Trait = transform.Find("Pool_Trait").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Pos = transform.Find("Anim_Content/Trans_Pos").GetComponent<Transform>();
        base.Awake();
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    /// <param name="element"></param>
    public void Open(UISpecialityElement element)
    {
        
    }

    public void Close(UISpecialityElement element = null, bool isClear = false)
    {
        // With the default null argument, this passes when no element is stored. Otherwise a close
        // request from a different element is ignored.
        if (_traitElement != element && !isClear)
        {
            return;
        }
        
        TraitElement.ForEach(o =>
        {
            Pool_Trait.Recycle(o.transform);
        });
        TraitElement.Clear();
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
        _traitElement = null;
    }

    public void Fresh(TraitData data)
    {
        TraitElement.ForEach(o =>
        {
            Pool_Trait.Recycle(o.transform);
        });
        TraitElement.Clear();
        var comp = Pool_Trait.Alloc<UISpecialityInfoElement>();
        TraitElement.Add(comp);
        comp.SetElement(data, false);
    }
}
