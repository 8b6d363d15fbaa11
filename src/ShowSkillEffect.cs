/*
 * Spawns skill effects for the RoleBase above it. Each time the object is enabled, every entry in
 * spawns fires, either at once or after its delayTime. Update only counts down the pending delays.
 * SetSpawn picks the caster or player position, optionally drops it to the ground and offsets it
 * in the caster's local space. It then spawns pooled prefabs or activates pre-built effect
 * objects. This component's object and each pre-built effect are passed to RoleBase.SetObjInRole.
 */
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
        /// <summary>
        /// Countdown copied from delayTime on each enable; a value of zero or below means nothing
        /// is pending.
        /// </summary>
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
        /// <summary>
        /// When true, effectTF is an existing object that is simply activated; otherwise Obj is a
        /// prefab spawned through ResourcePool at the computed position.
        /// </summary>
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
                // Entries with no delay fire in the else branch during OnEnable itself.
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
                // Each delayed entry fires once per enable, on the frame its countdown crosses
                // zero.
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
        Vector3 spawnPos;
        if (spawns[index].startPoint == CreatPoint.Self)
        {
            spawnPos = roleBase.transform.position;
        }
        else
        {
            spawnPos = getTargetPosition();
        }

        RaycastHit hit;
        // Casts straight down up to 100 units against the ground layer; if nothing is hit, the
        // original height is kept.
        if (spawns[index].isOnGround && Physics.Raycast(spawnPos, -Vector3.up, out hit, 100f, ConstData.GroundLayerMask))
        {
            spawnPos = hit.point;
        }
        // The offset is scaled by this object's x scale and turned by the caster's rotation:
        // addPointLocalV3 (0,0,2) at scale 0.5 gives 1 unit along the caster's forward.
        spawnPos = spawnPos + roleBase.transform.TransformDirection(spawns[index].addPointLocalV3 * thisTF.lossyScale.x);

        for (int i = 0; i < spawns[index].EffectNeedShows.Length; i++)
        {
            if (spawns[index].EffectNeedShows[i].isAlreadCreatWithRoleBase)
            {
                spawns[index].EffectNeedShows[i].effectTF.gameObject.SetActive(true);
                roleBase.SetObjInRole(spawns[index].EffectNeedShows[i].effectTF.gameObject);
            }
            else
            {
                // With isChangeRotate the effect takes the caster's rotation; otherwise it uses
                // world identity.
                ResourcePool.Instance.Spawn(spawns[index].EffectNeedShows[i].Obj, spawnPos, spawns[index].isChangeRotate ? Quaternion.Euler(roleBase.transform.eulerAngles) : Quaternion.identity);             
            }
        }    
    }

    Vector3 getTargetPosition()
    {
        // When the caster is the player, the target point is the world origin; for any other
        // caster it is the player's position.
        if (roleBase.GetComponent<Player>() != null)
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
