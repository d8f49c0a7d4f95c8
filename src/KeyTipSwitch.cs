/*
 * Shows a keyboard or joystick hint on the attached Image, depending on KeyboardEventManager's
 * IsJoyStickAccess. OnEnable caches the Image and applies the sprite for the current mode.
 * LateUpdate then polls the mode every frame, and SetKeyboardTip swaps sprites only when the mode
 * differs from the cached flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeyTipSwitch : MonoBehaviour
{

    public List<Sprite> Sprites = new List<Sprite>();//0=键盘，1=按钮

    private Image _image;

    private bool _isJoyStickAccess;

    private void OnEnable()
    {
        _image = GetComponent<Image>();
        _isJoyStickAccess = KeyboardEventManager.Instance.IsJoyStickAccess;
        if (!_isJoyStickAccess)
        {
            if (Sprites.Count > 0)
            {
                _image.SetNativeSize();
                // The rect is resized to the chosen sprite's pixel size, so a 64x32 sprite gives a
                // 64x32 sizeDelta.
                _image.rectTransform.sizeDelta = new Vector2(Sprites[0].rect.width, Sprites[0].rect.height);
                _image.sprite = Sprites[0];
            }
        }
        else
        {
            if (Sprites.Count > 1)
            {
                _image.SetNativeSize();
                _image.rectTransform.sizeDelta = new Vector2(Sprites[1].rect.width, Sprites[1].rect.height);
                _image.sprite = Sprites[1];
            }
        }
    }
    public void SetKeyboardTip(bool active)
    {
        // Returns early if OnEnable has not yet cached the Image.
        if (_image == null || Sprites == null)
            return;
        if (_isJoyStickAccess == active)
            return;
        if (active == false)
        {
            if (Sprites.Count > 0)
            {
                _image.SetNativeSize();
                _image.rectTransform.sizeDelta = new Vector2(Sprites[0].rect.width, Sprites[0].rect.height);
                _image.sprite = Sprites[0];
            }
        }
        else
        {
            if (Sprites.Count > 1)
            {
                _image.SetNativeSize();
                _image.rectTransform.sizeDelta = new Vector2(Sprites[1].rect.width, Sprites[1].rect.height);
                _image.sprite = Sprites[1];
            }
        }
        // The flag is updated even when the list lacks the needed sprite, so a missing sprite is
        // not retried every frame.
        _isJoyStickAccess = active;
    }

    private void LateUpdate()
    {
        SetKeyboardTip(KeyboardEventManager.Instance.IsJoyStickAccess);
    }
}
