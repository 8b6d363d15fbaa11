/*
 * Path-point trigger for the player: when the player is due here, it is stopped at this point and
 * SetCameraBack is called with false. Camera trembling is then set from this spring, and any
 * non-empty event list is handed to the player.
 */
using DG.Tweening;
using UnityEngine;

public class SpringPlayer : Spring
{
    public EventProperty[] eventPropertys;
    public bool isCameraCanTrembling;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != ConstData.PlayerLayer)
        {
            return;
        }
        roleBase = other.GetComponent<RoleBase>();
        if (!isCanSetActive())
        {
            return;
        }
        SetPathPointActive(other.gameObject);

        Player.instance.SetCameraBack(false);
        CameraManager.instance.isCameraCanTrembling = isCameraCanTrembling;
        if (eventPropertys.Length > 0)
        {
            Player.instance.SetPlayerEvent(eventPropertys);
        }
    }


}
