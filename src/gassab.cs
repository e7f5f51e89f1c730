/*
 * Animates an NPC face by swapping materials while its Animator plays idle or talk. faceIdle and
 * faceTalk set face and restart faceCheck by name, and timerCount adds 1 to timer each second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class gassab : MonoBehaviour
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
        rend = rend.GetComponent<Renderer>();
        rend.enabled = true;
        // faceCheck uses indexes 0, 1 and 2, so the array needs at least three entries.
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
    /// Idle repeats 1.5 s of material 0 and 0.15 s of material 2. Talk alternates 0 and 1 every 0.2
    /// s and, once timer reaches 4, adds 0.2 s of material 2 and resets timer. A face other than 1
    /// or 2 ends the loop.
    /// </summary>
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
            // timer keeps counting during idle, so entering talk after 4 s or more of idle shows
            // material 2 on the first pass.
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
