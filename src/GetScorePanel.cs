/*
 * Slides a fresh kill-score banner onto this panel each time CreatKillScore is called. Awake
 * assigns the static instance that other code uses to reach the panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GetScorePanel : MonoBehaviour
{
    public static GetScorePanel instance = null;
    public GameObject getScorePanelPer;
    public GameObject headKill;
    public GameObject score;
    public Text headKillNum;
    public Text scoreText;
    private GameObject getScorePanel;

    private void Awake()
    { 
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Instantiates a new banner off to the left at x -700 and tweens it to -310 in 0.1 s. Only the
    /// newest copy is kept in getScorePanel.
    /// </summary>
    public void CreatKillScore()
    {
        getScorePanel = Instantiate(getScorePanelPer, transform);
        getScorePanel.SetActive(false);
        getScorePanel.transform.localPosition = new Vector3(-700, 138, 0);
        getScorePanel.transform.localScale = new Vector3(1, 1, 1);
        getScorePanel.SetActive(true);
        getScorePanel.transform.DOLocalMoveX(-310, 0.1f);
    }
}
