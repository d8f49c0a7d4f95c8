/*
 * Shows a localized string on this object's Text in one of three ways, holds it for DelayTime,
 * then hides it and deactivates the object. ShowContent stores the data, reveals the text, waits,
 * then awaits CloseContent, which reads HideType from that stored Data. LateUpdate separately
 * slides the object sideways whenever MoveDir is set.
 */
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UILabelShowAnim : MonoBehaviour
{
    [HideInInspector] public Text Label;
    public LabelShowAnimViewData Data;

    public float ShowTime = 2;
    public float DelayTime = 2f;
    public float HideTime = 1f;

    public float Speed = 15;
    public EMoveDir MoveDir = EMoveDir.None;

    public enum EMoveDir
    {
        None = 0,
        Left = 1,
        Right = 2,
    }
    
    public void Awake()
    {
        Label = gameObject.GetComponent<Text>();
    }

    public async Task ShowContent(LabelShowAnimViewData data)
    {
        Data = data;

        // Data.Content is a localization key; the shown string is looked up from the global
        // localization values.
        string content = Singleton<LocalizationHandler>.Instance.GetGlobalValue(data.Content);
        
        switch (Data.ShowType)
        {
            case LabelShowAnimViewData.EShowType.Fade:
                // Alpha starts at 0 so the DOTween fade runs from transparent to opaque, and the
                // await keeps the hold time from starting before the fade ends.
                Color color = Color.white;
                color.a = 0;
                Label.color = color;
                Label.text = content;
                Label.DOFade(1, ShowTime);
                await new WaitForSeconds(ShowTime);
                break;
            case LabelShowAnimViewData.EShowType.Step:
                Label.color = Color.white;
                Label.text = "";
                int length = content.Length;
                int len = 0;
                // Each character gets an equal share of ShowTime: with ShowTime 2 and a
                // 4-character string, one more character appears every 0.5 s. An empty string
                // skips the loop.
                float showOneTime = ShowTime / length;
                while (len < length)
                {
                    len += 1;
                    // len is the count of characters revealed so far.
                    Label.text = GameHelper.AddAlphaTags(content, len);
                    await new WaitForSeconds(showOneTime);
                }
                break;
            case LabelShowAnimViewData.EShowType.None:
                Label.color = Color.white;
                Label.text = content;
                break;
        }
        await new WaitForSeconds(DelayTime);
        await CloseContent();
    }

    public async Task CloseContent()
    {
        switch (Data.HideType)
        {
            // Only Fade waits before clearing; any other hide type clears the text and deactivates
            // the object at once.
            case LabelShowAnimViewData.EHideType.Fade:
                Label.DOFade(0, HideTime);
                await new WaitForSeconds(HideTime);
                break;
        }
        
        Label.text = "";
        gameObject.SetActive(false);
    }

    public void LateUpdate()
    {
        switch (MoveDir)
        {
            case EMoveDir.None:
                break;
            case EMoveDir.Left:
                // Moves Speed units per second along local X, whether or not text is showing.
                transform.Translate(new Vector3(-Speed * Time.deltaTime, 0, 0), Space.Self);
                break;
            case EMoveDir.Right:
                transform.Translate(new Vector3(Speed * Time.deltaTime, 0, 0), Space.Self);
                break;
        }
    }
}
