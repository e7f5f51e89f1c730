/*
 * Runs two independent features. abshar alternates two objects every 0.1 s in an endless loop, and
 * each pass starts a new coroutine for the next one. An accepted lutiMachin press plays auBTN,
 * then after 1 s a randomly chosen one of 26 ambient clips, and blocks further presses for 9 s in
 * total; a press during that time plays auError. stopAllLK stops all 26 ambient clips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class difrent : MonoBehaviour
{
    public GameObject abshar1,abshar2;
    public AudioSource AmbientClip1,AmbientClip2,AmbientClip3,AmbientClip4,AmbientClip5,AmbientClip6,AmbientClip7,AmbientClip8,AmbientClip9,AmbientClip10,AmbientClip11,AmbientClip12,AmbientClip13,AmbientClip14,AmbientClip15,AmbientClip16,AmbientClip17,AmbientClip18,AmbientClip19,AmbientClip20,AmbientClip21,AmbientClip22,AmbientClip23,AmbientClip24,AmbientClip25,AmbientClip26,auError,auBTN;
    /// <summary>
    /// True while a new press is accepted; lutiMachin clears it and lkmtimer sets it again at the
    /// end.
    /// </summary>
    bool lkplay=true;
    void Start()
    {
        StartCoroutine(abshar());
    }

    /// <summary>
    /// One full cycle takes 0.2 s: abshar1 is shown for 0.1 s, then abshar2 for 0.1 s.
    /// </summary>
    IEnumerator abshar()
    {
        abshar1.SetActive(true);
        abshar2.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        abshar1.SetActive(false);
        abshar2.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(abshar());
    }
    public void lutiMachin()
    {
        // The flag is checked and cleared in the same call, so a second press during the lock only
        // reaches auError and cannot start a second timer.
        if (lkplay)
        {
            lkplay = false;
            StartCoroutine(lkmtimer());
        }
        else
        {
            auError.Play();
        }
    }

    IEnumerator lkmtimer()
    {
        auBTN.Play();
        yield return new WaitForSeconds(1f);
        // The upper bound is exclusive, so clip is 0 to 26; a 0 matches no clip and plays nothing,
        // which is about a 1 in 27 chance.
        int clip = Random.Range(0, 27);

        if (clip == 1)
        {
            AmbientClip1.Play();
        }
        if (clip == 2)
        {
            AmbientClip2.Play();
        }
        if (clip == 3)
        {
            AmbientClip3.Play();
        }
        if (clip == 4)
        {
            AmbientClip4.Play();
        }
        if (clip == 5)
        {
            AmbientClip5.Play();
        }
        if (clip == 6)
        {
            AmbientClip6.Play();
        }
        if (clip == 7)
        {
            AmbientClip7.Play();
        }
        if (clip == 8)
        {
            AmbientClip8.Play();
        }
        if (clip == 9)
        {
            AmbientClip9.Play();
        }
        if (clip == 10)
        {
            AmbientClip10.Play();
        }
        if (clip == 11)
        {
            AmbientClip11.Play();
        }
        if (clip == 12)
        {
            AmbientClip12.Play();
        }
        if (clip == 13)
        {
            AmbientClip13.Play();
        }
        if (clip == 14)
        {
            AmbientClip14.Play();
        }
        if (clip == 15)
        {
            AmbientClip15.Play();
        }
        if (clip == 16)
        {
            AmbientClip16.Play();
        }
        if (clip == 17)
        {
            AmbientClip17.Play();
        }
        if (clip == 18)
        {
            AmbientClip18.Play();
        }
        if (clip == 19)
        {
            AmbientClip19.Play();
        }
        if (clip == 20)
        {
            AmbientClip20.Play();
        }
        if (clip == 21)
        {
            AmbientClip21.Play();
        }
        if (clip == 22)
        {
            AmbientClip22.Play();
        }
        if (clip == 23)
        {
            AmbientClip23.Play();
        }
        if (clip == 24)
        {
            AmbientClip24.Play();
        }
        if (clip == 25)
        {
            AmbientClip25.Play();
        }
        if (clip == 26)
        {
            AmbientClip26.Play();
        }
        // The lock lasts 8 s from the clip's start whatever the clip's length, so 9 s from the
        // press; a press at 0 s plays a clip at 1 s and accepts presses again at 9 s.
        yield return new  WaitForSeconds(8f);
        lkplay = true;
    }

    /// <summary>
    /// Only the ambient clips are stopped; auBTN keeps playing and lkplay is untouched, so presses
    /// stay blocked until the running lkmtimer finishes.
    /// </summary>
    public void stopAllLK()
    {
        AmbientClip1.Stop();
        AmbientClip14.Stop();
        AmbientClip2.Stop();
        AmbientClip15.Stop();
        AmbientClip3.Stop();
        AmbientClip16.Stop();
        AmbientClip4.Stop();
        AmbientClip17.Stop();
        AmbientClip5.Stop();
        AmbientClip18.Stop();
        AmbientClip6.Stop();
        AmbientClip19.Stop();
        AmbientClip7.Stop();
        AmbientClip20.Stop();
        AmbientClip8.Stop();
        AmbientClip21.Stop();
        AmbientClip9.Stop();
        AmbientClip22.Stop();
        AmbientClip10.Stop();
        AmbientClip23.Stop();
        AmbientClip11.Stop();
        AmbientClip24.Stop();
        AmbientClip12.Stop();
        AmbientClip25.Stop();
        AmbientClip13.Stop();
        AmbientClip26.Stop();
    }
    
}
