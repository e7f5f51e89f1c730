/*
 * When an object named Player enters, shows EndCamera, plays auT29, calls endGame and disables
 * this trigger.
 */
using UnityEngine;

public class endDemoTrig : MonoBehaviour
{
	public GameObject EndCamera;
	public player _player;

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			EndCamera.SetActive(true);
			_player.auT29.Play();
			_player.endGame();
			gameObject.SetActive(false);
		}
	}
}
