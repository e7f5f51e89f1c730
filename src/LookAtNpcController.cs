/*
 * Drives an NPC that blinks by swapping materials, turns toward a fixed point for one second, and
 * walks between two transforms with a NavMeshAgent. Start caches the components and starts two
 * self-restarting coroutines: faceCheck plays the face pattern chosen by face, and timerCount adds
 * one to timer each second. When talk becomes 1, Update starts p1 a single time, and trigger
 * contacts with two named objects start p1 or p2 again. faceIdle and faceTalk switch face and
 * restart the face loop so the change applies at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class LookAtNpcController : MonoBehaviour
{
    public Transform point1;
    public Transform point2;
    NavMeshAgent agent;
    public int m_CurrentWaypointIndex;
    public Animator Anim;
    public int x;
    public Material[] material;
    public Renderer rend;

    public int face;
    public int talk;
    public Transform lookP;
    /// <summary>
    /// Set only during p1's first second; while it is true Update turns the NPC toward lookPos
    /// every frame.
    /// </summary>
    bool lookPkeep;
    public player _player;
    /// <summary>
    /// Becomes 1 once p1 has sent the NPC toward point2, so every later run of p1 fires "sit"
    /// first.
    /// </summary>
    int once;
    /// <summary>
    /// Latches after the first launch so Update starts p1 only once, however long talk stays 1.
    /// </summary>
    int once2;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        Anim = GetComponent<Animator>();
        x = 0;
        // rend is used before this call, so it must already be assigned in the Inspector; the call
        // takes the Renderer from that same object.
        rend = rend.GetComponent<Renderer>();
        rend.enabled = true;
        // faceCheck uses indices 0 to 2, so material needs at least three entries.
        rend.sharedMaterial = material[x];
        face = 1;
        // Started by name so the StopCoroutine("faceCheck") calls in faceIdle and faceTalk can
        // stop it.
        StartCoroutine("faceCheck");
        StartCoroutine(timerCount());
        // Captured once, at the NPC's own height, so LookAt turns only about the vertical axis;
        // later moves of lookP are not followed.
        lookPos = new Vector3(lookP.position.x, transform.position.y, lookP.position.z);
    }

    void Update()
    {
        if (lookPkeep)
        {
            transform.LookAt(lookPos);
        }

        if (talk==1 && once2==0)
        {
            StartCoroutine(p1());
            once2 = 1;
        }
    }
    public void faceIdle()
    {
        face = 1;
        StopCoroutine("faceCheck");
        StartCoroutine("faceCheck");
    }
    public void faceTalk()
    {
        face = 2;
        StopCoroutine("faceCheck");
        StartCoroutine("faceCheck");
    }

    IEnumerator p1()
    {
        if (once == 1)
        {
            Anim.SetTrigger("sit");
        }

        lookPkeep = true;
        yield return new WaitForSeconds(1);
        lookPkeep = false;
        // Waits 30 s, then leaves for point2 unless LutiIQ's talk is 2.
        yield return new WaitForSeconds(30);
        if (_player._iq.talk != 2)
        {
            agent.SetDestination(point2.position);
            Anim.SetTrigger("walk");
            once = 1;
        }
    }
    IEnumerator p2()
    {
        agent.SetDestination(point1.position);
        yield return new WaitForSeconds(1);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name=="point (16)")
        {
            StartCoroutine("p2");
        }
        // This path is not guarded by once2, so every entry while talk is 1 starts another p1.
        if (other.gameObject.name == "point (15)" && talk==1)
        {
            StartCoroutine("p1");
        }
    }
    Vector3 lookPos;

    public int timer;
    /// <summary>
    /// Each pass plays one cycle and then starts a new copy of itself; if face is neither 1 nor 2,
    /// nothing restarts and the loop ends. Talking pass: with timer at 3 it lasts 0.4 s; with timer
    /// at 4 it also shows material 2, lasts 0.6 s and sets timer back to 0.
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
            if (timer>=4 )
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
    /// Restarts itself after each one-second wait, so timer counts seconds until something resets
    /// it.
    /// </summary>
    IEnumerator timerCount()
    {
        yield return new WaitForSeconds(1);
        timer = timer + 1;
        StartCoroutine(timerCount());
    }


}
