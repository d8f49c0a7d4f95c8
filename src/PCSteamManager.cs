using System;
using System.Threading.Tasks;
using Steamworks;
using UnityEngine;

/// <summary>
/// Starts the Steam API for the PC build. Install runs once at start-up (Launcher); Initialized
/// tells SteamRuntimeManager and the achievement code whether Steam calls may be made. While Steam
/// is up its callbacks are pumped each frame, and it is shut down with the manager.
/// </summary>
[AutoCreateSingleton]
public class PCSteamManager : MonoSingleton<PCSteamManager>
{
    public static bool Initialized { get; private set; }

    public Task Install()
    {
        if (Initialized)
        {
            return Task.CompletedTask;
        }
        try
        {
            Initialized = SteamAPI.Init();
        }
        catch (Exception e)
        {
            Initialized = false;
            Debug.LogError(e);
        }
        if (!Initialized)
        {
            Debug.Log("Steam初始化失败");
        }
        return Task.CompletedTask;
    }

    private void Update()
    {
        if (Initialized)
        {
            SteamAPI.RunCallbacks();
        }
    }

    protected override void Uninitialize()
    {
        if (Initialized)
        {
            SteamAPI.Shutdown();
            Initialized = false;
        }
    }
}
