using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Face cycle like the others but with a slower idle blink; the agent and wayPoints are not used.
/// </summary>
public class heshmat : MonoBehaviour
{
    public List<Transform> wayPoints;
    private NavMeshAgent agent;
    public Animator Anim;
    public int m_CurrentWaypointIndex;
    int endWait;
    bool isMove;
    public Material[] material;
    public int x;
    public Renderer rend;
    public int face;
    public int talk;
    public int timer;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        Anim = GetComponent<Animator>();
        x = 0;
        rend = rend.GetComponent<Renderer>();
        rend.enabled = true;
        rend.sharedMaterial = material[x];
        face = 1;
        StartCoroutine("faceCheck");
        StartCoroutine(timerCount());
    }

    void Update()
    {
        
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

    /// <summary>
    /// The idle phase here is 2 s open and 0.2 s blinking, as for Nagi and LutiBozorg, against 1.5 s
    /// and 0.15 s for gassab, Ferydun and LutiIQ. The talk phase is the same as theirs.
    /// </summary>
    IEnumerator faceCheck()
    {

        if (face == 1)
        {
            x = 0;
            rend.sharedMaterial = material[x];
            yield return new WaitForSeconds(2f);
            x = 2;
            rend.sharedMaterial = material[x];
            yield return new WaitForSeconds(0.2f);
            StartCoroutine("faceCheck");
        }

        if (face == 2)
        {
            x = 0;
            rend.sharedMaterial = material[x];
            yield return new WaitForSeconds(0.2f);
            x = 1;
            rend.sharedMaterial = material[x];
            yield return new WaitForSeconds(0.2f);
            if (timer >= 4)
            {
                timer = 0;
                x = 2;
                rend.sharedMaterial = material[x];
                yield return new WaitForSeconds(0.2f);
                StartCoroutine("faceCheck");
            }
            else
            {
                StartCoroutine("faceCheck");
            }
        }
    }

    /// <summary>
    /// Seconds counter that faceCheck resets to 0 after each talking blink.
    /// </summary>
    IEnumerator timerCount()
    {
        yield return new WaitForSeconds(1);
        timer = timer + 1;
        StartCoroutine(timerCount());
    }
}
