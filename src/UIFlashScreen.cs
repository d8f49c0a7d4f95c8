/*
 * Shows this object, plays its clip if one is set, waits Duartion seconds, then hides it; callers
 * can await the whole flash.
 */
using UnityEngine;
using System.Threading.Tasks;
public class UIFlashScreen : MOD_MonoBehaviour
{
    public float Duartion;
    public AudioClipData Audio;
    public async Task Show()
    {
        this.gameObject.SetActive(true);
        if (this.Audio != null)
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(this.Audio);
        }
        await new WaitForSeconds(this.Duartion);
        this.gameObject.SetActive(false);
    }
}
