/*
 * Builds a block of localized text lines from pooled Text objects for a record view. Each Fresh
 * overload recycles the previous lines and allocates one Text per key. It then hides the frame
 * image and passes this element's own game object to the optional callback. The _texts list holds
 * the lines on show so Clear can return them to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIAvgRecordTxtElement : MonoBehaviour
{
    public Image Image_Frame;
    public FastPrefabPool Pool_Text;

    private List<Text> _texts = new List<Text>();
    
    public void Fresh(List<LocalizationKeyData> txtKeys, UnityAction<GameObject> action)
    {
        Clear();
        
        // A null key list leaves the block empty, but the frame is still hidden and the callback
        // still runs.
        if (txtKeys != null)
        {
            for (int i = 0; i < txtKeys.Count; i++)
            {
                var txt = Pool_Text.Alloc<Text>();
                GameHelper.SetLocalization(txt, txtKeys[i]);
                _texts.Add(txt);
            }
        }

        ActiveFrame(false);
        
        action?.Invoke(gameObject);
    }

    public void Fresh(List<string> txtKeys, UnityAction<GameObject> action)
    {
        Clear();
        
        if (txtKeys != null)
        {
            for (int i = 0; i < txtKeys.Count; i++)
            {
                var txt = Pool_Text.Alloc<Text>();
                GameHelper.SetLocalization(txt, txtKeys[i]);
                _texts.Add(txt);
            }
        }

        ActiveFrame(false);
        
        action?.Invoke(gameObject);
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void Clear()
    {
        // Every line goes back to the pool before the list is emptied, so the next Fresh starts
        // from zero lines.
        _texts.ForEach(o => Pool_Text.Recycle(o.transform));
        _texts.Clear();
    }

    public void Awake()
    {
        Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        Pool_Text = gameObject.transform.Find("Pool_Text").GetComponent<FastPrefabPool>();
    }
}
