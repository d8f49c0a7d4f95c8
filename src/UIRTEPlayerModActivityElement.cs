/*
 * Builds one titled group of player-work cover cards. Fresh takes the title from the first entry's
 * Type and allocates one pooled cover element per entry. It remembers each element so Clear can
 * reset it and return it to the same pool. Awake must run first, because it looks up the pool and
 * the text fields by child path.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UIRTEPlayerModActivityElement : MonoBehaviour
{
    public List<PlayerWorksData> Datas = new List<PlayerWorksData>();
    private List<UIRTEPlayerModActivityModCoverElement> _cacheElement = new List<UIRTEPlayerModActivityModCoverElement>();
    public FastPrefabPool Pool_Pool;
    public Image Image_Frame;
    public Text Text_Title;
    public Text Text_TitleBG;

    public Transform Trans_Data;
    
    /// <summary>
    /// Needs at least one entry, because Datas[0] picks the title. New elements are added to the
    /// cache without removing earlier ones, so call Clear before refreshing again.
    /// </summary>
    public void Fresh(List<PlayerWorksData> Datas)
    {
        GameHelper.SetLocalization(Text_Title, BattleHelper.GetLocalizationKey(Datas[0].Type));
        GameHelper.SetLocalization(Text_TitleBG, BattleHelper.GetLocalizationKey(Datas[0].Type));
        
        foreach (var data in Datas)
        {
             UIRTEPlayerModActivityModCoverElement element = Pool_Pool.Alloc<UIRTEPlayerModActivityModCoverElement>();
            element.Fresh(data);
            _cacheElement.Add(element);
        }
    }
    
    public void Clear()
    {
        foreach (var o in _cacheElement)
        {
            o.Clear();
            Pool_Pool.Recycle(o.transform);
        }
        _cacheElement.Clear();
        Datas.Clear();
    }
    
    public void Awake()
    {
        Pool_Pool = gameObject.transform.Find("Pool_Pool").GetComponent<FastPrefabPool>();
        Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        Text_Title = gameObject.transform.Find("Text_Title").GetComponent<Text>();
        Text_TitleBG = gameObject.transform.Find("Text_Title/Text_TitleBG").GetComponent<Text>();
        Trans_Data = gameObject.transform.Find("Trans_Data").GetComponent<Transform>();
    }
}
