/*
 * Polls the particle system four times a second until it and its children have finished. It then
 * deactivates TargetObj, or this object when TargetObj is unset, or passes that object to
 * Pool.SetRecycleOrDestroy when isOnlyHide is false. Start launches the first poll, and isStarted
 * lets later OnEnable calls relaunch it when the object is reused.
 */
using UnityEngine;
using System.Collections;

/// <summary> 自动摧毁特效</summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleAutoDestroy : MonoBehaviour
{
    public GameObject TargetObj;
    public bool isOnlyHide;
    private ParticleSystem ThisParticleSystem;
    private bool isStarted;//OnEnble中的isAlive无法得到false值,所以用此变量来控制OnEnable中的协程启动

    void Awake()
    {
        ThisParticleSystem = this.GetComponent<ParticleSystem>();
    }

    void OnEnable()
    {
        // On the first enable this is false because Start has not run yet, and Start starts the
        // poll itself.
        if (isStarted)
        {
            StartCoroutine(CheckIfAlive());
        }

    }

    void Start()
    {
        isStarted = true;
        StartCoroutine(CheckIfAlive());
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            // Waiting before the first check gives a freshly enabled system time to report itself
            // alive.
            yield return checkCdWFS;
            if (!ThisParticleSystem.IsAlive(true))
            {
                if (isOnlyHide)
                {
                    if (TargetObj != null)
                    {
                        TargetObj.SetActive(false);
                    }
                    else
                    {
                        gameObject.SetActive(false);

                    }
                }
                else
                {
                    if (TargetObj != null)
                    {
                        Pool.SetRecycleOrDestroy(TargetObj);
                    }
                    else
                    {
                        Pool.SetRecycleOrDestroy(this.gameObject);

                    }
                }
                // Stops after one disposal; the next enable starts a new loop.
                break;

            }
        }
    }
    /// <summary>
    /// A single static wait object is shared by all instances, so no allocation is made per poll.
    /// </summary>
    static WaitForSeconds checkCdWFS = new WaitForSeconds(0.25f);
}
