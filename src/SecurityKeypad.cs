using UnityEngine;

/// <summary>
/// The security door's keypad: keys k1 to k8 must be pressed in order; any other key starts the count
/// again, and the eighth opens the door.
/// </summary>
public class SecurityKeypad : MonoBehaviour
{
    public player _player;
    public int workMachin;
    public Animator dorAnim;
    public AudioSource auDor;

    public void checkPlus()
    {
        if (_player.myclick == "k" + (workMachin + 1))
        {
            workMachin = workMachin + 1;
            if (workMachin == 8)
            {
                dorAnim.SetTrigger("open");
                auDor.Play();
            }
        }
        else
        {
            workMachin = 0;
        }
    }
}
