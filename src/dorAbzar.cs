/*
 * Any collider entering opens the door animation, then this trigger disables itself.
 */
using UnityEngine;

public class dorAbzar : MonoBehaviour
{
	public Animator anim;

	private void OnTriggerEnter(Collider other)
	{
		anim.SetTrigger("open");
		gameObject.SetActive(false);
	}
}
