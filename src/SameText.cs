/*
 * Every frame, copies Target's text into this GameObject's Text, and does nothing while either one
 * is missing.
 */
using UnityEngine;
using UnityEngine.UI;
public class SameText : MonoBehaviour
{
    public Text Target;
    private Text _self;
    public void Awake()
    {
        _self = GetComponent<Text>();
    }

    void Update()
    {
        if (_self != null && Target != null)
        {
            _self.text = Target.text;
        }
    }
}
