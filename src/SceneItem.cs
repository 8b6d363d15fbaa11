/*
 * Pickup spawned by a broken box: it stores its type and amount through SetInit, and SetDead
 * either heals the player or adds gold and saves the total, then hides itself. Other types are
 * only hidden.
 */
using UnityEngine;

public class SceneItem : MonoBehaviour
{
    public SceneItemType curType;
    public BoxCollider curBoxCollider;
    Transform curTransform;

    public int cntAdd;
    void Awake() 
    {
        curTransform = transform;
        curBoxCollider = GetComponent<BoxCollider>();
    }

    public void SetInit(SceneItemType type , int add)
    {
        cntAdd = add;
        curType = type;
    }

    /// <summary>
    /// Types other than Hp and Gold only hide the item.
    /// </summary>
    public void SetDead()
    {
        if(curType == SceneItemType.Hp)
        {
            Player.instance.AddHp(cntAdd);
        }
        else if(  curType == SceneItemType.Gold)
        {
            DataManager.Instance.goldNum += cntAdd;
            DataManager.Instance.SetGoleNum(DataManager.Instance.goldNum);
        }
        gameObject.SetActive(false);
    }
}
