/*
 * Path-point trigger for enemies: an enemy-layer collider carrying a RoleBase that is due here is
 * stopped at this point. It is then given the first event set whose type is AllEnemy or matches
 * its own monster type.
 */
using UnityEngine;

public class SpringEnemy : Spring
{
    public EnemyTypeEvent[] eventTypes;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != ConstData.EnemyLayer || other.GetComponent<RoleBase>() == null)
        {
            return;
        }

        roleBase = other.GetComponent<RoleBase>();
        if(!isCanSetActive())
        {
            return;
        }
        SetPathPointActive(other.gameObject);

        if (eventTypes.Length > 0)
        {
            Enemy enemy = roleBase as Enemy;
            for (int i = 0; i < eventTypes.Length; i++)
            {
                // The break applies only the first matching entry, so the order of eventTypes
                // matters.
                if(eventTypes[i].enemyType == EnemyType.AllEnemy || eventTypes[i].enemyType == enemy.monsterType)
                {
                    enemy.SetEnemyEvent(eventTypes[i].eventEnemyPropertys);
                    break;
                }
            }
            
        }
    }
}
