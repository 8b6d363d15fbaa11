/*
 * Skill-clip behaviour: on entry it marks the Enemy as in Skill and shows the skill object at
 * curSkillI. When the clip ends it hides that object again. The enemy then idles if it is at the
 * last path point of its spring, or walks on to the next point.
 */
using UnityEngine;

public class AnimationEnemySkill : StateMachineBehaviour
{
    private Enemy curEnemy;
    private NormalSkill curSkill;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.Skill;

        // When Skills is non-empty, curSkillI must be a valid index into it. A null entry shows no
        // object for this entry.
        if(curEnemy.Skills.Length > 0 && curEnemy.Skills[curEnemy.curSkillI] != null)
        {
            curSkill = curEnemy.Skills[curEnemy.curSkillI];
            curSkill.gameObject.SetActive(true);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1 && curEnemy.curState == EnemyState.Skill)
        {
            if (curSkill != null && curSkill.gameObject.activeSelf)
            {
                curSkill.gameObject.SetActive(false);
            }
            // The current point is compared with the last index of the path, so with 5 path points
            // the enemy stops at index 4.
            if (curEnemy.curStayPathPoint == curEnemy.curSpring.springPath.pathPointTFs.Length - 1)//到尽头了
            {
                curEnemy.ChangerEnemyState(EnemyState.Idle);
            }
            else//走到下一个
            {
                curEnemy.ChangerEnemyState(EnemyState.Walk);
                curEnemy.SetEnemyMoveToNextPoint();
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
