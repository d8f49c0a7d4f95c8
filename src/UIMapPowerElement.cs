/*
 * Shows one power-cost icon whose look is chosen by index on a UIImageSwitch.
 */
using UnityEngine;

public class UIMapPowerElement : MonoBehaviour
{
    public enum EPowerState
    {
        Complete,
        Consume,
        None,
    }

    public UIImageSwitch ImageSwitch_Power;

    public void Awake()
    {
        ImageSwitch_Power = gameObject.transform.Find("ImageSwitch_Power").GetComponent<UIImageSwitch>();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Maps each state to an image index: Complete to 0, None to 1, Consume to 2. Reordering the
    /// switch's images changes what each state shows.
    /// </summary>
    public void SwitchPowerSpr(EPowerState powerState)
    {
        switch (powerState)
        {
            case EPowerState.Complete:
                {
                    ImageSwitch_Power.SetImage(0);
                    break;
                }
            case EPowerState.Consume:
                {
                    ImageSwitch_Power.SetImage(2);
                    break;
                }
            case EPowerState.None:
                {
                    ImageSwitch_Power.SetImage(1);
                    break;
                }
        }
    }
}
