/*
 * Collects stateless math, Transform, coroutine and gizmo helpers. The curve drawer pads the
 * waypoint array and samples it through GetPointOnCurve, which evaluates a Catmull-Rom spline one
 * segment at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public static class Tool
{
    public static float deltaTime, unscaledDeltaTime, frameCount, time,unscaledTime,timeScale;
    /// <summary>
    /// Degrees-to-radians factor (pi/180); dividing by it converts radians back to degrees.
    /// </summary>
    static float angleToRadianConstant = Mathf.Deg2Rad;

    /// <summary>获取两个对象的相连带对方半径之间的距离</summary>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius, float selfBodyRadius)
    {
        // Gives the gap between the two surfaces, which is negative when they overlap, e.g.
        // centres 5 apart with radii 2 and 1 give 2, and with radii 3 and 3 give -1.
        return (Vector3.Distance(targetV3, selfV3) - targetBodyRadius - selfBodyRadius);
    }
    /// <summary>获取两个对象的相连带对方半径之间的距离</summary>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius)
    {
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius;
    }

    #region ———Transform的扩展方法Start———扩展X,Y,Z设置数值

    public static void SetPositionX(this Transform t, float newX)
    {
        // position is a struct property, so one axis cannot be assigned alone; the vector is
        // rebuilt from the other two current values.
        t.position = new Vector3(newX, t.position.y, t.position.z);
    }
    public static void SetPositionY(this Transform t, float newY)
    {
        t.position = new Vector3(t.position.x, newY, t.position.z);
    }
    public static void SetPositionZ(this Transform t, float newZ)
    {
        t.position = new Vector3(t.position.x, t.position.y, newZ);
    }

    public static void SetLocalPositionX(this Transform t, float newX)
    {
        t.localPosition = new Vector3(newX, t.localPosition.y, t.localPosition.z);
    }
    public static void SetLocalPositionY(this Transform t, float newY)
    {
        t.localPosition = new Vector3(t.localPosition.x, newY, t.localPosition.z);
    }
    public static void SetLocalPositionZ(this Transform t, float newZ)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, newZ);
    }
    #endregion ————————扩展X,Y,Z设置数值End

    /// <summary>开始延时协程</summary>
    public static Coroutine SetCoroutine(this MonoBehaviour m, System.Action action, float delayTime = 0, bool isIgnoreTimeScale = false)
    {
        // The coroutine runs on m, so it stops if m is disabled or destroyed before the delay
        // ends.
        return m.StartCoroutine(StartDelay(action, delayTime, isIgnoreTimeScale));
    }
    public static Coroutine SetCoroutine(this MonoBehaviour m, IEnumerator iEnumerator)
    {
        return m.StartCoroutine(iEnumerator);
    }

    /// <summary>延时执行一个方法，delayTime小于等于0时等待一帧后执行</summary> 
    static IEnumerator StartDelay(System.Action action, float delayTime, bool isIgnoreTimeScale = false)
    {
        if (isIgnoreTimeScale)
        {
            // Polls against unscaled time every frame, so it also finishes while Time.timeScale is
            // 0. With delayTime 0 or less, the action runs at once, without the one-frame wait of
            // the scaled path.
            float tempTime = Time.unscaledTime + delayTime;
            while (Time.unscaledTime < tempTime)
            {
                yield return null;
            }
        }
        else
        {
            if (delayTime <= 0)
            {
                yield return null;
            }
            else
            {
                // Scaled wait; while Time.timeScale is 0 it does not finish.
                yield return new WaitForSeconds(delayTime);
            }

        }
        if (action != null)
            action();

    }
    /// <summary>检测效率,执行Num次并输出耗时</summary>
    public static void SetCheckEfficiency(System.Action action, int Num)
    {
        // realtimeSinceStartup is used because it advances within a single frame, whereas
        // Time.time does not.
        float startTime = Time.realtimeSinceStartup;
        for (int i = 0; i < Num; i++)
        {
            action(); //得到的结果做测试用
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - startTime));
    }

    /// <summary>检测效率,执行10万次并输出耗时</summary>
    public static void SetCheckEfficiency(System.Action action)
    {
        float startTime = Time.realtimeSinceStartup;
        for (int i = 0; i < 100000; i++)
        {
            action(); //得到的结果做测试用
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - startTime));
    }

    /// <summary>num>1返回num加0到9的随机量，否则返回1</summary>
    public static int GetAddRandom(int num)
    {
        // For example, 5 gives 5 to 14, because the integer Random.Range excludes its upper bound;
        // 1, 0 and negative numbers give 1.
        return num > 1 ? num + Random.Range(0, 10) : 1;
    }

    /// <summary>角度转弧度 </summary>
	public static float GetAngleToRadian(float angle)
    {
        return angle * angleToRadianConstant;
    }

    /// <summary>弧度转角度 </summary>
    public static float GetRadianToAngle(float radian)
    {
        return radian / angleToRadianConstant;
    }

    /// <summary>绘制直线Gizmos</summary>
    public static void SetDrawGizmosStraight(Vector3[] wayPoints)
    {
        // Joins consecutive points; fewer than two points draws nothing.
        for (int i = 0; i < wayPoints.Length - 1; i++)
        {
            Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]);
        }
    }
    /// <summary>绘制曲线Gizmos</summary>
    public static void SetDrawGizmosCurved(Vector3[] waypoints)
    {
        // Repeating the first and last waypoint gives the end segments the outer control points a
        // Catmull-Rom segment needs, so the curve passes through every waypoint; at least two
        // waypoints are needed.
        Vector3[] path = new Vector3[waypoints.Length + 2]; //首尾各增加一个点的新数组

        waypoints.CopyTo(path, 1); //把waypoints数组复制到path数组
        path[0] = path[1]; // 修改path数组的第一个和最后一个添的点
        path[path.Length - 1] = path[path.Length - 2];
        //以上程序是为了把最外面的两个线段包含到曲线里了。因为一个曲线至少需要四个点才能开始控制。我们只有两个点。
        int vertexCount = path.Length * 10; //总需要的点数
        Vector3[] points = new Vector3[vertexCount + 1]; //增加一个主要是为了连接头尾两个点，如果没有增加的话就会中间断掉一截
        for (int i = 0; i <= vertexCount; i++)
        {
            float t = i / (float)vertexCount;
            var v = GetPointOnCurve(path, t); //调用插值方法
            points[i] = v; //把v赋予points数组
        }

        Vector3 orginPos = points[0]; //视窗上绘画线段
        for (int i = 1; i < points.Length; i++)
        {
            var v = points[i];
            Gizmos.DrawLine(v, orginPos);
            orginPos = v;

        }

    }
    //t值在0-1之间，返回曲线上t对应的插值点
    static Vector3 GetPointOnCurve(Vector3[] gizmoPoints, float t)
    {
        //曲线段的数量
        int index = gizmoPoints.Length - 3;
        //向下取整，确定t落在哪一段
        int fullParts = (int)Mathf.Floor(t * index);
        //限制为最后一段，保证后面取点不越界
        int i = index - 1;
        // index is the segment count, which is the number of waypoints minus one. t selects
        // segment floor(t*index), clamped so that t = 1 uses the last segment with linePos 1. For
        // example, with 4 waypoints index is 3, and t 0.5 gives segment 1 at linePos 0.5.
        if (i > fullParts)
        {
            i = fullParts;
        }
        //当前段内的插值位置
        float linePos = t * index - i;
        // pos1 and pos2 are the segment's ends; pos0 and pos3 only shape the tangents.
        Vector3 pos0 = gizmoPoints[i];//pos0
        Vector3 pos1 = gizmoPoints[i + 1];//第一个开始点
        Vector3 pos2 = gizmoPoints[i + 2];
        Vector3 pos3 = gizmoPoints[i + 3];//pos3
        //最终公式求点
        return .5f * ((-pos0 + 3 * pos1 - 3 * pos2 + pos3) * (linePos * linePos * linePos) + (2 * pos0 - 5 * pos1 + 4 * pos2 - pos3) * (linePos * linePos) + (-pos0 + pos2) * linePos + 2 * pos1);
    }
}
