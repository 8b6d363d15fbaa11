/*
 * Holds inspector-editable data for one guide step: its number and the Transforms used for its
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

/// <summary>
/// 引导事件
/// </summary>
[Serializable]
public class GuideEvent{
    public int guideStep;
	public Transform btn;                     // 按钮
    public Transform btnTop;
    public Transform btnPa;
}

public class GuidePanel : MonoBehaviour {

}
