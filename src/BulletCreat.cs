/*
 * Fires a timed run of volleys, one per bulletCreatPropertys entry, once SetInit arms it. Each
 * volley casts shrapnelNum rays through random screen points around the gun's mouse position,
 * sorts each ray's hits by distance from the player and walks them until the pierce budget runs
 * out. Enemy hits are gathered per RoleBase in enemyDic across the whole volley and applied as one
 * AttackParam each. Scenery hits instead spawn tag-specific impact effects or damage oil boxes,
 * wooden boxes and scene items at once. Gun stats are read from CameraManager.instance.playerGun
 * at fire time.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletCreat : MonoBehaviour
{
    public bool isMoMei;
    [VisibilityWithBool("isMoMei", true)]
    public Transform maoMeiJiGuang;
    public bulletCreatProperty[] bulletCreatPropertys;

    /// <summary>
    /// Seconds left before the next volley; the entry just fired sets it from its nextTm.
    /// </summary>
    private float curIntervalTm;
    /// <summary>
    /// Index of the next entry to fire; it equals the array length once every volley is spent.
    /// </summary>
    private int curCreatI;
    private bool isShootAny;
    private bool isOver;
    private bool isCanShoot;
    private RoleBase roleBase;
    /// <summary>
    /// Per-volley tally of enemy hits keyed by the owning RoleBase, so several pellets or colliders
    /// on one enemy add up to a single attack. It is cleared at the start of each volley.
    /// </summary>
    private Dictionary<RoleBase, ShootObjInfo> enemyDic = new Dictionary<RoleBase, ShootObjInfo>();
    private class ShootObjInfo
    {
        public bool isHeadShoot;
        public Vector3 hitPoint;
        /// <summary>
        /// Damage of each separate hit; the number of entries becomes the hit count sent to the
        /// enemy.
        /// </summary>
        public List<float> hitCnts = new List<float>();
    }
    private AttackParam ap = new AttackParam();

    [System.Serializable]
    public class bulletCreatProperty
    {
        public Transform firePoint;

        public float nextTm;

        public Transform fireEffect;
    }

    /// <summary>
    /// Must be called to start a run, since isCanShoot starts false. The zero interval makes the
    /// first volley fire on the next Update.
    /// </summary>
    public void SetInit()
    {
        curCreatI = 0;

        curIntervalTm = 0;
        isOver = false;
        isCanShoot = true;
    }

    private void CreatBullet()
    {
        // The delay comes from the entry being fired, so nextTm is the wait after that volley, not
        // before it.
        curIntervalTm = bulletCreatPropertys[curCreatI].nextTm;

        SetBullet();
        
        curCreatI++;


        CameraManager.instance.playerGun.SetBulletNum(false, -1);
    }

    private void SetBullet()
    {
        enemyDic.Clear();

        Vector3 mousePos = CameraManager.instance.playerGun.curMousePos;
        float rangeNum = CameraManager.instance.playerGun.curGunProperty.gunData.damageRadius;
        for (int i = 0; i < CameraManager.instance.playerGun.curGunProperty.gunData.shrapnelNum; i++)
        {

            // Picks a screen point inside a square of plus or minus damageRadius pixels around the
            // cursor, keeping the mouse z. Example: cursor (400,300) with radius 20 gives x in 380
            // to 420 and y in 280 to 320.
            Vector3 v3 = new Vector3(Random.Range(mousePos.x - rangeNum, mousePos.x + rangeNum), Random.Range(mousePos.y - rangeNum, mousePos.y + rangeNum), mousePos.z);

            Ray ray = CameraManager.instance.cameraTf.GetComponentInChildren<Camera>().ScreenPointToRay(v3);
            // Casts up to 1000 units and ignores the player and trigger layers. RaycastAll returns
            // hits in no set order, hence the sort that follows.
            RaycastHit[] hits = Physics.RaycastAll(ray, 1000, ~(ConstData.PlayerLayerMask | ConstData.TriggerLayerMask));
            BubbleSort(hits);
            // Since hits are sorted nearest first, keeping only the first hit per transform keeps
            // the nearest contact on each object.
            List<RaycastHit> hitList = new List<RaycastHit>();
            for (int j = 0; j < hits.Length; j++)
            {
                if (!isHaveSameTransform(hitList, hits[j].transform))
                {
                    hitList.Add(hits[j]);
                }
            }
            if (hitList.Count > 0)
            {
                // Pierce budget: each enemy hit spends one, and any non-enemy hit is applied and
                // then ends the ray. Example: throughNum 1 hits enemies A and B (1 to 0 to -1) and
                // stops before a third; a wall in front stops everything behind it.
                int curThroughNum = CameraManager.instance.playerGun.curGunProperty.gunData.throughNum;
                for (int j = 0; j < hitList.Count; j++)
                {
                    if (curThroughNum >= 0)
                    {
                        SetAttackToObj(hitList[j].collider.gameObject, hitList[j]);
                        if (hitList[j].collider.gameObject.layer == ConstData.EnemyLayer)
                        {
                            curThroughNum--;
                        }
                        else
                        {
                            curThroughNum = -1;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        //E   设置敌人损伤
        SetAttackToEnemy();

        //显示开枪特效
        if (bulletCreatPropertys[curCreatI].fireEffect != null && !isMoMei)
        {
            // curCreatI has not yet been advanced here, so the effect belongs to the entry being
            // fired. It is skipped when isMoMei is set.
            bulletCreatPropertys[curCreatI].fireEffect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sorts hits in place by distance from the player's current position, nearest first. Each pass
    /// moves the nearest remaining hit down to index i, and the loop stops early once a pass makes
    /// no swap.
    /// </summary>
    public void BubbleSort(RaycastHit[] hits)
    {
        for (int i = 0; i < hits.Length; i++)
        {
            bool isSwapped = false;
            for (int j = hits.Length - 2; j >= i; j--)
            {
                if (Vector3.Distance(hits[j + 1].point, Player.instance.curTransform.position) < Vector3.Distance(hits[j].point, Player.instance.curTransform.position))
                {
                    RaycastHit temp = hits[j + 1];
                    hits[j + 1] = hits[j];
                    hits[j] = temp;
                    isSwapped = true;
                }
            }
            if (!isSwapped)
            {
                break;
            }
        }
    }

    private void SetAttackToObj(GameObject obj, RaycastHit hit)
    {
        // Enemy colliders may sit on a child of the RoleBase, so the component is looked up on the
        // collider's object first and then among its parents.
        if (obj.layer == ConstData.EnemyLayer)
        {
            if (obj.GetComponent<RoleBase>() != null)
            {
                roleBase = obj.GetComponent<RoleBase>();
            }
            else
            {
                roleBase = obj.GetComponentInParent<RoleBase>();
            }

            if (enemyDic.ContainsKey(roleBase))
            {
                // Head hits deal headDamage times damage, others plain damage. Example: damage 10
                // and headDamage 2 give 20 for a head hit.
                if (obj.CompareTag(ConstData.HeadTag))
                {
                    enemyDic[roleBase].hitCnts.Add(CameraManager.instance.playerGun.curGunProperty.gunData.headDamage * CameraManager.instance.playerGun.curGunProperty.gunData.damage);
                }
                else
                {
                    enemyDic[roleBase].hitCnts.Add(CameraManager.instance.playerGun.curGunProperty.gunData.damage);
                }

                // Until a head hit is recorded, each later hit replaces the hit point and may set
                // the flag; after that both stay fixed. Example: a body hit then a head hit leaves
                // isHeadShoot true at the head hit's point.
                if (!enemyDic[roleBase].isHeadShoot)
                {
                    enemyDic[roleBase].isHeadShoot = obj.CompareTag(ConstData.HeadTag);
                    enemyDic[roleBase].hitPoint = hit.point;
                }
            }
            else
            {
                ShootObjInfo osi = new ShootObjInfo();

                if (obj.CompareTag(ConstData.HeadTag))
                {
                    osi.hitCnts.Add(CameraManager.instance.playerGun.curGunProperty.gunData.headDamage * CameraManager.instance.playerGun.curGunProperty.gunData.damage);
                }
                else
                {

                    osi.hitCnts.Add(CameraManager.instance.playerGun.curGunProperty.gunData.damage);
                }

                osi.isHeadShoot = obj.CompareTag(ConstData.HeadTag);
                osi.hitPoint = hit.point;

                enemyDic.Add(roleBase, osi);
            }
        }
        else if (obj.layer == ConstData.GroundLayer)
        {
            //A   地面上的弹孔特效
            if (obj.CompareTag(ConstData.GroundTag))
            {
                Transform bulletHoleEffectTF = ResourcePool.Instance.Spawn(GameManager.instance.bulletHoleEffect, hit.point, Quaternion.identity);
                // Looking toward the hit point plus the normal turns the spawned effect's forward
                // axis out of the surface; the same pattern is used for each impact effect below.
                bulletHoleEffectTF.LookAt(hit.point + hit.normal);
            }
            //B   油桶
            else if (obj.CompareTag(ConstData.OilBoxTag))
            {
                // The OilBox is looked for among parents first, then on the collider's own object.
                if (obj.GetComponentInParent<OilBox>() != null)
                {
                    obj.GetComponentInParent<OilBox>().ReceiveAttack(CameraManager.instance.playerGun.curGunProperty.gunData.damage);
                }
                else if (obj.GetComponent<OilBox>() != null)
                {
                    obj.GetComponent<OilBox>().ReceiveAttack(CameraManager.instance.playerGun.curGunProperty.gunData.damage);
                }
            }
            //C   铁
            else if (obj.CompareTag(ConstData.IronTag))
            {
                Transform ironHitEffectTF = ResourcePool.Instance.Spawn(GameManager.instance.ironHitEffect, hit.point, Quaternion.identity);
                ironHitEffectTF.LookAt(hit.point + hit.normal);
            }
            //D   木桶
            else if (obj.CompareTag(ConstData.BarrelTag))
            {
                Transform barrelHitEffectTF = ResourcePool.Instance.Spawn(GameManager.instance.barrelHitEffect, hit.point, Quaternion.identity);
                barrelHitEffectTF.LookAt(hit.point + hit.normal);

                // RaycastHit.transform is the rigidbody's transform when the collider has one, so
                // the WoodenBox is looked up there rather than on the collider's object.
                if (hit.transform.GetComponent<WoodenBox>() != null)
                {
                    hit.transform.GetComponent<WoodenBox>().SetDead();
                }
            }
            //E   书
            else if (obj.CompareTag(ConstData.BookTag))
            {
                Transform bookHitEffectTF = ResourcePool.Instance.Spawn(GameManager.instance.bookHitEffect, hit.point, Quaternion.identity);
                bookHitEffectTF.LookAt(hit.point + hit.normal);
            }
            //F   玻璃
            else if (obj.CompareTag(ConstData.GlassTag) || obj.CompareTag(ConstData.BoLiTag))
            {
                // Glass reuses the ground bullet-hole effect.
                Transform glassHitEffectTF = ResourcePool.Instance.Spawn(GameManager.instance.bulletHoleEffect, hit.point, Quaternion.identity);
                glassHitEffectTF.LookAt(hit.point + hit.normal);
            }
            else if (obj.CompareTag(ConstData.SceneItemTag))
            {
                if (hit.transform.GetComponent<SceneItem>() != null)
                {
                    hit.transform.GetComponent<SceneItem>().SetDead();
                }
            }
        }
    }

    private void SetAttackToEnemy()
    {
        if (enemyDic.Count <= 0)
        {
            return;
        }

        foreach (RoleBase rb in enemyDic.Keys)
        {
            // A fresh AttackParam per enemy keeps one enemy's summed damage out of the next.
            ap = new AttackParam();
            ap.gunI = CameraManager.instance.playerGun.curGunI;
            ap.hitPoint = enemyDic[rb].hitPoint;
            ap.isHeadShoot = enemyDic[rb].isHeadShoot;
            ap.hitCnt = enemyDic[rb].hitCnts.Count;
            ap.shieldDamage = CameraManager.instance.playerGun.curGunProperty.gunData.shieldDamage;

            // Adds every recorded hit onto damage. Example: two body hits of 10 and one head hit
            // of 20 give hitCnt 3 and add 40.
            for (int i = 0; i < ap.hitCnt; i++)
            {
                ap.damage += enemyDic[rb].hitCnts[i];
            }

            rb.ReceiveAttack(ap);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only between SetInit and the end of the run. After the last volley's interval
        // elapses, the next tick finds no entry left and closes the run, so SetInit is needed to
        // fire again. Example: nextTm 0.1 then 0.2 fires at once, again 0.1 s later, and ends 0.2
        // s after that.
        if (!isOver && isCanShoot)
        {
            if (curIntervalTm <= 0)
            {
                if (curCreatI < bulletCreatPropertys.Length)
                {
                    CreatBullet();
                }
                else
                {
                    isOver = true;
                    isCanShoot = false;
                }
            }
            else
            {
                curIntervalTm -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Linear search by transform; returns false for an empty list.
    /// </summary>
    bool isHaveSameTransform(List<RaycastHit> list, Transform tf)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].transform == tf)
            {
                return true;
            }
        }

        return false;
    }
}
