/*
 * Walks a character along a waypoint list with an Inspector-assigned NavMeshAgent, making two
 * timed 12 s stops on each lap. move1 starts the walk after 3 s, and Update advances and wraps the
 * index. endWait decides which stop comes next: 3 arms the stop at index 4, 5 arms the stop at
 * index 6, and 0 blocks both while a stop runs. wayPoints needs at least seven entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ScriptedPatrol : MonoBehaviour
{
    public List<Transform> wayPoints;
    public NavMeshAgent agent;
    Animator Anim;
    public int m_CurrentWaypointIndex;
    /// <summary>
    /// Cycle: move1 sets 3; the stop at 4 sets 0, then 5; the stop at 6 sets 0, then 3. Wrapping to
    /// 0 leaves it unchanged, so after index 6 the next lap stops at 4.
    /// </summary>
    int endWait;
    bool isMove;

    void Start()
    {
        Anim = GetComponent<Animator>();
        StartCoroutine(move1());
    }

    void Update()
    {
        if (isMove)
        {
            if (agent.remainingDistance <= agent.stoppingDistance)
            {
                m_CurrentWaypointIndex = m_CurrentWaypointIndex + 1;
            }
            if (m_CurrentWaypointIndex == wayPoints.Count)
            {
                m_CurrentWaypointIndex = 0;
            }
            agent.SetDestination(wayPoints[m_CurrentWaypointIndex].position);
            if (m_CurrentWaypointIndex == 4 && endWait == 3)
            {
                StartCoroutine(move2());
            }
            if (m_CurrentWaypointIndex == 6 && endWait == 5)
            {
                StartCoroutine(move3());
            }

        }
    }
    #region fun
    IEnumerator move1()
    {

        yield return new WaitForSeconds(3f);
        isMove = true;
        agent.SetDestination(wayPoints[0].position);
        endWait = 3;
        Anim.SetTrigger("walk");
    }
    IEnumerator move2()
    {
        // Targeting its own position stops the agent, and isMove false keeps Update from changing
        // the target during the wait.
        agent.SetDestination(transform.position);
        isMove = false;
        endWait = 0;
        Anim.SetTrigger("idle");
        yield return new WaitForSeconds(12);
        agent.SetDestination(wayPoints[4].position);
        isMove = true;
        endWait = 5;
        Anim.SetTrigger("walk");
    }
    IEnumerator move3()
    {
        agent.SetDestination(transform.position);
        isMove = false;
        endWait = 0;
        Anim.SetTrigger("idle");
        yield return new WaitForSeconds(12);
        agent.SetDestination(wayPoints[6].position);
        isMove = true;
        endWait = 3;
        Anim.SetTrigger("walk");
    }

    #endregion

}
