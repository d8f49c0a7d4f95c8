/*
 * Wraps one LocalizationGlobalKeyData instance, created with the object, in its Data field.
 */
using LitJson;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class EditorGlobalLocalizationData
{
    public LocalizationGlobalKeyData Data = new LocalizationGlobalKeyData();
}
