/*
 * A MonoBehaviour whose public TurnPage method has an empty body.
 */
using UnityEngine;

public class StoryMessageTurnPage : MonoBehaviour
{

    public void TurnPage()
    {
    }
}
