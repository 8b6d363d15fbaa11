/*
 * Every frame, chooses the level image: levelSprites[0] when unlocked and not passed, [2] when
 * passed, [1] when locked. levelSprites therefore needs three entries.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {
    public bool isUnclock;
    public bool isPassLevel;
    public int part;
    public Sprite[] levelSprites;
    public string levelInfo;
    public Sprite gunSprite;
    public Sprite gunNameSprite;
    public GameObject line;
    public int gunLv2;
    public int gunLv1;

    void Update () {
        UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();
        if (isUnclock) {
            image.sprite = isPassLevel ? levelSprites[2] : levelSprites[0];
        } else {
            image.sprite = levelSprites[1];
        }
    }
}
