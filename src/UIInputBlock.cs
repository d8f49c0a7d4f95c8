using UnityEngine;

/// <summary>
/// 输入阻光框 （虽然名字都还是UIBlockMark）
/// </summary>
public class UIInputBlock : MonoBehaviour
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
