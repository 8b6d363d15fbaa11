using System;
using DG.Tweening;
using UnityEngine;

public class ShowSkillEffect : MonoBehaviour
{
    private Transform thisTF;
    public Spawn[] spawns;
    protected RoleBase roleBase;
    private float curFireTime;
    private RoleBase target;

    [Serializable]
    public class Spawn
    {
        public EffectNeedShow[] EffectNeedShows;
        public float delayTime;
        [NonSerialized]
        public float curDelayTime;
        public bool isOnGround;
        public Vector3 addPointLocalV3;
        public bool isChangeRotate;
        public CreatPoint startPoint;
    }

    public enum CreatPoint
    {
        Self,
        Target,
    }

    [Serializable]
    public class EffectNeedShow
    {
        public bool isAlreadCreatWithRoleBase;       
        [VisibilityWithBoolAttribute("isAlreadCreatWithRoleBase", false)]
        public GameObject Obj;
        [VisibilityWithBoolAttribute("isAlreadCreatWithRoleBase", true)]
        public Transform effectTF;
    }

    void Awake()
    {
        thisTF = transform;
        roleBase = GetComponentInParent<RoleBase>();
    }

    void OnEnable()
    {       
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].delayTime > 0f)
            {
                spawns[i].curDelayTime = spawns[i].delayTime;
            }
            else
            {
                SetSpawn(spawns, i);
            }
        }

        roleBase.SetObjInRole(gameObject);
    }

    void SetCheckDelaySpawn()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].curDelayTime > 0)
            {
                spawns[i].curDelayTime -= Time.deltaTime;
                if (spawns[i].curDelayTime <= 0)
                {
                    SetSpawn(spawns, i);
                }
            }
        }
    }

    void SetCheckSkilled()
    {
        curFireTime -= Time.deltaTime;
        if (curFireTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    void SetSpawn(Spawn[] spawns, int index)
    {
        Vector3 tempV3;
        if (spawns[index].startPoint == CreatPoint.Self)
        {
            tempV3 = roleBase.transform.position;
        }
        else
        {
            tempV3 = getTargetPosition();
        }

        RaycastHit hit;
        if (spawns[index].isOnGround && Physics.Raycast(tempV3, -Vector3.up, out hit, 100f, ConstData.GroundLayerMask))
        {
            tempV3 = hit.point;
        }
        tempV3 = tempV3 + roleBase.transform.TransformDirection(spawns[index].addPointLocalV3 * thisTF.lossyScale.x);

        for (int i = 0; i < spawns[index].EffectNeedShows.Length; i++)
        {
            if (spawns[index].EffectNeedShows[i].isAlreadCreatWithRoleBase)
            {
                spawns[index].EffectNeedShows[i].effectTF.gameObject.SetActive(true);
                roleBase.SetObjInRole(spawns[index].EffectNeedShows[i].effectTF.gameObject);
            }
            else
            {
                GameObject _obj = ResourcePool.Instance.Spawn(spawns[index].EffectNeedShows[i].Obj, tempV3, spawns[index].isChangeRotate ? Quaternion.Euler(roleBase.transform.eulerAngles) : Quaternion.identity).gameObject;             
            }
        }    
    }

    Vector3 getTargetPosition()
    {
        if ((roleBase.GetComponent<Player>() != null))
        {
            return Vector3.zero;
        }
        else
        {
            target = Player.instance;
            return target.curTransform.position;
        }
    }

    void Update()
    {
        SetCheckDelaySpawn();
    }
}
