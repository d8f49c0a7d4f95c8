/*
 * Reveals Content one character at a time in the sibling TextMesh, starting empty and waiting
 * Speed seconds per step until the whole string shows.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class TextShowAnim : MonoBehaviour
{
    [HideInInspector]
    public TextMesh Text;

    public string Content;
    public float Speed;
    public void Awake()
    {
        Text = GetComponent<TextMesh>();
    }

    private async void Start()
    {
        Text.text = "";
        for (int i = 0; i <= Content.Length; i++)
        {
            Text.text = Content.Substring(0, i);
            await new WaitForSeconds(Speed);
        }
    }
}
