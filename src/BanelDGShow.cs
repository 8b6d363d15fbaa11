/*
 * A component with an empty OnEnable; enabling it does nothing.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

/// <summary>DoTween窗口显示</summary>
public class BanelDGShow : MonoBehaviour
{
    void OnEnable()
    {
    }


}
