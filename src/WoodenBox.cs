/*
 * Breakable box. When broken it spawns a pooled Gold or Hp pickup, sets that pickup's amount
 * through its SceneItem, spawns the destruction object and hides itself. The pickup prefabs must
 * carry a SceneItem component.
 */
using UnityEngine;

public class WoodenBox : MonoBehaviour
{
    public SceneItemType curType;
    [VisibilityWithEnum("curType", true, (int)SceneItemType.Gold)]
    public int goldCnt;
    [VisibilityWithEnum("curType", true, (int)SceneItemType.Gold)]
    public GameObject goldAddObj;
    [VisibilityWithEnum("curType", true, (int)SceneItemType.Hp)]
    public int hpAdd;
    [VisibilityWithEnum("curType", true, (int)SceneItemType.Hp)]
    public GameObject hpAddObj;
    public GameObject destroyObj;


    Transform curTransform;
    void Awake()
    {
        curTransform = transform;
    }

    /// <summary>
    /// Types other than Gold and Hp spawn no pickup, only the destruction object.
    /// </summary>
    public void SetDead()
    {
        if(curType == SceneItemType.Gold)
        {
            Transform goldAddTransform = ResourcePool.Instance.Spawn(goldAddObj, curTransform.position, curTransform.rotation);
            goldAddTransform.GetComponent<SceneItem>().SetInit(curType, goldCnt);
        }
        else if(curType == SceneItemType.Hp)
        {
            Transform hpAddTransform = ResourcePool.Instance.Spawn(hpAddObj, curTransform.position, curTransform.rotation);
            hpAddTransform.GetComponent<SceneItem>().SetInit(curType, hpAdd);
        }
        ResourcePool.Instance.Spawn(destroyObj, curTransform.position, curTransform.rotation);
        gameObject.SetActive(false);
    }
}
