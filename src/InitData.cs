/*
 * Publishes itself as self on Awake and, when isClearData is set, erases all PlayerPrefs.
 */
using UnityEngine;

public class InitData : MonoBehaviour
{

    public static InitData self;

    public bool isClearData;

    public bool isUnclockEveryLeve;

    public bool isNeedGuide;

    private void Awake()
    {
        self = this;
        if (isClearData)
        {
            PlayerPrefs.DeleteAll();
        }
    }
}
