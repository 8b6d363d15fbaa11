/*
 * In chapter 0, an enemy entering this trigger while teacherStep is 4 opens the second guide step.
 */
using UnityEngine;

public class TeachCollider : MonoBehaviour
{
    void OnTriggerEnter(Collider other )
    {
        if(DataManager.Instance.curSelectChapterI == 0 && other.gameObject.layer == ConstData.EnemyLayer && DataManager.Instance.teacherStep == 4)
        {
            DataManager.Instance.OpenGuide(GamePanel.instance.teachStep2);
        }
    }
}
