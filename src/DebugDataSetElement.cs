/*
 * A debug UI row that shows a key and its value and reports edits through a callback. In Text mode
 * the callback fires on each non-empty change to the field. In Button mode it fires on a click and
 * receives the field's current text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DebugDataSetElement : MonoBehaviour
{
    public enum InputType
    {
        Text,
        Button,
    }

    [SerializeField] private Text m_KeyName;
    [SerializeField] private InputField m_Input;
    [SerializeField] private Button m_Button;

    public void Install(string name, string value, InputType inputType, UnityAction<string> callback)
    {
        m_KeyName.text = name;
        m_Input.text = value;
        // The button starts hidden for every input type, and only the Button case turns it back
        // on.
        m_Button.gameObject.SetActive(false);
        switch (inputType)
        {
            case InputType.Text:
                {
                    m_Input.onValueChanged.AddListener(o =>
                    {
                        // Empty text is not passed on, so clearing the field leaves the last
                        // non-empty value as the one the callback saw.
                        if (string.IsNullOrEmpty(o))
                        {
                            return;
                        }
                        callback(o);
                    }
                    );
                    break;
                }
            case InputType.Button:
                {
                    m_Button.gameObject.SetActive(true);
                    m_Button.onClick.AddListener(() =>
                    {
                        // The text is read at click time, so the callback can receive an empty
                        // string here, unlike in Text mode.
                        callback(m_Input.text);
                    }
                    );
                    break;
                }
        }
    }
}
