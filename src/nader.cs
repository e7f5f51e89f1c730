/*
 * Plays facial blinking and talk animations for a character by swapping materials on rend and
 * firing animator triggers; it has no movement. Start shows material 0 and starts the faceCheck
 * loop and a one-second timer. faceIdle and faceTalk set face, restart the loop by name and fire
 * the matching trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class nader : MonoBehaviour
{
    public Animator Anim;
    public Material[] material;
    public int x;
    public Renderer rend;
    public int face;
    public int talk;
    public int timer;


    void Start()
    {
        Anim = GetComponent<Animator>();
        x = 0;
        // rend is used before this call, so it must be assigned in the Inspector; material needs
        // at least three entries.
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
    /// Idle blinks faster than the other NPCs: material 0 for 1 s, then material 2 for 0.15 s.
    /// Talking alternates materials 0 and 1 every 0.2 s and adds material 2 once timer reaches 4,
    /// then resets it. Any other face value ends the loop.
    /// </summary>
    IEnumerator faceCheck()
    {
        if (face == 1)
        {
            x = 0; rend.sharedMaterial = material[x]; yield return new WaitForSeconds(1f);
            x = 2; rend.sharedMaterial = material[x]; yield return new WaitForSeconds(0.15f);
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
    /// Counts seconds by restarting itself after each one-second wait.
    /// </summary>
    IEnumerator timerCount()
    {
        yield return new WaitForSeconds(1);
        timer = timer + 1;
        StartCoroutine(timerCount());
    }
}
