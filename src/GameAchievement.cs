/*
 * Singleton type with no members of its own, marked with AutoCreateSingleton.
 */
using UnityEngine;

[AutoCreateSingleton]
public class GameAchievement : Singleton<GameAchievement>
{

}
