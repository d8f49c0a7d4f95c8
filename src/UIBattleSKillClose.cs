/*
 * Hides its own GameObject when SelectOver is called.
 */
using UnityEngine;

public class UIBattleSKillClose : MonoBehaviour
{
    public void SelectOver()
    {
        gameObject.SetActive(false);
    }
}
