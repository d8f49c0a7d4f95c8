/*
 * Asset holding one BaseAI object, serialized through Odin rather than Unity's serializer.
 */
using Level.Role.AI;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "LevelAI_001", menuName = "Config/AI")]
[LabelText("地图配置")]
public class LevelRoleAIConfig : SerializedScriptableObject
{
    public BaseAI Data;
}
