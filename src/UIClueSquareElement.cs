/*
 * Shows a square clue icon with eight optional overlay images. Fresh sets the main sprite and
 * disables the image when the sprite is null. FreshView reads a string of digit characters and
 * turns each overlay image on or off by its character.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIClueSquareElement : MonoBehaviour
{
    public Image Image_Self;
    public Image Image_01;
    public Image Image_02;
    public Image Image_03;
    public Image Image_04;
    public Image Image_05;
    public Image Image_06;
    public Image Image_07;
    public Image Image_08;

    public void Fresh(Sprite sprite)
    {
        Image_Self.enabled = sprite != null;
        Image_Self.sprite = sprite;
    }

    public void FreshView(string binaryString)
    {
        // The list runs in reverse order, so character 0 controls Image_08 and character 7
        // controls Image_01. For example, "10000001" shows only Image_08 and Image_01.
        List<GameObject> subImages = new List<GameObject>{
            Image_08.gameObject,
            Image_07.gameObject,
            Image_06.gameObject,
            Image_05.gameObject,
            Image_04.gameObject,
            Image_03.gameObject,
            Image_02.gameObject,
            Image_01.gameObject
        };

        // Each character is parsed with int.Parse, so a non-digit throws FormatException. A string
        // longer than eight characters indexes past the list and throws. A shorter string leaves
        // the remaining images unchanged. Any digit other than 1 hides its image.
        char[] binaryArray = binaryString.ToCharArray();
        for (int i = 0; i < binaryArray.Length; i++)
        {
            GenerateUIForBit(i, int.Parse(binaryArray[i].ToString()), subImages);
        }
    }

    private void GenerateUIForBit(int index, int bit, List<GameObject> subImages)
    {
        subImages[index].SetActive(bit == 1);
    }

    public void Awake()
    {
        Image_Self = transform.Find("Image_Self").GetComponent<Image>();
        Image_01 = transform.Find("Image_01").GetComponent<Image>();
        Image_02 = transform.Find("Image_02").GetComponent<Image>();
        Image_03 = transform.Find("Image_03").GetComponent<Image>();
        Image_04 = transform.Find("Image_04").GetComponent<Image>();
        Image_05 = transform.Find("Image_05").GetComponent<Image>();
        Image_06 = transform.Find("Image_06").GetComponent<Image>();
        Image_07 = transform.Find("Image_07").GetComponent<Image>();
        Image_08 = transform.Find("Image_08").GetComponent<Image>();
    }
}
