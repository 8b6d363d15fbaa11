using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///   每个界面单独一个Canvas
/// </summary>

public class UIDepth : MonoBehaviour
{

    /// <summary>
    ///  单例 渲染顺序优化
    /// </summary>
    public static UIDepth self;

    /// <summary>
    /// panel 列表
    /// </summary>
    public RectTransform[] panelRTFs;

    /// <summary>
    /// 每个界面的 起始渲染顺序 [子物体 同样+1]常用特效粒子 之类需要单独改变 
    /// </summary>
    public Dictionary<RectTransform, int> panelRenderOrderDic = new Dictionary<RectTransform, int>();

    void Awake()
    {
        self = this;
    }

    void Start()
    {
        // 为每个Panel单独设置Canvas 配置RenderOrder
        for (int i = 0; i < panelRTFs.Length; i++)
        {
            Canvas m_Canvas = panelRTFs[i].GetComponent<Canvas>();

            // 必须有图形射线检测器
            if (panelRTFs[i].gameObject.GetComponent<GraphicRaycaster>() == null)
            {
                panelRTFs[i].gameObject.AddComponent<GraphicRaycaster>();
            }

            // 重载Panel里的Canvas Overrides Sorting
            m_Canvas.overrideSorting = true;

            // render 排序 2 一档
            m_Canvas.sortingOrder = 2 * i;

            // 配置Panel里的渲染顺序
            Renderer[] renders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);
            int renderOrder = 2 * i + 1;
            for (int j = 0; j < renders.Length; j++)
            {
                renders[j].sortingOrder = renderOrder;
            }

            panelRenderOrderDic.Add(panelRTFs[i], renderOrder);
        }
    }

    /// <summary>
    ///  改变renders渲染顺序
    /// </summary>
    /// <param name="panelRTF"></param>
    /// <param name="renders"></param>
    public void SetChangeRendersDepth(RectTransform panelRTF, Renderer[] renders)
    {
        int order = panelRenderOrderDic[panelRTF];

        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingOrder = order;
        }
    }
}
