/*
 * Shows the player's level every frame, the stored total and current experience once at start, and
 * an experience bar scaled to a 260-unit full width.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowRoleLV : MonoBehaviour
{
    public GameObject ExpStrip; //经验条
    public Text lv; //等级

    public Text totalExp; //总经验
    public float totalExpNum = 0;

    public Text nowExp;//当前经验
    public float nowExpNum;

    float ExpLength = 0;//经验条长度


    private void Start()
    {

        totalExp.text = string.Empty + PlayerPrefs.GetInt("TotalExp");
        nowExp.text = string.Empty + PlayerPrefs.GetInt("NowExp");

        // Uses the nowExpNum and totalExpNum fields, not the PlayerPrefs values shown in the
        // texts; for example, 50 of 100 gives a 130-wide bar.
        ExpLength = 260.0f * nowExpNum / totalExpNum;

        SetExpStripLenght();
    }


    // Update is called once per frame
    void Update ()
    {
        lv.text = string.Empty + DataManager.Instance._savePlayers.level + string.Empty;
    }

    public void SetExpStripLenght()
    {
        ExpStrip.GetComponent<RectTransform>().sizeDelta = new Vector2(ExpLength, 8);
    }
}
