/*
 * Renders a reflected object as a list of pooled rows. DrawTypeFunc asks Mod_TypeReflectionManager
 * for the object's drawable field data and allocates one UIDrawTypeElement per entry. ClearData
 * resets each row and returns it to the same pool. Awake finds the pool and scroll view by child
 * name, so it must run before any drawing. DrawTypeFunc does not clear old rows, so rows from an
 * earlier call stay in elements until ClearData runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 绘制类型节点的UI元素
/// </summary>
/// <remarks>
/// 绘制MOD.NODE类型对象
/// </remarks>
public class UIDrawTypeNodeElement : MonoBehaviour
{
    /// <summary>
    /// 传入的要绘制的类型对象
    /// </summary>
    public object DrawValue;
    
    /// <summary>
    /// 类型组件生成池
    /// </summary>
    public FastPrefabPool Pool_TypeElement; // 类型组件生成池
    
    /// <summary>
    /// 用于回滚鼠标的ScrollView滚动轴
    /// </summary>
    public ScrollRect ScrollView_Node;
    
    /// <summary>
    /// 已绘制地类型UI元素
    /// </summary>
    public List<UIDrawTypeElement> elements = new();

    /// <summary>
    /// 将DrawValue绘制与该物体下
    /// </summary>
    /// <param name="drawValue">要绘制的类型对象</param>
    /// <typeparam name="T">类型</typeparam>
    public void DrawTypeFunc<T>(T drawValue)
    {
        // DrawValue is set before the empty check, so it keeps the object even when no rows are
        // drawn.
        DrawValue = drawValue;
        var datas = Mod_TypeReflectionManager.GetDrawTypeField(drawValue);
        if (datas == null || datas.Count <= 0)
        {
            return;
        }

        // Rows are added in the order of datas, so elements[i] always matches datas[i] from the
        // last draw.
        for (var i = 0; i < datas.Count; i++)
        {
            var element = Pool_TypeElement.Alloc<UIDrawTypeElement>();
            element.Fresh(datas[i]);
            elements.Add(element);
        }
    }

    /// <summary>
    /// 清空绘制数据
    /// </summary>
    public void ClearData()
    {
        DrawValue = null;
        
        // Each row has its own and its container content cleared before it goes back to the pool.
        // The list is emptied afterwards, so the next DrawTypeFunc starts from zero rows.
        for (int i = 0; i < elements.Count; i++)
        {
            elements[i].ClearElement();
            elements[i].ClearContainerElement();
            Pool_TypeElement.Recycle(elements[i].transform);
        }
        elements.Clear();
    }

    public void Awake()
    {
        Pool_TypeElement = gameObject.transform.Find("Pool_TypeElement").GetComponent<FastPrefabPool>();
        ScrollView_Node = gameObject.transform.Find("ScrollView_Node").GetComponent<ScrollRect>();
    }
}
