/*
 * Explosive box. A moving box flies in an arc toward the camera with DOTween and explodes on
 * arrival; any box explodes when hit. Exploding hides it, plays the effect, sound and camera
 * shake, then deals damage: a moving box kills its parent Enemy if it has one, or else hurts the
 * player when close enough; a static box detonates its related boxes; and every living enemy
 * within damageRadius takes lethal damage.
 */
using DG.Tweening;
using UnityEngine;

public class OilBox : MonoBehaviour
{
    public GameObject DeadEffect;

    Transform MyTF;
    Vector3 tarPos;
    [VisibilityWithBool("isMoveOilBox", true)]
    public float MoveTm;
    [VisibilityWithBool("isMoveOilBox", true)]
    public float MoveDistanceY;
    float DistanceToTarget;
    public bool isMoveOilBox = false;
    [VisibilityWithBool("isMoveOilBox", true)]
    public Transform rotateTf;
    public float damageRadius;
    private bool isMove = true;
    /// <summary>
    /// Reused for every hit; each use overwrites all three fields first.
    /// </summary>
    private AttackParam ap = new AttackParam();
    [System.NonSerialized]
    public bool isDead;
    public OilBox[] relationOilBox;   //与此油箱相关的油箱，当播放爆炸动画，会给场景中与此油箱相关的油箱扣血
    void Awake()
    {
        MyTF = transform;
    }
    void OnEnable()
    {
        isDead = false;
    }
    /// <summary>
    /// Rises MoveDistanceY in the first half of MoveTm and falls to the target height in the second
    /// half, while X and Z move linearly over the whole time. Example: MoveTm=2 gives a 1 second
    /// rise and a 1 second fall. The explosion starts when the Z move completes.
    /// </summary>
    void PathMove()
    {
        MyTF.DOMoveY(MyTF.position.y + MoveDistanceY, MoveTm / 2).SetEase(Ease.InQuad).OnComplete(() =>
        {
            MyTF.DOMoveY(tarPos.y, MoveTm / 2).SetEase(Ease.OutQuad);
        });
        MyTF.DOMoveX(tarPos.x, MoveTm).SetEase(Ease.Linear);
        MyTF.DOMoveZ(tarPos.z, MoveTm).SetEase(Ease.Linear).OnComplete(() =>
        {
            SetDamageToRole();
        });
    }

    public void SetMove()
    {
        isMove = true;
        // The target is the camera position at this moment; later camera movement is not followed.
        tarPos = CameraManager.instance.cameraTf.position;
        DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);
        // rotateTf must carry a DoRotate component.
        rotateTf.GetComponent<DoRotate>().enabled = true;
        PathMove();
    }

    /// <summary>
    /// isDead is set before related boxes are hit, so a related box that points back to this one
    /// returns at once from ReceiveAttack instead of detonating it again.
    /// </summary>
    void SetDamageToRole()
    {
        SetDead();
        isDead = true;
        if(isMoveOilBox)
        {
            if (GetComponentInParent<Enemy>() != null)
            {
                if (!GetComponentInParent<Enemy>().isDead)
                {
                    ap.damage = int.MaxValue;
                    ap.isHeadShoot = false;
                    ap.hitPoint = Vector3.zero;
                    GetComponentInParent<Enemy>().ReceiveAttack(ap);
                }
            }
            else if (Vector3.Distance(MyTF.position, CameraManager.instance.cameraTf.position) <= damageRadius)
            {
                // Away from an enemy, the box deals 1 damage to the player, and only when it ends
                // within damageRadius of the camera.
                ap.damage = 1;
                ap.isHeadShoot = false;
                ap.hitPoint = Vector3.zero;
                Player.instance.ReceiveAttack(ap);
            }
        }
        else
        {
            for(int i = 0; i < relationOilBox.Length; i++)
            {
                relationOilBox[i].ReceiveAttack(int.MaxValue);
            }
        }
        

        // Hits only enemies still alive and within damageRadius of the box's final position.
        for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
        {
            ap.damage = int.MaxValue;
            ap.isHeadShoot = false;
            ap.hitPoint = Vector3.zero;
            if (LevelManager.instance.LevelEnemys[i].isDead == false && Vector3.Distance(LevelManager.instance.LevelEnemys[i].curTransform.position, MyTF.position) <= damageRadius)
            {
                LevelManager.instance.LevelEnemys[i].ReceiveAttack(ap);
            }
        }
        


    }

    /// <summary>
    /// The damage amount is ignored: any hit detonates a box that has not exploded yet.
    /// </summary>
    public void ReceiveAttack(int damage)
    {
        if (isDead) { return; }
        SetDamageToRole();
    }

    void SetDead()
    {
        // Kills running tweens without completing them, so a box shot mid-flight does not run the
        // Z move's completion and explode a second time.
        MyTF.DOKill(false);
        gameObject.SetActive(false);
        ResourcePool.Instance.Spawn(DeadEffect, MyTF.position, Quaternion.identity);
        SoundManager.self.SetEffectAC(SoundManager.self.oilBoxDeadAudioClip);
        CameraManager.instance.CameraShake(0.04f,0.035f,0.05f,0.02f);

    }
}
