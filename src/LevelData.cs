using UnityEngine;


[System.Serializable]
public class EventProperty
{
    public EventType eventType;

    [VisibilityWithEnum("eventType", true, (int)EventType.EventRotate)]
    public Vector3 rotateGoal;

    [VisibilityWithEnum("eventType", true, (int)EventType.EventRotate)]
    public float rotateTm;

    [VisibilityWithEnum("eventType", true, (int)EventType.EventMinusBlood)]
    public EnemyCreat enemyCreatTf;
    [VisibilityWithEnum("eventType", false, (int)EventType.EventNone)]
    public float nextTm;
    public EnemyCreat[] unlockEnemyCreats;
}

public enum EventEnemyType
{
    EventNormal,
    EventChangeState,
    EventNone,
}

public enum EventType
{
    EventRotate,     //摄像机旋转
    EventCreatEnemy,
    EventMinusBlood,
    EventBoss,     //Boss出现
    EventNone,   //无操作
    EventEnemyBack,   //敌人回退

}

[System.Serializable]
public class EventEnemyProperty
{
    public EventEnemyType eventType;

    [VisibilityWithEnum("eventType", true, (int)EventEnemyType.EventChangeState)]
    public EnemyState enemyState;

    [VisibilityWithEnum("enemyState", true, (int)EnemyState.ComeInState,
        (int)EnemyState.Relax)]
    public int specialI;

    [VisibilityWithEnum("eventType", false, (int)EventEnemyType.EventNone)]
    public float nextTm;

}

[System.Serializable]
public class EnemyTypeEvent
{

    public EnemyType enemyType;

    public EventEnemyProperty[] eventEnemyPropertys;
}
