/*
 * Counts down a lifetime after each enable and then hides the object. It either deactivates it at
 * once, or fades its Image to transparent over destroyTime (optionally moving it to local Y moveY)
 * and deactivates it after a fixed 0.7-second wait.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class AutoHide : MonoBehaviour
{
    public float life;
    private float curLife;
    public bool isHide;
    public bool isMove = false;
    public float moveY;
    public float destroyTime;

    void OnEnable()
    {
        curLife = life;
        // Restores a fully opaque white colour, so a fade left over from an earlier use does not
        // carry into this one.
        if (this.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
        {
            this.gameObject.GetComponent<UnityEngine.UI.Image>().color=new Color(1,1,1,1);
        }
    }

    void OnDisable()
    {
      
        
    }
    void Update()
    {
        // At normal time scale the countdown uses scaled time. At any other scale, including 0, it
        // uses unscaled time, so the object still hides while the game is slowed or paused.
        if (Time.timeScale == 1)
        {
            this.curLife -= Time.deltaTime;
        }
        else
        {

            curLife -= Time.unscaledDeltaTime;
        }
        if (this.curLife < 0)
        {
            if (!isHide)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                // The fading branch needs an Image component on this object.
                this.gameObject.GetComponent<UnityEngine.UI.Image>().DOFade(0, destroyTime).SetAutoKill(true);
                if (isMove)
                {
                    this.gameObject.transform.DOLocalMoveY(moveY, destroyTime);
                }
                StartCoroutine(WaitForTime());
                // Pushes the countdown out of reach so the fade, the move and the coroutine start
                // only once per enable.
                curLife = float.MaxValue;
            }
        }
    }


    IEnumerator WaitForTime()
    {
        yield return new WaitForSeconds(0.7f);
        this.gameObject.SetActive(false);
    }
}
