/*
 * On enable, detaches the oil box to the scene root, keeping its world position, then calls its
 * SetMove.
 */
using UnityEngine;

public class SetOliBoxMove : MonoBehaviour
{
    public OilBox oilBox;


    void OnEnable()
    {
        oilBox.transform.SetParent(null);
        oilBox.SetMove();

    }
}
