/*
 * Displays one VE_RoleModelWrapper as a card with its model name, first head icon and a looping
 * idle sprite animation, with Import, Editor and Delete buttons that call the wrapper. Awake binds
 * most widgets by path. PlaySprite is not looked up there, so it must already be set on the
 * component before Fresh runs. Fresh wires the buttons first, then awaits the head icon load, then
 * gives the model's idle animation to PlaySprite and restarts it when its frames have loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIRoleModelEditorElement : MonoBehaviour
{
    public VE_RoleModelWrapper Wrapper;

    public PlaySpriteAnimation PlaySprite;
    public Button Button_Import;
    public Button Button_Editor;
    public Button Button_Del;
    public Image Image_Idel;
    public Image Image_Head;
    public Text Text_Name;


    public async void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        Wrapper = wrapper as VE_RoleModelWrapper;
       
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => OnClickEditor());
        Button_Del.onClick.RemoveAllListeners();
        Button_Del.onClick.AddListener(() =>
        {
            OnClickRemove();
            action?.Invoke();
        });

        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() => _OnClickImport());
        
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;

        // Only the first entry of HeadIcons is loaded. Null model data, an empty list or a null
        // first entry leaves headSprite null, which hides Image_Head.
        var modelData = Wrapper.ModelData;
        Sprite headSprite = null;
        if (modelData != null && modelData.HeadIcons.Count>0)
        {
            var headIcon = modelData.HeadIcons[0];
            if (headIcon != null)
            {
                await ResourceLibraryHelper.GetResLoad(headIcon.IconResference, o => { headSprite = o; });
            }
        }
        Image_Head.enabled = headSprite != null;
        Image_Head.sprite = headSprite;
        // The head image is fitted to a 30 by 30 target whether or not a sprite was found.
        GameHelper.AdjustImage(Image_Head, new Vector2(30,30));
        
        
        // Clearing first means the player holds only this model's idle animation, not one left
        // from an earlier refresh of a reused card.
        PlaySprite.AnimationList.Clear();
        // Looks for the animation whose Key is exactly "idle". If none is found, the idle image is
        // hidden and nothing is added or played.
        var anim = Wrapper.ModelData.AnimationList.Find((o) => o.Key == "idle");
        Image_Idel.enabled = anim != null;
        
        if (anim != null)
        {
            int maxDataCount = 0;
            int loadCount = 0;
            // Each frame's GetRes callback stores its sprite and counts itself against
            // maxDataCount. When the count reaches it, playback restarts so the frames just loaded
            // are used. If every callback arrives after this loop, the restart happens on the last
            // one, for example the fourth of four frames.
            for (var i = 0; i < anim.SpriteDatas.Count; i++)
            {
                var spriteConfigData = anim.SpriteDatas[i];
                maxDataCount++;
                spriteConfigData.AnimSprite.GetRes((o) =>
                {
                    spriteConfigData.Sprite = o as Sprite;
                    loadCount++;
                    if (loadCount >= maxDataCount)
                    {
                        PlaySprite.CurrentPlayAnimKey = string.Empty;
                        PlaySprite.Play("idle");
                    }
                });
            }

            // The animation is added and started at once, even if frames are still loading.
            // CurrentPlayAnimKey is cleared before each Play call, here and in the callback, so
            // the key never already reads idle when Play is called.
            PlaySprite.AnimationList.Add(anim);
            PlaySprite.CurrentPlayAnimKey = string.Empty;
            PlaySprite.Play("idle");
        }

        Text_Name.text = Wrapper.ModelData.ModelName;
    }

    void OnClickEditor()
    {
        Wrapper.Editor();
    }
    
    void OnClickRemove()
    {
        Wrapper.Delete();
    }
    
    void _OnClickImport()
    {
        Wrapper.Import();
    }

    #region 通知UI生成代

    /// <summary>
    /// Each widget is looked up by its path under this object, so a renamed or moved child makes
    /// GetComponent throw.
    /// </summary>
    public void Awake()
    {
        this.Button_Import = this.gameObject.transform.Find("Top/Button_Import").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Top/Button_Editor").GetComponent<Button>();
        this.Button_Del = this.gameObject.transform.Find("Top/Button_Del").GetComponent<Button>();
        this.Image_Idel = this.gameObject.transform.Find("Medium/Image_Idel").GetComponent<Image>();
        this.Image_Head = this.gameObject.transform.Find("Medium/Image_Head").GetComponent<Image>();
        this.Text_Name = this.gameObject.transform.Find("Bottom/Text_Name").GetComponent<Text>();
    }

    #endregion
}
