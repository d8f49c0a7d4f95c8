/*
 * Reports editor shortcuts from Unity's legacy Input: save is true only on the frame S goes down
 * while LeftControl is held, and delete is true on every frame Delete is held.
 */
using Battlehub.RTEditor;
using UnityEngine;
using Battlehub.RTSL.Interface;
public class KeyInputProvider : MonoBehaviour
{
    public virtual bool IsInputSave
    {
        get { return Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.S); }
    }

    public virtual bool IsDelete
    {
        get { return Input.GetKey(KeyCode.Delete); }
    }
}
