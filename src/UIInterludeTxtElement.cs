/*
 * Displays one interlude paragraph in one of four modes: plain text, localized text by key, an
 * image, or a role dialog line. Each mode toggles which child widgets are visible. Dialog lines
 * are pooled Text objects that build up across ShowRoleDialog calls until Clear recycles them. The
 * other modes only hide the dialog container and leave those texts allocated.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 幕间
/// </summary>
public class UIInterludeTxtElement : MonoBehaviour
{
    public FastPrefabPool Pool_DialogTxt;

    public Animator Anim_Content;

    public Text Text_PlaceholderTxt;
    public Text Text_Value;
    public Transform Trans_RoleName;
    public Text Text_RoleName;

    public Transform Trans_Dialog;

    public Transform Trans_Sprite;
    public Image Image_Sprite;

    /// <summary>
    /// Every dialog text taken from the pool, kept so Clear can return each one.
    /// </summary>
    public List<GameObject> _cacheDialogTexts = new List<GameObject>();

    /// <summary>
    /// Null or empty input hides the whole element and logs an error instead of showing a blank
    /// paragraph. The same string goes into both the placeholder text and the value text.
    /// </summary>
    public void Fresh(string logStr)
    {
        if (string.IsNullOrEmpty(logStr))
        {
            gameObject.SetActive(false);
            Debug.LogError("幕间出现空的段落数据，无法查看文本");
            return ;
        }
        gameObject.SetActive(true);
        Image_Sprite.gameObject.SetActive(false);
        Text_RoleName.gameObject.SetActive(false);
        Text_PlaceholderTxt.gameObject.SetActive(true);
        Trans_Dialog.gameObject.SetActive(false);
        Text_PlaceholderTxt.text = logStr;
        Text_Value.text = logStr;
    }

    /// <summary>
    /// Same visibility rules as Fresh, but both labels are filled from the localization key with
    /// the given format arguments.
    /// </summary>
    public void FreshKey(string logKey,params object[] value)
    {
        if (string.IsNullOrEmpty(logKey))
        {
            gameObject.SetActive(false);
            Debug.LogError("幕间出现空的段落数据，无法查看文本");
            return;
        }
        gameObject.SetActive(true);
        Image_Sprite.gameObject.SetActive(false);
        Text_RoleName.gameObject.SetActive(false);
        Text_PlaceholderTxt.gameObject.SetActive(true);
        Trans_Dialog.gameObject.SetActive(false);
        GameHelper.SetLocalization(Text_PlaceholderTxt, logKey, value);
        GameHelper.SetLocalization(Text_Value, logKey, value);
    }

    /// <summary>
    /// The sprite is loaded synchronously; the role name label keeps whatever visibility the
    /// previous mode set.
    /// </summary>
    public void FreshImage(string spritePath)
    {
        gameObject.SetActive(true);
        Text_PlaceholderTxt.gameObject.SetActive(false);
        Image_Sprite.gameObject.SetActive(true);
        Trans_Dialog.gameObject.SetActive(false);
        Image_Sprite.sprite = GameHelper.LoadRes<Sprite>(spritePath);
    }

    /// <summary>
    /// Each call appends one more pooled text line under the dialog container; the name label shows
    /// only for a non-empty role name.
    /// </summary>
    public void ShowRoleDialog(string roleName,string text)
    {
        gameObject.SetActive(true);
        Image_Sprite.gameObject.SetActive(false);
        Text_PlaceholderTxt.gameObject.SetActive(false);
        Trans_Dialog.gameObject.SetActive(true);
        Text_RoleName.gameObject.SetActive(!string.IsNullOrEmpty(roleName));
        Text_RoleName.text = roleName;

        Text dialogText = Pool_DialogTxt.Alloc<Text>();
        dialogText.text = text;
        _cacheDialogTexts.Add(dialogText.gameObject);
    }


    public void Clear()
    {
        for (int i = 0; i < _cacheDialogTexts.Count; i++)
        {
            Pool_DialogTxt.Recycle(_cacheDialogTexts[i].transform);
        }
        _cacheDialogTexts.Clear();
    }

    public void Awake()
    {
        Pool_DialogTxt = transform.Find("Pool_DialogTxt").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Text_PlaceholderTxt = transform.Find("Anim_Content/Text_PlaceholderTxt").GetComponent<Text>();
        Text_Value = transform.Find("Anim_Content/Text_PlaceholderTxt/Text_Value").GetComponent<Text>();
        Trans_RoleName = transform.Find("Anim_Content/Trans_RoleName").GetComponent<Transform>();
        Text_RoleName = transform.Find("Anim_Content/Trans_RoleName/Text_RoleName").GetComponent<Text>();
        Trans_Dialog = transform.Find("Anim_Content/Trans_Dialog").GetComponent<Transform>();
        Trans_Sprite = transform.Find("Anim_Content/Trans_Sprite").GetComponent<Transform>();
        Image_Sprite = transform.Find("Anim_Content/Trans_Sprite/Image_Sprite").GetComponent<Image>();
    }
}
