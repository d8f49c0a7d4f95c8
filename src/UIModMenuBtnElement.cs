/*
 * Binds a menu button's localized title and click action; it can be called again to rebind a
 * reused button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class UIModMenuBtnElement : MonoBehaviour
{
    private Button _meunBtn;

    public void Fresh(string textStr, UnityAction onAction)
    {
        if (_meunBtn == null)
        {
            // Fetched lazily on the first Fresh and then reused.
            _meunBtn = transform.GetComponent<Button>();
        }

        // Cleared so that each Fresh leaves exactly one click handler.
        _meunBtn.onClick.RemoveAllListeners();
        
        GameHelper.SetLocalization(Text_Title, textStr);
        _meunBtn.onClick.AddListener(onAction);
    }
}
