/*
 * Runs the loading screen. OnEnable resets the bar and picks a random tip. StartLoadScene, run as
 * a coroutine by its callers, first fills the bar by 0.02 per frame as a fake phase. It then loads
 * the named scene asynchronously, stepping the bar toward the real progress, and finally closes
 * the panel through UIManager. The light marker follows the bar fill through updateParticleLoad,
 * using the start-to-end marker offset measured in Start.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 加载界面逻辑脚本
/// </summary>
public class PanelLoading : MonoBehaviour {
    public Text talk;
    /// <summary>
    /// 进度条的控件
    /// </summary>
    public Image progressImg;
    /// <summary>
    /// 进度数字显示
    /// </summary>
    public Text progressNum;

    public Transform lightTf;
    public Transform particle_load;
    public Transform particle_end;
    public string[] talks;
    System.Random ran = new System.Random();
    private Vector3 disPoint;
    private Vector3 initPoint;


    private bool isStartLoad;   //开始进度条
    private float ProgressShow; //显示进度条

    void OnEnable()
    {
        //重置进度条
        progressImg.fillAmount = 0;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
        // Next(0, 11) returns 0 to 10, so talks needs at least 11 entries.
        int strNum =ran.Next(0, 11);
        talk.text = "" + talks[strNum];
    }

    // Use this for initialization
    void Start () {
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        // Offset between the start and end markers; only its x component is used to slide the
        // light along the bar.
        disPoint = particle_end.localPosition - particle_load.localPosition;
    }

    /// <summary>
    /// 退出当前界面
    /// </summary>
    public void exitPanel()
    {
        UIManager.mInstance.CloseUI(EnumUIType.PanelLoading);
    }
    /// <summary>
    /// 开始加载场景
    /// </summary>
    public IEnumerator StartLoadScene(string sceneStr)
    {
        isStartLoad = false;
        ProgressShow = 0;
        // Fake phase: about 49 frames at 0.02 each bring ProgressShow to 0.98, which sets
        // isStartLoad and ends the loop.
        while (isStartLoad == false)
        {
            ShowDisprogressGress();
            yield return null;
        }

        float DisplayProgress = 0f;
        float ToProgress = 0f;
        yield return new WaitForEndOfFrame();
        AsyncOperation SceneAsyncOperation = SceneManager.LoadSceneAsync(sceneStr);//要跳转的场景
        while (!SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;
            // Displayed progress climbs 0.01 per frame and never jumps, so even a fast load takes
            // one frame per percent shown.
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progressImg.fillAmount = DisplayProgress;
                updateParticleLoad();
                progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
                yield return null;
            }
            yield return null;
        }
        ToProgress = 1;
        // Spends frames stepping DisplayProgress up to 1 without touching the bar, then the panel
        // closes.
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.02f;
            yield return null;
        }
        exitPanel();
    }

    private void ShowDisprogressGress() {
        if (isStartLoad == false)
        {
            ProgressShow += 0.02f;
            progressImg.fillAmount = ProgressShow;
            updateParticleLoad();
            progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
            if (ProgressShow >= 0.98f)
            {
                isStartLoad = true;
            }
        }
    }

        void updateParticleLoad()
    {
        // Example: with the end marker 600 units right of the start marker, a fill of 0.5 places
        // the light 300 units right of the start x.
        lightTf.SetLocalPositionX(particle_load.localPosition.x + disPoint.x * progressImg.fillAmount);
    }
}
