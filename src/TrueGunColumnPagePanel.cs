/*
 * Routes clicks on two column buttons to one method per column. Start must run first so both
 * buttons share OnButtonClick, which matches the clicked GameObject against each button.
 */
using UnityEngine;
using UnityEngine.UI;
public class TrueGunColumnPagePanel : MonoBehaviour
{
    //第一栏按钮
    public Button column1;
    //第二栏按钮
    public Button column2;

    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(column1.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(column2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }


    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == column1.gameObject)
        {
            SetFirstColumn();
        }
        if (go == column2.gameObject)
        {
            SetSecondColumn();
        }
    }

    /// <summary>
    /// 第一栏
    /// </summary>
    public void SetFirstColumn()
    {
    }

    /// <summary>
    /// 第二栏
    /// </summary>
    public void SetSecondColumn()
    {
    }
}
