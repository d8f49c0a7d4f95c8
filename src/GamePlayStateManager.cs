/*
 * Holds two global plot playback flags; turning speed-up on also sets Unity's global
 * Time.timeScale to 3, and turning it off resets it to 1.
 */
using UnityEngine;

[AutoCreateSingleton]
public class GamePlayStateManager : Singleton<GamePlayStateManager>
{
    public bool IsPlotSpeedUp;
    public bool IsPlotAutoPlay;
    public void SetPlotSpeedUp(bool isUp)
    {
        if (isUp)
        {
            Time.timeScale = 3;
            IsPlotSpeedUp = true;
        }
        else
        {
            Time.timeScale = 1;
            IsPlotSpeedUp = false;
        }
    }
    
    public void SetPlotAutoPlay(bool active)
    {
        IsPlotAutoPlay = active;
    }
}
