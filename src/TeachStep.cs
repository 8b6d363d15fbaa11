using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class TeachStep
{
    /// <summary>
    /// 引导类型
    /// </summary>
    public TeachEnum teachEnum;

    /// <summary>
    /// 当前要引导的对象Transform
    /// </summary>
    public Transform TeachTF;

    /// <summary>
    /// 当前要引导的对象原始最上层Transform
    /// </summary>
    public Transform OriginalTopTF;

    /// <summary>
    /// 当前要引导的对象原始父对象
    /// </summary>
    public Transform OriginalParentTF;

    /// <summary>
    /// 是否设置层级
    /// </summary>
    public bool setSortingOrder;

    /// <summary>
    /// 原始层级
    /// </summary>
    [System.NonSerialized]
    public int oriSortingOrder;
}
