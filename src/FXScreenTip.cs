using UnityEngine;

/// <summary>
/// A full-screen effect. Its prefab sets how long it plays (AnimLenth) and after how long the
/// option that shows it may go on (DelayLenth); UnInstall hands it back to the pool.
/// </summary>
public class FXScreenTip : MonoBehaviour
{
    public float DelayLenth;
    public float AnimLenth;

    public void UnInstall()
    {
        GameHelper.Recycle(transform);
    }
}
