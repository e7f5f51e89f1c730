/*
 * Drives one NPC face by swapping the renderer's material while its Animator plays idle or talk,
 * and ties two audio clips to a smoke particle effect. faceIdle and faceTalk set face and restart
 * faceCheck by name, so the old loop stops before the new one begins. timerCount adds 1 to timer
 * every second, and faceCheck resets it.
 */
using System.Collections;
using UnityEngine;

public class FreCharacter : MonoBehaviour
{
	public Animator Anim;
	public player _player;
	public Material[] material;
	public int x;
	public Renderer rend;
	public int face;
	public int talk;
	public ParticleSystem glSmook;
	public AudioSource auGlyan1, auGlyan2;
	public int timer;
	void Start()
	{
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
		// While the player's iqWaiteDemo flag is on, both clips are stopped every frame.
		if (_player.iqWaiteDemo)
		{
			auGlyan1.Stop();
			auGlyan2.Stop();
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
		auGlyan1.Stop();
		auGlyan2.Stop();
		stopSmook();
		face = 2;
		StopCoroutine("faceCheck");
		StartCoroutine("faceCheck");
		Anim.SetTrigger("talk");
		stopSmook();
	}

	public void playSmook()
	{
		glSmook.Play();
		auGlyan1.Play();
	}
	public void stopSmook()
	{
		// Starts auGlyan2 as the smoke stops, so faceTalk, which calls this twice, leaves auGlyan2
		// playing.
		auGlyan2.Play();
		glSmook.Stop();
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
