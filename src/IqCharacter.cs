/*
 * Controls the IQ NPC: the same material blink loop as the other NPCs, plus NavMeshAgent walks.
 * move1, started by runMove1, walks to kafePoint. move2 walks to gooshe, runs a timed camera
 * sequence and after 30 s heads back to kafePoint. Both set startMoveToKafe, and Update then waits
 * for arrival to trigger sit, face lookP and set gps to 2. After a move2 return, arrival also
 * starts the player's talkEndIq coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class IqCharacter : MonoBehaviour
{
	private NavMeshAgent agent;
	public Animator Anim;
	public int m_CurrentWaypointIndex;
	public Material[] material;
	public int x;
	public Renderer rend;
	public int face;
	public int talk;
	public Transform lookP;
	public Transform kafePoint;
	public Transform gooshe;
    bool startMoveToKafe;
    /// <summary>
    /// 1 before any walk, 0 once move1 is under way, and 2 after arriving at kafePoint; move2
    /// leaves it unchanged.
    /// </summary>
    public int gps = 1;
    bool backToKafeFromRepair;
    public GameObject WaitCam1,WaitCam2,WaitCam3,WaitCam4,WaitCam5;
    public player _player;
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
        if (startMoveToKafe)
        {
            // This holds once the agent is within its stopping distance. The check waits until
            // startMoveToKafe is set, which is 2 s after the path starts, so remainingDistance has
            // time to be computed.
            if (agent.remainingDistance <= agent.stoppingDistance)
            {
                Anim.SetTrigger("sit");
                // Takes lookP's x and z with this object's own y, so LookAt turns the NPC only
                // around the vertical axis; a lookP 3 units higher still gives no tilt.
                Vector3 dest =new Vector3( lookP.position.x,this.transform.position.y,lookP.position.z);
                this.transform.LookAt(dest);
                gps = 2;
                startMoveToKafe = false;
                if (backToKafeFromRepair)
                {
                    StartCoroutine(_player.talkEndIq());
                    backToKafeFromRepair = false;
                }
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

    IEnumerator move1()
    {
        yield return new WaitForSeconds(1);
        agent.SetDestination(kafePoint.position);
        Anim.SetTrigger("walk");
        yield return new WaitForSeconds(2);
        startMoveToKafe = true;
        gps = 0;
    }

    /// <summary>
    /// A public iterator, so a caller must run it through StartCoroutine. The return walk begins 31
    /// s after the start, while witeCams keeps running until 58.5 s.
    /// </summary>
    public IEnumerator move2()
    {
        yield return new WaitForSeconds(1);
        agent.SetDestination(gooshe.position);
        Anim.SetTrigger("walk");
        StartCoroutine(witeCams());
        yield return new WaitForSeconds(30);
        agent.SetDestination(kafePoint.position);
        startMoveToKafe = true;
        backToKafeFromRepair = true;
    }
    public void runMove1()
    {
        StartCoroutine(move1());
    }

    /// <summary>
    /// Hands off across five cameras, switching the next one on before turning the previous one
    /// off, over 0.5+14+14+12+12+5 = 57.5 s. iqWaiteDemo is true for the first 28.5 s, and during
    /// that time FreCharacter silences its clips every frame.
    /// </summary>
    IEnumerator witeCams()
    {
        _player.iqWaiteDemo = true;
        yield return new WaitForSeconds(0.5f);
        WaitCam1.SetActive(true);
        yield return new WaitForSeconds(14);
        WaitCam2.SetActive(true);
        WaitCam1.SetActive(false);
        yield return new WaitForSeconds(14);
        WaitCam3.SetActive(true);
        WaitCam2.SetActive(false);
        _player.iqWaiteDemo = false;
        yield return new WaitForSeconds(12);
        WaitCam4.SetActive(true);
        WaitCam3.SetActive(false);
        yield return new WaitForSeconds(12);
        WaitCam5.SetActive(true);
        WaitCam4.SetActive(false);
        yield return new WaitForSeconds(5);
        WaitCam5.SetActive(false);
    }

    IEnumerator faceCheck()
	{

		if (face == 1)
		{
			x = 0;
			rend.sharedMaterial = material[x];
			yield return new WaitForSeconds(1.5f);
			x = 2;
			rend.sharedMaterial = material[x];
			yield return new WaitForSeconds(0.15f);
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

    IEnumerator timerCount()
    {
        yield return new WaitForSeconds(1);
        timer = timer + 1;
        StartCoroutine(timerCount());
    }
}
