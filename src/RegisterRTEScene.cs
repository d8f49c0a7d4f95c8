/*
 * Calls CreatorHelper to reset two cameras each time it is enabled and to uninstall both preview
 * room infos when destroyed.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.ViewModels;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RegisterRTEScene : MonoBehaviour
{
    private void OnEnable()
    {
        CreatorHelper.ResetAvgCamera();
        CreatorHelper.RestMapCamera();
    }

    private void OnDestroy()
    {
        CreatorHelper.UnInstallPreviewRoomInfo();
        CreatorHelper.UnInstallPreviewMapRoomInfo();
    }
}
