/*
 * Serializable inspector data for level and enemy events. Each VisibilityWithEnum attribute names
 * a sibling enum field, a flag and enum values, tying the field's visibility to that field's
 * value.
 */
using UnityEngine;


[System.Serializable]
public class EventProperty
{
    public EventType eventType;

    [VisibilityWithEnum("eventType", true, (int)EventType.CameraRotate)]
    public Vector3 rotateGoal;

    [VisibilityWithEnum("eventType", true, (int)EventType.CameraRotate)]
    public float rotateTm;

    [VisibilityWithEnum("eventType", true, (int)EventType.CreatEnemy)]
    public EnemyCreat enemyCreatTf;
    [VisibilityWithEnum("eventType", false, (int)EventType.Stop)]
    public float nextTm;
    public EnemyCreat[] unlockEnemyCreats;
}

[System.Serializable]
public class EventEnemyProperty
{
    public EventEnemyType eventType;

    [VisibilityWithEnum("eventType", true, (int)EventEnemyType.ChangeState)]
    public EnemyState enemyState;

    /// <summary>
    /// This one depends on enemyState rather than eventType and lists two states, ComeInState and
    /// Relax.
    /// </summary>
    [VisibilityWithEnum("enemyState", true, (int)EnemyState.ComeInState,
        (int)EnemyState.Relax)]
    public int specialI;

    [VisibilityWithEnum("eventType", false, (int)EventEnemyType.Stop)]
    public float nextTm;

}

[System.Serializable]
public class EnemyTypeEvent
{

    public EnemyType enemyType;

    public EventEnemyProperty[] eventEnemyPropertys;
}
