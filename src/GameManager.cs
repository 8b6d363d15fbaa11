/*
 * Persistent singleton holding game-wide settings and effect prefabs. On start it initialises the
 * resource pool, closes the loading panel, opens the main panel and records it in DataManager's
 * list of open panels, then starts the UI background music.
 */
using DG.Tweening;
using UnityEngine;

public class GameManager : MonoBehaviour
{
   
    public static GameManager instance;
    public int maxEnemyCount;//创建的最大敌人数量
    public GameState gamestate;
    public Pool UIPool;
    public GameObject[] playerGunPre;
    public GameObject oilBoxDestroyEffect;
    public GameObject bulletHoleEffect;
    public GameObject barrelHitEffect;
    public GameObject ironHitEffect;
    public GameObject bookHitEffect;
    public GameObject glassHitEffect;
    public GameObject bloodEffect;
    public GameObject headbloodEffect;
    public GameObject hpAddEffect;//玩家加血特效

    private void Awake()
    {
        instance = this;
        // Kept across scene loads, so the instance set in Awake stays valid.
        DontDestroyOnLoad(this.gameObject);
    }
    private void Start()
    {
        // The pool is set up before any panel is opened.
        ResourcePool.Instance.init();//资源池初始化

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
        DataManager.Instance.uiPanels.Add(EnumUIType.PanelMain);
        
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI);

    }
}
