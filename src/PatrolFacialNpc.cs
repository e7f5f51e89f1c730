/*
 * Patrols an NPC around a waypoint loop with a NavMeshAgent and blinks it by swapping materials.
 * move1 checks every 20 s until talk is 1 and _player.nagiIsTalking is false, then starts the
 * walk. Update then steers toward the current waypoint each frame. endWait makes it stop once per
 * lap at index 4 through move2, which resumes only if the player is not talking. faceIdle and
 * faceTalk change the blink pattern and fire the matching animator trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PatrolFacialNpc : MonoBehaviour
{
    public List<Transform> wayPoints;
    NavMeshAgent agent;
    Animator Anim;
    /// <summary>
    /// Index into wayPoints of the current target; Update advances it and wraps it to 0.
    /// </summary>
    public int m_CurrentWaypointIndex;
    /// <summary>
    /// 4 means the index-4 pause is still due; 0 means it is underway or done for this lap.
    /// </summary>
    int endWait;
    public bool isMove;

    public Material[] material;
    public int x;
    public Renderer rend;
    public int face;
    public int talk;
    public player _player;
    public int timer;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        Anim = GetComponent<Animator>();
        StartCoroutine(move1());

        x = 0;
        rend = rend.GetComponent<Renderer>();
        rend.enabled = true;
        rend.sharedMaterial = material[x];
        face = 1;
        // Started by name so faceIdle and faceTalk can stop it with StopCoroutine("faceCheck").
        StartCoroutine("faceCheck");
        StartCoroutine(timerCount());
    }

    void Update()
    {
        // The index advances inside the stopping distance; past the last waypoint it wraps to 0,
        // and at least 5 waypoints are needed.
        if (isMove)
        {
            if (agent.remainingDistance <= agent.stoppingDistance)
            {
                // Example with 6 waypoints: it visits 1 to 4, stops at 4, goes on to 5, then wraps
                // to 0, which sets endWait back to 4 so the next lap stops at 4 again.
                m_CurrentWaypointIndex = m_CurrentWaypointIndex + 1;
            }
            if (m_CurrentWaypointIndex == wayPoints.Count)
            {
                m_CurrentWaypointIndex = 0;
                endWait = 4;
            }
            agent.SetDestination(wayPoints[m_CurrentWaypointIndex].position);
            // move2 clears endWait before its first yield, so this fires only once per lap even
            // though Update runs every frame.
            if (m_CurrentWaypointIndex == 4 && endWait == 4)
            {
                StartCoroutine(move2());
            }

        }
    }
    public void faceIdle()
    {
        face = 1;
        StopCoroutine("faceCheck");
        StartCoroutine("faceCheck");
        Anim.SetTrigger("idle");
    }
    public void faceTalk()
    {
        face = 2;
        StopCoroutine("faceCheck");
        StartCoroutine("faceCheck");
        Anim.SetTrigger("talk");
    }

    #region fun
    IEnumerator move1()
    {

        yield return new WaitForSeconds(20);
        
        // Not ready: the check runs again after another 20 s, so the NPC can wait any number of
        // rounds.
        if (talk == 1 && _player.nagiIsTalking==false)
        {
            isMove = true;
            agent.SetDestination(wayPoints[0].position);
            // Arms the first lap's stop at index 4.
            endWait = 4;
            Anim.SetTrigger("walk");
        }
        else
        {
            StartCoroutine(move1());
        }
    }
    IEnumerator move2()
    {

        // Targeting its own position halts the agent while Update is not steering.
        agent.SetDestination(transform.position);
        isMove = false;
        endWait = 0;
        Anim.SetTrigger("idle");
        yield return new WaitForSeconds(10);
        // If the player is talking at this moment, isMove stays false and Update no longer moves
        // the NPC.
        if (_player.nagiIsTalking == false)
        {
            // The index is still 4 with endWait at 0, so the NPC heads to waypoint 4 and moves on
            // without stopping again.
            agent.SetDestination(wayPoints[4].position);
            isMove = true;
            Anim.SetTrigger("walk");

        }
    }


    /// <summary>
    /// Same face loop as the other NPCs: idle shows material 0 for 2 s and material 2 for 0.2 s.
    /// Talking alternates 0 and 1 and adds material 2 once timer reaches 4, then resets it.
    /// </summary>
    IEnumerator faceCheck()
    {
        if (face == 1)
        {
            x = 0; rend.sharedMaterial = material[x]; yield return new WaitForSeconds(2f);
            x = 2; rend.sharedMaterial = material[x]; yield return new WaitForSeconds(0.2f);
            StartCoroutine("faceCheck");
        }
        if (face == 2)
        {
            x = 0; rend.sharedMaterial = material[x]; yield return new WaitForSeconds(0.2f);
            x = 1; rend.sharedMaterial = material[x]; yield return new WaitForSeconds(0.2f);
            if (timer >= 4)
            {
                timer = 0;
                x = 2; rend.sharedMaterial = material[x]; yield return new WaitForSeconds(0.2f);
                StartCoroutine("faceCheck");
            }
            else
            {
                StartCoroutine("faceCheck");
            }

        }
    }
    /// <summary>
    /// Adds one to timer each second by restarting itself.
    /// </summary>
    IEnumerator timerCount()
    {
        yield return new WaitForSeconds(1);
        timer = timer + 1;
        StartCoroutine(timerCount());
    }

    #endregion
}
