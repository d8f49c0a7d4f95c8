/*
 * Shows one player work as a card with its name, author, award text, best-work badge and icon, and
 * opens that work's Steam community page when clicked. Fresh stores the data, redraws through
 * FreshView and rebinds the button, so a reused pooled instance keeps a single click handler.
 * Clear only drops the data reference; the visible content stays until the next Fresh.
 */
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UIRTEPlayerModActivityModCoverElement : MonoBehaviour
{
    public PlayerWorksData Data;
    
    public Image Image_Frame;
    public Transform Trans_Root;
    
    public Transform Trans_Images;
    public Transform Trans_ModuleImage;
    public Image Image_ModuleAvatar;
    public Image Image_Best;
    public Image Image_Reward;
    
    public Transform Trans_Select;
    
    public Text Text_Reward;
    public Text Text_Name;
    public Text Text_Author;
    
    public Button Button_Select;
    
    public void Fresh(PlayerWorksData data)
    {
        Data = data;
        FreshView(Data);

        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(OnClickPlayerWork);
    }

    public async void FreshView(PlayerWorksData Data)
    {
        // The badge needs both the BestWork award type and IsBest; either one alone leaves it
        // hidden.
        Image_Best.gameObject.SetActive(Data.Type == PlayerWorksData.ModuleAwardsType.BestWork && Data.IsBest);
        // The award icon and text are shown together, and only when the award's InputText is
        // non-empty. The displayed text itself comes from GetValue.
        Image_Reward.gameObject.SetActive(!string.IsNullOrEmpty(Data.AwardName.InputText));
        Text_Reward.gameObject.SetActive(!string.IsNullOrEmpty(Data.AwardName.InputText));
        Text_Reward.text = Data.AwardName.GetValue();
        Text_Name.text = Data.Name;
        Text_Author.text = Data.PlayerKey;
        // With no icon path the avatar is hidden, so it does not keep a previous card's sprite. A
        // path that loads nothing also hides it, because enabled follows tex being non-null.
        if (string.IsNullOrEmpty(Data.IconPath))
        {
            Image_ModuleAvatar.enabled = false;
        }
        else
        {
            Sprite tex = GameHelper.LoadRes<Sprite>(Data.IconPath);
            Image_ModuleAvatar.sprite = tex;
            Image_ModuleAvatar.enabled = tex != null;
        }
    }


    public void OnClickPlayerWork()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        Application.OpenURL("steam://url/CommunityFilePage/" +Data.ModKey);
    }
    
    public void Clear()
    {
        Data = null;
    }
    

    public void Awake()
    {
        Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        Trans_Root = gameObject.transform.Find("Trans_Root").GetComponent<Transform>();
        Trans_Images = gameObject.transform.Find("Trans_Root/Trans_Images").GetComponent<Transform>();
        Trans_ModuleImage = gameObject.transform.Find("Trans_Root/Trans_Images/Trans_ModuleImage").GetComponent<Transform>();
        Image_ModuleAvatar = gameObject.transform.Find("Trans_Root/Trans_Images/Trans_ModuleImage/Image_ModuleAvatar").GetComponent<Image>();
        Image_Best = gameObject.transform.Find("Trans_Root/Trans_Images/Image_Best").GetComponent<Image>();
        Image_Reward = gameObject.transform.Find("Trans_Root/Trans_Images/Image_Reward").GetComponent<Image>();
        Trans_Select = gameObject.transform.Find("Trans_Root/Trans_Select").GetComponent<Transform>();
        Text_Reward = gameObject.transform.Find("Trans_Root/Trans_Select/Text_Reward").GetComponent<Text>();
        Text_Name = gameObject.transform.Find("Trans_Root/Trans_Select/Text_Name").GetComponent<Text>();
        Text_Author = gameObject.transform.Find("Trans_Root/Trans_Select/Text_Author").GetComponent<Text>();
        Button_Select = gameObject.transform.Find("Trans_Root/Button_Select").GetComponent<Button>();
    }
}
