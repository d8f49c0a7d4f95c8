using UnityEngine;

/// <summary>
/// 确认阻光框 （虽然名字都还是UIBlockMark）
/// </summary>
public class UIConfirmBlock : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
