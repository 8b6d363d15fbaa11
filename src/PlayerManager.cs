/*
 * When the scene starts, the loading panel is replaced by the game panel and the player prefab is
 * spawned at the selected chapter's start point. While finding that point, getCreatPos shows only
 * the selected chapter's path and hides every other one.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public GameObject playerPre;

    public PlayerCreat[] playerCreats;

    public static PlayerManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InitPlayer();
    }

    public void InitPlayer()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GamePanel);
        // getCreatPos runs twice here, and both runs toggle the paths the same way.
        Instantiate(playerPre,getCreatPos().position,getCreatPos().rotation);
    }

    private Transform getCreatPos()
    {
        // The camera transform is the fallback when no entry matches; with several matches, the
        // last one wins.
        Transform pos = CameraManager.instance.cameraTf;
        for (int i = 0; i < playerCreats.Length; i++)
        {
            if(playerCreats[i].chapterI == DataManager.Instance.curSelectChapterI)
            {
                playerCreats[i].pathBase.gameObject.SetActive(true);
                pos = playerCreats[i].creatPoint;
            }
            else
            {
                playerCreats[i].pathBase.gameObject.SetActive(false);
            }
        }
        return pos;
    }
    /// <summary>
    /// Inspector row tying a chapter index to its path root and start point.
    /// </summary>
    [System.Serializable]
    public class PlayerCreat
    {
        public Transform pathBase;
        public Transform creatPoint;
        public int chapterI;
    }
}
